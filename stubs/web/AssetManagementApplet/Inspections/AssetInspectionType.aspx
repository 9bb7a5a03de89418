<%-- Stand-in for the platform: the base module's inspection-type setup screen of an asset type ("AssetType"); its buttons open the panes. --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" HeaderTitle="Inspection Types" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html><head><title>Inspection Types</title></head><body><form id="form1" runat="server">
<p>Asset type <wx:Label ID="lblAssetType" runat="server" Bind="AssetType.Description" /></p>
<p>Inspection type <wx:Label ID="lblInspType" runat="server" Bind="ServiceInspType.Code" /> <wx:Label ID="lblInspTypeDesc" runat="server" Bind="ServiceInspType.Description" /></p>
<p>Observation <wx:Label ID="lblObs" runat="server" Bind="ServInspTypeObs.ObservationCode" /></p>
<wx:NavigationBar ID="nbPanes" runat="server">
  <wx:Button ID="btnInspTypes" runat="server" Text="Inspection types" Rule="OpenInspTypes" />
  <wx:Button ID="btnInspTypeDetail" runat="server" Text="Type fields" Rule="OpenInspTypeDetail" />
  <wx:Button ID="btnIndexes" runat="server" Text="Indexes" Rule="OpenIndexes" />
  <wx:Button ID="btnDetailPages" runat="server" Text="Detail pages" Rule="OpenDetailPages" />
  <wx:Button ID="btnObservations" runat="server" Text="Observations" Rule="OpenObservations" />
  <wx:Button ID="btnObsDetail" runat="server" Text="Observation fields" Rule="OpenObsDetail" />
  <wx:Button ID="btnSeverities" runat="server" Text="Severities" Rule="OpenSeverities" />
  <wx:Button ID="btnCompTypes" runat="server" Text="Component types" Rule="OpenCompTypes" />
  <wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="CloseView" />
</wx:NavigationBar>
</form></body></html>
