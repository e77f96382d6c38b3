/*
 * Lists shop orders in a paged, sortable grid filtered by posted search fields, and lets an admin
 * delete orders, change their status or open ordera.aspx for a selection. Page_Load turns away
 * requests without an admin session, wires client-side checks to the three action buttons, and on
 * first load binds the grid and handles a query-string delete. GridViewBind builds the filtered
 * query and also refreshes the pager labels, buttons and page drop-down, so every pager, sort and
 * search handler goes through it. GridView1_RowDataBound rewrites cell text for display. The bulk
 * actions read the checked rows of the current page, take each order id from
 * GridView1.DataKeys[i], then redirect to order.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class priretra_order_orderlist : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the Adminlogin session value the top frame is sent to the login page, and
        // Response.End stops the request so nothing below runs.
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // Each button's click first runs the client function CheckSelect, and a false return
        // cancels the postback; ImageButton6 uses the same 'update' check as the status button.
        ImageButton5.Attributes["onclick"] = "return CheckSelect(true,'del');";
        ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'update');";
        ImageButton6.Attributes["onclick"] = "return CheckSelect(true,'update');";
        // Binding only on the first request keeps posted grid state; postbacks rebind from their
        // own handlers.
        if (!IsPostBack)
        {
            GridViewBind("");
            Bind(); 
        }
    }
    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted SQL literal; null stays null,
    /// which string concatenation turns into an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    /// <summary>
    /// Returns the canonical text of a whole number, or "0" for anything that does not parse as a
    /// long, e.g. " 42" gives "42" and "4a" gives "0".
    /// </summary>
    private static string SqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "0";
    }
    /// <summary>
    /// Acts on links carrying both mid and action: action=del removes the order and its DB_Car
    /// rows, and any other action does nothing but still redirects.
    /// </summary>
    private void Bind()
    {
        if (Request.QueryString["mid"] != null && Request.QueryString["action"] != null)
        {
            if (Request.QueryString["action"].ToString() == "del")
            {

                string strsql = "delete from DB_order where orderid=" + SqlNumber(Request.QueryString["mid"].ToString()) + "";
                access.DoSql(strsql);
                strsql = "delete from DB_Car where orderid=" + SqlNumber(Request.QueryString["mid"].ToString()) + "";
                access.DoSql(strsql);
            }

            // The redirect target has no query string, so reloading the page cannot repeat the
            // delete.
            Response.Write("<script language='javascript'>window.location.href='order.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// A non-empty Sqlsort replaces the whole query built here, which is how GridView1_Sorting
    /// passes its ordered query; with "" the posted form filters are applied.
    /// </summary>
    private void GridViewBind(String Sqlsort)
    {
        string strsql;
        strsql = "select * from DB_order where languages="+info.languages("")+" ";
        // Text filters match exactly, not by pattern, and are added only when the field differs
        // from the empty string.
        if (Request.Form["ordercode"] != "")
        {
            strsql = strsql + " and ordercode='" + SqlText(Request.Form["ordercode"]) + "' ";
        }
        // states is tested against null rather than "", so any posted value adds a condition, and
        // an empty or non-numeric one becomes states=0.
        if (Request.Form["states"] != null)
        {
            strsql = strsql + " and states=" + SqlNumber(Request.Form["states"]) + " ";
        }
        if (Request.Form["cname"] != "")
        {
            strsql = strsql + " and cname='" + SqlText(Request.Form["cname"]) + "' ";
        }
        if (Request.Form["cname1"] != "")
        {
            strsql = strsql + " and cname1='" + SqlText(Request.Form["cname1"]) + "' ";
        }
        if (Request.Form["address"] != "")
        {
            strsql = strsql + " and address1='" + SqlText(Request.Form["address"]) + "' ";
        }
        if (Request.Form["post"] != "")
        {
            strsql = strsql + " and post1='" + SqlText(Request.Form["post"]) + "' ";
        }
        if (Request.Form["tel"] != "")
        {
            strsql = strsql + " and tel1='" + SqlText(Request.Form["tel"]) + "' ";
        }
        if (Request.Form["phone"] != "")
        {
            strsql = strsql + " and phone1='" + SqlText(Request.Form["phone"]) + "' ";
        }
        // ship and pay treat "0" as no filter, e.g. ship=3 adds "and ship=3".
        if (Request.Form["ship"] != "0")
        {
            strsql = strsql + " and ship=" + SqlNumber(Request.Form["ship"]) + " ";
        }
        if (Request.Form["pay"] != "0")
        {
            strsql = strsql + " and pay=" + SqlNumber(Request.Form["pay"]) + " ";
        }
        if (Sqlsort != "")
        {
            strsql = Sqlsort;
        }

        DataTable dt = access.GreatDs(strsql).Tables[0];
        this.GridView1.DataSource = dt.DefaultView;
        this.GridView1.DataBind();  //执行一次数据绑定,页面显示数据
        // PageIndex is zero-based, so the label shows PageIndex+1; the record count comes from the
        // whole DataTable, not just the visible page.
        this.LblCurrentIndex.Text = "当前第 " + (this.GridView1.PageIndex + 1).ToString() + "页";
        this.LblPageCount.Text = "共 " + this.GridView1.PageCount + "页";
        this.LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
        // With no rows the pager buttons and labels are hidden; with a single page only the
        // buttons are hidden.
        if (dt.Rows.Count == 0)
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
        // CommandName holds the one-based target page that PagerButtonClick turns back into an
        // index, e.g. on PageIndex 2 (page 3) Prev gets "2" and Next gets "4".
        this.btnFirst.CommandName = "1";
        this.btnPrev.CommandName = this.GridView1.PageIndex == 0 ? "1" : this.GridView1.PageIndex.ToString();
        this.btnNext.CommandName = this.GridView1.PageCount == 1 ? this.GridView1.PageCount.ToString() : (this.GridView1.PageIndex + 2).ToString();

        this.btnLast.CommandName = this.GridView1.PageCount.ToString();

        // One entry is added per page, starting at page 1, so SelectedIndex equals the zero-based
        // PageIndex, which DropDownList1_SelectedIndexChanged relies on.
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
        // Subtracting one turns the one-based CommandName into the zero-based PageIndex before
        // rebinding.
        this.GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
        GridViewBind("");
    }

    /// <summary>
    /// Works by column position, so these indexes must match the column order in the markup: cell 4
    /// holds a pay id, cell 5 the amount, cell 7 the status code, and cell 8 is hidden.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox c1 = (CheckBox)e.Row.FindControl("CheckBox1");

            // Only header and data rows that contain CheckBox1 are changed.
            if (c1 != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Cells[1].Width = 80;

                    // Runs one DB_Pay lookup per data row; when no row matches, the raw id stays
                    // in the cell.
                    String strsql = "select payauthor from DB_Pay where payid=" + e.Row.Cells[4].Text + "";
                    DataTable dt1 = access.GreatDs(strsql).Tables[0];
                    if (dt1.Rows.Count > 0)
                    {
                        e.Row.Cells[4].Text = dt1.Rows[0][0].ToString();
                    }

                    // Prefixes the amount with the shophuobi value from info.info1 and appends a
                    // currency suffix.
                    e.Row.Cells[5].Text = info.info1("","shophuobi") + e.Row.Cells[5].Text + " 元";
                    // Codes 0 to 3 become status text, and any other value is shown unchanged. The
                    // checks run one after another on the same cell, which works because no
                    // replacement text equals a later code.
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
                    // Mouse-out restores the inline background colour read at bind time;
                    // mouse-over sets a light grey.
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                }
                else if (e.Row.RowType == DataControlRowType.Header)
                {
                    c1.Attributes.Add("onclick", "SelectAll(this.checked)");
                }
                // Hiding cell 8 in both header and data rows keeps the columns aligned.
                e.Row.Cells[8].Visible = false;
            }
        }
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {

        // Rebuilds the same filters as GridViewBind and appends the sort expression; GridViewBind
        // then runs this text instead of its own query, and the page index is left as it was.
        string strsql = "";
        strsql = "select * from DB_order where languages="+info.languages("")+" ";
        if (Request.Form["ordercode"] != "")
        {
            strsql = strsql + " and ordercode='" + SqlText(Request.Form["ordercode"]) + "' ";
        }
        if (Request.Form["states"] != null)
        {
            strsql = strsql + " and states=" + SqlNumber(Request.Form["states"]) + " ";
        }
        if (Request.Form["cname"] != "")
        {
            strsql = strsql + " and cname='" + SqlText(Request.Form["cname"]) + "' ";
        }
        if (Request.Form["cname1"] != "")
        {
            strsql = strsql + " and cname1='" + SqlText(Request.Form["cname1"]) + "' ";
        }
        if (Request.Form["address"] != "")
        {
            strsql = strsql + " and address1='" + SqlText(Request.Form["address"]) + "' ";
        }
        if (Request.Form["post"] != "")
        {
            strsql = strsql + " and post1='" + SqlText(Request.Form["post"]) + "' ";
        }
        if (Request.Form["tel"] != "")
        {
            strsql = strsql + " and tel1='" + SqlText(Request.Form["tel"]) + "' ";
        }
        if (Request.Form["phone"] != "")
        {
            strsql = strsql + " and phone1='" + SqlText(Request.Form["phone"]) + "' ";
        }
        if (Request.Form["ship"] != "0")
        {
            strsql = strsql + " and ship=" + SqlNumber(Request.Form["ship"]) + " ";
        }
        if (Request.Form["pay"] != "0")
        {
            strsql = strsql + " and pay=" + SqlNumber(Request.Form["pay"]) + " ";
        }

        GridViewBind(strsql + " order by " + e.SortExpression);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The drop-down's index is already the zero-based page index because the list is filled
        // from page 1 up.
        GridView1.PageIndex = this.ddlCurrentPage.SelectedIndex;
        GridViewBind("");
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Search button: rebinding picks up the current form fields as filters.
        GridViewBind("");
    }
    /// <summary>
    /// Sets each checked order's states to the posted flag and scoretype to 1. For flag 1 or 2, an
    /// order whose scoretype is still 0 first credits its member and logs a DB_Score row. Since
    /// scoretype becomes 1 afterwards, repeating the action gives no second credit.
    /// </summary>
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {


        // Rows and DataKeys cover only the current page, and index i names the same order in both.
        for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
        {
            CheckBox c1 = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");

            if (c1.Checked)
            {
                String strsql;

                // Request.Form["flag"] must be posted, since ToString is called on it directly.
                if (Request.Form["flag"].ToString() == "1" || Request.Form["flag"].ToString() == "2")
                {
                    string ssql = "select memberid,ordercode,orderscore,scoreprice,scoretype from DB_Order where orderid=" + GridView1.DataKeys[i].Value + "";
                    DataTable dt = access.GreatDs(ssql).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["scoretype"].ToString() == "0")
                        {
                            // dt.Rows[0][0] is memberid, the first selected column. With
                            // orderscore 50 and scoreprice 20, score1 gains 30, score2 loses 20
                            // and score3 gains 50.
                            strsql = "Update DB_Member set score1=score1+" + (Convert.ToInt32(dt.Rows[0]["orderscore"]) - Convert.ToInt32(dt.Rows[0]["scoreprice"])) + ",score2=score2-" + Convert.ToInt32(dt.Rows[0]["scoreprice"]) + ",score3=score3+" + Convert.ToInt32(dt.Rows[0]["orderscore"]) + " where memberid=" + dt.Rows[0][0].ToString() + "";
                            access.DoSql(strsql);
                            strsql = "insert into DB_Score (memberid,scorename,scoreprice,content,updatetime,scoretype) values (" + dt.Rows[0][0].ToString() + ",'订单赠积分：" + dt.Rows[0]["ordercode"] + "','+" + dt.Rows[0]["orderscore"] + "','赠积分：" + dt.Rows[0]["orderscore"] + "','" + DateTime.Now + "',0)";
                            access.DoSql(strsql);
                        }
                    }
                }
                strsql = "Update DB_order set states=" + SqlNumber(Request.Form["flag"]) + ",scoretype=1 where orderid=" + GridView1.DataKeys[i].Value + "";
                access.DoSql(strsql);
            }
        }
        Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
        Response.End();
    }
    protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
    {
        String strsql;
        // Removes each checked order and its DB_car rows, then sends the page back to order.aspx.
        for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
        {
            CheckBox c1 = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");

            if (c1.Checked)
            {
                strsql = "delete from DB_order where orderid=" + GridView1.DataKeys[i].Value + "";
                access.DoSql(strsql);
                strsql = "delete from DB_car where orderid=" + GridView1.DataKeys[i].Value + "";
                access.DoSql(strsql);
            }
        }
        Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
        Response.End();
    }
    protected void ImageButton6_Click(object sender, ImageClickEventArgs e)
    {
        // Starting with "0" keeps the list from being empty, e.g. checked ids 12 and 15 give
        // "0,12,15".
        string orderids = "0";
        for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
        {
            CheckBox c1 = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");

            if (c1.Checked)
            {
                orderids += "," + GridView1.DataKeys[i].Value;
            }
        }
        // The ids go to ordera.aspx as oid in a new window while this window returns to
        // order.aspx.
        Response.Write("<script language=javascript>window.location.href='order.aspx';window.open('ordera.aspx?oid=" + orderids + "');</script>");
        Response.End();
    }
}
