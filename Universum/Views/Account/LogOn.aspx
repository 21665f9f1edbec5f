<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Log on</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Log on</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm("LogOn", "Account")) { %>
        <%= Html.Hidden("returnUrl", Request.QueryString["ReturnUrl"]) %>
        <p>Username: <%= Html.TextBox("userName") %> <%= Html.ValidationMessage("username") %></p>
        <p>Password: <%= Html.Password("password") %> <%= Html.ValidationMessage("password") %></p>
        <p><%= Html.CheckBox("rememberMe") %> Remember me</p>
        <p><input type="submit" value="Log on" /></p>
    <% } %>
    <p><%= Html.ActionLink("Register", "Register") %> if you have no account.</p>
</asp:Content>
