public partial class priretra_order_order_add02
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText cname;
    protected global::System.Web.UI.HtmlControls.HtmlInputText email;
    protected global::System.Web.UI.HtmlControls.HtmlInputText address;
    protected global::System.Web.UI.HtmlControls.HtmlInputText post;
    protected global::System.Web.UI.HtmlControls.HtmlInputText tel;
    protected global::System.Web.UI.HtmlControls.HtmlInputText phone;
    protected global::System.Web.UI.WebControls.DropDownList adds;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
}
