<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="order_add04.aspx.cs" Inherits="priretra_order_order_add04" EnableEventValidation="false" %>
<%-- Mono checks each RadioButton that was not posted against event validation and fails; the radios here are each in a group of their own --%>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>支付方式</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#cccccc">
  <tr bgcolor="#eeeeee"><td><b>选择支付方式</b></td></tr>
  <tr bgcolor="#ffffff"><td>
    <asp:DataList ID="DataList1" runat="server" OnItemDataBound="DataList_ItemDataBound">
      <ItemTemplate><asp:RadioButton ID="rbttruck" runat="server" GroupName='<%# Eval("payid") %>' Text='<%# Eval("payname") %>' AutoPostBack="True" OnCheckedChanged="SetFalseone" /></ItemTemplate>
    </asp:DataList>
  </td></tr>
  <tr bgcolor="#ffffff"><td align="center">
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="上一步" OnClick="ImageButton1_Click" />
    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="下一步" OnClick="ImageButton2_Click" />
    <asp:ImageButton ID="ImageButton3" runat="server" AlternateText="取消" OnClick="ImageButton3_Click" /></td></tr>
</table>
</form>
</body>
</html>
