<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.QuestionIt.QuestionShowViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Question.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script type="text/javascript">
        function postInBackground(form, then) {
            var request = new XMLHttpRequest();
            request.open("POST", form.action);
            request.onload = then;
            request.send();
            return false;
        }
        function refreshQuestion() {
            var request = new XMLHttpRequest();
            request.open("GET", "<%= Url.Action("RefreshQuestion", new { id = Model.Question.ID }) %>");
            request.onload = function () { document.getElementById("question-<%= Model.Question.ID %>").outerHTML = request.responseText; };
            request.send();
        }
    </script>
    <% Html.RenderPartial("DisplayUC", Model.Question); %>
    <% foreach (var action in new[] { "PlusQuestion", "MinusQuestion", "MarkQuestionAsOffensive", "UnMarkQuestionAsOffensive" }) { %>
        <form action="<%= Url.Action(action, new { id = Model.Question.ID }) %>" method="post" onsubmit="return postInBackground(this, refreshQuestion)"><input type="submit" value="<%= action %>" /></form>
    <% } %>
    <% if (Model.Question.Username == Page.User.Identity.Name) { %>
        <%= Html.UserActionLink<QuestionItController>(x => x.EditQuestion(Model.Question.ID), "Edit") %>
        <form action="<%= Url.Action("RemoveQuestion", new { id = Model.Question.ID }) %>" method="post" onsubmit="return postInBackground(this, function () { location.href = '<%= Url.Action("Index") %>'; })"><input type="submit" value="Remove" /></form>
    <% } %>
    <h3>Replies</h3>
    <% foreach (var reply in Model.Replies) { %>
        <div id="reply-<%= reply.ID %>">
            <p><%= Html.Encode(reply.Text) %></p>
            <p>by <%= Html.Encode(reply.Username) %>, <%= Html.TimePassedSince(reply.Created) %> ago,
               rating <%= reply.Rating %><%= reply.IsAnswer ? ", the answer" : "" %><%= reply.Offensive ? ", flagged" : "" %></p>
            <% foreach (var action in new[] { "PlusQuestionReply", "MinusQuestionReply", "MarkQuestionReplyAsAnswer", "UnMarkQuestionReplyAsAnswer", "MarkQuestionReplyAsOffensive", "UnMarkQuestionReplyAsOffensive" }) { %>
                <form action="<%= Url.Action(action, new { id = reply.ID }) %>" method="post" onsubmit="return postInBackground(this, function () { location.reload(); })"><input type="submit" value="<%= action %>" /></form>
            <% } %>
            <% if (reply.Username == Page.User.Identity.Name) { %>
                <%= Html.UserActionLink<QuestionItController>(x => x.EditReply(reply.ID), "Edit") %>
                <form action="<%= Url.Action("RemoveReply", new { id = reply.ID }) %>" method="post"><input type="submit" value="Remove" /></form>
            <% } %>
        </div>
    <% } %>
    <% using (Html.BeginForm("SaveReply", "QuestionIt")) { %>
        <%= Html.Hidden("QuestionId", Model.NewReply.QuestionId) %>
        <p><%= Html.TextArea("Text") %></p>
        <p><input type="submit" value="Reply" /></p>
    <% } %>
</asp:Content>
