<%@ Application Inherits="Renravex.Fax.Global" Language="C#" %>
