<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Classes.Class>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Name) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").AppendText(Model.Name).End() %>
    <h2><%= Html.Encode(Model.Name) %></h2>
    <p><%= Html.Encode(Model.Description) %></p>
    <p><%= Model.IsActive ? "Active" : "Not active" %></p>
    <p><%= Html.UserActionLink<ClassesController>(c => c.EditOrCreateContent(Model.ID), "Content") %> |
       <%= Html.UserActionLink<ClassesController>(c => c.EditClass(Model.ID), "Edit") %></p>
    <% using (Html.BeginForm("RemoveClass", "Classes", new { id = Model.ID })) { %>
        <p><input type="submit" value="Remove class" /></p>
    <% } %>
</asp:Content>
