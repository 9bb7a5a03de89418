<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
Instructions <wx:Label ID="lblInstructions" runat="server" Bind="ServiceInsp.InspectionType.Instructions" />
