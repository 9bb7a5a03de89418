<%@ Page Language="C#" Inherits="Welririx.AssetManagement.AgencyDefined.InstallSimpleAsset" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<%@ Register TagPrefix="wp" Namespace="Welririx.Property" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Install Asset</title></head>
<body>
<form id="wxForm" runat="server">
<wx:GroupArea ID="gaContainer" runat="server">
  <wx:NavigationBar ID="nbInstallValve" runat="server">
    <wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="OnClickSave" />
    <wx:Button ID="btnClear" runat="server" PredefinedType="Clear" Rule="OnClickClear" />
  </wx:NavigationBar>
  <wx:GroupArea ID="gaAssetInformation" runat="server">
    <wx:EditBox ID="ebAssetId" runat="server" Label="Asset ID" Required="true" Bind="Asset.ID" Moniker="Welririx.AssetManagement.Asset"
        Rule="OnTextChangeInstallableAssetId" LookupRule="OnClickInstallableAssetPopUp" />
    <wx:EditBox ID="ebInstalledDate" runat="server" Label="Installed Date" Required="true" Bind="SimpleAgencyAsset.InstalledDate" />
  </wx:GroupArea>
  <wx:GroupArea ID="GroupArea1" runat="server">
    <wx:Label ID="lblAddress" runat="server" Text="Address" />
    <wp:AddressControl ID="AddressControl" runat="server" Bind="SimpleAgencyAsset.Address.AddressKey" />
    <wx:Button ID="btnAddressInfo" runat="server" Text="View Address" Rule="OnClickAddressInfoviewer" />
    <wx:EditBox ID="ebAddressKey" runat="server" Visible="false" Bind="SimpleAgencyAsset.Address.AddressKey" />
  </wx:GroupArea>
  <wx:GroupArea ID="gaAssetInventory" runat="server">
    <wx:EditBox ID="ebPosition" runat="server" Label="Position" Bind="SimpleAgencyAsset.Position" />
    <wx:EditBox ID="ebServiceStatus" runat="server" Label="Service Status" Bind="SimpleAgencyAsset.ServiceStatus.Code" />
  </wx:GroupArea>
  <wx:GroupArea ID="gaUsageReading" runat="server">
    <wx:EditBox ID="ebReading" runat="server" Label="Reading" Bind="SimpleAgencyAsset.TotalUsage" />
    <wx:CheckBox ID="chkZeroReading" runat="server" Text="Zero reading" />
    <wx:TextTemplate ID="ttRecordZeroReading" runat="server" Text="Record zero reading" Rule="OnClickSetZeroReading" />
  </wx:GroupArea>
</wx:GroupArea>
</form>
</body>
</html>
