<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<Universum.Views.Blogs.BlogNavBarViewModel>" %>
<div id="blog-navbar">
    <h3>Latest blogs</h3>
    <ul>
    <% foreach (var blog in Model.OtherBlogs) { %>
        <li><%= Html.UserActionLink<BlogsController>(c => c.Index(), blog.Name ?? blog.Owner, new { username = blog.Owner }) %></li>
    <% } %>
    </ul>
    <h3>Latest articles</h3>
    <ul>
    <% foreach (var article in Model.RecentArticles) { %>
        <li><%= Html.UserActionLink<BlogArticleController>(c => c.Show(article.Slug), article.Title, new { username = article.Username }) %>
            by <%= Html.Encode(article.Username) %>, <%= Html.TimePassedSince(article.Publish) %></li>
    <% } %>
    </ul>
    <p><%= Html.UserActionLink<BlogsController>(c => c.ShowAll(), "All blogs") %></p>
</div>
