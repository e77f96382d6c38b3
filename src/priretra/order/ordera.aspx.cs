/*
 * Admin view of one or more orders named by the comma-separated oid query value. Bind reads each
 * order, joins its attached cart rows to product rows, adds their line totals into sumprice and
 * appends an HTML table row per line to carmsg. It then fills labels with order, payment,
 * shipping, points and card details. The public price strings hold decimal text and are combined
 * into totalprice after each order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class priretra_order_ordera :System.Web.UI.Page
{

    /// <summary>
    /// Prices are kept as text and converted with Convert.ToDecimal for each sum; payprice and
    /// shiprice are never changed here, so they add 0.
    /// </summary>
    public string cardprice = "0";
    public string scoreprice = "0";
    public string sumprice = "0";
    public string totalprice = "0";
    public string payprice = "0";
    public string shiprice = "0";
    public string carmsg = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            if (Request.QueryString["oid"] != null)
            {
                Bind();
            }
        }
    }
    private static string SafeNumber(string value)
    {
        if (string.IsNullOrEmpty(value)) return value;
        return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[0-9.,\-]+$") ? value : "0";
    }
    private void Bind()
    {
        //打印状态设定====================
        string sqlconfig = "select * from DB_Shopconfig where shopid=1";
        DataTable dtconfig = access.GreatDs(sqlconfig).Tables[0];
        if (dtconfig.Rows.Count > 0)
        {
            dtconfig.Rows[0]["ordercopy"].ToString();
        }
        // SafeNumber keeps commas, so "5,6" selects both orders.
        string orderids = re.replace(SafeNumber(Request.QueryString["oid"]));
        string sql = "select * from DB_order where orderid in (" + orderids + ")";
        DataTable dt = access.GreatDs(sql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            // The memberid label shows the first order's cname, not an id.
            memberid.Text = dt.Rows[0]["cname"].ToString();
            foreach (DataRow dr in dt.Rows)
            {
                // Only cart rows flagged as ordered and tied to this orderid are joined to their
                // products.
                string sql1 = "select DB_Car.carid,DB_Car.pronum,DB_Car.price,DB_Car.sumprice,DB_Car.contents,"
                + "DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.propic2,DB_Shoppro.proid "
                + " from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid"
              + " where DB_Car.flag=true and DB_Car.orderid=" + dr["orderid"].ToString() + "";
                DataTable dt1 = access.GreatDs(sql1).Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        // sumprice is not reset between orders, so it totals every line of every
                        // listed order; lines of 10.5 and 4 give "14.5".
                        sumprice = Convert.ToString(Convert.ToDecimal(sumprice) + Convert.ToDecimal(dr1["sumprice"]));

                        //拼接商品信息
                        carmsg += "<tr bgcolor='#ffffff'>";
                        carmsg += "<td width='50%' align='left'><a href='/cn/products_details.aspx?tid=" + dr1["typeid"].ToString() + "&pid=" + dr1["proid"].ToString() + "' target=_blank><img src='/uploadfile/product/" + dr1["propic2"].ToString() + "' align='middle' border='0' /></a> ";
                        // Only contents goes through HtmlEncode.
                        carmsg += "<font style='FONT-WEIGHT: bold' color='#339900'>" + dr1["proname"].ToString() + "</font> &nbsp;" + HttpUtility.HtmlEncode(dr1["contents"].ToString()) + "</td>";
                        carmsg += "<td width='20%' align='middle'>" + dr1["price"].ToString() + " 元</td>";
                        carmsg += "<td width='10%' align='middle'>" + dr1["pronum"].ToString() + "</td>";
                        carmsg += "<td width='20%' align='middle'>" + dr1["sumprice"].ToString() + "元</td>";
                        carmsg += "</tr>";
                    }
                }
                // These labels are overwritten for each order, so with several orders the last
                // one's values remain.
                ordertime.Text = dr["ordertime"].ToString();
                string sql2 = "select * from DB_member where memberid=" + dr["memberid"].ToString() + "";
                DataTable dt2 = access.GreatDs(sql2).Tables[0];

                string sql3 = "select * from DB_Pay where payid=" + dr["pay"].ToString() + "";
                DataTable dt3 = access.GreatDs(sql3).Tables[0];
                if (dt3.Rows.Count > 0)
                {
                    // Shows payauthor and payname of the order's pay id, or nothing when no DB_Pay
                    // row matches.
                    pay.Text = dt3.Rows[0]["payauthor"].ToString() + " " + dt3.Rows[0]["payname"].ToString();
                }
                else
                {
                    pay.Text = "";
                }

                string sql4 = "select * from DB_Shipping where shippingid=" + dr["ship"].ToString() + "";
                DataTable dt4 = access.GreatDs(sql4).Tables[0];
                if (dt4.Rows.Count > 0)
                {
                    ship.Text = dt4.Rows[0]["shippingname"].ToString();
                }
                else
                {
                    // Left empty when no DB_Shipping row matches the order's ship value.
                    ship.Text = "";
                }
                ordercode.Text = dr["ordercode"].ToString();
                address.Text = dr["address1"].ToString();
                cname.Text = dr["cname1"].ToString();
                post.Text = dr["post1"].ToString();
                tel.Text = dr["tel1"].ToString();

                orderno.Text = dr["orderscore"].ToString();  //会员获取的积分

                // Any scoreprice whose text is not exactly "0" counts as points used and is
                // subtracted from the total.
                if (dr["scoreprice"].ToString() != "0")        //使用积分用来抵扣金额
                {
                    paytime.Text = "积分支付：" + dr["scoreprice"].ToString();
                    scoreprice = dr["scoreprice"].ToString();
                }
                else
                {
                    paytime.Text = "未使用积分";
                }

                // Both cardid and cardprice must be non-"0"; if no card row matches, cardprice
                // keeps its previous value.
                if (dr["cardid"].ToString() != "0" && dr["cardprice"].ToString() != "0")         //验证抵扣券的验证码和应支付金额
                {
                    string sql5 = "select cardcode from DB_Card where cardid=" + dr["cardid"].ToString() + "";
                    DataTable dt5 = access.GreatDs(sql5).Tables[0];
                    if (dt5.Rows.Count > 0)
                    {
                        shiptime.Text = "优惠卡卡号：" + dt5.Rows[0]["cardcode"].ToString() + " 支付金额：" + dr["cardprice"].ToString();
                        cardprice = dr["cardprice"].ToString();
                    }
                    else
                    {
                        shiptime.Text = "";
                    }
                }
                // Subtotal plus pay and shipping fees minus card and points: 120 + 0 + 0 − 20 − 5
                // gives 95.
                totalprice = Convert.ToString(Convert.ToDecimal(sumprice) + Convert.ToDecimal(payprice) + Convert.ToDecimal(shiprice) - Convert.ToDecimal(cardprice) - Convert.ToDecimal(scoreprice));
                // times shows the server's current time when the page is built.
                times.Text = DateTime.Now.ToString();
            }
        }

    }
}
