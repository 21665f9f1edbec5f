<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.Classes.ClassesEditOrCreateContentViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Content of <%= Html.Encode(Model.Class.Name) %></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <%= Html.Breadcrumb().Home().Append<ClassesController>(c => c.Index(), "Classes").AppendText(Model.Class.Name).End() %>
    <h2>Content of <%= Html.Encode(Model.Class.Name) %></h2>
    <p><%= Html.UserActionLink<ClassesController>(c => c.CreatePageGroup(Model.Class.ID), "New page group") %> |
       <%= Html.UserActionLink<ClassesController>(c => c.CreatePageArticle(Model.Class.ID), "New article") %> |
       <%= Html.UserActionLink<ClassesController>(c => c.CreatePageWork(Model.Class.ID), "New lab work") %></p>
    <% Html.RenderPartial("PageGroupTree", Model.Root.Nodes); %>
</asp:Content>
