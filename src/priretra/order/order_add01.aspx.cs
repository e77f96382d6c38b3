/*
 * Builds a cart for the member named by the memberid query string before moving on to
 * order_add02.aspx. A keyword search fills the product dropdown and the price choices, and Button1
 * adds a DB_Car row for the chosen product. Button2 saves the edited price, quantity and notes of
 * checked cart rows. ImageButton2 forwards the member, total and comma-separated cart ids. Each
 * change reloads the page with only memberid, so Bind recomputes the grid and total on a fresh
 * first load.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class priretra_order_order_add01 : Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected GridView GridView1;
    protected Label totalprice;
    protected Button Button2;
    protected System.Web.UI.HtmlControls.HtmlInputText keyname;
    protected ImageButton ImageButton1;
    protected DropDownList proid;
    protected Label proname;
    protected Label procode;
    protected Label typeid;
    protected Label propinpai;
    protected RadioButtonList price;
    protected System.Web.UI.HtmlControls.HtmlInputText pronum;
    protected Button Button1;
    protected ImageButton ImageButton2;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// Comma-separated cart ids seeded with "0" so the list is never empty. Bind and
    /// ImageButton2_Click each append to it within one request.
    /// </summary>
    public string carid = "0";

    /// <summary>
    /// Returns memberid as digits only. TryParse leaves 0 for a missing or non-numeric value, so
    /// the cart queries then read member 0.
    /// </summary>
    private string memberid
    {
        get
        {
            long id;
            long.TryParse(Request.QueryString["memberid"], out id);
            return id.ToString();
        }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        this.Button2.Attributes["onclick"] = "return CheckSelect(true,'update');";
        this.ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'del');";
        // Bind only runs on a first load that carries memberid, and postbacks rely on view state
        // for the grid and total label.
        if (!this.IsPostBack && (Request.QueryString["memberid"] != null))
        {
            this.Bind();
        }
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // The search is an exact match on name or code within the current languages value. Every
        // hit is added to proid, but the labels and price choices describe only the first hit.
        string productSql = "select * from DB_Shoppro where (proname='" + re.replace(this.keyname.Value) + "' or procode='" + re.replace(this.keyname.Value) + "') and languages=" + info.languages("") + "";
        DataTable table = access.GreatDs(productSql).Tables[0];
        if (table.Rows.Count > 0)
        {
            foreach (DataRow row in table.Rows)
            {
                this.proid.Items.Add(new ListItem(row["proname"].ToString(), row["proid"].ToString()));
            }
            this.proname.Text = table.Rows[0]["proname"].ToString();
            this.procode.Text = table.Rows[0]["procode"].ToString();
            // The class and brand lookups below leave their labels unchanged when no row matches.
            string classSql = "select * from DB_Productclass where classid=" + table.Rows[0]["typeid"].ToString() + "";
            DataTable classTable = access.GreatDs(classSql).Tables[0];
            if (classTable.Rows.Count > 0)
            {
                this.typeid.Text = classTable.Rows[0]["classname"].ToString();
            }
            string brandSql = "select * from DB_Pinpai where pinpaiid=" + table.Rows[0]["propinpai"].ToString() + "";
            DataTable brandTable = access.GreatDs(brandSql).Tables[0];
            if (brandTable.Rows.Count > 0)
            {
                this.propinpai.Text = brandTable.Rows[0]["pinpainame"].ToString();
            }
            // Each price choice carries its amount as the value: proprice3, proprice1, and then
            // the first member-rank price when one exists.
            this.price.Items.Add(new ListItem("市场价 [" + table.Rows[0]["proprice3"].ToString() + "]", table.Rows[0]["proprice3"].ToString()));
            this.price.Items.Add(new ListItem("本店价 [" + table.Rows[0]["proprice1"].ToString() + "]", table.Rows[0]["proprice1"].ToString()));
            string rankSql = "select DB_Memberank.rank,DB_Memberank.rankid,DB_Memberprice.price from DB_Memberank,DB_Memberprice where DB_Memberprice.rankid=DB_Memberank.rankid and DB_Memberprice.productid=" + table.Rows[0]["proid"].ToString() + "";
            DataTable rankTable = access.GreatDs(rankSql).Tables[0];
            if (rankTable.Rows.Count > 0)
            {
                this.price.Items.Add(new ListItem(rankTable.Rows[0]["rank"].ToString() + " [" + rankTable.Rows[0]["price"].ToString() + "]", rankTable.Rows[0]["price"].ToString()));
            }
            // This last item embeds an HTML input named prices in its label, and its value "0"
            // tells Button1_Click to read that posted input instead.
            this.price.Items.Add(new ListItem("自定义价格<input name='prices' id='prices' value='0' runat='server' />", "0"));
            this.price.SelectedValue = table.Rows[0]["proprice1"].ToString();
        }
    }
    /// <summary>
    /// Loads the member's open cart rows joined with their products, sums price × pronum into
    /// totalprice and appends each carid. For example, rows 12.5 × 2 and 3 × 4 give a total of 37.
    /// </summary>
    private void Bind()
    {
        decimal total = 0M;
        string sqlstr = "select DB_Car.carid,DB_Car.pronum,DB_Car.price,DB_Car.contents,DB_Shoppro.*  from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid where DB_Car.state=false and DB_Car.temp=0 and DB_Car.flag=false and DB_Car.memberid=" + this.memberid;
        DataTable table = access.GreatDs(sqlstr).Tables[0];
        if (table.Rows.Count > 0)
        {
            foreach (DataRow row in table.Rows)
            {
                total += Convert.ToDecimal(row["price"]) * Convert.ToDecimal(row["pronum"]);
                this.carid = this.carid + "," + row["carid"].ToString();
            }
        }
        this.totalprice.Text = total.ToString();
        // The grid binds from a second run of the same query.
        this.GridView1.DataSource = access.GreatDs(sqlstr);
        this.GridView1.DataBind();
        // A cid and action pair deletes one cart row when action is "del" and cid is numeric. It
        // then reloads with only memberid, so the total and grid computed above are rebuilt and a
        // refresh cannot repeat the delete.
        if ((Request.QueryString["cid"] != null) && (Request.QueryString["action"] != null))
        {
            long cartId;
            if ((Request.QueryString["action"].ToString() == "del") && long.TryParse(Request.QueryString["cid"], out cartId))
            {
                string deleteSql = "delete from DB_Car where carid=" + cartId.ToString() + "";
                access.DoSql(deleteSql);
            }
            // JavaScriptStringEncode escapes memberid for the JavaScript string literal.
            Response.Write("<script language='javascript'>window.location.href='order_add01.aspx?memberid=" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["memberid"]) + "';</script>");
            Response.End();
        }
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if ((e.Row.RowType == DataControlRowType.Header) || (e.Row.RowType == DataControlRowType.DataRow))
        {
            CheckBox selectBox = (CheckBox)e.Row.FindControl("CheckBox1");
            if (selectBox != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // When cell 6 holds a unit price, it is replaced by that price × the quantity
                    // in cell 7, and cell 7 is then hidden. For example, 2.5 and 4 show 10.
                    e.Row.Cells[1].Width = 180;
                    float amount = 0f;
                    if ((e.Row.Cells[6].Text.ToString() != "") && (e.Row.Cells[6].Text.ToString() != ""))
                    {
                        amount = Convert.ToSingle(e.Row.Cells[6].Text) * Convert.ToInt64(e.Row.Cells[7].Text);
                    }
                    else
                    {
                        amount = 0f;
                    }
                    e.Row.Cells[6].Text = amount.ToString();
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                }
                else if (e.Row.RowType == DataControlRowType.Header)
                {
                    selectBox.Attributes.Add("onclick", "SelectAll(this.checked)");
                }
                e.Row.Cells[7].Visible = false;
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string memberid;
        if (Request.QueryString["memberid"] != null)
        {
            memberid = Request.QueryString["memberid"].ToString();
        }
        else
        {
            memberid = "0";
        }
        long memberNumber;
        // memberid falls back to "0" when it is missing or not numeric.
        if (!long.TryParse(memberid, out memberNumber))
        {
            memberid = "0";
        }
        string selectedPrice = this.price.SelectedValue.ToString();
        string unitPrice = "";
        // Value "0" is the custom-price item, so the amount comes from the posted prices input.
        if (selectedPrice.ToString() == "0")
        {
            unitPrice = Request.Form["prices"];
        }
        else
        {
            unitPrice = this.price.SelectedValue;
        }
        // Nothing is inserted until a product is selected. sumprice is pronum × unit price as
        // float, so 3 × 9.5 gives 28.5, and flag and temp are written as 0 to match Bind's filter.
        if ((this.proid.SelectedValue.ToString() != "") && (this.proid.SelectedValue.ToString() != "0"))
        {
            string sqlstr = "insert into DB_Car (productid,memberid,pronum,flag,price,types,sumprice,temp) values (" + this.proid.SelectedValue + "," + memberid + "," + this.pronum.Value + ",0," + unitPrice + ",0," + (Convert.ToSingle(this.pronum.Value) * Convert.ToSingle(unitPrice)).ToString() + ",0)";
            access.DoSql(sqlstr);
            Response.Write("<script language='javascript'>window.location.href='order_add01.aspx?memberid=" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["memberid"]) + "';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// For each checked row on the current page, saves TextBox1 as price, TextBox2 as quantity and
    /// TextBox3 as notes, passing each through re.replace. It recomputes sumprice as quantity ×
    /// price.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        for (int i = 0; i <= (this.GridView1.Rows.Count - 1); i++)
        {
            CheckBox box = (CheckBox)this.GridView1.Rows[i].FindControl("CheckBox1");
            TextBox priceBox = (TextBox)this.GridView1.Rows[i].FindControl("TextBox1");
            TextBox numBox = (TextBox)this.GridView1.Rows[i].FindControl("TextBox2");
            TextBox contentBox = (TextBox)this.GridView1.Rows[i].FindControl("TextBox3");
            if (box.Checked)
            {
                string sqlstr = "update DB_Car set pronum=" + re.replace(numBox.Text) + ",price=" + re.replace(priceBox.Text) + ",sumprice=" + (Convert.ToSingle(re.replace(numBox.Text)) * Convert.ToSingle(re.replace(priceBox.Text))).ToString() + ",contents='" + re.replace(contentBox.Text) + "'  where carid=" + this.GridView1.DataKeys[i].Value.ToString() + "";
                access.DoSql(sqlstr);
            }
        }
        Response.Write("<script language=javascript>alert('更新成功!');window.location.href='order_add01.aspx?memberid=" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["memberid"]) + "';</script>");
        Response.End();
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        // Rebuilds carid from the database because Bind does not run on postbacks. The total comes
        // from the totalprice label as restored from view state.
        string sqlstr = "select DB_Car.carid,DB_Car.pronum,DB_Car.price,DB_Car.contents,DB_Shoppro.*  from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid where DB_Car.state=false and DB_Car.temp=0 and DB_Car.flag=false and DB_Car.memberid=" + this.memberid;
        DataTable table = access.GreatDs(sqlstr).Tables[0];
        if (table.Rows.Count > 0)
        {
            foreach (DataRow row in table.Rows)
            {
                this.carid = this.carid + "," + row["carid"].ToString();
            }
        }
        // For example, carts 4 and 9 with total 37 redirect with totals=37&carid=0,4,9.
        Response.Redirect("order_add02.aspx?memberid=" + Request.QueryString["memberid"] + "&totals=" + this.totalprice.Text.ToString() + "&carid=" + this.carid + "");
    }


}
