<%-- Stand-in for the platform: links a new or picked detail page ("ServiceInspDetail") to an inspection type. --%>
<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox ID="ebCode" runat="server" Label="Code" Bind="ServiceInspDetail.Code" Required="true" LookupRule="PickDetailPage" />
<wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="ServiceInspDetail.Description" />
<wx:Button ID="btnSave" runat="server" PredefinedType="Save" Rule="SaveRecord" />
<wx:Button ID="btnCancel" runat="server" PredefinedType="Cancel" Rule="ClosePane" />
