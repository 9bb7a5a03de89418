<%@ Page Language="C#" Inherits="Welririx.AssetManagement.AgencyDefined.ExchangeSimpleAsset" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Asset</title></head>
<body>
<form id="wxForm" runat="server">
<wx:NavigationBar ID="nbExchangeWaterValve" runat="server">
  <wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="OnClickSave" />
  <wx:Button ID="btnClear" runat="server" PredefinedType="Clear" Rule="OnClickClear" />
  <wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="OnClickClose" />
</wx:NavigationBar>
<wx:GroupArea ID="ExchangeAssetInformationGroupArea" runat="server">
  <wx:EditBox ID="ebExchangeDate" runat="server" Label="Exchange Date" Required="true" />
</wx:GroupArea>
<wx:GroupArea ID="ExchangeRemovedAssetGroupArea" runat="server">
  <wx:EditBox ID="ebRemovableAssetId" runat="server" Label="Old Asset ID" Required="true"
      Rule="OnTextChangeRemovableAssetId" LookupRule="OnClickRemovableAssetPopup" />
  <wx:EditBox ID="ebRemovableAssetAddress" runat="server" Label="Address" Enabled="false" />
  <wx:EditBox ID="ebRemovableAssetPosition" runat="server" Label="Position" Enabled="false" />
  <wx:EditBox ID="ebInstalledDate" runat="server" Label="Installed Date" Enabled="false" />
  <wx:EditBox ID="ebRemovableAssetReading" runat="server" Label="Final Reading" />
  <wx:CheckBox ID="chkRemovableAssetZeroReading" runat="server" Text="Zero reading" />
  <wx:TextTemplate ID="ttOldAssetRecordZeroReading" runat="server" Text="Record zero reading" Rule="OnClickSetZeroReadingForRemovableAsset" />
  <wx:TextTemplate ID="ttEstimateReading" runat="server" Visible="false" />
  <wx:EditBox ID="ebRemovableAssetServiceStatus" runat="server" Label="Service Status" />
  <wx:CheckBox ID="chkExpireAsset" runat="server" Text="Expire asset" Rule="OnCheckChangeExpireAsset" />
  <wx:EditBox ID="ebExpiredBy" runat="server" Label="Expired By" Enabled="false" LookupRule="OnClickExpiredBy" />
  <wx:EditBox ID="ebExpiredDate" runat="server" Label="Expire Date" Enabled="false" />
</wx:GroupArea>
<wx:GroupArea ID="ExchangeInstalledAssetGroupArea" runat="server">
  <wx:EditBox ID="ebInstallableAssetId" runat="server" Label="New Asset ID" Required="true"
      Rule="OnTextChangeInstallableAssetId" LookupRule="OnClickInstallableAssetPopup" />
  <wx:EditBox ID="ebInstallableAssetReading" runat="server" Label="Initial Reading" />
  <wx:CheckBox ID="chkInstallableAssetZeroReading" runat="server" Text="Zero reading" />
  <wx:TextTemplate ID="ttRecordZeroReading" runat="server" Text="Record zero reading" Rule="OnClickSetZeroReadingForInstallableAsset" />
  <wx:EditBox ID="ebInstallableServiceStatus" runat="server" Label="Service Status" />
  <wx:CheckBox ID="chkCopyInformation" runat="server" Visible="false" />
</wx:GroupArea>
</form>
</body>
</html>
