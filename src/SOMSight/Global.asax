<%@ Application Codebehind="Global.asax.cs" Inherits="SOMSight.MvcApplication" Language="C#" %>
