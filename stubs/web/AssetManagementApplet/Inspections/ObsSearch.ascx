<%-- Stand-in for the platform: the base module's search of an inspection type's observations. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="Observations">
  <wx:EditBox ID="ebObsCode" runat="server" Label="Code" Bind="InspectionTypeObservation.ObservationCode" />
  <wx:EditBox ID="ebObsDesc" runat="server" Label="Description" Bind="InspectionTypeObservation.Description" />
  <wx:Button ID="btnSearch" runat="server" PredefinedType="Search" />
  <wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="CancelRule" />
</wx:GroupBox>
<wx:Grid ID="gObservations" runat="server" Selectable="true">
  <wx:GridColumn ID="ObservationCode" runat="server" Bind="InspectionTypeObservation.ObservationCode" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="InspectionTypeObservation.Description" Title="Description" />
</wx:Grid>
