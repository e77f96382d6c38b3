<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_add02.aspx.cs" Inherits="priretra_order_order_add02" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>新建订单：收货信息</title><script type="text/javascript" src="order.js"></script></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="2"><b>新建订单：收货信息</b></td></tr>
  <tr bgcolor="#ffffff"><td width="15%" align="right">会员地址：</td><td><asp:DropDownList ID="adds" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="使用此地址" OnClick="ImageButton1_Click" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货人：</td><td><input id="cname" type="text" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">电子邮件：</td><td><input id="email" type="text" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货地址：</td><td><input id="address" type="text" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">邮编：</td><td><input id="post" type="text" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">电话：</td><td><input id="tel" type="text" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">手机：</td><td><input id="phone" type="text" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">配送方式：</td><td><%= shipmsg %></td></tr>
  <tr bgcolor="#ffffff"><td align="right">支付方式：</td><td>
    <input name="pay" type="radio" value="1" checked="checked" />银行转账 <input name="pay" type="radio" value="2" />在线支付</td></tr>
  <tr bgcolor="#ffffff"><td colspan="2" align="center">
    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="提交订单" OnClick="ImageButton2_Click" />
    <asp:ImageButton ID="ImageButton3" runat="server" AlternateText="重新订购" OnClick="ImageButton3_Click" /></td></tr>
</table>
</form>
</body>
</html>
