<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Resource.ResourceViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Create a folder</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Create a folder</h2>
    <form action="<%= Url.Action("CreateFolder", "Resource", new { username = Page.User.Identity.Name }) %>" method="post">
        <p>Name: <%= Html.TextBox("newFolderName") %> <%= Html.ValidationMessage("newFolderName") %> <%= Html.Hidden("path", Model == null ? "" : Model.UserPath) %> <input type="submit" value="Create folder" /></p>
    </form>
    <p><a href="<%= Url.Action("Index", "Resource", new { username = Page.User.Identity.Name, path = "" }) %>">Back to the resources</a></p>
</asp:Content>
