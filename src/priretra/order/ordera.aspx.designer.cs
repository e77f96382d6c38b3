public partial class priretra_order_ordera
{
    protected global::System.Web.UI.WebControls.Label memberid;
    protected global::System.Web.UI.WebControls.Label ordertime;
    protected global::System.Web.UI.WebControls.Label pay;
    protected global::System.Web.UI.WebControls.Label ship;
    protected global::System.Web.UI.WebControls.Label ordercode;
    protected global::System.Web.UI.WebControls.Label address;
    protected global::System.Web.UI.WebControls.Label cname;
    protected global::System.Web.UI.WebControls.Label post;
    protected global::System.Web.UI.WebControls.Label tel;
    protected global::System.Web.UI.WebControls.Label orderno;
    protected global::System.Web.UI.WebControls.Label paytime;
    protected global::System.Web.UI.WebControls.Label shiptime;
    protected global::System.Web.UI.WebControls.Label times;
}
