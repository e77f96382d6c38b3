/*
 * Checks admin credentials against the application's configured ones, stores the name in session
 * and redirects to orders on success.
 */
using System;
using System.Web.Security;
using System.Web.UI;

public partial class priretra_login : System.Web.UI.Page
{
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (FormsAuthentication.Authenticate(adminname.Value, adminpass.Value))
        {
            Session["Adminlogin"] = adminname.Value;
            Response.Redirect("order/order.aspx");
        }
        else
        {
            // Failure shows an alert and returns to the login page.
            Response.Write("<script language=javascript>alert('用户名或密码错误!');window.location.href='login.aspx';</script>");
            Response.End();
        }
    }
}
