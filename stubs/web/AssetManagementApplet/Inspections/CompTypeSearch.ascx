<%-- Stand-in for the platform: search of the component types (of an inspection type); Select returns the row. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebCode" runat="server" Label="Code" Bind="ComponentType.Code" />
<wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
<wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="CancelRule" />
<wx:Grid ID="gCompTypes" runat="server" Selectable="true">
  <wx:GridColumn ID="Code" runat="server" Bind="ComponentType.Code" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="ComponentType.Description" Title="Description" />
</wx:Grid>
