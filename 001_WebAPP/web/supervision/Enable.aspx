<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebApp.Enable" %>
