<%@ Page Language="C#" Inherits="hou_tai_welcome" %><%= welcome() %>
