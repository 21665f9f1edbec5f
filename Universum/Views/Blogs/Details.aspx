<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Blogs.Blog>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Blog details</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Name) %></h2>
    <p>Owner: <%= Html.Encode(Model.Owner) %></p>
    <p><%= Html.Encode(Model.Description) %></p>
    <p><%= Html.UserActionLink<BlogsController>(c => c.Show(1), "Read the blog") %></p>
    <% if (Model.Owner == Page.User.Identity.Name) { %>
        <p><%= Html.UserActionLink<BlogsController>(c => c.Edit(), "Edit") %></p>
        <% using (Html.BeginForm("Remove", "Blogs")) { %>
            <p><input type="submit" value="Remove the blog" /></p>
        <% } %>
    <% } %>
</asp:Content>
