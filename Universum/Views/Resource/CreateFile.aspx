<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Resource.ResourceViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Upload a file</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Upload a file to <%= Html.Encode(Model.UserPath) %></h2>
    <%= Html.ValidationSummary() %>
    <form action="<%= Url.Action("CreateFile", "Resource", new { username = Model.Username }) %>" method="post" enctype="multipart/form-data">
        <p>File: <input type="file" name="resourceFile" /> <%= Html.Hidden("toFolder", Model.UserPath) %> <input type="submit" value="Upload" /></p>
    </form>
    <p><a href="<%= Url.Action("Index", "Resource", new { username = Model.Username, path = Model.UserPath }) %>">Back to the folder</a></p>
</asp:Content>
