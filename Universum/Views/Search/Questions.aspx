<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<List<Universum.Model.Domain.QuestionIT.Question>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Questions found</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Questions found</h2>
    <ul>
    <% foreach (var question in Model) { %>
        <li><a href="<%= Url.Action("Show", "QuestionIt", new { username = question.Username, id = question.Slug }) %>"><%= Html.Encode(question.Title) %></a></li>
    <% } %>
    </ul>
    <p><%= Html.ActionLink("Search again", "Index", "Search") %></p>
</asp:Content>
