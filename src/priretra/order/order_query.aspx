<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_query.aspx.cs" Inherits="priretra_order_order_query" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>订单查询</title></head>
<body>
<form method="post" action="orderlist.aspx">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="2"><b>订单查询</b>（不填为不限）</td></tr>
  <tr bgcolor="#ffffff"><td width="15%" align="right">订单号：</td><td><input name="ordercode" type="text" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">订单状态：</td><td>
    <input name="states" type="radio" value="0" />订单未受理 <input name="states" type="radio" value="1" />订单已付款未发货
    <input name="states" type="radio" value="2" />订单已发货订单完成 <input name="states" type="radio" value="3" />订单已退为无效订单</td></tr>
  <tr bgcolor="#ffffff"><td align="right">下单人：</td><td><input name="cname" type="text" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货人：</td><td><input name="cname1" type="text" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">收货地址：</td><td><input name="address" type="text" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">邮编：</td><td><input name="post" type="text" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">电话：</td><td><input name="tel" type="text" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">手机：</td><td><input name="phone" type="text" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">配送方式：</td><td><select name="ship"><option value="0">不限</option><%= shipmsg %></select></td></tr>
  <tr bgcolor="#ffffff"><td align="right">支付方式：</td><td><select name="pay"><option value="0">不限</option><%= payinfo %></select></td></tr>
  <tr bgcolor="#ffffff"><td colspan="2" align="center"><input type="submit" value="查询" /></td></tr>
</table>
</form>
</body>
</html>
