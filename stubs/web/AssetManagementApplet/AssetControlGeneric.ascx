<%-- Stand-in for the platform: view of AssetControl_GenericApplet (assets of one type, installed or not; Select returns the row). --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebAssetID" runat="server" Label="ID" Bind="Asset.ID" />
<wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
<wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="CancelRule" />
<wx:Grid ID="gAssets" runat="server" Moniker="Welririx.AssetManagement.Asset" KeyColumn="AssetKey" Selectable="true">
  <wx:GridColumn ID="AssetKey" runat="server" Bind="Asset.AssetKey" Visible="false" />
  <wx:GridColumn ID="ID" runat="server" Bind="Asset.ID" Title="ID" />
</wx:Grid>
