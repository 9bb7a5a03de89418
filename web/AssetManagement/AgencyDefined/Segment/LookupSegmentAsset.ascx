<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnCreate" runat="server" PredefinedType="Create" Rule="CreateRule" />
</wx:NavigationBar>
<wx:TabPane ID="gdSearchTabPane" runat="server">
  <wx:TabPage ID="Criteria" runat="server" Title="Search">
    <wx:EditBox ID="ebID" runat="server" Label="ID" Bind="SegmentAgencyAsset.Asset.ID" />
    <wx:EditBox ID="ebID2" runat="server" Label="ID 2" Bind="SegmentAgencyAsset.ID2" />
    <wx:EditBox ID="EBUnitType" runat="server" Label="Unit Type" Bind="SegmentAgencyAsset.UnitType.Code" LookupRule="OpenAgencyAssetUnitTypePopup" />
    <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  </wx:TabPage>
  <wx:TabPage ID="List" runat="server" Title="List">
    <wx:Grid ID="gResults" runat="server" Moniker="Welririx.AssetManagement.AgencyDefined.SegmentAgencyAsset" Selectable="true" OnRowSelectRuleId="SelectRule">
      <wx:GridColumn ID="colID" runat="server" Bind="SegmentAgencyAsset.Asset.ID" Title="ID" />
      <wx:GridColumn ID="colID2" runat="server" Bind="SegmentAgencyAsset.ID2" Title="ID 2" />
      <wx:GridColumn ID="colDescription" runat="server" Bind="SegmentAgencyAsset.Segment.Description" Title="Description" />
      <wx:GridColumn ID="colUnitType" runat="server" Bind="SegmentAgencyAsset.UnitType.Code" Title="Unit Type" />
    </wx:Grid>
  </wx:TabPage>
</wx:TabPane>
