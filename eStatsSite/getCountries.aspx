<%@ Page Language="C#" Inherits="getCountries" %>
