public partial class priretra_login
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText adminname;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword adminpass;
}
