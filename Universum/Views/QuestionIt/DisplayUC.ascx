<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<Universum.Model.Domain.QuestionIT.Question>" %>
<div id="question-<%= Model.ID %>">
    <h2><%= Html.Encode(Model.Title) %></h2>
    <p><%= Html.Encode(Model.Text) %></p>
    <p>asked by <%= Html.Encode(Model.Username) %>, <%= Html.TimePassedSince(Model.Created) %> ago,
       rating <%= Model.Rating %><%= Model.Answered ? ", answered" : "" %><%= Model.Offensive ? ", flagged" : "" %></p>
</div>
