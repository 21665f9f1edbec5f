<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Universum.Views.MyClasses.MyClassesIndexViewModel>" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">My classes</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>My classes</h2>
    <ul id="signed-classes">
    <% foreach (var c in Model.SignedClasses) { %>
        <li><a href="<%= Url.Action("Class", "MyClasses", new { username = Page.User.Identity.Name, id = c.Slug }) %>"><%= Html.Encode(c.Name) %></a>
            by <%= Html.Encode(c.Owner) %></li>
    <% } %>
    </ul>
    <h2>Other classes</h2>
    <ul id="unsigned-classes">
    <% foreach (var c in Model.UnSignedClasses) { %>
        <li><%= Html.Encode(c.Name) %> by <%= Html.Encode(c.Owner) %>: <%= Html.Encode(c.Description) %>
            <% using (Html.BeginForm("SignUp", "MyClasses", new { username = Page.User.Identity.Name, id = c.ID })) { %>
                <input type="submit" value="Sign up" />
            <% } %>
        </li>
    <% } %>
    </ul>
</asp:Content>
