<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="Component Types">
  <wx:EditBox ID="ebComponentType" runat="server" Label="Component Type" Bind="ComponentType.Code" />
  <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  <wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="CancelRule" />
</wx:GroupBox>
<wx:Grid ID="gComponentTypes" runat="server" Moniker="Welririx.AssetManagement.AgencyDefined.ComponentType" Selectable="true" OnRowSelectRuleId="SelectRule">
  <wx:GridColumn ID="colCode" runat="server" Bind="ComponentType.Code" Title="Component Type" />
  <wx:GridColumn ID="colDescription" runat="server" Bind="ComponentType.Description" Title="Description" />
</wx:Grid>
