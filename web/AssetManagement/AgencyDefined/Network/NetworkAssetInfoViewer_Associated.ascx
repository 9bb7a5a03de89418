<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
From type <wx:Label ID="lblFromType" runat="server" Bind="AgencyDefinedAsset.UnitIDType.Description" />
To type <wx:Label ID="lblToType" runat="server" Bind="AgencyDefinedAsset.UnitID2Type.Description" />
