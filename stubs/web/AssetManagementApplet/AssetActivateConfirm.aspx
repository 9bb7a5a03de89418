<%-- Stand-in for the platform: asks before the viewer's asset is activated. --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Activate Asset</title></head>
<body>
<form id="wxForm" runat="server">
<p>Activate this asset? Its expiry is cleared.</p>
<wx:Button ID="btnYes" runat="server" Text="Yes" Rule="OnConfirmYes" />
<wx:Button ID="btnNo" runat="server" Text="No" Rule="OnConfirmNo" />
</form>
</body>
</html>
