<%-- Stand-in for the platform: asks before the viewer's asset is expired. --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Expire Asset</title></head>
<body>
<form id="wxForm" runat="server">
<p>Expire this asset? It is expired today, by you.</p>
<wx:Button ID="btnYes" runat="server" Text="Yes" Rule="OnConfirmYes" />
<wx:Button ID="btnNo" runat="server" Text="No" Rule="OnConfirmNo" />
</form>
</body>
</html>
