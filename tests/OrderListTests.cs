/*
 * Tests the admin order list order.aspx. It covers the sign-in guard, the list with its language
 * filter, paging and filters, batch state changes that credit member points, and deletion of
 * orders together with their cart lines. Check and Listed read the rendered GridView and are
 * reused by the search tests.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class OrderListTests
{
    readonly SiteFixture site;
    public OrderListTests(SiteFixture site)
    {
        this.site = site;
        site.Reset();
    }

    // The name of the row checkbox of order oid in an order list page.
    public static string Check(string page, int oid) =>
        Regex.Match(page, "name=\"(GridView1\\$ctl\\d+\\$CheckBox1)\"[^<]*</td><td[^>]*><a href=\"orders.aspx\\?oid=" + oid + "\"").Groups[1].Value;

    // The orders an order list page shows, by id.
    public static int[] Listed(string page) => Regex.Matches(page, "orders.aspx\\?oid=(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

    [Fact]
    public void SignInRefusesAWrongPasswordAndPagesSendStrangersToIt()
    {
        var browser = new Browser(site.BaseUrl);
        // A browser without the session cookie gets a script that sends the top window to login,
        // both before and after a failed sign-in.
        Assert.Contains("window.top.location.href='../login.aspx'", browser.Get("order/order.aspx"));
        string login = browser.Get("login.aspx");
        Assert.Contains("用户名或密码错误", browser.Click("login.aspx", login, "ImageButton1", ("adminname", "admin"), ("adminpass", "wrong")));
        Assert.Contains("window.top.location.href='../login.aspx'", browser.Get("order/order.aspx"));
        Assert.Contains("<title>订单管理</title>", browser.Click("login.aspx", login, "ImageButton1", ("adminname", "admin"), ("adminpass", "admin")));
    }

    [Fact]
    public void ListsFiltersAndPagesTheOrdersOfTheLanguage()
    {
        // Order i gets member i % 4, 李四 when i is even, a total of i followed by 0 (2 gives 20),
        // state i % 3, and language 1 except for order 13. That makes 12 orders listed, ten per
        // page.
        site.Sql("insert into DB_Pay (payid,payname,payauthor) values (4,'工商银行','银行转账');" +
            string.Concat(Enumerable.Range(1, 13).Select(i => $"insert into DB_Order (orderid,ordercode,memberid,cname1,pay,totalprice,states,languages) values ({i},'C{i}',{i % 4},'{(i % 2 == 0 ? "李四" : "王五")}',4,{i}0,{i % 3},{(i == 13 ? 2 : 1)});")));
        var browser = site.SignedIn();
        string page = browser.Get("order/order.aspx");
        Assert.Equal(Enumerable.Range(1, 10), Listed(page));
        Assert.Contains("总计 12个记录", page);
        Assert.Contains("<td>银行转账</td><td>￥20 元</td>", page);
        Assert.Contains("订单已发货订单完成", page);

        Assert.Equal(new[] { 11, 12 }, Listed(browser.Post("order/order.aspx", page, ("__EVENTTARGET", "btnNext"))));
        Assert.Equal(new[] { 11, 12 }, Listed(browser.Post("order/order.aspx", page, ("__EVENTTARGET", "ddlCurrentPage"), ("ddlCurrentPage", "2"))));
        // The even ids up to 12 with i % 3 equal to 2 are 2 and 8.
        Assert.Equal(new[] { 2, 8 }, Listed(browser.Click("order/order.aspx", page, "ImageButton1", ("cname", "李四"), ("states", "2"))));
        Assert.Equal(new[] { 7 }, Listed(browser.Click("order/order.aspx", page, "ImageButton1", ("ordercode", "C7"))));
        // state=0 keeps ids with i % 3 == 0, and mid=3 keeps ids with i % 4 == 3.
        Assert.Equal(new[] { 3, 6, 9, 12 }, Listed(browser.Get("order/order.aspx?state=0")));
        Assert.Equal(new[] { 3, 7, 11 }, Listed(browser.Get("order/order.aspx?mid=3")));
    }

    [Fact]
    public void PaidOrShippedCreditsTheMembersPointsOnce()
    {
        site.Sql("insert into DB_Member (memberid,memberlogin,score1,score2,score3) values (5,'m5',100,30,200);" +
            "insert into DB_Order (orderid,ordercode,memberid,orderscore,scoreprice) values (1,'C1',5,20,8);" +
            "insert into DB_Order (orderid,ordercode,memberid,orderscore) values (2,'C2',5,50);");
        var browser = site.SignedIn();
        for (int i = 0; i < 2; i++)
        {
            string page = browser.Get("order/order.aspx");
            // Flag 2 is applied to order 1 twice, to show that points are credited only once.
            browser.Click("order/order.aspx", page, "ImageButton2", (Check(page, 1), "on"), ("flag", "2"));
        }
        // Starting from 100|30|200, score1 gains orderscore 20 and loses scoreprice 8 to reach
        // 112. score2 loses 8 to reach 22, and score3 gains 20 to reach 220.
        Assert.Equal("112|22|220", site.Sql("select score1||'|'||score2||'|'||score3 from DB_Member"));
        Assert.Equal("1|订单赠积分：C1|+20", site.Sql("select count(*)||'|'||max(scorename)||'|'||max(scoreprice) from DB_Score"));
        Assert.Equal("1|2|1\n2|0|0", site.Sql("select orderid||'|'||states||'|'||scoretype from DB_Order order by orderid"));

        string list = browser.Get("order/order.aspx");
        // Flag 3 on order 2 sets state 3 and scoretype 1 but adds no DB_Score row.
        browser.Click("order/order.aspx", list, "ImageButton2", (Check(list, 2), "on"), ("flag", "3"));
        Assert.Equal("2|3|1", site.Sql("select orderid||'|'||states||'|'||scoretype from DB_Order where orderid=2"));
        Assert.Equal("1", site.Sql("select count(*) from DB_Score"));
    }

    [Fact]
    public void DeletesCheckedOrdersAndOneByItsLinkWithTheirCartLines()
    {
        site.Sql(string.Concat(Enumerable.Range(1, 4).Select(i => $"insert into DB_Order (orderid,ordercode) values ({i},'C{i}');insert into DB_Car (productid,orderid,flag) values (1,{i},1);")));
        var browser = site.SignedIn();
        string page = browser.Get("order/order.aspx");
        // Deleting the checked orders 1 and 3 also removes their cart lines.
        browser.Click("order/order.aspx", page, "ImageButton5", (Check(page, 1), "on"), (Check(page, 3), "on"));
        Assert.Equal("2,4", site.Sql("select group_concat(orderid) from DB_Order"));
        Assert.Equal("2,4", site.Sql("select group_concat(orderid) from DB_Car"));

        // Order 2 survives both requests, so the non-numeric mid removes no other order.
        browser.Get("order/order.aspx?mid=x&action=del");
        browser.Get("order/order.aspx?mid=4&action=del");
        Assert.Equal("2", site.Sql("select group_concat(orderid) from DB_Order"));
        Assert.Equal("2", site.Sql("select group_concat(orderid) from DB_Car"));
    }
}
