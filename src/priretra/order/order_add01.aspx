<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_add01.aspx.cs" Inherits="priretra_order_order_add01" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server"><title>新建订单：选择商品</title><script type="text/javascript" src="order.js"></script></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td><b>新建订单：购物车</b></td></tr>
</table>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="carid"
  Width="100%" CellPadding="3" BackColor="#cccccc" GridLines="None" CellSpacing="1" RowStyle-BackColor="#ffffff" HeaderStyle-BackColor="#eeeeee"
  OnRowDataBound="GridView1_RowDataBound">
  <Columns>
    <asp:TemplateField>
      <HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate>
      <ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate>
    </asp:TemplateField>
    <asp:BoundField HeaderText="商品名称" DataField="proname" />
    <asp:BoundField HeaderText="商品编号" DataField="procode" />
    <asp:TemplateField HeaderText="单价"><ItemTemplate><asp:TextBox ID="TextBox1" runat="server" Width="60" Text='<%# Eval("price") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="数量"><ItemTemplate><asp:TextBox ID="TextBox2" runat="server" Width="40" Text='<%# Eval("pronum") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="备注"><ItemTemplate><asp:TextBox ID="TextBox3" runat="server" Text='<%# Eval("contents") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField HeaderText="金额" DataField="price" />
    <asp:BoundField DataField="pronum" />
    <asp:TemplateField HeaderText="删除"><ItemTemplate><a href='order_add01.aspx?memberid=<%# Server.HtmlEncode(Request.QueryString["memberid"]) %>&amp;cid=<%# Eval("carid") %>&amp;action=del'>删除</a></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#ffffff"><td colspan="2"><asp:Button ID="Button2" runat="server" Text="更新选中的商品" OnClick="Button2_Click" />
    合计：<asp:Label ID="totalprice" runat="server" /> 元</td></tr>
  <tr bgcolor="#eeeeee"><td colspan="2"><b>添加商品</b></td></tr>
  <tr bgcolor="#ffffff"><td width="15%" align="right">商品名称或编号：</td><td><input id="keyname" type="text" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查找商品" OnClick="ImageButton1_Click" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">商品：</td><td><asp:DropDownList ID="proid" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">名称：</td><td><asp:Label ID="proname" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">编号：</td><td><asp:Label ID="procode" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">分类：</td><td><asp:Label ID="typeid" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">品牌：</td><td><asp:Label ID="propinpai" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">价格：</td><td><asp:RadioButtonList ID="price" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">数量：</td><td><input id="pronum" type="text" runat="server" value="1" />
    <asp:Button ID="Button1" runat="server" Text="加入购物车" OnClick="Button1_Click" /></td></tr>
  <tr bgcolor="#ffffff"><td colspan="2" align="center"><asp:ImageButton ID="ImageButton2" runat="server" AlternateText="下一步" OnClick="ImageButton2_Click" /></td></tr>
</table>
</form>
</body>
</html>
