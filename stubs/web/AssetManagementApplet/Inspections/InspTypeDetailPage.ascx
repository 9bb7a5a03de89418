<%-- Stand-in for the platform: pane listing the detail pages ("DetailLinks") of an inspection type; Add (btnAdd) links one, a row is deleted. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gDetailLinks" runat="server" Bind="DetailLinks" Editable="true" AllowAdd="false" AllowUpdate="false" OnRowDeleteRuleId="DeleteRows">
  <wx:GridColumn ID="Code" runat="server" Bind="InspectionDetail.Code" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="InspectionDetail.Description" Title="Description" />
</wx:Grid>
<wx:Button ID="btnAdd" runat="server" PredefinedType="Create" Rule="AddDetailPage" />
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
