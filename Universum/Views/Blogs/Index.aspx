<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Blogs.BlogIndexViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Blogs</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Blog of <%= Html.Encode(Html.UsernameInRequest()) %></h2>
    <p>There is no blog here yet.</p>
    <% if (Model.Username == Html.UsernameInRequest()) { %>
        <% using (Html.BeginForm("Create", "Blogs")) { %>
            <p><input type="submit" value="Create my blog" /></p>
        <% } %>
    <% } %>
    <% Html.RenderPartial("NavBar", Model.NavBarModel); %>
</asp:Content>
