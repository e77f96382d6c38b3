/*
 * Admin step where a payment method is chosen for an existing order. On first load with an
 * orderid, the active DB_Pay rows are bound to DataList1, each item holding a rbttruck radio
 * button; SetFalseone keeps only the clicked radio checked, and the item-bound handler checks the
 * first radio when it is unchecked. ImageButton2 stores the checked radio's GroupName as the
 * order's pay value and moves to order_add05.aspx, while the other buttons go back to
 * order_add03.aspx or order.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class priretra_order_order_add04:System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
        // On postbacks the list is not rebound, so the radios keep their posted state for the
        // click handlers.
        if (!IsPostBack)
        {
            if (Request.QueryString["orderid"] != null)
            {
                Bind();
            }
        }
    }
    private static string SafeNumber(string value)
    {
        if (string.IsNullOrEmpty(value)) return value;
        return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[0-9.,\-]+$") ? value : "0";
    }
    private void Bind()
    {
        string sql = "select * from DB_Pay where flag=1";
        
        DataSet ds = access.GreatDs(sql);
        DataList1.DataSource = ds;
        DataList1.DataBind();
    }
    // 刷新datalist以后用于设置某一个radiobutton为true
    public void SetFalseone(System.Object sender, System.EventArgs e)
    {
        // The cast assumes the radio sits directly inside its DataListItem, whose ItemIndex marks
        // the item to leave checked.
        RadioButton rb = (RadioButton)sender;
        DataListItem dli = (DataListItem)rb.Parent;
        for (int i = 0; i < DataList1.Items.Count; i++)
        {
            if (i != dli.ItemIndex)
            {
                RadioButton rbt = (RadioButton)DataList1.Items[i].FindControl("rbttruck");
                rbt.Checked = false;
            }
        }
    }
    //当选中状态为false的时候强制选择某一个radiobutton为选定状态
    public void DataList_ItemDataBound(System.Object sender, DataListItemEventArgs e)
    {
        // Header, footer and separator items are skipped.
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            string check = "0";
            int j = 0;
            //让DataList中的rbt为true
            for (int i = 0; i < DataList1.Items.Count; i++)
            {
                RadioButton rbt = (RadioButton)DataList1.Items[i].FindControl("rbttruck");
                if (rbt.Checked == true)
                {
                    check = "1";
                }
                // This break is unconditional, so only the first entry of Items is inspected; with
                // no items yet, check stays "0".
                break;
            }
            if (check == "0")
            {

                for (int i = 0; i < DataList1.Items.Count; i++)
                {
                    // j stays 0, so the first item's radio is the one checked, and the break
                    // limits this to one pass.
                    RadioButton rbt1 = (RadioButton)DataList1.Items[j].FindControl("rbttruck");
                    rbt1.Checked = true;
                    break;
                }
            }
        }
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        if (Request.QueryString["orderid"] != null)
        {
            // Clearing payid first makes the null check below detect a missing choice instead of a
            // value left from an earlier submit.
            Session.Remove("payid");
            foreach (Control ctl in DataList1.Controls)
            {
                RadioButton rb = (RadioButton)ctl.FindControl("rbttruck");
                // If several radios are checked, the last one found wins.
                if (rb.Checked==true)
                {
                    Session["payid"] = rb.GroupName;
                }
            }
            if (Session["payid"] == null)
            {
                Response.Write("<script language='javascript'>alert('请选择支付方式！');window.location.href='order_add04.aspx?orderid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["orderid"]) + "';</script>");
                Response.End();
                return;
            }
            string sql1 = "update DB_Order set pay=" + Session["payid"] + " where orderid=" + SafeNumber(Request.QueryString["orderid"]) + "";
            access.DoSql(sql1);
            Response.Write("<script language='javascript'>window.location.href='order_add05.aspx?orderid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["orderid"]) + "';</script>");
            Response.End();
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script language='javascript'>window.location.href='order_add03.aspx?orderid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["orderid"]) + "';</script>");
        Response.End();
    }
    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        Response.Write("<script language='javascript'>window.location.href='order.aspx';</script>");
        Response.End();
    }
}
