<%-- Stand-in for the platform: view of the generic search (OpenGenericSearchWindow); the applet binds the criterion and the column. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="Search">
  <wx:EditBox ID="ebCriteria" runat="server" />
  <wx:Button ID="btnSearch" runat="server" Text="Search" Rule="PerformSearch" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Rule="CancelRule" />
</wx:GroupBox>
<wx:Grid ID="gResults" runat="server" Selectable="true">
  <wx:GridColumn ID="colValue" runat="server" />
</wx:Grid>
