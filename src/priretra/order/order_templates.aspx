<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_templates.aspx.cs" Inherits="priretra_order_order_templates" ValidateRequest="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>订单打印模板</title><script type="text/javascript" src="order.js"></script></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td><b>订单打印模板</b></td></tr>
  <%-- FCKeditor is served by no package registry here: a plain text area stands in for it --%>
  <tr bgcolor="#ffffff"><td><textarea id="FCKeditor1" runat="server" rows="20" cols="100"></textarea></td></tr>
  <tr bgcolor="#ffffff"><td align="center"><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" OnClick="ImageButton1_Click" /></td></tr>
</table>
</form>
</body>
</html>
