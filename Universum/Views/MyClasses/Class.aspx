<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.MyClasses.MyClassesClassViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server"><%= Html.Encode(Model.Class.Name) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2><%= Html.Encode(Model.Class.Name) %></h2>
    <p><%= Html.Encode(Model.Class.Description) %></p>
    <% Html.RenderPartial("PageGroupNode", Model.Root); %>
    <p><%= Html.UserActionLink("My classes", "Index", "MyClasses") %></p>
</asp:Content>
