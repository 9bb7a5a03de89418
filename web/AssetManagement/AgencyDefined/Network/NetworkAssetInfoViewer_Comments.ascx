<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:HTMLComments ID="hcComments" runat="server" Label="Comments" Bind="AgencyDefinedAsset.Asset.Comments" />
