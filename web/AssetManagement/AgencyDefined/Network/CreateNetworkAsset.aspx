<%@ Page Language="C#" Inherits="Welririx.AssetManagement.AgencyDefined.CreateNetworkAsset" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Create Agency Asset</title></head>
<body>
<form id="wxForm" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="FinishRule" />
  <wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="DefaultCancelRule" />
</wx:NavigationBar>
<wx:GroupBox ID="gbHeader" runat="server">
  <wx:AssetControl ID="ACAssetFrom" runat="server" Label="From" Required="true" Bind="AgencyDefinedAsset.UnitIDAsset.ID" />
  <wx:AssetControl ID="ACAssetTo" runat="server" Label="To" Required="true" Bind="AgencyDefinedAsset.UnitID2Asset.ID" />
  <wx:EditBox ID="EBParLineNo" runat="server" Label="Parallel Line" Bind="AgencyDefinedAsset.Asset.ParallelLineNumber" />
</wx:GroupBox>
<wx:GroupBox ID="GBStructural" runat="server" GroupBoxTitle="Units" style="TOP: 0px">
  <wx:DropDownBox ID="ddbLengthUOM" runat="server" Label="Length" />
  <wx:DropDownBox ID="ddbSlopeUOM" runat="server" Label="Slope" />
  <wx:DropDownBox ID="ddbExpectLifeUOM" runat="server" Label="Expected Life" />
</wx:GroupBox>
<wx:AttachmentsCtl ID="acAssetAttachment" runat="server" Visible="false" />
</form>
</body>
</html>
