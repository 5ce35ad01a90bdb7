<%@ Page Language="C#" Inherits="fa_bu_shang_pin_yi_zhang_tu_pian" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8"><title>上传商品图片</title></head>
<body>
<form id="form2" runat="server">
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
<asp:Label ID="Label1" runat="server"></asp:Label>
</form>
</body></html>
