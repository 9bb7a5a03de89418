<%@ Control Language="C#" Inherits="Welririx.AssetManagement.AgencyDefined.LookupNetworkAsset" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnCreate" runat="server" PredefinedType="Create" Rule="CreateRule" />
</wx:NavigationBar>
<wx:TabPane ID="gdSearchTabPane" runat="server">
  <wx:TabPage ID="Criteria" runat="server" Title="Search">
    <wx:EditBox ID="ebID" runat="server" Label="ID" Bind="NetworkAgencyAsset.Asset.ID" />
    <wx:AssetControl ID="ACAssetFrom" runat="server" Label="From" Bind="NetworkAgencyAsset.UnitIDAsset.ID" />
    <wx:AssetControl ID="ACAssetTo" runat="server" Label="To" Bind="NetworkAgencyAsset.UnitID2Asset.ID" />
    <wx:EditBox ID="EBUnitType" runat="server" Label="Unit Type" Bind="NetworkAgencyAsset.UnitType.Code" LookupRule="OpenAgencyAssetUnitTypePopup" />
    <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  </wx:TabPage>
  <wx:TabPage ID="List" runat="server" Title="List">
    <wx:Grid ID="gResults" runat="server" Moniker="Welririx.AssetManagement.AgencyDefined.NetworkAgencyAsset" Selectable="true" OnRowSelectRuleId="SelectRule">
      <wx:GridColumn ID="colID" runat="server" Bind="NetworkAgencyAsset.Asset.ID" Title="ID" />
      <wx:GridColumn ID="colFrom" runat="server" Bind="NetworkAgencyAsset.UnitIDAsset.ID" Title="From" />
      <wx:GridColumn ID="colTo" runat="server" Bind="NetworkAgencyAsset.UnitID2Asset.ID" Title="To" />
      <wx:GridColumn ID="colUnitType" runat="server" Bind="NetworkAgencyAsset.UnitType.Code" Title="Unit Type" />
    </wx:Grid>
  </wx:TabPage>
</wx:TabPane>
