<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Classes.LabWorkArticle>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit lab work</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").Class((Guid)ViewData["classId"]).AppendText("Edit lab work").End() %>
    <h2>Edit lab work</h2>
    <% using (Html.BeginForm("UpdateLabWork", "Classes")) { %>
        <input type="hidden" name="ID" value="<%= Model.ID %>" />
        <% Html.RenderPartial("ArticleFields"); %>
        <p>Submission end: <%= Html.TextBox("SubmissionEnd") %> <%= Html.ValidationMessage("SubmissionEnd") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
