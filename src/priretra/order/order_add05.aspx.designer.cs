public partial class priretra_order_order_add05
{
    protected global::System.Web.UI.WebControls.Label Labeltimes;
    protected global::System.Web.UI.WebControls.Label Labeltimes1;
    protected global::System.Web.UI.WebControls.Label cname;
    protected global::System.Web.UI.WebControls.Label address;
    protected global::System.Web.UI.WebControls.Label post;
    protected global::System.Web.UI.WebControls.Label tel;
    protected global::System.Web.UI.WebControls.Label shipping;
    protected global::System.Web.UI.WebControls.Label payname;
    protected global::System.Web.UI.WebControls.Label totalprice;
    protected global::System.Web.UI.WebControls.Label totalprice1;
    protected global::System.Web.UI.WebControls.Label Labelcard;
    protected global::System.Web.UI.WebControls.Label cardprice;
    protected global::System.Web.UI.WebControls.Label shippingprice1;
    protected global::System.Web.UI.WebControls.Label shippingprice2;
    protected global::System.Web.UI.WebControls.Label bao;
    protected global::System.Web.UI.WebControls.Label payprice;
    protected global::System.Web.UI.WebControls.Label totalprices;
    protected global::System.Web.UI.WebControls.Label totalprices1;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText cardcode;
    protected global::System.Web.UI.HtmlControls.HtmlInputText cardpas;
    protected global::System.Web.UI.WebControls.RadioButtonList huotype;
}
