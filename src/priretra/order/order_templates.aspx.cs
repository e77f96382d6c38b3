/*
 * Lets an admin edit the ordercopy text of the DB_Shopconfig row with shopid 1 in an FCKeditor
 * control. The first load fills the editor, and the button writes the edited HTML back, shows an
 * alert and reloads the page.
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
public partial class priretra_order_order_templates : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // The client function clicka runs first, and a false return from it cancels the postback.
        ImageButton1.Attributes["onclick"] = "return clicka();";
        if (!IsPostBack)
        {
            upbind();
        }
    }
    private void upbind()
    {
        string str = "select * from DB_Shopconfig where shopid=1";
        DataTable dt = access.GreatDs(str).Tables[0];
        // Rows[0] requires the shopid 1 row to exist.
        FCKeditor1.Value = dt.Rows[0]["ordercopy"].ToString();
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Single quotes are doubled so the HTML stays inside the SQL string literal.
        string str = "update DB_Shopconfig set ordercopy='" + (FCKeditor1.Value).Replace("'","''") + "' where shopid=1";
        access.DoSql(str);
        Response.Write("<script language='javascript'>alert('修改成功');window.location.href='order_templates.aspx';</script>");
        Response.End();
    }
}
