<%-- Stand-in for the platform: the base module's page of an inspection type's instructions ("InspType"). --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" HeaderTitle="Inspection Instructions" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html><head><title>Inspection Instructions</title></head><body><form id="form1" runat="server">
<p><wx:Label ID="lblCode" runat="server" Bind="InspType.Code" /> <wx:Label ID="lblDescription" runat="server" Bind="InspType.Description" /></p>
<p><wx:Label ID="lblInstructions" runat="server" Bind="InspType.Instructions" /></p>
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="CloseView" />
</form></body></html>
