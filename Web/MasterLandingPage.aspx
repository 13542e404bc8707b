<%@ Page Language="C#" MasterPageFile="~/Site.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">Your user group has no rights on the Landmarks page.</asp:Content>
