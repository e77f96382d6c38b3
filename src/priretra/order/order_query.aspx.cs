/*
 * Builds HTML option lists of shipping and payment methods whose flag is 1, for an order page. It
 * first sends the browser's top window to the login page when no admin session exists. The lists
 * are filled once, on first load, into two public string fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_order_order_query : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            // Ending the response here keeps Bind from running without a session.
            Response.End();
        }
        // On postback Bind is skipped, so both fields stay empty for that request.
        if (!IsPostBack)
        {
            Bind();
        }
    }
    private void Bind()
    {
        string strsql = "select shippingid,shippingname,shippingpay from DB_Shipping where flag=1";
        DataTable dt = access.GreatDs(strsql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Each row adds one option with the id as value and name as text; no rows leaves
                // the field empty.
                shipmsg = shipmsg + "<option value='" + dr["shippingid"].ToString() + "'>" + dr["shippingname"].ToString() + "</option>";
            }
        }

        strsql = "select payid,payname,paycontent,pay from DB_Pay where flag=1";
        dt = access.GreatDs(strsql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                payinfo = payinfo + "<option value='" + dr["payid"].ToString() + "'>" + dr["payname"].ToString() + "</option>";
            }
        }
    }
    public string shipmsg = "";
    public string payinfo = "";

}
