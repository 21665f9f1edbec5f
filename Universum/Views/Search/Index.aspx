<%@ Page Title="" Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">Search</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Search</h2>
    <% using (Html.BeginForm("Index", "Search")) { %>
        <p><%= Html.TextBox("search-for", "") %>
        in <%= Html.DropDownList("place", new SelectList(new[] { "Questions", "Blogs", "Teacher article" })) %>
        <input type="submit" value="Search" /></p>
    <% } %>
</asp:Content>
