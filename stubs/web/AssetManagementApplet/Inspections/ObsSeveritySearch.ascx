<%-- Stand-in for the platform: the base module's search of the severities of an inspection type's observations. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="Severities">
  <wx:EditBox ID="ebSevCode" runat="server" Label="Severity" Bind="InspectionTypeObSeverity.SeverityCode" />
  <wx:EditBox ID="ebSevDesc" runat="server" Label="Description" Bind="InspectionTypeObSeverity.Description" />
  <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  <wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="CancelRule" />
</wx:GroupBox>
<wx:Grid ID="gSeverities" runat="server" Selectable="true">
  <wx:GridColumn ID="ObservationCode" runat="server" Bind="InspectionTypeObSeverity.ObservationDefinitionKey.ObservationCode" Title="Observation" />
  <wx:GridColumn ID="SeverityCode" runat="server" Bind="InspectionTypeObSeverity.SeverityCode" Title="Severity" />
  <wx:GridColumn ID="Description" runat="server" Bind="InspectionTypeObSeverity.Description" Title="Description" />
</wx:Grid>
