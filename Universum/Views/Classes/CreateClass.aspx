<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Create a class</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").AppendText("Create a class").End() %>
    <h2>Create a class</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p>Name: <%= Html.TextBox("Name") %></p>
        <p>Description: <%= Html.TextArea("Description") %></p>
        <p>Active: <%= Html.CheckBox("IsActive") %></p>
        <p><input type="submit" value="Create" /></p>
    <% } %>
</asp:Content>
