/*
 * Walks the admin's new-order wizard. order_add picks a member or a walk-in guest, order_add01
 * holds the cart, order_add02 takes the consignee and shipping and creates the order, and
 * order_add03 saves the payment method. The constructor seeds member 7 with contact details, two
 * products, a rank price for product 1, shipping 4, and payments 5 and 6.
 */
using Xunit;

[Collection("site")]
public class WizardTests
{
    readonly SiteFixture site;
    public WizardTests(SiteFixture site)
    {
        this.site = site;
        site.Reset();
        site.Sql("insert into DB_Member (memberid,memberlogin,membername,email,address,post,tel,phone) values (7,'zs','张三','z@s.cn','北京路1号','100000','010-1','138');" +
            "insert into DB_Shoppro (proid,proname,procode,typeid,propinpai,proprice1,proprice3) values (1,'茶杯','P1',3,2,12,15),(2,'茶壶','P2',3,2,50,60);" +
            "insert into DB_Productclass values (3,'茶具',1); insert into DB_Pinpai values (2,'景德镇');" +
            "insert into DB_Memberank values (1,'金卡'); insert into DB_Memberprice values (1,1,10);" +
            "insert into DB_Shipping (shippingid,shippingname,shippingpay) values (4,'快递',10);" +
            "insert into DB_Pay (payid,payname,payauthor,paycontent,pay) values (5,'工商银行','银行转账','账号 6222',2),(6,'支付宝','在线支付','',0);");
    }

    // Step 1: goes on as the member found by login name, or as a walk-in guest; returns the cart page.
    public static string Start(Browser browser, string login)
    {
        string page = browser.Get("order/order_add.aspx");
        // With no login, ImageButton2 goes on without choosing a member, as a walk-in guest.
        if (login == null) return browser.Click("order/order_add.aspx", page, "ImageButton2");
        // Searching by login name fills the member list, and radio2 then picks that member instead
        // of a guest.
        page = browser.Click("order/order_add.aspx", page, "ImageButton1", ("keyname", login));
        Assert.Contains("<option value=\"7\">zs</option>", page);
        return browser.Click("order/order_add.aspx", page, "ImageButton2", ("buyer", "radio2"));
    }

    // Step 2: finds a product by name or code and adds it to the cart at a chosen price.
    public static string Add(Browser browser, string cart, string keyname, string price, string number, string custom = "0")
    {
        string url = browser.Url.ToString();
        string page = browser.Click(url, cart, "ImageButton1", ("keyname", keyname));
        // prices carries a custom price. The add button answers with a script redirect, which is
        // followed back to the cart.
        return browser.Follow(browser.Post(url, page, ("price", price), ("prices", custom), ("pronum", number), ("Button1", "加入购物车")));
    }

