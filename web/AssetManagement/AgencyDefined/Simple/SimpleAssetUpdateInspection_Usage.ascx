<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gResourceUsage" runat="server" Bind="IndexHistories">
  <wx:GridColumn ID="colIndex" runat="server" Bind="Index.Description" Title="Index" />
  <wx:GridColumn ID="colValue" runat="server" Bind="Value" Title="Value" />
  <wx:GridColumn ID="colDate" runat="server" Bind="RecordedDate" Title="Recorded" />
</wx:Grid>
