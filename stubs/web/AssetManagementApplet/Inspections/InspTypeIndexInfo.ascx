<%-- Stand-in for the platform: pane listing the indexes ("InspIndexes") of an inspection type. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gIndexes" runat="server" Bind="InspIndexes" Editable="true" OnRowAddRuleId="AddRows" OnRowUpdateRuleId="UpdateRows" OnRowDeleteRuleId="DeleteRows">
  <wx:GridColumn ID="Code" runat="server" Bind="Code" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="Description" Title="Description" />
</wx:Grid>
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
