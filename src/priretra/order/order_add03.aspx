<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_add03.aspx.cs" Inherits="priretra_order_order_add03" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server"><title>新建订单：支付方式</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="3"><b>新建订单：选择支付方式</b></td></tr>
  <%= payinfo %>
  <tr bgcolor="#ffffff"><td colspan="3" align="center">
    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="确定" OnClick="ImageButton2_Click" />
    <asp:ImageButton ID="ImageButton3" runat="server" AlternateText="返回订单列表" OnClick="ImageButton3_Click" /></td></tr>
</table>
</form>
</body>
</html>
