<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="EBInstalledDate" runat="server" Label="Installed" Enabled="false" Bind="AgencyDefinedAsset.DefaultAsset.InstalledDate" />
<wx:EditBox ID="EBExpireDate" runat="server" Label="Expired" Enabled="false" Bind="AgencyDefinedAsset.Asset.ExpireDate" />
