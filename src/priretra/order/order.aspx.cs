/*
 * Admin order list page. It requires the Adminlogin session value. It lists DB_order rows for the
 * current languages value, filtered by query string and search fields, and pages them through
 * GridView1 with custom first, prev, next and last buttons plus a page dropdown. Every paging,
 * search or dropdown postback rebinds through GridViewBind, which rebuilds the query and derives
 * the pager controls from GridView1's PageIndex. Checked rows are matched to their order ids
 * through GridView1.DataKeys at the same index. They can be deleted with their cart rows, moved to
 * the state in the flag field, or passed as an id list to ordera.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class priretra_order : Page
{
    protected HtmlInputText ordercode;
    protected HtmlInputText cname;
    protected HtmlSelect states;
    protected ImageButton ImageButton1;
    protected GridView GridView1;
    protected Label LblRecordCount;
    protected Label LblCurrentIndex;
    protected Label LblPageCount;
    protected LinkButton btnFirst;
    protected LinkButton btnPrev;
    protected LinkButton btnNext;
    protected LinkButton btnLast;
    protected DropDownList ddlCurrentPage;
    /// <summary>
    /// Its posted value, read as Request.Form["flag"], is the target state that ImageButton2_Click
    /// applies to checked orders.
    /// </summary>
    protected HtmlSelect flag;
    protected ImageButton ImageButton2;
    protected ImageButton ImageButton5;
    protected ImageButton ImageButton6;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the admin session value, the whole browser window is sent to the login page and
        // Response.End stops the request, so nothing below runs.
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // The client-side CheckSelect runs before the postback, and returning false cancels it, so
        // these server click handlers only run when that script allows.
        this.ImageButton5.Attributes["onclick"] = "return CheckSelect(true,'del');";
        this.ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'update');";
        this.ImageButton6.Attributes["onclick"] = "return CheckSelect(true,'update');";
        // On postbacks the event handlers rebind the grid instead, and the query-string delete in
        // Bind is only honored on a first load.
        if (!this.IsPostBack)
        {
            this.GridViewBind("");
            this.Bind();
        }
    }

    private void Bind()
    {
        // Here mid is taken as an order id, while GridViewBind reads the same parameter as a
        // member id, and GridViewBind has already run for this request.
        if ((Request.QueryString["mid"] != null) && (Request.QueryString["action"] != null))
        {
            long orderId;
            // Nothing is deleted unless action is exactly "del" and mid parses as a long, but the
            // redirect below still happens for any mid and action pair.
            if ((Request.QueryString["action"].ToString() == "del") && long.TryParse(Request.QueryString["mid"], out orderId))
            {
                string sqlstr = "delete from DB_order where orderid=" + orderId.ToString() + "";
                access.DoSql(sqlstr);

                // The order's DB_Car rows are removed after the order row, each through its own
                // DoSql call.
                string sqlstrs = "delete from DB_Car where orderid=" + orderId.ToString() + "";
                access.DoSql(sqlstrs);
            }
            // Reloading order.aspx without a query string drops mid and action, so refreshing the
            // page cannot repeat the delete.
            Response.Write("<script language='javascript'>window.location.href='order.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Rebuilds the query on each call and binds the whole result, so GridView1 pages it by its
    /// current PageIndex. The labels, pager CommandNames and page dropdown are then derived from
    /// that index.
    /// </summary>
    private void GridViewBind(string Sqlsort)
    {
        string sqlstr = "select * from DB_order where languages=" + info.languages("") + " ";
        long memberId;
        // A numeric mid limits the list to one member's orders with flag=1, while a missing or
        // non-numeric value adds no condition.
        if (long.TryParse(Request.QueryString["mid"], out memberId))
        {
            sqlstr = sqlstr + " and memberid=" + memberId.ToString() + " and flag=1 ";
        }
        long stateId;
        if (long.TryParse(Request.QueryString["state"], out stateId))
        {
            sqlstr = sqlstr + " and states=" + stateId.ToString() + " ";
        }
        // Single quotes are doubled before the text goes inside the SQL string literal, and an
        // empty field adds no condition.
        if (this.ordercode.Value.ToString() != "")
        {
            sqlstr = sqlstr + " and ordercode='" + this.ordercode.Value.ToString().Replace("'", "''") + "' ";
        }
        if (this.cname.Value.ToString() != "")
        {
            sqlstr = sqlstr + " and cname1='" + this.cname.Value.ToString().Replace("'", "''") + "' ";
        }
        // The value -1 means no state filter. If the state query-string filter also applied, both
        // conditions are ANDed.
        if (this.states.Value.ToString() != "-1")
        {
            sqlstr = sqlstr + " and states=" + this.states.Value.ToString() + " ";
        }
        DataTable table = access.GreatDs(sqlstr).Tables[0];
        this.GridView1.DataSource = table.DefaultView;
        this.GridView1.DataBind();
        // Labels are 1-based, so PageIndex 0 shows as page 1.
        this.LblCurrentIndex.Text = "当前第 " + (this.GridView1.PageIndex + 1).ToString() + "页";
        this.LblPageCount.Text = "共 " + this.GridView1.PageCount.ToString() + "页";
        this.LblRecordCount.Text = "总计 " + table.Rows.Count.ToString() + "个记录";
        // With no rows, every pager button and label is hidden. With exactly one page, only the
        // buttons are hidden and the labels stay.
        if (table.Rows.Count == 0)
        {
            this.btnFirst.Visible = false;
            this.btnPrev.Visible = false;
            this.btnNext.Visible = false;
            this.btnLast.Visible = false;
            this.LblCurrentIndex.Visible = false;
            this.LblPageCount.Visible = false;
            this.LblRecordCount.Visible = false;
        }
        else if (this.GridView1.PageCount == 1)
        {
            this.btnFirst.Visible = false;
            this.btnPrev.Visible = false;
            this.btnNext.Visible = false;
            this.btnLast.Visible = false;
        }
        this.btnFirst.CommandName = "1";
        // Each CommandName holds a 1-based target page that PagerButtonClick converts back. For
        // example, PageIndex 2 (page 3) gives Prev "2" and Next "4", and on page 1 Prev stays "1".
        this.btnPrev.CommandName = (this.GridView1.PageIndex == 0) ? "1" : this.GridView1.PageIndex.ToString();
        // With a single page, Next points at page 1 itself.
        this.btnNext.CommandName = (this.GridView1.PageCount == 1) ? this.GridView1.PageCount.ToString() : (this.GridView1.PageIndex + 2).ToString();
        this.btnLast.CommandName = this.GridView1.PageCount.ToString();
        // The dropdown is refilled with pages 1..PageCount on every bind, so its item index equals
        // the zero-based PageIndex.
        this.ddlCurrentPage.Items.Clear();
        if (this.GridView1.PageCount > 0)
        {
            for (int i = 1; i <= this.GridView1.PageCount; i++)
            {
                this.ddlCurrentPage.Items.Add(i.ToString());
            }
            this.ddlCurrentPage.SelectedIndex = this.GridView1.PageIndex;
        }
    }

    protected void PagerButtonClick(object sender, EventArgs e)
    {
        // Subtracting 1 turns the 1-based CommandName into GridView's zero-based index before
        // rebinding.
        this.GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
        this.GridViewBind("");
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only rows that contain CheckBox1 are formatted. Cells are addressed by position, so
        // these indexes depend on the column order in the grid markup.
        if ((e.Row.RowType == DataControlRowType.Header) || (e.Row.RowType == DataControlRowType.DataRow))
        {
            CheckBox box = (CheckBox)e.Row.FindControl("CheckBox1");
            if (box != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Cells[1].Width = 80;
                    // Cell 4 arrives holding a payment id, which is looked up in DB_Pay and
                    // replaced by payauthor; it keeps the raw id when no row matches. This issues
                    // one query per data row.
                    string sqlstr = "select payauthor from DB_Pay where payid=" + e.Row.Cells[4].Text + "";
                    DataTable table = access.GreatDs(sqlstr).Tables[0];
                    if (table.Rows.Count > 0)
                    {
                        e.Row.Cells[4].Text = table.Rows[0][0].ToString();
                    }
                    // The amount in cell 5 gets the value info.info1 returns for "shophuobi" as a
                    // prefix and a fixed suffix.
                    e.Row.Cells[5].Text = info.info1("", "shophuobi") + e.Row.Cells[5].Text + " 元";
                    // State codes "0" through "3" in cell 7 are replaced with display text, and
                    // any other value is shown unchanged.
                    if (e.Row.Cells[7].Text.ToString() == "0")
                    {
                        e.Row.Cells[7].Text = "订单未受理";
                    }
                    if (e.Row.Cells[7].Text.ToString() == "1")
                    {
                        e.Row.Cells[7].Text = "订单已付款未发货";
                    }
                    if (e.Row.Cells[7].Text.ToString() == "2")
                    {
                        e.Row.Cells[7].Text = "订单已发货订单完成";
                    }
                    if (e.Row.Cells[7].Text.ToString() == "3")
                    {
                        e.Row.Cells[7].Text = "订单已退为无效订单";
                    }
                    // onmouseout restores the background the row style had at bind time, undoing
                    // the hover color that onmouseover sets.
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                }
                else if (e.Row.RowType == DataControlRowType.Header)
                {
                    // The header checkbox toggles every row's box through the client-side
                    // SelectAll.
                    box.Attributes.Add("onclick", "SelectAll(this.checked)");
                }
                // Cell 8 is hidden in the header and in each data row alike.
                e.Row.Cells[8].Visible = false;
            }
        }
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sql = "";
        sql = "select * from DB_order where languages=" + info.languages("") + " ";
        if (Request.QueryString["mid"] != null)
        {
            sql = sql + " and memberid=" + Request.QueryString["mid"] + " and flag=1 ";
        }
        if (Request.QueryString["state"] != null)
        {
            sql = sql + " and states=" + Request.QueryString["state"] + " ";
        }
        if (this.ordercode.Value.ToString() == "")
        {
            sql = sql + " and ordercode='" + this.ordercode.Value.ToString() + "' ";
        }
        if (this.cname.Value.ToString() == "")
        {
            sql = sql + " and cname1='" + this.cname.Value.ToString() + "' ";
        }
        if (this.states.Value.ToString() == "")
        {
            sql = sql + " states=" + this.states.Value.ToString() + " ";
        }
        this.GridViewBind(sql);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The dropdown's selected index maps straight to the zero-based page, because its items
        // were added in order as 1..PageCount.
        this.GridView1.PageIndex = this.ddlCurrentPage.SelectedIndex;
        this.GridViewBind("");
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // GridViewBind reads ordercode, cname and states directly, so rebinding applies the new
        // search while PageIndex stays at its current value.
        this.GridViewBind("");
    }
    /// <summary>
    /// Row i and DataKeys[i] refer to the same grid row, so only checked orders on the current page
    /// change.
    /// </summary>
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        for (int i = 0; i <= (this.GridView1.Rows.Count - 1); i++)
        {
            CheckBox box = (CheckBox)this.GridView1.Rows[i].FindControl("CheckBox1");
            if (box.Checked)
            {
                // States 1 and 2 first credit scores, but only for orders whose scoretype is still
                // "0". The update below sets scoretype=1, so repeating the action on the same
                // order credits nothing more.
                if ((this.Request.Form["flag"].ToString() == "1") || (this.Request.Form["flag"].ToString() == "2"))
                {
                    string sqlstr = "select memberid,ordercode,orderscore,scoreprice,scoretype from DB_Order where orderid=" + this.GridView1.DataKeys[i].Value.ToString() + "";
                    DataTable table = access.GreatDs(sqlstr).Tables[0];
                    if ((table.Rows.Count > 0) && (table.Rows[0]["scoretype"].ToString() == "0"))
                    {
                        // For example, orderscore 100 and scoreprice 30 add 70 to score1, subtract
                        // 30 from score2 and add 100 to score3. Rows[0][0] is memberid, the first
                        // selected column.
                        sqlstr = "Update DB_Member set score1=score1+" + (Convert.ToInt32(table.Rows[0]["orderscore"]) - Convert.ToInt32(table.Rows[0]["scoreprice"])) + ",score2=score2-" + Convert.ToInt32(table.Rows[0]["scoreprice"]) + ",score3=score3+" + Convert.ToInt32(table.Rows[0]["orderscore"]) + " where memberid=" + table.Rows[0][0].ToString();
                        access.DoSql(sqlstr);
                        // A DB_Score row logs the credited orderscore with the order code and the
                        // current server time.
                        sqlstr = "insert into DB_Score (memberid,scorename,scoreprice,content,updatetime,scoretype) values (" + table.Rows[0][0].ToString() + ",'订单赠积分：" + table.Rows[0]["ordercode"].ToString() + "','+" + table.Rows[0]["orderscore"].ToString() + "','赠积分：" + table.Rows[0]["orderscore"].ToString() + "','" + DateTime.Now.ToString() + "',0)";
                        access.DoSql(sqlstr);
                    }
                }
                int stateValue;
                // Any numeric flag updates the state and marks scoretype=1, including values other
                // than 1 and 2, while a non-numeric flag leaves the order untouched.
                if (int.TryParse(this.Request.Form["flag"], out stateValue))
                {
                    string updateSql = "Update DB_order set states=" + stateValue.ToString() + ",scoretype=1 where orderid=" + this.GridView1.DataKeys[i].Value.ToString() + "";
                    access.DoSql(updateSql);
                }
            }
        }
        // Reloading order.aspx afresh rebuilds the list from its first load.
        Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
        Response.End();
    }
    /// <summary>
    /// Deletes each checked order on the current page together with its DB_car rows, then reloads
    /// the list.
    /// </summary>
    protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
    {
        for (int i = 0; i <= (this.GridView1.Rows.Count - 1); i++)
        {
            CheckBox box = (CheckBox)this.GridView1.Rows[i].FindControl("CheckBox1");
            if (box.Checked)
            {
                string sql = "delete from DB_order where orderid=" + this.GridView1.DataKeys[i].Value.ToString() + "";
                access.DoSql(sql);
                sql = "delete from DB_car where orderid=" + this.GridView1.DataKeys[i].Value.ToString() + "";
                access.DoSql(sql);
            }
        }
        Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
        Response.End();
    }
    protected void ImageButton6_Click(object sender, ImageClickEventArgs e)
    {
        // The list is seeded with "0" so it is never empty, and checked ids are appended after
        // commas. For example, checking orders 12 and 15 gives "0,12,15".
        string orderIds = "0";
        for (int i = 0; i <= (this.GridView1.Rows.Count - 1); i++)
        {
            CheckBox box = (CheckBox)this.GridView1.Rows[i].FindControl("CheckBox1");
            if (box.Checked)
            {
                orderIds = orderIds + "," + this.GridView1.DataKeys[i].Value.ToString();
            }
        }
        // This window reloads the list while ordera.aspx opens in a new window with the id list as
        // oid.
        Response.Write("<script language=javascript>window.location.href='order.aspx';window.open('ordera.aspx?oid=" + orderIds + "');</script>");
        Response.End();
    }
}
