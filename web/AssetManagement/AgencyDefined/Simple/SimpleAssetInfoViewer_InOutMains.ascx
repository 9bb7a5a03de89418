<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gdInOutMains" runat="server">
  <wx:GridColumn ID="gcMainID" runat="server" Title="Main" />
  <wx:GridColumn ID="gcMainType" runat="server" Title="Type" />
  <wx:GridColumn ID="gcDirection" runat="server" Title="Direction" />
</wx:Grid>
