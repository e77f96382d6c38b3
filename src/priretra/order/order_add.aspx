<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_add.aspx.cs" Inherits="priretra_order_order_add" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>新建订单</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="2"><b>新建订单：选择会员</b></td></tr>
  <tr bgcolor="#ffffff"><td width="15%" align="right">会员登录名：</td><td><input id="keyname" type="text" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查找会员" OnClick="ImageButton1_Click" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">会员：</td><td><asp:DropDownList ID="user" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">下单人：</td><td>
    <asp:RadioButton ID="radio1" runat="server" GroupName="buyer" Checked="True" Text="散客" />
    <asp:RadioButton ID="radio2" runat="server" GroupName="buyer" Text="会员" /></td></tr>
  <tr bgcolor="#ffffff"><td colspan="2" align="center"><asp:ImageButton ID="ImageButton2" runat="server" AlternateText="下一步" OnClick="ImageButton2_Click" /></td></tr>
</table>
</form>
</body>
</html>
