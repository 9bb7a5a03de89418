<%-- Stand-in for the platform: the launcher. ?applet=<full class name>&args=<comma-separated values> --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.LaunchPage" EnableViewState="false" %>
