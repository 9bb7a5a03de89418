<%-- Stand-in for the platform: popup that picks a detail page (Search) or creates one (New); OK returns the one picked. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebPicked" runat="server" Label="Detail page" Enabled="false" />
<wx:Button ID="btnSearch" runat="server" Text="Search" Rule="SearchDetailPages" />
<wx:Button ID="btnNew" runat="server" PredefinedType="Create" Text="New" Rule="NewDetailPage" />
<wx:Button ID="btnOk" runat="server" PredefinedType="Ok" Rule="ReturnPicked" />
<wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="ClosePane" />
