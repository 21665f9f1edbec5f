<%@ Page Language="C#" AutoEventWireup="true" Inherits="Universum._Default" %>
