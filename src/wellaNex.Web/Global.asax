<%@ Application Language="C#" Inherits="wellaNex.Web.Global" %>
