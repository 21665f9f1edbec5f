<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Ask a question</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Ask a question</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm("Create", "QuestionIt")) { %>
        <p>Title: <%= Html.TextBox("Title") %></p>
        <p><%= Html.TextArea("Text") %></p>
        <p><input type="submit" value="Ask" /></p>
    <% } %>
</asp:Content>
