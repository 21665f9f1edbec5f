<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Classes.ClassesLabWorkViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.LabWork.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").ClassFromPageGroupId(Model.LabWork.PageGroupId).AppendText(Model.LabWork.Title).End() %>
    <h2><%= Html.Encode(Model.LabWork.Title) %></h2>
    <p>Published <%= Html.Encode(Model.LabWork.Publish) %>, submissions until <%= Html.Encode(Model.LabWork.SubmissionEnd) %></p>
    <p><%= Html.Encode(Model.LabWork.Text) %></p>
    <p><%= Html.ActionLink("Edit", "EditLabWork", new { id = Model.LabWork.Slug }) %></p>
    <h3>Submissions</h3>
    <ul>
    <% foreach (var submission in Model.Submissions) { %>
        <li><%= Html.Encode(submission.Username) %>: <%= Html.Encode(submission.FileName) %>, <%= Html.Encode(submission.SubmittedAt) %>
            <% using (Html.BeginForm("Download", "MyClasses", new { id = submission.ID })) { %><input type="submit" value="Download" /><% } %></li>
    <% } %>
    </ul>
</asp:Content>
