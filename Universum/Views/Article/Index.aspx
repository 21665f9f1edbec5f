<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<List<Universum.Model.Domain.Article>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Articles</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Articles</h2>
    <p><%= Html.UserActionLink("Write an article", "Create", "Article") %></p>
    <ul>
    <% foreach (var article in Model) { %>
        <li>
            <a href="<%= Url.Action("Details", "Article", new { username = article.Username, id = article.Slug }) %>"><%= Html.Encode(article.Title) %></a>
            <% if (article.Username == Page.User.Identity.Name) { %>
                <a href="<%= Url.Action("Edit", "Article", new { username = article.Username, id = article.Slug }) %>">Edit</a>
                <form action="<%= Url.Action("Remove", "Article", new { username = article.Username, id = article.Slug }) %>" method="post"><input type="submit" value="Remove" /></form>
            <% } %>
        </li>
    <% } %>
    </ul>
</asp:Content>
