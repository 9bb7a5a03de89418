<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<%@ Register TagPrefix="wp" Namespace="Welririx.Property" Assembly="Welririx" %>
<wp:AddressControl ID="acAddress" runat="server" Label="Address" Bind="AgencyDefinedAsset.Asset.Address.AddressKey" />
<wx:EditBox ID="EBArea" runat="server" Label="Area" Bind="AgencyDefinedAsset.Asset.Area" />
<wx:EditBox ID="EBSubArea" runat="server" Label="Sub-area" Bind="AgencyDefinedAsset.Asset.SubArea" />
<wx:EditBox ID="EBDistrict" runat="server" Label="District" Bind="AgencyDefinedAsset.Asset.District" />
<wx:EditBox ID="EBLocation" runat="server" Label="Location" Bind="AgencyDefinedAsset.Asset.Location" />
<wx:EditBox ID="EBMapNumber" runat="server" Label="Map Number" Bind="AgencyDefinedAsset.Asset.MapNumber" />
<wx:EditBox ID="EBParcel" runat="server" Label="Parcel" Enabled="false" Bind="AgencyDefinedAsset.Asset.Parcel.ParcelID" />
<wx:EditBox ID="EBXCoord" runat="server" Label="X" Bind="AgencyDefinedAsset.DefaultAsset.XCoordinate" />
<wx:EditBox ID="EBYCoord" runat="server" Label="Y" Bind="AgencyDefinedAsset.DefaultAsset.YCoordinate" />
<wx:EditBox ID="EBZCoord" runat="server" Label="Z" Bind="AgencyDefinedAsset.DefaultAsset.ZCoordinate" />
