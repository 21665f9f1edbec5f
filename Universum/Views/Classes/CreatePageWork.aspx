<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">New lab work</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").Class((Guid)ViewData["classId"]).AppendText("New lab work").End() %>
    <h2>New lab work</h2>
    <% using (Html.BeginForm()) { %>
        <% Html.RenderPartial("ArticleFields"); %>
        <p>Submission end: <%= Html.TextBox("SubmissionEnd") %> <%= Html.ValidationMessage("SubmissionEnd") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
