<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit page group</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").Class((Guid)ViewData["classId"]).AppendText("Edit page group").End() %>
    <h2>Edit page group</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm("UpdatePageGroup", "Classes")) { %>
        <%= Html.Hidden("ID", Request.Form["ID"]) %>
        <p>Name: <%= Html.TextBox("Name") %></p>
        <p>Parent: <%= Html.DropDownList("ParentGroupId", (IEnumerable<SelectListItem>)ViewData["pageGroups"]) %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
