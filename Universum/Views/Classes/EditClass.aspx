<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Classes.Class>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit class</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").AppendText("Edit class").End() %>
    <h2>Edit class</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <%= Html.Hidden("ID") %>
        <p>Name: <%= Html.TextBox("Name") %></p>
        <p>Description: <%= Html.TextArea("Description") %></p>
        <p>Active: <%= Html.CheckBox("IsActive") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
