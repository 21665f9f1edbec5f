<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<List<Universum.Model.Domain.Feedbacks.Feedback>>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Feedbacks</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Feedbacks</h2>
    <ul>
    <% foreach (var feedback in Model) { %>
        <li>
            <%= Html.Encode(feedback.SummitedBy) %>: <%= Html.Encode(feedback.Comment) %>
            <form action="<%= Url.Action("RemoveFeedback", "Feedback", new { username = Page.User.Identity.Name, id = feedback.ID }) %>" method="post"><input type="submit" value="Remove" /></form>
        </li>
    <% } %>
    </ul>
</asp:Content>
