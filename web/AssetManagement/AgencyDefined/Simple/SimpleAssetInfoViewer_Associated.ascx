<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
Subunit of <wx:Label ID="lblSubunitOf" runat="server" Bind="AgencyDefinedAsset.DefaultAsset.SubunitOf.ID" />
