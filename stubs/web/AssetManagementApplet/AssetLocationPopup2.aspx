<%-- Stand-in for the platform: the location entered for a new asset differs from the stored location of the address; the user picks which to keep. --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Asset Location Information</title></head>
<body>
<form id="wxForm" runat="server">
<table>
<tr><th></th><th>Entered</th><th>Address location</th></tr>
<tr><td>Area</td><td><wx:EditBox ID="EBEquipArea" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrArea" runat="server" Bind="AssetLocation.Area" /></td></tr>
<tr><td>SubArea</td><td><wx:EditBox ID="EBEquipSubArea" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrSubArea" runat="server" Bind="AssetLocation.SubArea" /></td></tr>
<tr><td>District</td><td><wx:EditBox ID="EBEquipDistrict" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrDistrict" runat="server" Bind="AssetLocation.District" /></td></tr>
<tr><td>Location</td><td><wx:EditBox ID="EBEquipLocation" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrLocation" runat="server" Bind="AssetLocation.Location" /></td></tr>
<tr><td>MapNumber</td><td><wx:EditBox ID="EBEquipMapNumber" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrMapNumber" runat="server" Bind="AssetLocation.MapNumber" /></td></tr>
<tr><td>Parcel</td><td><wx:EditBox ID="EBEquipParcel" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrParcel" runat="server" Bind="AssetLocation.Parcel.ParcelID" /></td></tr>
<tr><td>XCoord</td><td><wx:EditBox ID="EBEquipXCoord" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrXCoord" runat="server" Bind="AssetLocation.XCoordinate" /></td></tr>
<tr><td>YCoord</td><td><wx:EditBox ID="EBEquipYCoord" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrYCoord" runat="server" Bind="AssetLocation.YCoordinate" /></td></tr>
<tr><td>ZCoord</td><td><wx:EditBox ID="EBEquipZCoord" runat="server" Enabled="false" /></td><td><wx:Label ID="lblAddrZCoord" runat="server" Bind="AssetLocation.ZCoordinate" /></td></tr>
</table>
<wx:Button ID="Button1" runat="server" Text="Keep entered, fill blanks from address" Rule="OnAssetLocationPopup2Button1" />
<wx:Button ID="Button2" runat="server" Text="Use address location" Rule="OnAssetLocationPopup2Button2" />
<wx:Button ID="Button3" runat="server" Text="Keep entered location" Rule="OnAssetLocationPopup2Button3" />
</form>
</body>
</html>
