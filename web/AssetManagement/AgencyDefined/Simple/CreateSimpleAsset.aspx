<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<%@ Register TagPrefix="wp" Namespace="Welririx.Property" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Create Agency Asset</title></head>
<body>
<form id="wxForm" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="PreSaveRule" />
  <wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="DefaultCancelRule" />
</wx:NavigationBar>
<wx:GroupBox ID="gbHeader" runat="server">
  <wx:EditBox ID="EBUnitID" runat="server" Label="Unit ID" Required="true" Bind="AgencyDefinedAsset.ID" />
  <wx:EditBox ID="EBUnitType" runat="server" Label="Unit Type" Bind="AgencyDefinedAsset.DefaultAsset.UnitType.Code" LookupRule="OpenAgencyAssetUnitTypePopup" />
  <wx:EditBox ID="EBUnitDesc" runat="server" Label="Description" Bind="AgencyDefinedAsset.DefaultAsset.UnitDesc" />
  <wx:AssetControl ID="ACSubunitOF" runat="server" Label="Subunit Of" Visible="false" Bind="AgencyDefinedAsset.DefaultAsset.SubunitOf.ID" />
  <wx:EditBox ID="EBTotalUsage" runat="server" Label="Total Usage" Visible="false" Bind="AgencyDefinedAsset.DefaultAsset.TotalUsage" />
  <wx:EditBox ID="EBTotalUsageUOM" runat="server" Label="Usage Unit" Visible="false" Enabled="false" />
  <wx:EditBox ID="EBPosition" runat="server" Label="Position" Visible="false" Bind="AgencyDefinedAsset.DefaultAsset.Position" />
</wx:GroupBox>
<wx:GroupBox ID="gbLocation" runat="server" GroupBoxTitle="Location">
  <wp:AddressControl ID="acAddress" runat="server" Label="Address" Bind="AgencyDefinedAsset.Asset.Address.AddressKey" />
  <wx:EditBox ID="EBArea" runat="server" Label="Area" Bind="AgencyDefinedAsset.Asset.Area" />
  <wx:EditBox ID="EBSubArea" runat="server" Label="Sub-area" Bind="AgencyDefinedAsset.Asset.SubArea" />
  <wx:EditBox ID="EBDistrict" runat="server" Label="District" Bind="AgencyDefinedAsset.Asset.District" />
  <wx:EditBox ID="EBLocation" runat="server" Label="Location" Bind="AgencyDefinedAsset.Asset.Location" />
  <wx:EditBox ID="EBMapNumber" runat="server" Label="Map Number" Bind="AgencyDefinedAsset.Asset.MapNumber" />
  <wx:EditBox ID="EBXCoord" runat="server" Label="X" Bind="AgencyDefinedAsset.DefaultAsset.XCoordinate" />
  <wx:EditBox ID="EBYCoord" runat="server" Label="Y" Bind="AgencyDefinedAsset.DefaultAsset.YCoordinate" />
  <wx:EditBox ID="EBZCoord" runat="server" Label="Z" Bind="AgencyDefinedAsset.DefaultAsset.ZCoordinate" />
</wx:GroupBox>
<wx:GroupBox ID="GBStructural" runat="server" GroupBoxTitle="Units" style="TOP: 0px">
  <wx:DropDownBox ID="ddbLengthUOM" runat="server" Label="Length" />
  <wx:DropDownBox ID="ddbWeightUOM" runat="server" Label="Weight" />
  <wx:DropDownBox ID="ddbExpectLifeUOM" runat="server" Label="Expected Life" />
</wx:GroupBox>
<wx:Grid ID="gcLinkComponent" runat="server" Editable="true">
  <wx:GridColumn ID="gcCode" runat="server" Title="Component Type" />
  <wx:GridColumn ID="gcDescription" runat="server" Title="Description" />
</wx:Grid>
<wx:Button ID="btnComponentType" runat="server" Text="Component Types..." Rule="OpenComponentTypePopup" />
<wx:AttachmentsCtl ID="acAssetAttachment" runat="server" Visible="false" />
</form>
</body>
</html>
