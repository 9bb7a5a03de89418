<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="completedDateEditBox" runat="server" Label="Completed" Bind="ServiceInsp.CompletedDate" />
<wx:EditBox ID="completedByEditBox" runat="server" Label="Completed by" Bind="ServiceInsp.CompletedBy" />
<wx:EditBox ID="crewEditBox" runat="server" Label="Crew" Bind="ServiceInsp.Crew" />
<wx:EditBox ID="crewLeaderEditBox" runat="server" Label="Crew leader" Bind="ServiceInsp.CrewLeader" />
