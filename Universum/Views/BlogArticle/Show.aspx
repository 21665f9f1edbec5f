<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.BlogArticle.BlogArticleShowViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Article.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Article.Title) %></h2>
    <p>By <%= Html.Encode(Model.Article.Username) %>, <%= Html.TimePassedSince(Model.Article.Publish) %></p>
    <p><%= Html.Encode(Model.Article.Text) %></p>
    <p><%= Html.UserActionLink<BlogsController>(c => c.Index(), "Back to the blog", new { username = Model.Article.Username }) %>
        | <%= Html.UserActionLink<BlogArticleController>(c => c.Details(Model.Article.ID), "Details") %></p>
    <% if (Model.Article.Username == Page.User.Identity.Name) { %>
        <p><%= Html.UserActionLink<BlogArticleController>(c => c.Edit(Model.Article.ID), "Edit") %></p>
        <% using (Html.BeginForm("Remove", "BlogArticle", new { id = Model.Article.ID })) { %>
            <p><input type="submit" value="Remove" /></p>
        <% } %>
    <% } %>
    <h3>Comments</h3>
    <% foreach (var comment in Model.Comments) { %>
        <div class="comment">
            <p><%= Html.Encode(comment.Username) %>, <%= Html.TimePassedSince(comment.Publish) %></p>
            <p><%= Html.Encode(comment.Text) %></p>
        </div>
    <% } %>
    <% using (Html.BeginForm("SaveComment", "BlogArticle")) { %>
        <%= Html.Hidden("BlogArticleId", Model.ViewData[BlogArticleController.ARTICLE_ID]) %>
        <%= Html.Hidden(BlogArticleController.ARTICLE_ID, Model.ViewData[BlogArticleController.ARTICLE_ID]) %>
        <%= Html.Hidden(BlogArticleController.ARTICLE_SLUG, Model.ViewData[BlogArticleController.ARTICLE_SLUG]) %>
        <%= Html.Hidden(BlogArticleController.ARTICLE_TITLE, Model.ViewData[BlogArticleController.ARTICLE_TITLE]) %>
        <p><%= Html.TextArea("Text") %></p>
        <p><input type="submit" value="Comment" /></p>
    <% } %>
</asp:Content>
