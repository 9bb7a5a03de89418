<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="EBExpireDate" runat="server" Label="Expired" Enabled="false" Bind="AgencyDefinedAsset.Asset.ExpireDate" />
