<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<List<Universum.Model.Domain.Classes.PageArticle>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Teacher articles found</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Teacher articles found</h2>
    <ul>
    <% foreach (var article in Model) { %>
        <li><a href="<%= Page.User.IsInRole("Student") ? Url.Action("Article", "MyClasses", new { username = Page.User.Identity.Name, id = article.Slug }) : Url.Action("Article", "Classes", new { username = article.Username, id = article.Slug }) %>"><%= Html.Encode(article.Title) %></a></li>
    <% } %>
    </ul>
    <p><%= Html.ActionLink("Search again", "Index", "Search") %></p>
</asp:Content>
