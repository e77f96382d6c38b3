<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_add05.aspx.cs" Inherits="priretra_order_order_add05" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>确认订单</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td><b>确认订单：商品清单</b></td></tr>
</table>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3" BackColor="#cccccc" GridLines="None" CellSpacing="1"
  RowStyle-BackColor="#ffffff" HeaderStyle-BackColor="#eeeeee" OnRowDataBound="GridView1_RowDataBound">
  <Columns>
    <asp:TemplateField HeaderText="商品名称"><ItemTemplate><asp:Label ID="proname" runat="server" Text='<%# Eval("proname") %>' /></ItemTemplate></asp:TemplateField>
    <asp:BoundField HeaderText="单价" DataField="price" />
    <asp:BoundField HeaderText="数量" DataField="pronum" />
    <asp:BoundField DataField="carid" />
    <asp:BoundField DataField="typeid" />
    <asp:BoundField DataField="proid" />
    <asp:BoundField HeaderText="小计" DataField="sumprice" />
    <asp:TemplateField HeaderText="发货时间"><ItemTemplate><asp:Label ID="Labeltime" runat="server" /></ItemTemplate></asp:TemplateField>
  </Columns>
</asp:GridView>
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="2"><b>收货信息</b></td></tr>
  <tr bgcolor="#ffffff"><td width="15%" align="right">收货人：</td><td><asp:Label ID="cname" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货地址：</td><td><asp:Label ID="address" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">邮编：</td><td><asp:Label ID="post" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">电话：</td><td><asp:Label ID="tel" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">配送方式：</td><td><asp:Label ID="shipping" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">支付方式：</td><td><asp:Label ID="payname" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">送货时间：</td><td><asp:RadioButtonList ID="huotype" runat="server" RepeatDirection="Horizontal">
    <asp:ListItem Selected="True">工作日、双休日与节假日均可送货</asp:ListItem>
    <asp:ListItem>只工作日送货(双休日、节假日不送货)</asp:ListItem>
    <asp:ListItem>只双休日、节假日送货(工作日不送货)</asp:ListItem>
  </asp:RadioButtonList>
    预计 <asp:Label ID="Labeltimes1" runat="server" /> 至 <asp:Label ID="Labeltimes" runat="server" /> 送达</td></tr>
  <tr bgcolor="#eeeeee"><td colspan="2"><b>优惠卡</b></td></tr>
  <tr bgcolor="#ffffff"><td align="right">卡号：</td><td><input id="cardcode" type="text" runat="server" />
    密码：<input id="cardpas" type="password" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="使用优惠卡" OnClick="ImageButton1_Click" />
    <asp:Label ID="Labelcard" runat="server" /></td></tr>
  <tr bgcolor="#eeeeee"><td colspan="2"><b>订单金额</b></td></tr>
  <tr bgcolor="#ffffff"><td colspan="2">
    商品总价：<asp:Label ID="totalprice" runat="server" />（<asp:Label ID="totalprice1" runat="server" Text="0" />）
    + 配送费：<asp:Label ID="shippingprice1" runat="server" Text="0" />
    + 保价费：<asp:Label ID="bao" runat="server" Text="0" />
    + 支付手续费：<asp:Label ID="payprice" runat="server" Text="0" />
    - 配送优惠：<asp:Label ID="shippingprice2" runat="server" Text="0" />
    - 优惠卡：<asp:Label ID="cardprice" runat="server" Text="0" />
    = 应付总额：<asp:Label ID="totalprices" runat="server" />（<asp:Label ID="totalprices1" runat="server" Text="0" />） 元</td></tr>
  <tr bgcolor="#ffffff"><td colspan="2" align="center"><asp:ImageButton ID="ImageButton3" runat="server" AlternateText="确认订单" OnClick="ImageButton3_Click" /></td></tr>
</table>
</form>
</body>
</html>
