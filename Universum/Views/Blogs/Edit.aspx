<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Blogs.Blog>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit blog</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit blog</h2>
    <% using (Html.BeginForm("Save", "Blogs")) { %>
        <p>Name: <%= Html.TextBox("Name") %></p>
        <p>Description: <%= Html.TextArea("Description") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
