<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<List<Universum.Model.Domain.Blogs.BlogArticle>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Blog articles found</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Blog articles found</h2>
    <ul>
    <% foreach (var article in Model) { %>
        <li><a href="<%= Url.Action("Show", "BlogArticle", new { username = article.Username, id = article.Slug }) %>"><%= Html.Encode(article.Title) %></a></li>
    <% } %>
    </ul>
    <p><%= Html.ActionLink("Search again", "Index", "Search") %></p>
</asp:Content>
