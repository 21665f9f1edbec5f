<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit article</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").Class((Guid)ViewData["classId"]).AppendText("Edit article").End() %>
    <h2>Edit article</h2>
    <% using (Html.BeginForm("UpdateArticle", "Classes")) { %>
        <%= Html.Hidden("ID") %>
        <% Html.RenderPartial("ArticleFields"); %>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
