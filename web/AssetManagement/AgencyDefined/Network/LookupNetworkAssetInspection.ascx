<%@ Control Language="C#" Inherits="Welririx.AssetManagement.AgencyDefined.LookupNetworkAssetInspection" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:SearchGridLayout ID="SearchGridLayout1" runat="server">
  <wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Search">
    <wx:EditBox ID="ebInspNum" runat="server" Label="Number" Bind="Inspection.InspectionNumber" />
    <wx:EditBox ID="inspTypeEditBox" runat="server" Label="Type" Bind="Inspection.InspectionType.Code" LookupRule="OpenInspTypePopup" />
    <wx:AssetControl ID="acAsset" runat="server" Label="Asset" Bind="Inspection.Asset.ID" />
    <wx:SearchRange ID="srSchedDate" runat="server" Label="Scheduled" Bind="Inspection.ScheduledDate" />
    <wx:SearchRange ID="srCompDate" runat="server" Label="Completed" Bind="Inspection.CompletedDate" />
  </wx:GroupBox>
  <wx:NavigationBar ID="NavigationBar1" runat="server">
    <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  </wx:NavigationBar>
  <wx:Grid ID="gLookupInsp" runat="server" Moniker="Welririx.AssetManagement.AgencyDefined.Inspection" Editable="true" Selectable="true"
      OnRowSelectRuleId="OpenInspectionRule" OnRowDeleteRuleId="DeleteInspectionRule">
    <wx:GridColumn ID="colNumber" runat="server" Bind="Inspection.InspectionNumber" Title="Number" />
    <wx:GridColumn ID="colType" runat="server" Bind="Inspection.InspectionType.Code" Title="Type" />
    <wx:GridColumn ID="colAsset" runat="server" Bind="Inspection.Asset.ID" Title="Asset" />
    <wx:GridColumn ID="colDesc" runat="server" Bind="Inspection.Description" Title="Description" />
    <wx:GridColumn ID="colSched" runat="server" Bind="Inspection.ScheduledDate" Title="Scheduled" />
    <wx:GridColumn ID="colComp" runat="server" Bind="Inspection.CompletedDate" Title="Completed" />
  </wx:Grid>
</wx:SearchGridLayout>
