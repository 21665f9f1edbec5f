<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.MyClasses.MyClassesLabViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Lab.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Lab.Title) %></h2>
    <p>Class: <a href="<%= Url.Action("Class", "MyClasses", new { username = Page.User.Identity.Name, id = Model.Class.Slug }) %>"><%= Html.Encode(Model.Class.Name) %></a>,
       submissions until <%= Html.Encode(Model.Lab.SubmissionEnd.ToString()) %></p>
    <div id="lab-text"><%= Html.Encode(Model.Lab.Text) %></div>
    <h3>Your submission</h3>
    <% if (Model.Submission.FileName != null) { %>
        <p id="submission"><%= Html.Encode(Model.Submission.FileName) %>, submitted <%= Html.TimePassedSince(Model.Submission.SubmittedAt) %></p>
        <% using (Html.BeginForm("Download", "MyClasses", new { username = Page.User.Identity.Name, id = Model.Submission.ID })) { %>
            <input type="submit" value="Download" />
        <% } %>
    <% } else { %>
        <p>Nothing submitted yet.</p>
    <% } %>
    <% using (Html.BeginForm("Submit", "MyClasses", new { username = Page.User.Identity.Name }, FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
        <input type="hidden" name="ID" value="<%= Model.Submission.ID %>" />
        <%= Html.Hidden("LabWorkArticleId", Model.Submission.LabWorkArticleId) %>
        <%= Html.Hidden("Username", Model.Submission.Username) %>
        <p>Work file: <input type="file" name="workFile" /> <input type="submit" value="Submit" /></p>
    <% } %>
</asp:Content>
