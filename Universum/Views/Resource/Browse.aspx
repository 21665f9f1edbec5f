<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Resource.ResourceViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Images</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Images <%= Html.Encode(Model.UserPath) %></h2>
    <p><a href="<%= Url.Action("Index", "Resource", new { username = Model.Username, path = Model.UserPath }) %>">Back to the folder</a></p>
    <% foreach (var contentType in Model.FileTypes) { %>
        <% foreach (var image in contentType.Value) { %>
            <p>
                <img src="<%= Url.Action("ShowFile", "Resource", new { username = Model.Username, resourceId = image.Id }) %>" alt="<%= Html.Encode(image.FileName) %>" />
                <a href="<%= Url.Action("Details", "Resource", new { username = Model.Username, id = image.Id }) %>"><%= Html.Encode(image.FileName) %></a>
            </p>
        <% } %>
    <% } %>
</asp:Content>
