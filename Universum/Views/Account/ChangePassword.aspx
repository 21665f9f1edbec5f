<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Change password</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Change password</h2>
    <p>New passwords need at least <%= Html.Encode(ViewData["PasswordLength"]) %> characters.</p>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm("ChangePassword", "Account")) { %>
        <p>Current password: <%= Html.Password("currentPassword") %> <%= Html.ValidationMessage("currentPassword") %></p>
        <p>New password: <%= Html.Password("newPassword") %> <%= Html.ValidationMessage("newPassword") %></p>
        <p>Confirm new password: <%= Html.Password("confirmPassword") %></p>
        <p><input type="submit" value="Change password" /></p>
    <% } %>
</asp:Content>
