<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="EBArea" runat="server" Label="Area" Bind="AgencyDefinedAsset.Asset.Area" />
<wx:EditBox ID="EBSubArea" runat="server" Label="Sub-area" Bind="AgencyDefinedAsset.Asset.SubArea" />
<wx:EditBox ID="EBDistrict" runat="server" Label="District" Bind="AgencyDefinedAsset.Asset.District" />
<wx:EditBox ID="EBLocation" runat="server" Label="Location" Bind="AgencyDefinedAsset.Asset.Location" />
<wx:EditBox ID="EBMapNumber" runat="server" Label="Map Number" Bind="AgencyDefinedAsset.Asset.MapNumber" />
