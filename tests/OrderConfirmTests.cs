/*
 * Drives the end of the admin order wizard and the order detail page. The constructor seeds one
 * member, two cart lines worth 78, shipping 4 with an area price, two payment methods and two
 * discount cards. It then posts the consignee step so that order 1 exists. The tests choose a
 * payment on order_add04, read and confirm order_add05, and save the state on orders.aspx; their
 * fixed ids rely on Reset running first.
 */
using Xunit;

[Collection("site")]
public class OrderConfirmTests
{
    readonly SiteFixture site;
    readonly Browser browser;

    // Places order 1 (two items, 78 in all, shipping 4) through order_add02 in this browser's session.
    public OrderConfirmTests(SiteFixture site)
    {
        this.site = site;
        // The site and its database are shared by the whole collection, so rows left by earlier
        // tests are removed before seeding.
        site.Reset();
        site.Sql("insert into DB_Member (memberid,memberlogin,score1,score2,score3) values (7,'zs',0,0,0);" +
            "insert into DB_Shoppro (proid,proname,typeid) values (1,'茶杯',3),(2,'茶壶',3); insert into DB_Productclass values (3,'茶具',1);" +
            "insert into DB_Shipping (shippingid,shippingname,shippingpay) values (4,'快递',10);" +
            "insert into DB_Shippingarea (shippingid,area,price1,price3) values (4,'上海',8,3);" +
            "insert into DB_Pay (payid,payname,payauthor,pay) values (5,'工商银行','银行转账',2),(6,'支付宝','在线支付',0);" +
            "insert into DB_Card (cardid,cardcode,cardpas,types,cards1) values (1,'A1','p',0,20),(2,'B2','p',1,90);" +
            "insert into DB_Car (productid,memberid,pronum,price,sumprice) values (1,7,3,11,33),(2,7,1,45,45);");
        browser = site.SignedIn();
        string page = browser.Get("order/order_add02.aspx?memberid=7&totals=78&carid=0,1,2");
        // The number goes in as phone, yet the confirmation page shows it in the tel span.
        browser.Click(browser.Url.ToString(), page, "ImageButton2", ("cname", "张三"), ("address", "北京路1号"), ("post", "100000"), ("phone", "138"), ("ship", "4"));
    }

    // Step 10: saves the payment method whose radio is checked (pay 5 or 6) and goes on to order_add05.
    string Confirmation(string pay5, string pay6)
    {
        string page = browser.Get("order/order_add04.aspx?orderid=1");
        // Each payment row has its own radio, named by row index and payid. "rbttruck" marks that
        // radio checked, and an empty string clears the one the page prechecked.
        return browser.Follow(browser.Click(browser.Url.ToString(), page, "ImageButton2", ("DataList1$ctl00$5", pay5), ("DataList1$ctl01$6", pay6)));
    }

    [Fact]
    public void PaymentChoiceAsksForAMethodAndSavesTheChosenOne()
    {
        string page = browser.Get("order/order_add04.aspx?orderid=1");
        Assert.Contains("name=\"DataList1$ctl00$5\" value=\"rbttruck\" checked=\"checked\"", page);
        // Clearing the prechecked pay 5 radio leaves no choice, so the page warns and order 1
        // keeps pay 0.
        Assert.Contains("请选择支付方式！", browser.Click(browser.Url.ToString(), page, "ImageButton2", ("DataList1$ctl00$5", "")));
        Assert.Equal("0", site.Sql("select pay from DB_Order"));

        Assert.Contains("<span id=\"payname\">支付宝</span>", Confirmation("", "rbttruck"));
        Assert.EndsWith("order_add05.aspx?orderid=1", browser.Url.ToString());
        Assert.Equal("6", site.Sql("select pay from DB_Order"));
        page = browser.Get("order/order_add04.aspx?orderid=1");
        Assert.Contains("请选择支付方式！", browser.Click(browser.Url.ToString(), page, "ImageButton2", ("DataList1$ctl00$5", "")));
    }

    [Fact]
    public void ConfirmationShowsItemsConsigneeShippingPaymentAndTotals()
    {
        string page = Confirmation("rbttruck", "");
        // Shipping prices 8 and 3 match price1 and price3 of the seeded area row, payprice 2
        // matches pay 5's fee, and 85 is the total before any card.
        foreach (string shown in new[] { ">茶杯</a>", ">茶壶</a>", "发货</span>", "<span id=\"address\">北京路1号</span>", "<span id=\"post\">100000</span>",
            "<span id=\"tel\">138</span>", "<span id=\"shipping\">快递</span>", "<span id=\"payname\">工商银行</span>", "<span id=\"totalprice1\">78</span>",
            "<span id=\"shippingprice1\">8</span>", "<span id=\"shippingprice2\">3</span>", "<span id=\"payprice\">2</span>", "<span id=\"totalprices1\">85</span>" })
            Assert.Contains(shown, page);
    }

