<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="Segment Definitions">
  <wx:EditBox ID="SearchEdit_ebID" runat="server" Label="ID" Bind="Segment.ID" />
  <wx:EditBox ID="SearchEdit_ebDescription" runat="server" Label="Description" Bind="Segment.Description" />
  <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  <wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="CancelRule" />
</wx:GroupBox>
<wx:Grid ID="gSegmentDefninition" runat="server" Moniker="Welririx.AssetManagement.AgencyDefined.Segment"
    KeyColumn="SegmentKey" Editable="true" Selectable="true"
    OnRowAddRuleId="OnSegmentAddorUpdate" OnRowUpdateRuleId="OnSegmentAddorUpdate" OnRowDeleteRuleId="OnSegmentDelete">
  <wx:GridColumn ID="SegmentKey" runat="server" Bind="Segment.SegmentKey" Visible="false" />
  <wx:GridColumn ID="ID" runat="server" Bind="Segment.ID" Title="ID" />
  <wx:GridColumn ID="Description" runat="server" Bind="Segment.Description" Title="Description" />
</wx:Grid>
