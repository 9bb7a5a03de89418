<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
Segment <wx:Label ID="lblSegment" runat="server" Bind="AgencyDefinedAsset.DefaultAsset.Segment.ID" />
