<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:HTMLComments ID="HTMLComments1" runat="server" Bind="ServiceInsp.Comments" />
