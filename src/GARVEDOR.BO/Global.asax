<%@ Application Codebehind="Global.asax.cs" Inherits="GARVEDOR.BO.MvcApplication" Language="C#" %>
