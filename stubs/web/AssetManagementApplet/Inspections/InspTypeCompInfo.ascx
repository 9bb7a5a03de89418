<%-- Stand-in for the platform: pane listing the component types of an inspection type ("InspType"); the applet sets the grid's add rule; a row is deleted, not updated. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="InspCompTypeGrid" runat="server" Bind="InspType.ServiceInspectionTypeComp" Editable="true" AllowUpdate="false" OnRowDeleteRuleId="DeleteRows">
  <wx:GridColumn ID="gridConType" runat="server" Bind="ComponentType.Code" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="ComponentType.Description" Title="Description" />
</wx:Grid>
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
