/*
 * Shows the last confirmation step of an order: the cart lines of the order named by the orderid
 * query value, the recipient, the chosen shipping and payment, an optional discount card and a
 * grand total. Bind reads the session values shippingid, payid, cardid and ispay set by earlier
 * steps, and sends the user back to order_add03 or order_add04 when shipping or payment is
 * missing. Applying a card stores its id in session, saves its value as price6 and calls Bind
 * again. Confirming writes the label texts filled by Bind back into DB_Order and moves on to
 * orders.aspx.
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
public partial class priretra_order_order_add05 : System.Web.UI.Page
{
    /// <summary>
    /// Parsed to an int so the id always reaches the SQL text as plain digits. TryParse leaves id
    /// at 0 on failure, so a missing or non-numeric value such as "12abc" becomes "0".
    /// </summary>
    private string orderid
    {
        get
        {
            int id;
            int.TryParse(Request.QueryString["orderid"], out id);
            return id.ToString();
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End stops the request, so no order data is bound without an admin session. The
        // script sets the top-level window's location, so the login page replaces any enclosing
        // frames as well.
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();

        }
        if (!IsPostBack)
        {
            // Bind runs only on the first request. On postbacks the labels keep their texts
            // through view state, and ImageButton3_Click reads those texts when it saves the
            // order.
            if (Request.QueryString["orderid"] != null) 
            {
                Bind();

            }
        }
    }
    private void Bind()
    {
        // These strings hold the parts of the grand total as text. Each starts at "0" so the final
        // Convert.ToSingle sum still parses when a section below is skipped.
        string totalprice11="0";
        string cardprice11="0";
        string shippingprice11="0";
        string payprice11="0";
        string shippingprice21="0";
        string bao11="0";


        // Labeltimes is six days ahead and Labeltimes1 four days ahead, using year, month and day
        // markers. Labeltimes is later saved as shiptimes when the order is confirmed.
        Labeltimes.Text = System.DateTime.Now.AddDays(6).ToString("yyyy年MM月dd日");
        Labeltimes1.Text = System.DateTime.Now.AddDays(4).ToString("yyyy年MM月dd日");

        //--------------------------------订单详情---------------------------------------------
        string strdetails = "select DB_Car.carid,DB_Car.pronum,DB_Car.prosize,DB_Car.price,DB_Car.sumprice,DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.proprice3,DB_Shoppro.propic2,DB_Shoppro.proid  from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid where DB_Car.orderid=" + orderid + " and DB_Car.types=0";
            // Only DB_Car rows with types=0 are listed. The carid, typeid and proid columns are
            // the ones GridView1_RowDataBound reads from cells 3 to 5 before it hides them.
            GridView1.DataSource = access.GreatDs(strdetails);
            GridView1.DataBind();

        // Response.Redirect with one argument ends the response itself, so the Response.End after
        // it is not reached. Shipping is checked first, so when both choices are missing the user
        // lands on order_add03.
        if (Session["shippingid"]==null)
        {
            // Passes the raw query value on, not the parsed orderid property.
            Response.Redirect("order_add03.aspx?orderid=" + Request.QueryString["orderid"] + "");
            Response.End();
        }
        if (Session["payid"] == null)
        {
            Response.Redirect("order_add04.aspx?orderid=" + Request.QueryString["orderid"] + "");
            Response.End();
        }
        //-------------------------------orderinfo----------------------------------------------
        string strorderinfo = "select * from DB_Order where orderid=" + orderid + "";
        DataTable dtorderinfo = access.GreatDs(strorderinfo).Tables[0];
        if (dtorderinfo.Rows.Count > 0)
        {
            cname.Text = dtorderinfo.Rows[0]["cname"].ToString();
            address.Text = dtorderinfo.Rows[0]["address1"].ToString();
            post.Text = dtorderinfo.Rows[0]["post1"].ToString();
            // Falls back to phone1 when tel1 is empty. A DBNull tel1 also gives "" from ToString,
            // so a null tel1 falls back too.
            if (dtorderinfo.Rows[0]["tel1"].ToString() == "")
            {
                tel.Text = dtorderinfo.Rows[0]["phone1"].ToString();
            }
            else
            {
                tel.Text = dtorderinfo.Rows[0]["tel1"].ToString();
            }

            // -----------------选择配送方式---------------
           string strshippings = "select * from DB_Shipping where shippingid="+dtorderinfo.Rows[0]["ship"].ToString()+"";
           DataTable dtshippings = access.GreatDs(strshippings).Tables[0];
           if (dtshippings.Rows.Count > 0)
           {
               shipping.Text = dtshippings.Rows[0]["shippingname"].ToString();
           }
           // -------------------选择付款方式-------------
          string strpays = "select * from DB_Pay where payid="+dtorderinfo.Rows[0]["pay"].ToString()+"";
          DataTable dtpay = access.GreatDs(strpays).Tables[0];
          if (dtpay.Rows.Count > 0)
          {
              payname.Text = dtpay.Rows[0]["payname"].ToString();
          }
            //-----------------------------cars----------------------------------
          string strcar = "select sum(sumprice) from DB_Car where DB_Car.orderid=" + dtorderinfo.Rows[0]["orderid"].ToString() + " and DB_Car.types=0";
            DataTable dtcar = access.GreatDs(strcar).Tables[0];
            if (dtcar.Rows.Count > 0&&dtcar.Rows[0][0].ToString()!="")
            {
                // totalprice shows the N format (group separators and two decimals), while
                // totalprice1 keeps the plain rounded number that is later written into SQL
                // unquoted. For example, 1234.5 shows as "1,234.50" in totalprice and as "1234.5"
                // in totalprice1.
                totalprice.Text = string.Format("{0:N}",Math.Round(Convert.ToSingle(dtcar.Rows[0][0].ToString()), 2)) + "";
                totalprice1.Text = Math.Round(Convert.ToSingle(dtcar.Rows[0][0].ToString()), 2) + "";
                totalprice11 = Math.Round(Convert.ToSingle(dtcar.Rows[0][0].ToString()), 2)+"";
            }
            else
            {
                totalprice11 = "0";
            }
        }
        //--------------------------优惠卡信息---------------------------
        if (Session["cardid"] != null)
        {
        string strcard = "select * from DB_Card where cardid=" + Session["cardid"] + "";
        DataTable dtcard = access.GreatDs(strcard).Tables[0];
        if (dtcard.Rows.Count > 0)
        {

            // A types value of "0" means cards1 is a fixed cash amount. Otherwise cards1 is a
            // percentage, and the card is worth (1 - cards1/100) times the cart total. For
            // example, cards1 90 and a total of 200 give (1 - 0.9) * 200 = 20. Convert.ToSingle
            // accepts thousands separators, so the N-formatted totalprice.Text parses.
            if (dtcard.Rows[0]["types"].ToString() == "0")
            {
                Labelcard.Text = "您优惠卡里含：" + info.info1("","shophuobi") + dtcard.Rows[0]["cards1"].ToString() + "现金";
                cardprice.Text ="" + dtcard.Rows[0]["cards1"].ToString();
                cardprice11 = dtcard.Rows[0]["cards1"].ToString();
               
            }
            else
            {
                Labelcard.Text = "您优惠卡里含：" + info.info1("","shophuobi") + (1 - Convert.ToSingle(dtcard.Rows[0]["cards1"].ToString()) / 100) * Convert.ToSingle(totalprice.Text.ToString()) + "现金";
                cardprice.Text ="" + (1 - Convert.ToSingle(dtcard.Rows[0]["cards1"].ToString()) / 100) * Convert.ToSingle(totalprice.Text.ToString());
                cardprice11 = "" + (1 - Convert.ToSingle(dtcard.Rows[0]["cards1"].ToString()) / 100) * Convert.ToSingle(totalprice.Text.ToString());
               

            }
        }
        else
        {
            cardprice11 = "0";
        }
        }


        //------------------------配送费------------------------
        if (Session["shippingid"] != null)
        {
        // Only enabled shipping methods (flag=1) that have an area row with a non-empty area are
        // joined in. The query has no ORDER BY, so with several area rows, whichever row comes
        // first supplies price1 and price3.
        string strshipping = "select DB_Shipping.*,DB_Shippingarea.price1,DB_Shippingarea.price2,DB_Shippingarea.price3 from DB_Shipping,DB_Shippingarea where DB_Shippingarea.shippingid=DB_Shipping.shippingid and DB_Shipping.flag=1 and DB_Shippingarea.area<>'' and  DB_Shipping.shippingid=" + Session["shippingid"] + "";
        DataTable dtshipping = access.GreatDs(strshipping).Tables[0];
        if (dtshipping.Rows.Count > 0)
        {
            shippingprice1.Text = dtshipping.Rows[0]["price1"].ToString();
            // price1 is added to the grand total and price3 is subtracted from it through
            // shippingprice21. For example, price1 10 and price3 10 leave a net shipping charge of
            // 0.
            shippingprice2.Text = dtshipping.Rows[0]["price3"].ToString();
            shippingprice11 = dtshipping.Rows[0]["price1"].ToString();
            shippingprice21 = dtshipping.Rows[0]["price3"].ToString();
            // A null ispay, or any value other than "True", gives a bao charge of 0. When ispay is
            // "True", a shippingpay below 0.5 is treated as a rate on the cart total, so 0.02 on
            // 300 gives 6. A shippingpay of 0.5 or more is taken as a fixed amount.
            if (Session["ispay"] == null)
            {
                bao11 = "0";
                bao.Text = "0";

            }
            else if (Session["ispay"].ToString() == "True")
            {

                if (Convert.ToSingle(dtshipping.Rows[0]["shippingpay"].ToString()) < 0.5)
                {
                    bao11 = ""+Convert.ToSingle(dtshipping.Rows[0]["shippingpay"].ToString()) * Convert.ToSingle(totalprice.Text.ToString());
                    bao.Text = "" + Convert.ToSingle(dtshipping.Rows[0]["shippingpay"].ToString()) * Convert.ToSingle(totalprice.Text.ToString());
                   
                }
                else
                {
                    bao11 = dtshipping.Rows[0]["shippingpay"].ToString()+"";
                    bao.Text = dtshipping.Rows[0]["shippingpay"].ToString() + "";
                }

            }
            else
            {
                bao11 = "0";
                bao.Text = "0";

            }

        }
        else
        {
            // With no matching shipping row, both shipping parts and bao are zeroed for the total.
            shippingprice11 = "0";
            shippingprice21 = "0";
            bao11 = "0";
        }
        }

        //--------------------------付款方式价格-------------------
        if (Session["payid"] != null)
        {
            // The pay column of DB_Pay is the payment fee, shown in payprice and added to the
            // total.
            string strpay = "select * from DB_Pay where payid=" + Session["payid"] + "";
            DataTable dtpay = access.GreatDs(strpay).Tables[0];
            if (dtpay.Rows.Count > 0)
            {
                payprice.Text = dtpay.Rows[0]["pay"].ToString();
                payprice11 = dtpay.Rows[0]["pay"].ToString();
               
            }
            else
            {
                payprice11 = "0";
            }
        }



        // The grand total is cart + price1 + bao + payment fee - price3 - card, computed in float.
        // For example, 200 + 10 + 6 + 5 - 10 - 20 = 191. totalprices shows it in the N format, and
        // the plain totalprices1 is what gets saved as price7.
        totalprices.Text = string.Format("{0:N}",Convert.ToSingle(totalprice11) + Convert.ToSingle(shippingprice11) + Convert.ToSingle(bao11) + Convert.ToSingle(payprice11) - Convert.ToSingle(shippingprice21) - Convert.ToSingle(cardprice11)) + "";
        totalprices1.Text = Convert.ToSingle(totalprice11) + Convert.ToSingle(shippingprice11) + Convert.ToSingle(bao11) + Convert.ToSingle(payprice11) - Convert.ToSingle(shippingprice21) - Convert.ToSingle(cardprice11) + "";

    }
 
    /// <summary>
    /// Header and data rows both have cells 3 to 5 hidden, so the header stays aligned with the
    /// body. Only data rows get the shipping window and the product link.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
        {

            Label lblName = (Label)e.Row.FindControl("proname");
             Label Labeltime = (Label)e.Row.FindControl("Labeltime");
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The shipping window runs from tomorrow to six days ahead. Each data row then
                // runs one more DB_Car query, using cell 3's text as the carid.
                Labeltime.Text = "<span class='text'>"+System.DateTime.Now.AddDays(1).ToString("yyyy年MM月dd日") + "-" + System.DateTime.Now.AddDays(6).ToString("yyyy年MM月dd日") + "发货</span>";
                string strview = "select * from DB_Car where carid=" + e.Row.Cells[3].Text + "";
                DataTable dtview = access.GreatDs(strview).Tables[0];
                if (dtview.Rows.Count > 0)
                {

                    // iszen is compared to "True", the ToString of a boolean column. Rows flagged
                    // this way get the 赠品 prefix in their link text. Cells 4 and 5 supply the
                    // typeid and pid of the link.
                    if (dtview.Rows[0]["iszen"].ToString() == "True")
                    {


                        lblName.Text = "<a href='products_details.aspx?categoryid=" + re.webinfo2("", e.Row.Cells[4].Text, "1") + "&amp;typeid=" + e.Row.Cells[4].Text + "&amp;pid=" + e.Row.Cells[5].Text + "' class='black' target='_blank'>赠品：" + lblName.Text + "</a>";
                    }
                    else
                    {

                        lblName.Text = "<a href='products_details.aspx?categoryid=" + re.webinfo2("", e.Row.Cells[4].Text, "1") + "&amp;typeid=" + e.Row.Cells[4].Text + "&amp;pid=" + e.Row.Cells[5].Text + "' class='black' target='_blank'>" + lblName.Text + "</a>";

                    }


                }
            }
            // The cells are hidden only after their text has been read. Hidden cells are not
            // rendered, but their Text stays available on the server.
            e.Row.Cells[3].Visible = false;
            e.Row.Cells[4].Visible = false;
            e.Row.Cells[5].Visible = false;
        }
    }
    /// <summary>
    /// Looks up a card with states=0 whose code and password match the form fields. When nothing
    /// matches, the handler does nothing and the page stays as it was.
    /// </summary>
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        string str = "select * from DB_Card where states=0 and cardcode='" + re.replace(cardcode.Value) + "' and cardpas='" + re.replace(cardpas.Value) + "'";
        DataTable dt = access.GreatDs(str).Tables[0];
        if (dt.Rows.Count > 0)
        {
            // The cardid is stored in session before the checks below, so the next Bind looks the
            // card up even if this handler returns early.
            Session["cardid"] = dt.Rows[0]["cardid"].ToString();
            //--------------------------订单详情---------------------------------------------
            string strdetails = "select sum(sumprice) from DB_Car where  DB_Car.orderid=" + orderid + " and DB_Car.types=0";
            DataTable dtdetails = access.GreatDs(strdetails).Tables[0];
            if (dtdetails.Rows.Count > 0)
            { 
            //--------------------------优惠卡信息---------------------------
            if (dt.Rows[0]["cardid"].ToString() == "0"||dt.Rows[0]["cardid"].ToString() == "")
            {
                Labelcard.Text="0";
                return;

            }
            string strcard = "select * from DB_Card where cardid=" + dt.Rows[0]["cardid"].ToString() + "";
            DataTable dtcard = access.GreatDs(strcard).Tables[0];
            if (dtcard.Rows.Count > 0)
            {
                string cardprice11;
                if (dtcard.Rows[0]["types"].ToString() == "0")
                {
                    Labelcard.Text = "您优惠卡里含：" + info.info1("","shophuobi") + dtcard.Rows[0]["cards1"].ToString() + "现金";
                    cardprice.Text = "" + dtcard.Rows[0]["cards1"].ToString();
                    cardprice11 = dtcard.Rows[0]["cards1"].ToString();
                }
                else
                {
                    // Same percentage formula as in Bind, but applied to the raw cart sum from the
                    // database rather than to the label text.
                    Labelcard.Text = "您优惠卡里含：" + info.info1("","shophuobi") + (1 - Convert.ToSingle(dtcard.Rows[0]["cards1"].ToString()) / 100) * Convert.ToSingle(dtdetails.Rows[0][0].ToString()) + "现金";
                    cardprice.Text = "" + (1 - Convert.ToSingle(dtcard.Rows[0]["cards1"].ToString()) / 100) * Convert.ToSingle(dtdetails.Rows[0][0].ToString());
                    cardprice11 = "" + (1 - Convert.ToSingle(dtcard.Rows[0]["cards1"].ToString()) / 100) * Convert.ToSingle(dtdetails.Rows[0][0].ToString());
                }
                // The card value is saved as price6 first. Bind then recomputes every label,
                // including the grand total, from the session cardid.
                string strc = "update DB_Order set price6=" + cardprice11 + " where orderid=" + orderid + "";
                access.DoSql(strc);
                Bind();
            }



            }
        }
    }

    /// <summary>
    /// Confirms the order. The session checks repeat those in Bind because the session can expire
    /// between requests. A script redirect is used here, and the orderid is JavaScript-encoded
    /// before it is placed inside the script string.
    /// </summary>
    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        if (Request.QueryString["orderid"] != null)
        {
            if (Session["shippingid"] == null)
            {
               Response.Write("<script language='javascript'>window.location.href='order_add03.aspx?orderid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["orderid"]) + "';</script>");
                Response.End();
            }
            if (Session["payid"] == null)
            {
                Response.Write("<script language='javascript'>window.location.href='order_add04.aspx?orderid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["orderid"]) + "';</script>");
                Response.End();
            }
         // Sets states=1 and saves price1 = cart total, price2 = shipping price1, price3 = bao,
         // price4 = shipping price3, price5 = payment fee, price6 = card and price7 = grand total,
         // all taken from label texts kept in view state. The numeric values go into the SQL
         // unquoted, which is why the plain totalprice1 and totalprices1 are used rather than
         // their N-formatted twins.
         string strupd = "update DB_Order set states=1,ordertime='" + System.DateTime.Now + "',shiptimes='" + Labeltimes.Text.ToString() + "',price1=" + totalprice1.Text + ",price2=" + shippingprice1.Text + ",price3=" + bao.Text + ",price4=" + shippingprice2.Text + ",price5=" + payprice.Text + ",price6=" + cardprice.Text + ",price7=" + totalprices1.Text + ",huotype='"+huotype.SelectedValue+"' where orderid=" + orderid + "";
         access.DoSql(strupd);
         Response.Write("<script language='javascript'>window.location.href='orders.aspx?oid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["orderid"]) + "';</script>");
                Response.End();

        }
            }
}
