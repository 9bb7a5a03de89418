<%-- Stand-in for the platform: host page of an applet's .ascx view (?view=<id>); the view is loaded as "_ctl0". --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.ViewHostPage" EnableViewState="false" %>
<!DOCTYPE html>
<html>
<head><title>View</title></head>
<body>
<form id="wxForm" runat="server">
<asp:PlaceHolder ID="host" runat="server" />
</form>
</body>
</html>
