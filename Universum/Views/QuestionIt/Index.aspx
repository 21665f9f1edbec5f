<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.QuestionIt.QuestionIndexViewModel>" %>
<%@ Import Namespace="System.Linq.Expressions" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">QuestionIT</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>QuestionIT: <%= Html.Encode(ViewContext.RouteData.Values["action"]) %></h2>
    <p>
        <%= Html.UserActionLink<QuestionItController>(x => x.Index(1), "All") %> |
        <%= Html.UserActionLink<QuestionItController>(x => x.Unanswered(1), "Unanswered") %> |
        <%= Html.UserActionLink<QuestionItController>(x => x.Answered(1), "Answered") %> |
        <%= Html.UserActionLink<QuestionItController>(x => x.Hottest(1), "Hottest") %> |
        <%= Html.UserActionLink<QuestionItController>(x => x.Create(), "Ask a question") %>
    </p>
    <ul>
    <% foreach (var question in Model.Questions) { %>
        <li>
            <a href="<%= Url.Action("Show", new { id = question.Slug }) %>"><%= Html.Encode(question.Title) %></a>
            by <%= Html.Encode(question.Username) %>, <%= Html.TimePassedSince(question.Created) %> ago,
            rating <%= question.Rating %><%= question.Answered ? ", answered" : "" %><%= question.Offensive ? ", flagged" : "" %>
            <% if (Page.User.Identity.Name == "secretary") { %>
                <form action="<%= Url.Action("UnMarkQuestionAsOffensiveBySuperUser", new { id = question.ID }) %>" method="post"><input type="submit" value="Clear flags" /></form>
            <% } %>
        </li>
    <% } %>
    </ul>
    <% Expression<Action<QuestionItController>> page = x => x.Index(0);
       switch ((string)ViewContext.RouteData.Values["action"]) {
           case "Unanswered": page = x => x.Unanswered(0); break;
           case "Answered": page = x => x.Answered(0); break;
           case "Hottest": page = x => x.Hottest(0); break;
           case "OffensiveQuestion": page = x => x.OffensiveQuestion(0); break;
       } %>
    <%= Html.Pager(page, Model.QuestionsPerPage, Model.StartIndex, Model.QuestionsCount) %>
</asp:Content>
