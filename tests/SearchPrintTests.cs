/*
 * Covers the order search form, its results page orderlist.aspx, the print page, the order
 * template editor, and pages with no code of their own. The constructor seeds two shipping
 * methods, two payment methods, two products and three orders with one cart line each.
 */
using System.Linq;
using Xunit;

[Collection("site")]
public class SearchPrintTests
{
    readonly SiteFixture site;
    readonly Browser browser;
    public SearchPrintTests(SiteFixture site)
    {
        this.site = site;
        site.Reset();
        site.Sql("insert into DB_Shipping (shippingid,shippingname) values (4,'快递'),(5,'平邮');" +
            "insert into DB_Pay (payid,payname,payauthor) values (6,'工商银行','银行转账'),(7,'支付宝','在线支付');" +
            "insert into DB_Shoppro (proid,proname) values (1,'茶杯'),(2,'茶壶');" +
            "insert into DB_Order (orderid,ordercode,cname1,address1,ship,pay,states) values (1,'C1','李四','北京路1号',4,6,0),(2,'C2','王五','南京路2号',5,6,1),(3,'C3','李四','北京路1号',4,7,2);" +
            "insert into DB_Car (productid,orderid,flag,price,pronum,sumprice,contents) values (1,1,1,11.5,3,34.5,'加急 <大号>'),(2,2,1,45,1,45,''),(2,3,1,50,1,50,'');");
        browser = site.SignedIn();
    }

    /// <summary>
    /// The query page's own fields are posted to orderlist.aspx as the search. Browser reads only
    /// double-quoted option values, so a select whose options are written as value='…' posts an
    /// empty criterion unless a field names it.
    /// </summary>
    string Search(params (string, string)[] fields) => browser.Post("order/orderlist.aspx", browser.Get("order/order_query.aspx"), fields);

    [Fact]
    public void PrintShowsTheCheckedOrdersItemsAndTotals()
    {
        string page = browser.Get("order/order.aspx");
        string opened = browser.Click("order/order.aspx", page, "ImageButton6", (OrderListTests.Check(page, 1), "on"), (OrderListTests.Check(page, 2), "on"));
        // The print window opens with the checked ids after a leading 0.
        Assert.Contains("window.open('ordera.aspx?oid=0,1,2')", opened);
        string print = browser.Get("order/ordera.aspx?oid=0,1,2");
        Assert.Contains(">茶杯</font> &nbsp;加急 &lt;大号&gt;", print);
        Assert.Contains(">茶壶</font>", print);
        // Order 3's 50 line is left out, and 79.5 is 34.5 + 45 from orders 1 and 2.
        Assert.DoesNotContain("50 元", print);
        Assert.Contains("<b>79.5</b>", print);
        // The payment shows payauthor, then payname.
        Assert.Contains("<span id=\"pay\">银行转账 工商银行</span>", print);
    }

    [Fact]
    public void SearchFindsTheMatchingOrdersAndPagingKeepsTheSearch()
    {
        string query = browser.Get("order/order_query.aspx");
        Assert.Contains("<option value='5'>平邮</option>", query);
        Assert.Contains("<option value='7'>支付宝</option>", query);
        // Empty criteria list all three orders.
        Assert.Equal(new[] { 1, 2, 3 }, OrderListTests.Listed(Search()));
        Assert.Equal(new[] { 1 }, OrderListTests.Listed(Search(("ship", "4"), ("pay", "6"))));
        Assert.Equal(new[] { 1, 3 }, OrderListTests.Listed(Search(("cname1", "李四"), ("address", "北京路1号"))));
        Assert.Equal(new[] { 3 }, OrderListTests.Listed(Search(("states", "2"))));
        site.Sql("update DB_Order set totalprice=10-orderid;");
        // Totals become 9, 8 and 7, so sorting 李四's orders 1 and 3 by total gives 3, then 1.
        Assert.Equal(new[] { 3, 1 }, OrderListTests.Listed(browser.Post("order/orderlist.aspx", Search(("cname1", "李四")), ("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", "Sort$totalprice"))));

        // Adds orders 10 to 21 for 李四 with pay 7. Together with order 3 that makes 13 matches: ten
        // on page one, and 19 to 21 on page two.
        site.Sql(string.Concat(Enumerable.Range(10, 12).Select(i => $"insert into DB_Order (orderid,ordercode,cname1,ship,pay) values ({i},'C{i}','李四',4,7);")));
        string list = Search(("cname1", "李四"), ("pay", "7"));
        Assert.Equal(new[] { 3 }.Concat(Enumerable.Range(10, 9)), OrderListTests.Listed(list));
        Assert.Equal(new[] { 19, 20, 21 }, OrderListTests.Listed(browser.Post("order/orderlist.aspx", list, ("__EVENTTARGET", "btnNext"))));
        Assert.Equal(new[] { 19, 20, 21 }, OrderListTests.Listed(browser.Post("order/orderlist.aspx", list, ("__EVENTTARGET", "ddlCurrentPage"), ("ddlCurrentPage", "2"))));
        // Clicking ImageButton1 on the results shows the same first page, so the search survives
        // the postback.
        Assert.Equal(OrderListTests.Listed(list), OrderListTests.Listed(browser.Click("order/orderlist.aspx", list, "ImageButton1")));
    }

    [Fact]
    public void ResultListSetsStateDeletesAndPrintsTheCheckedOrders()
    {
        site.Sql("insert into DB_Member (memberid,memberlogin,score1,score3) values (8,'m8',0,0); update DB_Order set memberid=8,orderscore=15 where orderid=1;");
        string list = Search(("cname1", "李四"));
        browser.Click("order/orderlist.aspx", list, "ImageButton2", (OrderListTests.Check(list, 1), "on"), ("flag", "2"));
        // Flag 2 from the results credits member 8 with order 1's 15 points.
        Assert.Equal("2|1|15", site.Sql("select states||'|'||scoretype||'|'||(select score1 from DB_Member) from DB_Order where orderid=1"));

        list = Search(("cname1", "李四"));
        Assert.Contains("window.open('ordera.aspx?oid=0,3')", browser.Click("order/orderlist.aspx", list, "ImageButton6", (OrderListTests.Check(list, 3), "on")));
        browser.Click("order/orderlist.aspx", list, "ImageButton5", (OrderListTests.Check(list, 3), "on"));
        // Deleting order 3 from the results also removes its cart line.
        Assert.Equal("1,2|1,2", site.Sql("select group_concat(orderid) from DB_Order; select group_concat(orderid) from DB_Car;").Replace("\n", "|"));
    }

    [Fact]
    public void TemplateKeepsTheSavedHtml()
    {
        string page = browser.Get("order/order_templates.aspx");
        Assert.Contains("修改成功", browser.Click("order/order_templates.aspx", page, "ImageButton1", ("FCKeditor1", "<p>订单 <b>{code}</b> 'x'</p>")));
        // The saved HTML comes back HTML-encoded inside the textarea, apostrophes included.
        Assert.Contains(">&lt;p&gt;订单 &lt;b&gt;{code}&lt;/b&gt; &#39;x&#39;&lt;/p&gt;</textarea>", browser.Get("order/order_templates.aspx"));
    }

    [Fact]
    public void PagesWithNoCodeOfTheirOwnOpen()
    {
        Assert.Contains("<title>缺货登记</title>", browser.Get("order/goods-booking.aspx"));
        Assert.Contains("<title>新建订单</title>", browser.Get("order/order_add06.aspx"));
        Assert.Contains("<title>合并订单</title>", browser.Get("order/order_merge.aspx"));
    }
}
