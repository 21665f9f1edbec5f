<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Register</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Register</h2>
    <p>Passwords need at least <%= Html.Encode(ViewData["PasswordLength"]) %> characters.</p>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm("Register", "Account")) { %>
        <p>Username: <%= Html.TextBox("userName") %></p>
        <p>Email: <%= Html.TextBox("email") %></p>
        <p>Password: <%= Html.Password("password") %> <%= Html.ValidationMessage("password") %></p>
        <p>Confirm password: <%= Html.Password("confirmPassword") %></p>
        <p><input type="submit" value="Register" /></p>
    <% } %>
</asp:Content>
