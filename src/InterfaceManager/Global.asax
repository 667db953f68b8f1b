<%@ Application Inherits="InterfaceManager.MvcApplication" Language="C#" %>
