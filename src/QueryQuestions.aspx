<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="Questions.QueryQustions" %>
<html>
<head><meta charset="utf-8" /></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="问题描述" /> <asp:TextBox ID="TextBox1" runat="server" />
<asp:Label ID="Label2" runat="server" Text="解决方案" /> <asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /><br />
<asp:Label ID="Label3" runat="server" Text="设备" /> <asp:TextBox ID="TextBox3" runat="server" />
<asp:Label ID="Label4" runat="server" Text="问题类型" /> <asp:TextBox ID="TextBox4" runat="server" />
<asp:Button ID="Button2" runat="server" Text="导出Excel" OnClick="Button2_Click" />
<asp:GridView ID="GridView1" runat="server" AllowPaging="True" OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDeleting="GridView1_RowDeleting"
    OnRowEditing="GridView1_RowEditing" OnRowCancelingEdit="GridView1_RowCancelingEdit" OnRowUpdating="GridView1_RowUpdating">
<Columns>
<asp:CommandField ShowEditButton="True" />
<asp:CommandField ShowDeleteButton="True" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
