<%@ Application Codebehind="Global.asax.cs" Inherits="Universum.MvcApplication" Language="C#" %>
