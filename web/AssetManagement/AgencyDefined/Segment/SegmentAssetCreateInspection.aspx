<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" HeaderTitle="Create Service Inspection" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html><head><title>Create Inspection</title></head><body><form id="form1" runat="server">
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="saveButton" runat="server" PredefinedType="Save" Rule="SaveRule" />
  <wx:Button ID="button2" runat="server" PredefinedType="Clear" Rule="ClearRule" />
  <wx:Button ID="previous1Button" runat="server" Text="Previous" Rule="CloseView" Visible="false" />
  <wx:Button ID="infoButton" runat="server" Text="Instructions" Rule="InfoRule" />
  <wx:Button ID="closeButton" runat="server" PredefinedType="Close" Rule="CloseView" />
</wx:NavigationBar>
<wx:GroupBox ID="InspTypeGroupBox" runat="server" GroupBoxTitle="Inspection">
  <wx:EditBox ID="inspType" runat="server" Label="Inspection type" Required="true" Rule="InspTypeChanged" />
  <wx:EditBox ID="inspTypeEditBox" runat="server" Label="Type" Bind="ServiceInspType.Description" Enabled="false" />
  <wx:AssetControl ID="ACAsset" runat="server" Label="Asset" Required="true" />
  <wx:EditBox ID="description" runat="server" Label="Description" Bind="ServiceInsp.Description" />
  <wx:EditBox ID="assetLengthEditBox" runat="server" Label="Length" Bind="ServiceInsp.AssetLength" />
  <wx:DropDownBox ID="ddbLengthUOM" runat="server" Bind="ServiceInsp.LengthUOM" />
  <wx:EditBox ID="assetWidthEditBox" runat="server" Label="Width" Bind="ServiceInsp.AssetWidth" />
  <wx:DropDownBox ID="ddbWidthUOM" runat="server" Bind="ServiceInsp.WidthUOM" />
  <wx:EditBox ID="ebPlanKey" runat="server" Label="Plan" Enabled="false" />
  <wx:EditBox ID="ebServiceRequest" runat="server" Label="Service request" Enabled="false" />
</wx:GroupBox>
<wx:GroupBox ID="scheduleGroupBox" runat="server" GroupBoxTitle="Schedule">
  <wx:EditBox ID="scheduledDateEditBox" runat="server" Label="Scheduled" Bind="ServiceInsp.ScheduledDate" />
  <wx:EditBox ID="startDateEditBox" runat="server" Label="Started" Bind="ServiceInsp.StartDate" />
  <wx:EditBox ID="completedDateEditBox" runat="server" Label="Completed" Bind="ServiceInsp.CompletedDate" />
  <wx:EditBox ID="completedByEditBox" runat="server" Label="Completed by" Bind="ServiceInsp.CompletedBy" />
  <wx:EditBox ID="expireDateEditBox" runat="server" Label="Expires" Bind="ServiceInsp.ExpireDate" />
  <wx:EditBox ID="crewEditBox" runat="server" Label="Crew" Bind="ServiceInsp.Crew" />
  <wx:EditBox ID="crewLeaderEditBox" runat="server" Label="Crew leader" Bind="ServiceInsp.CrewLeader" />
</wx:GroupBox>
<h3>Sample units</h3>
<wx:Grid ID="gridSampleUnits" runat="server" Editable="true" OnRowAddRuleId="AddSampleUnit" OnRowUpdateRuleId="AcceptGridEdits" OnRowDeleteRuleId="AcceptGridEdits">
  <wx:GridColumn ID="gridSampleKey" runat="server" Visible="false" />
  <wx:GridColumn ID="gridUnitNumber" runat="server" Title="Unit" />
  <wx:GridColumn ID="gridDesc" runat="server" Title="Description" />
  <wx:GridColumn ID="gridLength" runat="server" Title="Length" />
  <wx:GridColumn ID="gridWidth" runat="server" Title="Width" />
  <wx:GridColumn ID="gridArea" runat="server" Title="Area" />
</wx:Grid>
<h3>Observations</h3>
<wx:Button ID="btnObsSearch" runat="server" Text="Observation..." Rule="OpenObsSearch" />
<wx:Button ID="btnSevSearch" runat="server" Text="Severity..." Rule="OpenSeveritySearch" />
<wx:Button ID="btnCompTypeSearch" runat="server" Text="Component type..." Rule="OpenCompTypeSearch" />
<wx:Grid ID="gridObservations" runat="server" Editable="true" OnRowAddRuleId="AddObservation" OnRowUpdateRuleId="AcceptGridEdits" OnRowDeleteRuleId="AcceptGridEdits">
  <wx:GridColumn ID="gridObsCode" runat="server" Title="Observation" />
  <wx:GridColumn ID="gridSevCode" runat="server" Title="Severity" />
  <wx:GridColumn ID="gridCompType" runat="server" Title="Component type" />
  <wx:GridColumn ID="gridObsUnit" runat="server" Title="Sample unit" />
  <wx:GridColumn ID="gridQuantity" runat="server" Title="Quantity" />
  <wx:GridColumn ID="gridComments" runat="server" Title="Comments" />
</wx:Grid>
<h3>Index values</h3>
<wx:Grid ID="gridIndexes" runat="server" Editable="true" OnRowUpdateRuleId="AcceptGridEdits">
  <wx:GridColumn ID="gridIndexCode" runat="server" Title="Index" />
  <wx:GridColumn ID="gridIndexDesc" runat="server" Title="Description" />
  <wx:GridColumn ID="gridIndexValue" runat="server" Title="Value" />
</wx:Grid>
<wx:GroupBox ID="CommentGroupBox" runat="server" GroupBoxTitle="Comments">
  <wx:HTMLComments ID="HTMLComments1" runat="server" Bind="ServiceInsp.Comments" />
</wx:GroupBox>
<wx:AttachmentsCtl ID="AttachmentsCtl1" runat="server" />
</form></body></html>
