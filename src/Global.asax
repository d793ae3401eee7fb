<%@ Application Inherits="WatchStoreMvcProject.MvcApplication" Language="C#" %>
