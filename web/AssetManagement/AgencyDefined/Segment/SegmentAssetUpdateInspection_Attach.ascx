<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:AttachmentsCtl ID="AttachmentsCtl1" runat="server" />