    [Fact]
    public void CardsShowTheirAmountAndConfirmSavesThePrices()
    {
        string page = Confirmation("rbttruck", "");
        string url = browser.Url.ToString();
        // Card B2 is of types 1 with cards1 90, and its 7.8 is a tenth of the 78 item total.
        string card = browser.Click(url, page, "ImageButton1", ("cardcode", "B2"), ("cardpas", "p"));
        Assert.Contains("<span id=\"Labelcard\">您优惠卡里含：￥7.8", card);
        Assert.Contains("<span id=\"cardprice\">7.8", card);
        // Card A1 is of types 0, and its cards1 of 20 counts as cash, which takes the total from
        // 85 to 65.
        card = browser.Click(url, card, "ImageButton1", ("cardcode", "A1"), ("cardpas", "p"));
        Assert.Contains("<span id=\"Labelcard\">您优惠卡里含：￥20现金</span>", card);
        Assert.Contains("<span id=\"cardprice\">20</span>", card);
        Assert.Contains("<span id=\"totalprices1\">65</span>", card);
        Assert.DoesNotContain("优惠卡里含", browser.Click(url, page, "ImageButton1", ("cardcode", "A1"), ("cardpas", "x")));

        Assert.Contains("orders.aspx?oid=1", browser.Click(url, card, "ImageButton3", ("huotype", "只工作日送货(双休日、节假日不送货)")));
        // Confirming stores state 1 with items 78; area prices 8 and 3 go in price2 and price4
        // while price3 stays 0, followed by pay fee 2, card 20 and total 65.
        Assert.Equal("1|78.0|8.0|0.0|3.0|2.0|20.0|65.0|只工作日送货(双休日、节假日不送货)",
            site.Sql("select states||'|'||price1||'|'||price2||'|'||price3||'|'||price4||'|'||price5||'|'||price6||'|'||price7||'|'||huotype from DB_Order"));

        site.Sql("insert into DB_Car (productid,memberid,pronum,price,sumprice) values (1,7,1,11,11);");
        page = browser.Get("order/order_add02.aspx?memberid=7&totals=11&carid=0,3");
        browser.Click(browser.Url.ToString(), page, "ImageButton2", ("cname", "李四"), ("address", "南京路2号"), ("ship", "4"));
        Assert.Contains("<span id=\"cardprice\">0</span>", browser.Get("order/order_add05.aspx?orderid=2"));
    }

    [Fact]
    public void DetailShowsTheOrderSavesStateAndNoteOnceAndMovesBetweenOrders()
    {
        // Orders 3 and 4 give the detail page neighbours to move to, and the note with angle
        // brackets must come out HTML-encoded.
        site.Sql("update DB_Order set pay=5,orderscore=30; insert into DB_Order (orderid,ordercode) values (3,'C3'),(4,'C4');" +
            "update DB_Car set price=11.5,sumprice=34.5,contents='加急 <大号>' where carid=1;");
        string page = browser.Get("order/orders.aspx?oid=1");
        foreach (string shown in new[] { "<span id=\"cname\">张三</span>", "<span id=\"address\">北京路1号</span>", "<span id=\"pay\">工商银行</span>",
            "<span id=\"ship\">快递</span>", "<span id=\"states\">订单未受理</span>", ">茶壶</font>", "加急 &lt;大号&gt;", "34.5元", "<b>91.5</b>" })
            Assert.Contains(shown, page);
        // Saving the same state twice credits order 1's 30 points only once, giving one DB_Score
        // row with score1 and score3 both at 30.
        for (int i = 0; i < 2; i++)
            Assert.Contains("操作成功!", browser.Post("order/orders.aspx?oid=1", page, ("states1", "1"), ("contents", "已电话确认"), ("Button1", "保存")));
        Assert.Equal("1|已电话确认|1", site.Sql("select states||'|'||content1||'|'||scoretype from DB_Order where orderid=1"));
        Assert.Equal("30|30|1", site.Sql("select score1||'|'||score3||'|'||(select count(*) from DB_Score) from DB_Member"));

        // ImageButton2 steps to the next order id, 1 then 3 then 4, and stays on 4 at the end;
        // ImageButton1 steps back to 3.
        Assert.Contains("<span id=\"ordercode\">C3</span>", browser.Click("order/orders.aspx?oid=1", page, "ImageButton2"));
        Assert.Contains("<span id=\"ordercode\">C4</span>", browser.Click(browser.Url.ToString(), page, "ImageButton2"));
        browser.Click(browser.Url.ToString(), page, "ImageButton2");
        Assert.EndsWith("orders.aspx?oid=4", browser.Url.ToString());
        browser.Click(browser.Url.ToString(), page, "ImageButton1");
        Assert.EndsWith("orders.aspx?oid=3", browser.Url.ToString());
    }
}
