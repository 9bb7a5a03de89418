<%-- Stand-in for the platform: pane listing the inspection types ("InspTypes") of an asset type; Select picks one. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gInspTypes" runat="server" Bind="InspTypes" Editable="true" Selectable="true" OnRowAddRuleId="AddRows" OnRowUpdateRuleId="UpdateRows" OnRowDeleteRuleId="DeleteRows">
  <wx:GridColumn ID="Code" runat="server" Bind="Code" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="Description" Title="Description" />
  <wx:GridColumn ID="Instructions" runat="server" Bind="Instructions" Title="Instructions" />
</wx:Grid>
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
