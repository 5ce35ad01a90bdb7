<%@ Page Language="C#" Inherits="ASP.AutoReceive" %>
