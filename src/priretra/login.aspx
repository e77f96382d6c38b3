<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="priretra_login" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
<table width="360" border="0" align="center" cellpadding="4" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td colspan="2" align="center"><b>管理员登录</b></td></tr>
  <tr bgcolor="#ffffff"><td align="right">用户名：</td><td><input id="adminname" type="text" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td align="right">密　码：</td><td><input id="adminpass" type="password" runat="server" /></td></tr>
  <tr bgcolor="#ffffff"><td colspan="2" align="center"><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="登录" OnClick="ImageButton1_Click" /></td></tr>
</table>
</form>
</body>
</html>
