<%@ Page Language="C#" Inherits="admin_Default" %><%= hou_tai() %>
