<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebComponentType" runat="server" Label="Component Type" LookupRule="OpenComponentTypePopup" />
<wx:Grid ID="gcLinkComponent" runat="server" Editable="true">
  <wx:GridColumn ID="gcCode" runat="server" Title="Type" />
  <wx:GridColumn ID="gcDescription" runat="server" Title="Description" />
</wx:Grid>
