<%@ Page Language="C#" Inherits="frmLogin" %>
