<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="saveButton" runat="server" PredefinedType="Save" Rule="SaveRule" />
  <wx:Button ID="addObsButton" runat="server" Text="Add Observation" Rule="AddObservationRule" />
  <wx:Button ID="infoButton" runat="server" Text="Instructions" Rule="OpenInstructionRule" />
  <wx:Button ID="closeButton" runat="server" PredefinedType="Close" Rule="CloseRule" />
</wx:NavigationBar>
<wx:GroupBox ID="gbHeader" runat="server" GroupBoxTitle="Inspection">
  Number <wx:Label ID="lblNumber" runat="server" Bind="ServiceInsp.InspectionNumber" />
  Asset <wx:Label ID="lblAsset" runat="server" Bind="ServiceInsp.Asset.ID" />
  Type <wx:Label ID="lblType" runat="server" Bind="ServiceInsp.InspectionType.Description" />
  <wx:EditBox ID="description" runat="server" Label="Description" Bind="ServiceInsp.Description" />
</wx:GroupBox>
<wx:TabPane ID="tpInspection" runat="server">
  <wx:TabPage ID="Information" runat="server" Method="SwapRule_Information" />
  <wx:TabPage ID="Schedules" runat="server" Method="SwapRule_Schedules" />
  <wx:TabPage ID="Usage" runat="server" Method="SwapRule_Usage" />
  <wx:TabPage ID="Safety" runat="server" Method="SwapRule_Safety" />
  <wx:TabPage ID="Comments" runat="server" Method="SwapRule_Comments" />
  <wx:TabPage ID="Attachments" runat="server" Method="SwapRule_Attachments" />
</wx:TabPane>
<wx:Grid ID="gObservations" runat="server" Bind="ServiceInsp.Observations">
  <wx:GridColumn ID="colObs" runat="server" Bind="Observation.ObservationCode" Title="Observation" />
  <wx:GridColumn ID="colSev" runat="server" Bind="Severity.SeverityCode" Title="Severity" />
  <wx:GridColumn ID="colQty" runat="server" Bind="Quantity" Title="Quantity" />
  <wx:GridColumn ID="colNotes" runat="server" Bind="Comments" Title="Comments" />
</wx:Grid>
