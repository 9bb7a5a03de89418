<%-- Stand-in for the platform: view of AddressViewerApplet (one address, read-only; Close returns its key). --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Address</title></head>
<body>
<form id="wxForm" runat="server">
  <wx:Label ID="lblHouseNumber" runat="server" Bind="Address.HouseNumber" />
  <wx:Label ID="lblStreetName" runat="server" Bind="Address.StreetName" />
  <wx:Label ID="lblCity" runat="server" Bind="Address.City" />
  <wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="CloseRule" />
</form>
</body>
</html>
