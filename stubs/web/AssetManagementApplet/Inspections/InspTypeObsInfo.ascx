<%-- Stand-in for the platform: pane listing the observations ("InspTypeObservations") of an inspection type; Select picks one; Detail pages picks the detail page of the observation picked ("InspTypeObservation"). --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid ID="gObservations" runat="server" Bind="InspTypeObservations" Editable="true" Selectable="true" OnRowAddRuleId="AddRows" OnRowUpdateRuleId="UpdateRows" OnRowDeleteRuleId="DeleteRows">
  <wx:GridColumn ID="ObservationCode" runat="server" Bind="ObservationCode" Title="Code" />
  <wx:GridColumn ID="Description" runat="server" Bind="Description" Title="Description" />
</wx:Grid>
<p>Observation <wx:Label ID="lblObs" runat="server" Bind="InspTypeObservation.ObservationCode" />: detail page <wx:Label ID="lblObsDetail" runat="server" Bind="InspTypeObservation.InspectionDetail.Code" /> <wx:Label ID="lblObsDetailDesc" runat="server" Bind="InspTypeObservation.InspectionDetail.Description" /></p>
<wx:Button ID="btnDetailPages" runat="server" Text="Detail pages" Rule="OpenDetailPages" />
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