    [Fact]
    public void MemberOrderGoesThroughTheFourSteps()
    {
        var browser = site.SignedIn();
        string cart = Start(browser, "zs");
        Assert.EndsWith("order_add01.aspx?memberid=7", browser.Url.ToString());
        cart = Add(browser, cart, "茶杯", "10", "2");
        // Searching by code shows the rank price from DB_Memberprice: rank 1 at 10.
        Assert.Contains("金卡 [10]", browser.Post(browser.Url.ToString(), cart, ("keyname", "P1"), ("ImageButton1.x", "1"), ("ImageButton1.y", "1")));
        // Price 0 with custom price 45.5 adds product 2 at 45.5, so the cart total is 2 × 10 +
        // 45.5 = 65.5.
        cart = Add(browser, cart, "P2", "0", "1", "45.5");
        // A line of member 8 must stay out of member 7's cart, its totals and its carid list
        // below.
        site.Sql("insert into DB_Car (productid,memberid,pronum,price,sumprice) values (2,8,1,50,50);");
        Assert.Contains("<span id=\"totalprice\">65.5</span>", cart);

        string url = browser.Url.ToString();
        cart = browser.Follow(browser.Post(url, cart, ("GridView1$ctl02$CheckBox1", "on"), ("GridView1$ctl02$TextBox1", "11"), ("GridView1$ctl02$TextBox2", "3"), ("GridView1$ctl02$TextBox3", "礼盒"), ("Button2", "更新选中的商品")));
        Assert.Equal("1|11.0|3|33.0|礼盒", site.Sql("select productid||'|'||price||'|'||pronum||'|'||sumprice||'|'||contents from DB_Car where carid=1"));
        Assert.Contains("<td>33</td>", cart);

        string consignee = browser.Click(url, cart, "ImageButton2");
        Assert.EndsWith("order_add02.aspx?memberid=7&totals=78.5&carid=0,1,2", browser.Url.ToString());
        Assert.Contains("快递", consignee);
        // Choosing adds 7 fills the consignee fields from member 7's stored details.
        consignee = browser.Follow(browser.Click(browser.Url.ToString(), consignee, "ImageButton1", ("adds", "7")));
        Assert.Contains("name=\"address\" id=\"address\" type=\"text\" value=\"北京路1号\"", consignee);

        string payment = browser.Follow(browser.Click(browser.Url.ToString(), consignee, "ImageButton2", ("pay", "1"), ("tel", "021-9")));
        Assert.EndsWith("order_add03.aspx?orderid=1&pay=1", browser.Url.ToString());
        Assert.Equal("7|张三|北京路1号|100000|021-9|138|z@s.cn|78.5|4|1|0", site.Sql("select memberid||'|'||cname1||'|'||address1||'|'||post1||'|'||tel1||'|'||phone1||'|'||email1||'|'||totalprice||'|'||ship||'|'||languages||'|'||pay from DB_Order"));
        Assert.Equal("1,1|1,1|0,0", site.Sql("select flag||','||orderid from DB_Car group by carid").Replace("\n", "|"));
        // With pay=1, the payment page offers pay 5 but not pay 6.
        Assert.Contains("工商银行", payment);
        Assert.DoesNotContain("支付宝", payment);

        Assert.Contains("添加成功", browser.Click(browser.Url.ToString(), payment, "ImageButton2", ("pay", "5")));
        Assert.Equal("5", site.Sql("select pay from DB_Order"));
    }

    [Fact]
    public void WalkInGuestOrderIsPlacedForMemberZero()
    {
        var browser = site.SignedIn();
        string cart = Add(browser, Start(browser, null), "茶壶", "50", "2");
        Assert.EndsWith("order_add01.aspx?memberid=0", browser.Url.ToString());
        string consignee = browser.Click(browser.Url.ToString(), cart, "ImageButton2");
        browser.Follow(browser.Click(browser.Url.ToString(), consignee, "ImageButton2", ("cname", "路人"), ("address", "南京路2号"), ("pay", "2")));
        // A guest order is stored under member 0, with a total of 2 × 50 = 100.
        Assert.Equal("0|路人|100.0", site.Sql("select memberid||'|'||cname1||'|'||totalprice from DB_Order"));
        // With pay=2, pay 5 is not offered.
        Assert.DoesNotContain("工商银行", browser.Get("order/order_add03.aspx?orderid=1&pay=2"));
    }

    [Fact]
    public void CartLineIsDeletedByItsLink()
    {
        site.Sql("insert into DB_Car (productid,memberid,pronum,price,sumprice) values (1,7,1,12,12),(2,7,1,50,50);");
        var browser = site.SignedIn();
        browser.Get("order/order_add01.aspx?memberid=7&cid=1&action=del");
        Assert.Equal("2", site.Sql("select group_concat(carid) from DB_Car"));
    }

    [Fact]
    public void StartOverEmptiesAWalkInGuestsCart()
    {
        site.Sql("insert into DB_Car (productid,memberid,pronum,price,sumprice) values (1,0,1,12,12),(2,7,1,50,50);");
        var browser = site.SignedIn();
        string page = browser.Get("order/order_add02.aspx?memberid=0&totals=12&carid=0,1");
        // ImageButton3 deletes the member 0 cart lines but not member 7's, and sends the browser
        // back to order.aspx.
        Assert.Contains("window.location.href='order.aspx'", browser.Click(browser.Url.ToString(), page, "ImageButton3"));
        Assert.Equal("2", site.Sql("select group_concat(carid) from DB_Car"));
    }

    [Fact]
    public void PlacingWithoutMemberTempOrTotalsFails()
    {
        var browser = site.SignedIn();
        string page = browser.Get("order/order_add02.aspx?memberid=0");
        // The post goes to the page without its query string, so with no memberid, carid or totals
        // it reports failure and creates no order.
        Assert.Contains("对不起，操作失败！", browser.Click("order/order_add02.aspx", page, "ImageButton2", ("cname", "路人"), ("address", "南京路2号")));
        Assert.Equal("0", site.Sql("select count(*) from DB_Order"));
    }
}
