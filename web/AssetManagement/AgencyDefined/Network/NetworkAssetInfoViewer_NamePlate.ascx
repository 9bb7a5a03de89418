<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gNamePlates" runat="server">
  <wx:GridColumn ID="gcName" runat="server" Title="Name" />
  <wx:GridColumn ID="gcValue" runat="server" Title="Value" />
</wx:Grid>
