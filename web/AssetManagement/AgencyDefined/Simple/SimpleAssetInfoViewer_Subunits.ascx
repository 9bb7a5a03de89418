<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gdSubunits" runat="server">
  <wx:GridColumn ID="gcEqID" runat="server" Title="ID" />
  <wx:GridColumn ID="gcDescription" runat="server" Title="Description" />
  <wx:GridColumn ID="gcEqType" runat="server" Title="Unit Type" />
  <wx:GridColumn ID="gcEqTypeDesc" runat="server" Title="Unit Type Description" />
  <wx:GridColumn ID="gcAssetsKey" runat="server" Visible="false" />
</wx:Grid>
