<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Resource>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">File details</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.FileName) %></h2>
    <p>Type: <%= Html.Encode(Model.ContentType) %></p>
    <p>Size: <%= Model.ContentLength %> bytes</p>
    <p>Owner: <%= Html.Encode(Model.Owner) %></p>
    <p>Path: <%= Html.Encode(Model.Path) %></p>
    <p><a href="<%= Url.Action("ShowFile", "Resource", new { username = Page.User.Identity.Name, resourceId = Model.ID }) %>">Show</a></p>
    <form action="<%= Url.Action("DownloadFile", "Resource", new { username = Page.User.Identity.Name }) %>" method="post">
        <p><%= Html.Hidden("resourceId", Model.ID) %> <input type="submit" value="Download" /></p>
    </form>
    <p><a href="<%= Url.Action("Index", "Resource", new { username = Page.User.Identity.Name, path = "" }) %>">Back to the resources</a></p>
</asp:Content>
