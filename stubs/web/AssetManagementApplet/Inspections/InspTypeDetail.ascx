<%-- Stand-in for the platform: pane with the fields of an inspection type ("InspType"). --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebCode" runat="server" Label="Code" Bind="InspType.Code" />
<wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="InspType.Description" />
<wx:EditBox ID="ebInstructions" runat="server" Label="Instructions" Bind="InspType.Instructions" TextMode="MultiLine" />
<wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="SaveRecord" />
<wx:Button ID="btnClose" runat="server" PredefinedType="Close" Rule="ClosePane" />
