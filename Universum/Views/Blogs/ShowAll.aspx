<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Blogs.BlogShowAllViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">All blogs</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Users with blogs</h2>
    <ul>
    <% foreach (var owner in Model.UsersWithBlogs) { %>
        <li><%= Html.UserActionLink<BlogsController>(c => c.Index(), owner, new { username = owner }) %></li>
    <% } %>
    </ul>
</asp:Content>
