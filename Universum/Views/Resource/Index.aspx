<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Resource.ResourceViewModel>" %>
<%@ Import Namespace="Universum.Infrastructure.Configuration" %>
<%@ Import Namespace="Universum.Model.Services" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Resources</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Resources <%= Html.Encode(Model.UserPath) %></h2>
    <p>
        <% if (!string.IsNullOrEmpty(Model.UserPath)) { %><a href="<%= Url.Action("Index", "Resource", new { username = Model.Username, path = Model.UserPath.Substring(0, Math.Max(0, Model.UserPath.LastIndexOf('/'))) }) %>">Up</a> | <% } %>
        <a href="<%= Url.Action("Browse", "Resource", new { username = Model.Username, path = Model.UserPath }) %>">Browse images</a> |
        <a href="<%= Url.Action("CreateFile", "Resource", new { username = Model.Username, path = Model.UserPath }) %>">Upload a file</a>
    </p>
    <h3>Folders</h3>
    <ul>
    <% foreach (var directory in Model.Directories) { var folder = string.IsNullOrEmpty(Model.UserPath) ? directory : Model.UserPath + "/" + directory; %>
        <li>
            <img src="<%= new ContentDirectoryService(ConstantIdentifiers.folder_icon).Path %>" alt="folder" />
            <a href="<%= Url.Action("Index", "Resource", new { username = Model.Username, path = folder }) %>"><%= Html.Encode(directory) %></a>
            <form action="<%= Url.Action("DeleteFolder", "Resource", new { username = Model.Username }) %>" method="post">
                <input type="hidden" name="path" value="<%= Html.Encode(folder) %>" /> <input type="submit" value="Delete folder" />
            </form>
        </li>
    <% } %>
    </ul>
    <form action="<%= Url.Action("CreateFolder", "Resource", new { username = Model.Username }) %>" method="post">
        <p>New folder: <%= Html.TextBox("newFolderName") %> <input type="hidden" name="path" value="<%= Html.Encode(Model.UserPath) %>" /> <input type="submit" value="Create folder" /></p>
    </form>
    <h3>Files</h3>
    <% foreach (var contentType in Model.FileTypes) { %>
        <h4><img src="<%= new ContentTypeRepresentationService(contentType.Key).Path %>" alt="<%= Html.Encode(contentType.Key) %>" /> <%= Html.Encode(contentType.Key) %></h4>
        <ul>
        <% foreach (var file in contentType.Value) { %>
            <li>
                <a href="<%= Url.Action("Details", "Resource", new { username = Model.Username, id = file.Id }) %>"><%= Html.Encode(file.FileName) %></a>
                <% if (file.IsContentPresentationPossible) { %><a href="<%= Url.Action("ShowFile", "Resource", new { username = Model.Username, resourceId = file.Id }) %>">Show</a><% } %>
                <form action="<%= Url.Action("DownloadFile", "Resource", new { username = Model.Username }) %>" method="post">
                    <%= Html.Hidden("resourceId", file.Id) %> <input type="submit" value="Download" />
                </form>
                <form action="<%= Url.Action("DeleteFile", "Resource", new { username = Model.Username }) %>" method="post">
                    <%= Html.Hidden("folderPath", Model.UserPath) %> <%= Html.Hidden("id", file.Id) %> <input type="submit" value="Delete" />
                </form>
            </li>
        <% } %>
        </ul>
    <% } %>
</asp:Content>
