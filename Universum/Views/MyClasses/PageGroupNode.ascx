<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<Universum.Views.Classes.PageGroupNode>" %>
<ul>
<% foreach (var node in Model.Nodes) { %>
    <li><%= Html.Encode(node.PageGroup.Name) %>
        <ul>
        <% foreach (var article in node.ArticleList) { %>
            <li><a href="<%= Url.Action(article is Universum.Model.Domain.Classes.LabWorkArticle ? "Lab" : "Article", "MyClasses", new { username = Page.User.Identity.Name, id = article.Slug }) %>"><%= Html.Encode(article.Title) %></a></li>
        <% } %>
        </ul>
        <% Html.RenderPartial("PageGroupNode", node); %>
    </li>
<% } %>
</ul>
