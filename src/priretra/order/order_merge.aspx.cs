/*
 * Page whose Page_Load is empty, so it runs no server logic of its own.
 */
using System;
using System.Web.UI;

public partial class priretra_order_order_merge : Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }



}
