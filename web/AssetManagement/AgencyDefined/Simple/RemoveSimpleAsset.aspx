<%@ Page Language="C#" Inherits="Welririx.AssetManagement.AgencyDefined.RemoveSimpleAsset" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Remove Asset</title></head>
<body>
<form id="wxForm" runat="server">
<wx:GroupArea ID="GroupArea1" runat="server">
  <wx:NavigationBar ID="nbRemoveAsset" runat="server">
    <wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="OnClickSave" />
    <wx:Button ID="btnClear" runat="server" PredefinedType="Clear" Rule="OnClickClear" />
    <wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="OnClickClose" />
  </wx:NavigationBar>
  <wx:GroupArea ID="gaAssetInformation" runat="server">
    <wx:EditBox ID="ebAssetID" runat="server" Label="Asset ID" Required="true" Bind="Asset.ID"
        Rule="OnTextChangeAssetId" LookupRule="OnClickAssetPopup" />
    <wx:EditBox ID="ebAddress" runat="server" Label="Address" Enabled="false" />
    <wx:EditBox ID="ebPosition" runat="server" Label="Position" Enabled="false" Bind="SimpleAgencyAsset.Position" />
    <wx:EditBox ID="ebInstalledDate" runat="server" Label="Installed Date" Enabled="false" Bind="SimpleAgencyAsset.InstalledDate" />
  </wx:GroupArea>
  <wx:GroupArea ID="gaAssetInventory" runat="server">
    <wx:EditBox ID="ebServiceStatus" runat="server" Label="Service Status" Enabled="false" Bind="SimpleAgencyAsset.ServiceStatus.Code" />
    <wx:EditBox ID="ebRemovalDate" runat="server" Label="Removal Date" Required="true" />
  </wx:GroupArea>
  <wx:GroupArea ID="gaUsageReading" runat="server">
    <wx:EditBox ID="ebReading" runat="server" Label="Final Reading" Bind="SimpleAgencyAsset.TotalUsage" />
    <wx:CheckBox ID="chkZeroReading" runat="server" Text="Zero reading" />
    <wx:TextTemplate ID="ttRecordZeroReading" runat="server" Text="Record zero reading" Rule="OnClickSetZeroReading" />
  </wx:GroupArea>
</wx:GroupArea>
</form>
</body>
</html>
