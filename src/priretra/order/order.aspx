<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order.aspx.cs" Inherits="priretra_order" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>订单管理</title><script type="text/javascript" src="order.js"></script></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td><b>订单管理</b> <a href="order_add.aspx">新建订单</a> <a href="order_query.aspx">订单查询</a> <a href="order_templates.aspx">订单打印模板</a></td></tr>
  <tr bgcolor="#ffffff"><td>
    订单号：<input id="ordercode" type="text" runat="server" />
    收货人：<input id="cname" type="text" runat="server" />
    状态：<select id="states" runat="server">
      <option value="-1">全部</option>
      <option value="0">订单未受理</option>
      <option value="1">订单已付款未发货</option>
      <option value="2">订单已发货订单完成</option>
      <option value="3">订单已退为无效订单</option>
    </select>
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查询" OnClick="ImageButton1_Click" />
  </td></tr>
</table>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="orderid" AllowPaging="True" PageSize="10"
  Width="100%" CellPadding="3" BackColor="#cccccc" GridLines="None" CellSpacing="1" RowStyle-BackColor="#ffffff" HeaderStyle-BackColor="#eeeeee"
  OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
  <PagerSettings Visible="False" />
  <Columns>
    <asp:TemplateField>
      <HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate>
      <ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate>
    </asp:TemplateField>
    <asp:HyperLinkField HeaderText="订单号" DataTextField="ordercode" DataNavigateUrlFields="orderid" DataNavigateUrlFormatString="orders.aspx?oid={0}" />
    <asp:BoundField HeaderText="收货人" DataField="cname1" />
    <asp:BoundField HeaderText="下单时间" DataField="ordertime" />
    <asp:BoundField HeaderText="支付方式" DataField="pay" />
    <asp:BoundField HeaderText="订单金额" DataField="totalprice" />
    <asp:HyperLinkField HeaderText="删除" Text="删除" DataNavigateUrlFields="orderid" DataNavigateUrlFormatString="order.aspx?mid={0}&amp;action=del" />
    <asp:BoundField HeaderText="订单状态" DataField="states" />
    <asp:BoundField DataField="orderid" />
  </Columns>
</asp:GridView>
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#ffffff"><td>
    <asp:Label ID="LblRecordCount" runat="server" /> <asp:Label ID="LblCurrentIndex" runat="server" /> <asp:Label ID="LblPageCount" runat="server" />
    <asp:LinkButton ID="btnFirst" runat="server" Text="首页" OnClick="PagerButtonClick" />
    <asp:LinkButton ID="btnPrev" runat="server" Text="上一页" OnClick="PagerButtonClick" />
    <asp:LinkButton ID="btnNext" runat="server" Text="下一页" OnClick="PagerButtonClick" />
    <asp:LinkButton ID="btnLast" runat="server" Text="尾页" OnClick="PagerButtonClick" />
    转到第<asp:DropDownList ID="ddlCurrentPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />页
  </td></tr>
  <tr bgcolor="#ffffff"><td>
    选中的订单设为：<select id="flag" runat="server">
      <option value="0">订单未受理</option>
      <option value="1">订单已付款未发货</option>
      <option value="2">订单已发货订单完成</option>
      <option value="3">订单已退为无效订单</option>
    </select>
    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="更新状态" OnClick="ImageButton2_Click" />
    <asp:ImageButton ID="ImageButton5" runat="server" AlternateText="删除" OnClick="ImageButton5_Click" />
    <asp:ImageButton ID="ImageButton6" runat="server" AlternateText="打印" OnClick="ImageButton6_Click" />
  </td></tr>
</table>
</form>
</body>
</html>
