<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Blogs.BlogArticle>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Title) %></h2>
    <p>By <%= Html.Encode(Model.Username) %>, created <%= Html.TimePassedSince(Model.Created) %>, published <%= Html.TimePassedSince(Model.Publish) %></p>
    <p>Slug: <%= Html.Encode(Model.Slug) %></p>
    <p><%= Html.UserActionLink<BlogArticleController>(c => c.Show(Model.Slug), "Show") %></p>
    <% if (Model.Username == Page.User.Identity.Name) { %>
        <p><%= Html.UserActionLink<BlogArticleController>(c => c.Edit(Model.ID), "Edit") %></p>
        <% using (Html.BeginForm("Remove", "BlogArticle", new { id = Model.ID })) { %>
            <p><input type="submit" value="Remove" /></p>
        <% } %>
    <% } %>
</asp:Content>
