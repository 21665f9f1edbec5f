<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.Article>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Title) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Title) %></h2>
    <p>By <%= Html.Encode(Model.Username) %>, published <%= Html.Encode(Model.Publish) %></p>
    <div><%= Html.Encode(Model.Text) %></div>
    <p><%= Html.UserActionLink("Articles", "Index", "Article") %></p>
</asp:Content>
