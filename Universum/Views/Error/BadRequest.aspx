<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Error</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>The request could not be understood.</h2>
    <p><%= Html.ActionLink("Back to the home page", "Index", "Home") %></p>
</asp:Content>
