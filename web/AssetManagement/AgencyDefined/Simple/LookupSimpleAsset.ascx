<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnCreate" runat="server" PredefinedType="Create" Rule="CreateRule" />
</wx:NavigationBar>
<wx:TabPane ID="gdSearchTabPane" runat="server">
  <wx:TabPage ID="Criteria" runat="server" Title="Search">
    <wx:EditBox ID="ebID" runat="server" Label="ID" Bind="SimpleAgencyAsset.Asset.ID" />
    <wx:EditBox ID="EBUnitType" runat="server" Label="Unit Type" Bind="SimpleAgencyAsset.UnitType.Code" LookupRule="OpenAgencyAssetUnitTypePopup" />
    <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  </wx:TabPage>
  <wx:TabPage ID="List" runat="server" Title="List">
    <wx:Grid ID="gResults" runat="server" Moniker="Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset" Selectable="true" OnRowSelectRuleId="SelectRule">
      <wx:GridColumn ID="colID" runat="server" Bind="SimpleAgencyAsset.Asset.ID" Title="ID" />
      <wx:GridColumn ID="colUnitDesc" runat="server" Bind="SimpleAgencyAsset.UnitDesc" Title="Description" />
      <wx:GridColumn ID="colStatus" runat="server" Bind="SimpleAgencyAsset.ServiceStatus.Description" Title="Status" />
      <wx:GridColumn ID="colUnitType" runat="server" Bind="SimpleAgencyAsset.UnitType.Code" Title="Unit Type" />
    </wx:Grid>
  </wx:TabPage>
</wx:TabPane>
