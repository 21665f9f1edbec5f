<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<%= Html.ValidationSummary() %>
<p>Title: <%= Html.TextBox("Title") %></p>
<p>Page group: <%= Html.DropDownList("PageGroupId", (IEnumerable<SelectListItem>)ViewData["pageGroups"]) %></p>
<p>Publish: <%= Html.TextBox("Publish") %> <%= Html.ValidationMessage("Publish") %></p>
<p>Text: <%= Html.TextArea("Text") %></p>
