<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Reindexing</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Rebuild the search indexes</h2>
    <ul>
        <li><%= Html.ActionLink("Questions", "Questions", "ReIndexing") %></li>
        <li><%= Html.ActionLink("Blogs", "Blogs", "ReIndexing") %></li>
        <li><%= Html.ActionLink("Teacher articles", "PageArticles", "ReIndexing") %></li>
    </ul>
</asp:Content>
