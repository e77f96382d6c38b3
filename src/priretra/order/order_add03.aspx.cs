/*
 * Lets an admin pick the payment method for an order. On a first load with orderid and pay in the
 * query string, Bind renders active DB_Pay rows as radio-button table rows into payinfo.
 * ImageButton2 then stores the posted choice in DB_Order.pay.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class priretra_order_order_add03 : Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected ImageButton ImageButton2;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// HTML table rows built by Bind; stays empty on postbacks and when no payment method matches.
    /// </summary>
    public string payinfo = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        if (!IsPostBack && (Request.QueryString["orderid"] != null) && (Request.QueryString["pay"] != null))
        {
            this.Bind();
        }
    }
    private void Bind()
    {
        string sql;
        // pay=1 selects one payauthor group and any other value selects the other, listing only
        // rows with flag=1.
        if (Request.QueryString["pay"] == "1")
        {
            sql = "select payid,payname,paycontent,pay from DB_Pay where payauthor='银行转账' and flag=1";
        }
        else
        {
            sql = "select payid,payname,paycontent,pay from DB_Pay where payauthor='在线支付' and flag=1";
        }
        DataTable table = access.GreatDs(sql).Tables[0];
        if (table.Rows.Count > 0)
        {
            foreach (DataRow row in table.Rows)
            {
                this.payinfo = this.payinfo + "<tr>";
                // The radio name pay is the form field that ImageButton2_Click reads back.
                this.payinfo = this.payinfo + "<td width='3%' align='left' bgcolor='#FFFFFF'><input type='radio' name='pay' value='" + row["payid"].ToString() + "'></td>";
                this.payinfo = this.payinfo + "<td width='85%' align='left' bgcolor='#FFFFFF'><strong><font color='#ff0000'>" + row["payname"].ToString() + "</font></strong><br />" + row["paycontent"].ToString() + "</td>";
                this.payinfo = this.payinfo + "<td width='12%' align='left' bgcolor='#FFFFFF'><strong>手续费：" + row["pay"].ToString() + "</strong></td>";
                this.payinfo = this.payinfo + "</tr>";
            }
        }
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        long payId;
        long orderId;
        // Both the posted method id and orderid must parse as long; otherwise an alert sends the
        // browser back one page without saving.
        if (long.TryParse(Request.Form["pay"], out payId) && long.TryParse(Request.QueryString["orderid"], out orderId))
        {
            access.DoSql("update DB_Order set pay=" + payId.ToString() + " where orderid=" + orderId.ToString() + "");
            Response.Write("<script language=javascript>alert('添加成功!');window.location.href='order.aspx';</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('请选择支付方式！');window.history.go(-1);</script>");
        }
        // Ends the response in both branches after the script is written.
        Response.End();
    }

    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script language='javascript'>window.location.href='order.aspx';</script>");
        Response.End();
    }


}
