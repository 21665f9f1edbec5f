<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Feedback</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Feedback</h2>
    <p id="message"><%= Html.Encode(ViewData["message"]) %></p>
    <form action="<%= Url.Action("Register", "Feedback", new { username = Page.User.Identity.Name }) %>" method="post">
        <p><%= Html.TextArea("Comment", "") %></p>
        <p><input type="submit" value="Send" /></p>
    </form>
</asp:Content>
