<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Classes.PageArticle>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").ClassFromPageGroupId(Model.PageGroupId).AppendText(Model.Title).End() %>
    <h2><%= Html.Encode(Model.Title) %></h2>
    <p>Published <%= Html.Encode(Model.Publish) %></p>
    <p><%= Html.Encode(Model.Text) %></p>
    <p><%= Html.ActionLink("Edit", "EditArticle", new { id = Model.Slug }) %></p>
</asp:Content>
