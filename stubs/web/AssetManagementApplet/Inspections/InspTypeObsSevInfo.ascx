<%-- Stand-in for the platform: pane listing the severities ("ObsSeverity") of an observation. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gSeverities" runat="server" Bind="ObsSeverity" Editable="true" OnRowAddRuleId="AddRows" OnRowUpdateRuleId="UpdateRows" OnRowDeleteRuleId="DeleteRows">
  <wx:GridColumn ID="SeverityCode" runat="server" Bind="SeverityCode" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="Description" Title="Description" />
</wx:Grid>
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
