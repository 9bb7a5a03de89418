<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="scheduledDateEditBox" runat="server" Label="Scheduled" Bind="ServiceInsp.ScheduledDate" />
<wx:EditBox ID="startDateEditBox" runat="server" Label="Started" Bind="ServiceInsp.StartDate" />
<wx:EditBox ID="expireDateEditBox" runat="server" Label="Expires" Bind="ServiceInsp.ExpireDate" />
