<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">New article</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").Class((Guid)ViewData["classId"]).AppendText("New article").End() %>
    <h2>New article</h2>
    <% using (Html.BeginForm()) { %>
        <% Html.RenderPartial("ArticleFields"); %>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
