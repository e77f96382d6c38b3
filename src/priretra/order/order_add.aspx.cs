/*
 * Admin page that begins a new order: requests without an Adminlogin session are sent to the login
 * page, a search adds members found by login name to the user list, and the continue button
 * redirects to order_add01.aspx with the chosen member id, or 0 when radio2 is not checked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class priretra_order_order_add : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        string sql = "select * from DB_Member where memberlogin='" + re.replace(keyname.Value) + "'";
        DataTable dt = access.GreatDs(sql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Items are added without clearing the list first, so repeated searches pile up
                // entries.
                user.Items.Add(new ListItem(dr["memberlogin"].ToString(), dr["memberid"].ToString()));
            }
        }
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        string memberid;
        if (radio2.Checked)
        {
            memberid = user.SelectedValue.ToString();
        }
        else
        {
            memberid = "0";
        }
        Response.Redirect("order_add01.aspx?memberid=" + memberid + "");
    }
}
