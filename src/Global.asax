<%@ Application Codebehind="Global.asax.cs" Inherits="WebAppDortabexPrivados.MvcApplication" Language="C#" %>
