<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IList<Universum.Views.Classes.PageGroupNode>>" %>
<ul>
<% foreach (var node in Model) { var group = node.PageGroup; %>
    <li><b><%= Html.Encode(group.Name) %></b>
        <% using (Html.BeginForm("LevelUpPageGroup", "Classes", new { pageGroupID = group.ID })) { %><input type="submit" value="up" /><% } %>
        <% using (Html.BeginForm("LevelDownPageGroup", "Classes", new { pageGroupID = group.ID })) { %><input type="submit" value="down" /><% } %>
        <%= Html.UserActionLink<ClassesController>(c => c.EditPageGroup(group.ID), "edit") %>
        <% using (Html.BeginForm("RemovePageGroup", "Classes", new { id = group.ID })) { %><input type="submit" value="Remove group" /><% } %>
        <ul>
        <% foreach (var article in node.ArticleList) { bool lab = article is Universum.Model.Domain.Classes.LabWorkArticle; %>
            <li><a href="<%= Url.Action(lab ? "Lab" : "Article", new { id = article.Slug }) %>"><%= Html.Encode(article.Title) %></a>
                <%= Html.ActionLink("edit", lab ? "EditLabWork" : "EditArticle", new { id = article.Slug }) %>
                <% using (Html.BeginForm(lab ? "RemoveLabWork" : "RemoveArticle", "Classes", new { id = article.ID })) { %><input type="submit" value="Remove" /><% } %></li>
        <% } %>
        </ul>
        <% Html.RenderPartial("PageGroupTree", node.Nodes); %>
    </li>
<% } %>
</ul>
