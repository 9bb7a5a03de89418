<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="Unit Types">
  <wx:EditBox ID="ebUnitType" runat="server" Label="Unit Type" Bind="AssetTypeUnitType.UnitType.Code" />
  <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  <wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="CancelRule" />
</wx:GroupBox>
<wx:Grid ID="gUnitTypes" runat="server" Moniker="Welririx.AssetManagement.AssetTypeUnitType" Selectable="true" OnRowSelectRuleId="SelectRule">
  <wx:GridColumn ID="colCode" runat="server" Bind="UnitType.Code" Title="Unit Type" />
  <wx:GridColumn ID="colDescription" runat="server" Bind="UnitType.Description" Title="Description" />
  <wx:GridColumn ID="colUnitOfWork" runat="server" Bind="UnitOfWork.Code" Title="Unit of Work" />
</wx:Grid>
