public partial class priretra_order_order_add04
{
    protected global::System.Web.UI.WebControls.DataList DataList1;
}
