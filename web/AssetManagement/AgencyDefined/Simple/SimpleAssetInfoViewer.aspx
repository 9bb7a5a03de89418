<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" EnableViewState="false" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<!DOCTYPE html>
<html>
<head><title>Asset</title></head>
<body>
<form id="wxForm" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnEdit" runat="server" PredefinedType="BTN_EDIT" Rule="EditRule" />
  <wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="PreUpdateRule" />
  <wx:Button ID="btnPrevious" runat="server" Text="Previous" Rule="PreviousRule" />
  <wx:Button ID="btnNext" runat="server" Text="Next" Rule="NextRule" />
  <wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="DefaultCancelRule" />
</wx:NavigationBar>
<wx:NavigationBar ID="btnAction" runat="server">
  <wx:Button ID="ActionActivate" runat="server" Text="Activate" Rule="OnActionActivate" />
  <wx:Button ID="ActionExpire" runat="server" Text="Expire" Rule="OnActionExpire" />
  <wx:Button ID="ActionDuplicate" runat="server" Text="Duplicate" Rule="OnActionDuplicate" />
  <wx:Button ID="ActionCreateInsp" runat="server" Text="Create Inspection" Rule="OnActionCreateInsp" />
</wx:NavigationBar>
<wx:GroupBox ID="gbHeader" runat="server">
  <wx:EditBox ID="EBUnitID" runat="server" Label="Unit ID" Required="true" Bind="AgencyDefinedAsset.ID" />
  <wx:EditBox ID="EBUnitType" runat="server" Label="Unit Type" Bind="AgencyDefinedAsset.DefaultAsset.UnitType.Code" LookupRule="OpenAgencyAssetUnitTypePopup" />
  <wx:EditBox ID="EBUnitDesc" runat="server" Label="Description" Bind="AgencyDefinedAsset.DefaultAsset.UnitDesc" />
  <wx:EditBox ID="EBStatus" runat="server" Label="Status" Bind="AgencyDefinedAsset.DefaultAsset.ServiceStatus.Code" />
  <wx:AssetControl ID="ACSubunitOF" runat="server" Label="Subunit Of" Visible="false" Enabled="false" Bind="AgencyDefinedAsset.DefaultAsset.SubunitOf.ID" />
  <wx:EditBox ID="EBTotalUsage" runat="server" Label="Total Usage" Visible="false" Bind="AgencyDefinedAsset.DefaultAsset.TotalUsage" />
  <wx:EditBox ID="EBTotalUsageUOM" runat="server" Label="Usage Unit" Visible="false" Enabled="false" Bind="AgencyDefinedAsset.DefaultAsset.UsageUnit" />
  <wx:EditBox ID="EBPosition" runat="server" Label="Position" Visible="false" Bind="AgencyDefinedAsset.DefaultAsset.Position" />
</wx:GroupBox>
<wx:TabPane ID="TPViewer" runat="server">
  <wx:TabPage ID="tpLocation" runat="server" Title="Location" Method="Rule_swpLocation" />
  <wx:TabPage ID="tpStructural" runat="server" Title="Structural" Method="Rule_swpStructural" />
  <wx:TabPage ID="tpAssociated" runat="server" Title="Associated" Method="Rule_swpAssociated" />
  <wx:TabPage ID="tpComments" runat="server" Title="Comments" Method="Rule_swpComments" />
</wx:TabPane>
</form>
</body>
</html>
