<%@ Application Inherits="BooksGallery.MvcApplication" Language="C#" %>
