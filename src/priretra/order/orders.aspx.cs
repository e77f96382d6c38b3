/*
 * Shows one order picked by the oid query value: its header fields, payment, points, card and
 * shipping details, an HTML table of its flagged cart lines, and totals held in public string
 * fields. Button1 saves the status chosen in states1 and the note. When that status is 1 or 2 and
 * scoretype is still 0, it also credits the member's points and logs a DB_Score row. ImageButton1
 * and ImageButton2 step to the nearest lower or higher order id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
public partial class priretra_order_orders : System.Web.UI.Page
{
   /// <summary>
   /// These fields are public so page markup expressions can output them. The amounts start at "0"
   /// so the Convert.ToDecimal total still works when a section is skipped, and carmsg collects the
   /// table row HTML.
   /// </summary>
   public string cardprice="0";
   public string scoreprice="0";
   public string sumprice="0";
   public string totalprice="0";
   public string payprice="0";
   public string shiprice="0";
   public string carmsg="";
    /// <summary>
    /// A missing or non-numeric oid becomes "0", so only digits reach the SQL text.
    /// </summary>
    private string oid
    {
        get
        {
            int id;
            int.TryParse(Request.QueryString["oid"], out id);
            return id.ToString();
        }
    }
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
    private void Bind()
    {
        string sql = "select * from DB_order where orderid=" + oid + "";
        DataTable dt = access.GreatDs(sql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            ordercode.Text = dt.Rows[0]["ordercode"].ToString();
            memberid.Text = dt.Rows[0]["cname"].ToString();
            states1.Value = dt.Rows[0]["states"].ToString();
            contents.Text = dt.Rows[0]["content1"].ToString();
            string sqlpay = "select * from DB_Pay where payid=" + dt.Rows[0]["pay"].ToString() + "";
            DataTable dtpay = access.GreatDs(sqlpay).Tables[0];
            if (dtpay.Rows.Count > 0)
            {
                pay.Text = dtpay.Rows[0]["payname"].ToString();
                payprice = dtpay.Rows[0]["pay"].ToString();
            }

            // A scoreprice of "0" means no points were used. Any other value is shown and later
            // subtracted from the total as money.
            if (dt.Rows[0]["scoreprice"].ToString() != "0")
            {
                paytime.Text = "积分支付：" + dt.Rows[0]["scoreprice"].ToString();
                scoreprice = dt.Rows[0]["scoreprice"].ToString();
            }
            else
            {
                paytime.Text = "未使用积分";
            }

            // The card is counted only when both cardid and cardprice are nonzero and the card row
            // is found. Otherwise cardprice stays "0".
            if (dt.Rows[0]["cardid"].ToString() != "0" && dt.Rows[0]["cardprice"].ToString() != "0")
            {
                string sqlcard = "select cardcode from DB_Card where cardid=" + dt.Rows[0]["cardid"].ToString() + "";
                DataTable dtcard = access.GreatDs(sqlcard).Tables[0];
                if (dtcard.Rows.Count > 0)
                {
                    shiptime.Text = "优惠卡卡号：" + dtcard.Rows[0]["cardcode"].ToString() + " 支付金额：" + dt.Rows[0]["cardprice"].ToString();
                    cardprice = dt.Rows[0]["cardprice"].ToString();
                }
                else
                {
                    shiptime.Text = "";
                }
            }

            string sqlship = "select * from DB_Shipping where shippingid=" + dt.Rows[0]["ship"].ToString() + "";
            DataTable dtship = access.GreatDs(sqlship).Tables[0];
            if (dtship.Rows.Count > 0)
            {
                ship.Text = dtship.Rows[0]["shippingname"].ToString();
                // Shipping here uses the method's shippingpay value, not the price fields stored
                // on the order.
                shiprice = dtship.Rows[0]["shippingpay"].ToString();
            }

            orderno.Text = dt.Rows[0]["content"].ToString();
            // Status values 0 to 3 each set their own text. Any other value leaves the label's
            // markup text.
            if (dt.Rows[0]["states"].ToString() == "0")
            {
                states.Text = "订单未受理";
            }
            if (dt.Rows[0]["states"].ToString() == "1")
            {
                states.Text = "订单已付款未发货";
            }
            if (dt.Rows[0]["states"].ToString() == "2")
            {
                states.Text = "订单已发货订单完成";
            }
            if (dt.Rows[0]["states"].ToString() == "3")
            {
                states.Text = "订单已退为无效订单";
            }
            ordertime.Text = dt.Rows[0]["ordertime"].ToString();
              rootin.Text = dt.Rows[0]["orderscore"].ToString();
            cname.Text = dt.Rows[0]["cname1"].ToString();
            address.Text = dt.Rows[0]["address1"].ToString();
            tel.Text = dt.Rows[0]["tel1"].ToString();
            email.Text = dt.Rows[0]["email1"].ToString();
            post.Text = dt.Rows[0]["post1"].ToString();
            phone.Text = dt.Rows[0]["phone1"].ToString();
            // Only cart rows with flag true are listed, and no types filter is applied here.
            string sqlcars = "select DB_Car.carid,DB_Car.pronum,DB_Car.price,DB_Car.sumprice,DB_Car.contents,DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.propic2,DB_Shoppro.proid  from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid where DB_Car.flag=true and DB_Car.orderid=" + dt.Rows[0]["orderid"].ToString() + "";
            DataTable dtcarp = access.GreatDs(sqlcars).Tables[0];
            if (dtcarp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtcarp.Rows)
                {
                    // The running sum uses decimal, for example "0" + 120.5 + 30 = "150.5". The
                    // contents text is HTML-encoded before it is added to the row.
                    sumprice = Convert.ToString(Convert.ToDecimal(sumprice) + Convert.ToDecimal(dr["sumprice"]));
                    carmsg += "<tr bgcolor='#ffffff'>";
                    carmsg += "<td width='50%' align='left'><a href='/cn/products_details.aspx?tid=" + dr["typeid"].ToString() + "&pid=" + dr["proid"].ToString() + "' target=_blank><img src='/uploadfile/product/" + dr["propic2"].ToString() +"' align='middle' border='0' /></a> "+
                     "<font style='FONT-WEIGHT: bold' color='#339900'>"+dr["proname"].ToString()+"</font>&nbsp;"+HttpUtility.HtmlEncode(dr["contents"].ToString())+"</td>";
                    carmsg += "<td width='20%' align='middle'>"+dr["price"].ToString()+" 元</td>";
                    carmsg += "<td width='10%' align='middle'>"+dr["pronum"].ToString()+"</td>";
                    carmsg += "<td width='20%' align='middle'>"+dr["sumprice"].ToString()+"元</td>";
                    carmsg += "</tr>";

                }
            }
            // The total is items + payment fee + shipping - card - points. For example, 150.5 + 5
            // + 10 - 20 - 0 = 145.5.
            totalprice = Convert.ToString(Convert.ToDecimal(sumprice) + Convert.ToDecimal(payprice) + Convert.ToDecimal(shiprice) -Convert.ToDecimal(cardprice)-Convert.ToDecimal(scoreprice));
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // states1.Value holds the status the admin chose on this postback. Points are only awarded
        // when that status is 1 or 2.
        if (states1.Value.ToString() == "1" || states1.Value.ToString() == "2")
        {
            string strorders = "select memberid,ordercode,orderscore,scoreprice,scoretype from DB_Order where orderid=" + oid + "";
            DataTable dtorders = access.GreatDs(strorders).Tables[0];
            if (dtorders.Rows.Count > 0)
            {
                // A scoretype of "0" marks points not yet awarded. The update below always sets
                // scoretype=1, so saving the order again does not award them twice.
                if (dtorders.Rows[0]["scoretype"].ToString() == "0")
                {

                    // score1 gains orderscore minus the points spent, score2 loses the points
                    // spent, and score3 gains the full orderscore. For example, orderscore 100 and
                    // scoreprice 30 give score1 +70, score2 -30 and score3 +100. Rows[0][0] is
                    // memberid, the first selected column.
                    string sqls = "Update DB_Member set score1=score1+" + (Convert.ToInt32(dtorders.Rows[0]["orderscore"]) - Convert.ToInt32(dtorders.Rows[0]["scoreprice"])) + ",score2=score2-" + Convert.ToInt32(dtorders.Rows[0]["scoreprice"]) + ",score3=score3+"+Convert.ToInt32(dtorders.Rows[0]["orderscore"])+" where memberid=" + dtorders.Rows[0][0].ToString() + "";
                    access.DoSql(sqls);
                    // Logs the awarded points with a leading "+" and scoretype 0.
                    string sqlss = "insert into DB_Score (memberid,scorename,scoreprice,content,updatetime,scoretype) values (" + dtorders.Rows[0][0].ToString() + ",'订单赠积分：" + dtorders.Rows[0]["ordercode"] + "','+" + dtorders.Rows[0]["orderscore"] + "','赠积分：" + dtorders.Rows[0]["orderscore"] + "','" + System.DateTime.Now + "',0)";
                    access.DoSql(sqlss);
                }
            }
            

        }


       
        // The status is supplied as the value for the ? placeholder through DoSql's second
        // argument, while the note and the id are put into the text. The page then returns to
        // order.aspx.
        string sql = "update DB_Order set states=?,content1='" + re.replace(contents.Text) + "',scoretype=1 where orderid=" + oid + "";
        access.DoSql(sql, states1.Value);
        Response.Write("<script language=javascript>alert('操作成功!');window.location.href='order.aspx';</script>");
        Response.End();
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Descending order makes the first row the nearest lower id. For example, with ids 3, 5
        // and 8, order 5 moves to 3. With no lower id, the same order reloads.
        string str = "select * from DB_order where orderid<" + oid + " order by orderid desc";
        DataTable dt = access.GreatDs(str).Tables[0];
        if (dt.Rows.Count > 0)
        {
            Response.Redirect("orders.aspx?oid=" + dt.Rows[0]["orderid"].ToString() + "");
            Response.End();
        }
        else
        {
            Response.Redirect("orders.aspx?oid=" + Request.QueryString["oid"] + "");
            Response.End();
        }
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        // Ascending order makes the first row the nearest higher id. For example, with ids 3, 5
        // and 8, order 5 moves to 8. With no higher id, the same order reloads.
        string str = "select * from DB_order where orderid>" + oid + " order by orderid asc";
        DataTable dt = access.GreatDs(str).Tables[0];
        if (dt.Rows.Count > 0)
        {
            Response.Redirect("orders.aspx?oid=" + dt.Rows[0]["orderid"].ToString() + "");
            Response.End();
        }
        else
        {
            Response.Redirect("orders.aspx?oid=" + Request.QueryString["oid"] + "");
            Response.End();
        }
    }
}
