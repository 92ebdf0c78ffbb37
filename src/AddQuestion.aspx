<%@ Page Language="C#" AutoEventWireup="true" Inherits="Questions.QuestionsAdd" %>
<html>
<head><meta charset="utf-8" /></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<asp:Label ID="Label1" runat="server" Text="问题描述" /> <asp:TextBox ID="TextBoxDesc" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="解决方案" /> <asp:TextBox ID="TextBoxSlouction" runat="server" /><br />
<asp:Label ID="Label3" runat="server" Text="设备" /> <asp:TextBox ID="TextBoxDevice" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="设备品牌" /> <asp:TextBox ID="TextBoxDeviceBand" runat="server" /><br />
<asp:Label ID="Label5" runat="server" Text="设备型号" /> <asp:TextBox ID="TextBoxDeviceType" runat="server" /><br />
<asp:Label ID="Label6" runat="server" Text="问题类型" /> <asp:TextBox ID="TextBoxQuestionType" runat="server" /><br />
<asp:Label ID="Label7" runat="server" Text="软件名称" /> <asp:TextBox ID="TextBoxSoftWareName" runat="server" /><br />
<asp:Label ID="Label8" runat="server" Text="提交版本" /> <asp:TextBox ID="TextBoxCommitVersion" runat="server" /><br />
<asp:Label ID="Label9" runat="server" Text="解决版本" /> <asp:TextBox ID="TextBoxResoverVersion" runat="server" /><br />
<asp:Label ID="Label10" runat="server" Text="医院" /> <asp:TextBox ID="TextBoxHospital" runat="server" /><br />
<asp:Label ID="Label11" runat="server" Text="解决人" /> <asp:TextBox ID="TextBoxResover" runat="server" /><br />
<asp:Label ID="Label12" runat="server" Text="日期" /> <asp:Calendar ID="Calendar1" runat="server" />
<asp:Label ID="Label13" runat="server" Text="备注" /> <asp:TextBox ID="TextBoxComment" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="清空" OnClick="Button2_Click" />
</asp:Panel>
</form>
</body>
</html>
