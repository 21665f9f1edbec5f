<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Model.Domain.QuestionIT.QuestionReply>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Edit reply</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Edit reply</h2>
    <% using (Html.BeginForm("EditReply", "QuestionIt")) { %>
        <%= Html.Hidden("ID") %>
        <p><%= Html.TextArea("Text") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
