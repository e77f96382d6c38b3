<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_merge.aspx.cs" Inherits="priretra_order_order_merge" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>合并订单</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td><b>合并订单</b></td></tr>
</table>
</form>
</body>
</html>
