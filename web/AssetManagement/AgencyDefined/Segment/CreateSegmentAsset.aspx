<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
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
  <wx:GroupArea ID="EBSegmentID" runat="server">
    <wx:EditBox ID="EBAssetID" runat="server" Label="Segment ID" Required="true" Bind="AgencyDefinedAsset.ID" LookupRule="OnPopupSegmentDefn" />
  </wx:GroupArea>
  <wx:EditBox ID="EBSegmentID2" runat="server" Label="Second ID" Bind="AgencyDefinedAsset.ID2" />
</wx:GroupBox>
<wx:GroupBox ID="GBStructural" runat="server" GroupBoxTitle="Units" style="TOP: 0px">
  <wx:DropDownBox ID="ddbLengthUOM" runat="server" Label="Length" />
  <wx:DropDownBox ID="ddbFromReferenceUOM" runat="server" Label="From Reference" />
  <wx:DropDownBox ID="ddbToReferenceUOM" runat="server" Label="To Reference" />
</wx:GroupBox>
<wx:AttachmentsCtl ID="acAssetAttachment" runat="server" Visible="false" />
</form>
</body>
</html>
