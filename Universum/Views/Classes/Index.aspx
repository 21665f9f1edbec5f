<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Classes.ClassesIndexViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Classes</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().AppendText("Classes").End() %>
    <h2>My classes</h2>
    <ul>
    <% foreach (var item in Model.Classes) { %>
        <li><a href="<%= Html.RouteUrl<ClassesController>(c => c.Show(item.ID)) %>"><%= Html.Encode(item.Name) %></a>
            (<%= Html.UserActionLink<ClassesController>(c => c.EditOrCreateContent(item.ID), "content") %>)</li>
    <% } %>
    </ul>
    <p><%= Html.UserActionLink<ClassesController>(c => c.CreateClass(), "Create a class") %></p>
</asp:Content>
