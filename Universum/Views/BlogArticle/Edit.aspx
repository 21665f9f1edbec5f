<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Blogs.BlogArticle>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit article</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit article</h2>
    <% using (Html.BeginForm()) { %>
        <p>Title: <%= Html.TextBox("Title") %></p>
        <p>Text: <%= Html.TextArea("Text") %></p>
        <p>Publish: <%= Html.TextBox("Publish") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
