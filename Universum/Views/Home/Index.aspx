<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Home</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Welcome, <%= Html.Encode(Page.User.Identity.Name) %></h2>
    <% if (Html.HasPicture()) { %>
        <p><img id="user-picture" src="<%= Url.Action("UserPicture", "Personal", new { username = Page.User.Identity.Name }) %>" alt="picture" /></p>
    <% } %>
    <form action="<%= Url.Action("UpdatePicture", "Personal", new { username = Page.User.Identity.Name }) %>" method="post" enctype="multipart/form-data">
        <p>Picture: <input type="file" name="newPicture" /> <input type="submit" value="Upload picture" /></p>
    </form>
    <p id="user-description"><%= Html.Encode(Html.UserDescription()) %></p>
    <form action="<%= Url.Action("UpdateDescription", "Personal", new { username = Page.User.Identity.Name }) %>" method="post">
        <p><%= Html.TextArea("description", Html.UserDescription()) %> <input type="submit" value="Change description" /></p>
    </form>
    <ul>
        <li><%= Html.UserActionLink("Blogs", "Index", "Blogs") %></li>
        <li><%= Html.UserActionLink("QuestionIT", "Index", "QuestionIt") %></li>
        <li><%= Html.UserActionLink("Classes", "Index", "Classes") %> (teachers)</li>
        <li><%= Html.UserActionLink("My classes", "Index", "MyClasses") %> (students)</li>
        <li><%= Html.UserActionLink("Resources", "Index", "Resource") %></li>
        <li><%= Html.UserActionLink("Articles", "Index", "Article") %></li>
        <li><%= Html.UserActionLink("Feedback", "Index", "Feedback") %></li>
        <li><%= Html.ActionLink("Search", "Index", "Search") %></li>
        <li><%= Html.ActionLink("Reindexing (secretary)", "Index", "ReIndexing") %></li>
        <li><%= Html.ActionLink("RSS", "Content", "Rss") %></li>
    </ul>
</asp:Content>
