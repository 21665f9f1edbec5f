<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">New page group</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").Class((Guid)ViewData["classId"]).AppendText("New page group").End() %>
    <h2>New page group</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <%= Html.Hidden("ClassId", ViewData["classId"]) %>
        <p>Name: <%= Html.TextBox("Name") %></p>
        <p>Parent: <%= Html.DropDownList("ParentGroupId", (IEnumerable<SelectListItem>)ViewData["pageGroups"]) %></p>
        <p><input type="submit" value="Create" /></p>
    <% } %>
</asp:Content>
