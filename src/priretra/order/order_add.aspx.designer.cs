public partial class priretra_order_order_add
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText keyname;
    protected global::System.Web.UI.WebControls.DropDownList user;
    protected global::System.Web.UI.WebControls.RadioButton radio2;
}
