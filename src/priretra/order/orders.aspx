<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="orders.aspx.cs" Inherits="priretra_order_orders" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>订单详情</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="4"><b>订单详情</b>
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="上一订单" OnClick="ImageButton1_Click" />
    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="下一订单" OnClick="ImageButton2_Click" /></td></tr>
  <tr bgcolor="#ffffff"><td width="15%" align="right">订单号：</td><td><asp:Label ID="ordercode" runat="server" /></td>
    <td width="15%" align="right">下单人：</td><td><asp:Label ID="memberid" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">下单时间：</td><td><asp:Label ID="ordertime" runat="server" /></td>
    <td align="right">订单状态：</td><td><asp:Label ID="states" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">支付方式：</td><td><asp:Label ID="pay" runat="server" /></td>
    <td align="right">配送方式：</td><td><asp:Label ID="ship" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">积分：</td><td><asp:Label ID="paytime" runat="server" /> 赠送积分：<asp:Label ID="rootin" runat="server" /></td>
    <td align="right">优惠卡：</td><td><asp:Label ID="shiptime" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">订单留言：</td><td colspan="3"><asp:Label ID="orderno" runat="server" /></td></tr>
  <tr bgcolor="#eeeeee"><td colspan="4"><b>收货信息</b></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货人：</td><td><asp:Label ID="cname" runat="server" /></td>
    <td align="right">电子邮件：</td><td><asp:Label ID="email" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货地址：</td><td><asp:Label ID="address" runat="server" /></td>
    <td align="right">邮编：</td><td><asp:Label ID="post" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">电话：</td><td><asp:Label ID="tel" runat="server" /></td>
    <td align="right">手机：</td><td><asp:Label ID="phone" runat="server" /></td></tr>
</table>
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td>商品</td><td align="middle">单价</td><td align="middle">数量</td><td align="middle">小计</td></tr>
  <%= carmsg %>
  <tr bgcolor="#ffffff"><td colspan="4" align="right">商品总价：<%= sumprice %> 元 + 支付手续费：<%= payprice %> 元 + 配送费：<%= shiprice %> 元
    - 优惠卡：<%= cardprice %> 元 - 积分支付：<%= scoreprice %> 元 = 订单总额：<b><%= totalprice %></b> 元</td></tr>
</table>
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#ffffff"><td width="15%" align="right">订单状态：</td><td><select id="states1" runat="server">
      <option value="0">订单未受理</option>
      <option value="1">订单已付款未发货</option>
      <option value="2">订单已发货订单完成</option>
      <option value="3">订单已退为无效订单</option>
    </select></td></tr>
  <tr bgcolor="#ffffff"><td align="right">管理员备注：</td><td><asp:TextBox ID="contents" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
  <tr bgcolor="#ffffff"><td colspan="2" align="center"><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
