/*
 * Second step of admin order entry, carrying the query values memberid, temp, totals and carid
 * from action to action. First load fills the address dropdown and the shipping radio HTML, and
 * prefills the contact fields when memberaddid is given. ImageButton1 reloads with the chosen
 * memberaddid, ImageButton2 writes a DB_Order row, attaches the carid cart rows and moves to
 * order_add03.aspx, and ImageButton3 deletes pending cart rows and returns to order.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_order_order_add02 : System.Web.UI.Page
{
    /// <summary>
    /// Filled only inside Bind, which runs on first load, so it stays empty on postbacks.
    /// </summary>
    public string shipmsg = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // The click returns CheckFrm's result, so a false value from that script cancels the
        // postback.
        ImageButton2.Attributes["onclick"] = "return CheckFrm()";
        if (!IsPostBack)
        {
            Bind();
            if (Request.QueryString["memberaddid"] != null)
            {
                upbind();
            }
        }
    }
    /// <summary>
    /// Null or empty input comes back unchanged; other text is kept only if it is all digits, dots,
    /// commas and minus signs, so "3,7" passes as-is while "3a" becomes "0".
    /// </summary>
    private static string SafeNumber(string value)
    {
        if (string.IsNullOrEmpty(value)) return value;
        return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[0-9.,\-]+$") ? value : "0";
    }
    private void upbind()
    {
        string sql = "select * from DB_Member where memberid=" + SafeNumber(Request.QueryString["memberaddid"]) + "";
        DataTable dt = access.GreatDs(sql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            cname.Value = dt.Rows[0]["membername"].ToString();
            email.Value = dt.Rows[0]["email"].ToString();
            address.Value = dt.Rows[0]["address"].ToString();
            post.Value = dt.Rows[0]["post"].ToString();
            tel.Value = dt.Rows[0]["tel"].ToString();
            phone.Value = dt.Rows[0]["phone"].ToString();
        }
    }
    private void Bind()
    {
        string sqlm = "select * from DB_Member where memberid=" + SafeNumber(Request.QueryString["memberid"]) + "";
        DataTable dtm = access.GreatDs(sqlm).Tables[0];
        if (dtm.Rows.Count > 0)
        {
            foreach (DataRow drm in dtm.Rows)
            {
                adds.Items.Add(new ListItem(drm["membername"].ToString() + " " + drm["address"].ToString(), drm["memberid"].ToString()));
            }
        }

        //配送
        string sql3 = "select shippingid,shippingname,shippingpay from DB_Shipping where flag=1";
        DataTable dt3 = access.GreatDs(sql3).Tables[0];
        if (dt3.Rows.Count > 0)
        {
            foreach (DataRow dr3 in dt3.Rows)
            {
                // Every option is written with checked and all share the name ship; the posted
                // choice is read back as Request.Form["ship"] when the order is saved.
                shipmsg += " <input name='ship' type='radio' value='" + dr3["shippingid"].ToString() + "' checked>配送类型:<span class='text_red'>" + dr3["shippingname"].ToString() + "</span>&nbsp;&nbsp;费用:<font color='#FF0000'><b>" + dr3["shippingpay"].ToString() + "</b></font> 元<br/>";
            }
        }

    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        if (Request.QueryString["memberid"] != null || Request.QueryString["temp"] != null || Request.QueryString["totals"] != null)
        {
            string sql1 = "select * from DB_Order order by orderid desc";
            DataTable dt = access.GreatDs(sql1).Tables[0];
            int orderid;//订单流水号
            if (dt.Rows.Count > 0)
            {
                // The new id is the highest orderid plus one, so 41 gives 42; an empty table
                // starts at 1.
                orderid = (int)dt.Rows[0]["orderid"] + 1;//返回流水号
            }
            else
            {
                orderid = 1;
            }
            DateTime dtime = System.DateTime.Now;
            string dtimes = dtime.ToShortDateString();
            // Only '-' is stripped from the culture-dependent short date, then the id is appended,
            // so order 42 gets the date digits followed by 42.
            string ordercode = dtimes.Replace("-", "") + orderid + "";//订单号
            // cname.Value fills both cname and cname1, totals comes from the query string, and
            // ship comes from the posted radio choice.
            string sql = "insert into DB_Order (orderid,ordercode,memberid,ordertime,cname,cname1,email1,address1,post1,tel1,phone1,totalprice,languages,ship) values ("+ orderid + ",'"+ ordercode + "',"+SafeNumber(Request.QueryString["memberid"].ToString())+",'"+System.DateTime.Now+"','"+ re.replace(cname.Value) +"','"+ re.replace(cname.Value) +"','"+ re.replace(email.Value) +"','"+ re.replace(address.Value) +"','"+ re.replace(post.Value) +"','"+ re.replace(tel.Value) +"','"+ re.replace(phone.Value) +"',"+ SafeNumber(Request.QueryString["totals"]) +","+ info.languages("") +","+ SafeNumber(Request.Form["ship"]) +")";

            access.DoSql(sql);
            // Every cart row whose carid appears in the comma-separated carid list gets flag=1 and
            // this orderid, tying it to the new order.
            string sql2 = "update DB_Car set flag=1,orderid=" + orderid + "  where carid in(" + SafeNumber(Request.QueryString["carid"]) + ")";
            access.DoSql(sql2);
            Session["shippingid"] = SafeNumber(Request.Form["ship"]);
            Session.Remove("cardid");
            Response.Write("<script>window.location.href='order_add03.aspx?orderid=" + orderid + "&pay=" + HttpUtility.JavaScriptStringEncode(Request.Form["pay"]) + "';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script>alert('对不起，操作失败！');window.history.go(-1);</script>");
            Response.End();
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // A client-side redirect rather than a postback, so Page_Load runs its first-load path
        // again and upbind reads the chosen memberaddid.
        Response.Write("<script>window.location.href='order_add02.aspx?memberid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["memberid"]) + "&temp=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["temp"]) + "&totals=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["totals"]) + "&carid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["carid"]) + "&memberaddid=" + adds.SelectedValue + "';</script>");
        Response.End();
    }
    //重订
    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        string sql;
        if (Request.QueryString["memberid"] != null && Request.QueryString["temp"] != null)
        {
            // A memberid other than "0" clears that member's unordered rows with flag true;
            // otherwise temp, when non-empty, is used as the memberid of rows with flag false.
            if (Request.QueryString["memberid"].ToString() != "0")      //用户操作
            {
                sql = "delete from DB_Car where state=false and memberid=" + SafeNumber(Request.QueryString["memberid"].ToString()) + " and flag=true and orderid=0";
            }
            else if (Request.QueryString["temp"] != "")    //散客操作
            {
                sql = "delete from DB_Car where state=false and memberid=" + SafeNumber(Request.QueryString["temp"].ToString()) + " and flag=false and orderid=0";
            }
            else  //没有重读给出的临时用户session，散客操作
            {
                sql = "delete from DB_Car where state=false and memberid=0 and flag=false and orderid=0";
            }
        }
        else
        {
            // Without both memberid and temp, every row with memberid 0, flag false and state
            // false is deleted, whatever its orderid.
            sql = "delete from DB_Car where state=false and memberid=0 and flag=false";
        }
        access.DoSql(sql);
        Response.Write("<script language='javascript'>window.location.href='order.aspx';</script>");
        Response.End();
    }
}
