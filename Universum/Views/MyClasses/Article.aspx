<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.MyClasses.MyClassesArticleViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Article.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Article.Title) %></h2>
    <p>Class: <a href="<%= Url.Action("Class", "MyClasses", new { username = Page.User.Identity.Name, id = Model.Class.Slug }) %>"><%= Html.Encode(Model.Class.Name) %></a>,
       by <%= Html.Encode(Model.Article.Username) %>, <%= Html.TimePassedSince(Model.Article.Publish) %></p>
    <div id="article-text"><%= Html.Encode(Model.Article.Text) %></div>
</asp:Content>
