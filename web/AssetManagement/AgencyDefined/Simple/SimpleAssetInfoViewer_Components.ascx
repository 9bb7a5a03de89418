<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebComponentType" runat="server" Label="Component Type" LookupRule="OpenComponentTypePopup" />
<wx:Grid ID="gcLinkComponent" runat="server" Editable="true" AllowUpdate="false" Moniker="Welririx.AssetManagement.AgencyDefined.AgencyLinkComponent" OnRowAddRuleId="OnAssetRowAdd" OnRowDeleteRuleId="OnAssetRowDelete">
  <wx:GridColumn ID="gcCode" runat="server" Title="Type" Bind="AgencyLinkComponent.ComponentType.Code" />
  <wx:GridColumn ID="gcDescription" runat="server" Title="Description" Bind="AgencyLinkComponent.Description" />
</wx:Grid>
