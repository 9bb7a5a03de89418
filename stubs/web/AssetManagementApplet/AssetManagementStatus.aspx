<%-- Stand-in for the platform: tells that an asset was saved and offers to open it. --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Status</title></head>
<body>
<form id="wxForm" runat="server">
<p><wx:Label ID="lblMessage" runat="server" /> <wx:Label ID="lblAssetID" runat="server" /></p>
<wx:Button ID="btnView" runat="server" Text="View" Rule="OpenInfoViewer" />
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="CloseRule" />
</form>
</body>
</html>
