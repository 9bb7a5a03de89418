<%-- Stand-in for the platform: asks whether an asset with no location takes the stored location of its address. --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Asset Location Information</title></head>
<body>
<form id="wxForm" runat="server">
<p>The address has a stored location. Use it for this asset?</p>
<wx:Button ID="btnYes" runat="server" Text="Yes" Rule="OnAssetLocationInfoPopupYes" />
<wx:Button ID="btnNo" runat="server" Text="No" Rule="OnAssetLocationInfoPopupNo" />
<wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="DefaultCancelRule" />
</form>
</body>
</html>
