<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.QuestionIT.Question>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit question</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit question</h2>
    <% using (Html.BeginForm("EditQuestion", "QuestionIt")) { %>
        <%= Html.Hidden("ID") %>
        <p>Title: <%= Html.TextBox("Title") %></p>
        <p><%= Html.TextArea("Text") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
