<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Blogs.BlogShowViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Blog.Name) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Blog.Name) %></h2>
    <p><%= Html.Encode(Model.Blog.Description) %></p>
    <p><%= Html.UserActionLink<BlogsController>(c => c.Details(), "Blog details") %>
    <% if (Model.Username == Model.Blog.Owner) { %>
        | <%= Html.UserActionLink<BlogArticleController>(c => c.Create(), "Write an article") %>
    <% } %></p>
    <% foreach (var article in Model.ArticlesForBlog) { %>
        <div class="blog-article">
            <h3><%= Html.UserActionLink<BlogArticleController>(c => c.Show(article.Slug), article.Title) %></h3>
            <p><%= Html.TimePassedSince(article.Publish) %></p>
            <p><%= Html.Encode(article.Text) %></p>
        </div>
    <% } %>
    <%= Html.Pager<BlogsController>(c => c.Show(Model.StartIndex), Model.ArticlesPerPage, Model.StartIndex, Model.ArticlesCount) %>
    <% Html.RenderPartial("NavBar", Model.NavBarModel); %>
</asp:Content>
