<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<%-- Stand-in for the platform: picker of an asset type's inspection types. --%>
<wx:EditBox ID="ebCode" runat="server" Label="Code" Bind="InspectionType.Code" />
<wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
<wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="CancelRule" />
<wx:Grid ID="gInspTypes" runat="server" Moniker="Welririx.AssetManagement.AgencyDefined.InspectionType" Selectable="true" OnRowSelectRuleId="SelectRule">
  <wx:GridColumn ID="Code" runat="server" Bind="InspectionType.Code" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="InspectionType.Description" Title="Description" />
</wx:Grid>
