<%-- Stand-in for the platform: the base module's page that adds an observation to an inspection ("ServiceInsp"). --%>
<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" HeaderTitle="Add Observation" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<html><head><title>Add Observation</title></head><body><form id="form1" runat="server">
<p>Inspection <wx:Label ID="lblInspection" runat="server" Bind="ServiceInsp.InspectionNumber" />: <wx:Label ID="lblInspType" runat="server" Bind="ServiceInsp.InspectionType.Description" /></p>
<wx:EditBox ID="ebObsCode" runat="server" Label="Observation" Required="true" LookupRule="OpenObsSearch" />
<wx:EditBox ID="ebSevCode" runat="server" Label="Severity" LookupRule="OpenSeveritySearch" />
<wx:EditBox ID="ebCompType" runat="server" Label="Component type" LookupRule="OpenCompTypeSearch" />
<wx:EditBox ID="ebSampleUnit" runat="server" Label="Sample unit" />
<wx:EditBox ID="ebQuantity" runat="server" Label="Quantity" Bind="ServiceInspObservation.Quantity" />
<wx:EditBox ID="ebComments" runat="server" Label="Comments" Bind="ServiceInspObservation.Comments" TextMode="MultiLine" />
<wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="SaveRule" />
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="CloseView" />
</form></body></html>
