<%-- Stand-in for the platform: pane with the fields of an observation ("InspTypeObs"). --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebCode" runat="server" Label="Code" Bind="InspTypeObs.ObservationCode" />
<wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="InspTypeObs.Description" />
<wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="SaveRecord" />
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
