<%@ Application Inherits="MVC3RC2.MvcApplication" %>
