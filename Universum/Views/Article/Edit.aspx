<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Article>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit an article</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit an article</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>Title: <%= Html.TextBox("Title") %></p>
        <p>Text: <%= Html.TextArea("Text") %></p>
        <p>Publish: <%= Html.TextBox("Publish") %></p>
        <p>Created: <%= Html.TextBox("Created") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
