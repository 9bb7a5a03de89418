<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gdSafetyMessage" runat="server">
  <wx:GridColumn ID="gcMessage" runat="server" Bind="SafetyMessage.Message" Title="Message" />
</wx:Grid>
