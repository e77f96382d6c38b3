<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ordera.aspx.cs" Inherits="priretra_order_ordera" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>打印订单</title></head>
<body onload="window.print();">
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="4"><b>订单</b> 打印时间：<asp:Label ID="times" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td width="15%" align="right">订单号：</td><td><asp:Label ID="ordercode" runat="server" /></td>
    <td width="15%" align="right">下单人：</td><td><asp:Label ID="memberid" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">下单时间：</td><td><asp:Label ID="ordertime" runat="server" /></td>
    <td align="right">赠送积分：</td><td><asp:Label ID="orderno" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">支付方式：</td><td><asp:Label ID="pay" runat="server" /></td>
    <td align="right">配送方式：</td><td><asp:Label ID="ship" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">积分：</td><td><asp:Label ID="paytime" runat="server" /></td>
    <td align="right">优惠卡：</td><td><asp:Label ID="shiptime" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货人：</td><td><asp:Label ID="cname" runat="server" /></td>
    <td align="right">电话：</td><td><asp:Label ID="tel" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货地址：</td><td><asp:Label ID="address" runat="server" /></td>
    <td align="right">邮编：</td><td><asp:Label ID="post" runat="server" /></td></tr>
</table>
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td>商品</td><td align="middle">单价</td><td align="middle">数量</td><td align="middle">小计</td></tr>
  <%= carmsg %>
  <tr bgcolor="#ffffff"><td colspan="4" align="right">商品总价：<%= sumprice %> 元 + 支付手续费：<%= payprice %> 元 + 配送费：<%= shiprice %> 元
    - 优惠卡：<%= cardprice %> 元 - 积分支付：<%= scoreprice %> 元 = 订单总额：<b><%= totalprice %></b> 元</td></tr>
</table>
</form>
</body>
</html>
