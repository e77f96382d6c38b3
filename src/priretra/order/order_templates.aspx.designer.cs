public partial class priretra_order_order_templates
{
    protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea FCKeditor1;
}
