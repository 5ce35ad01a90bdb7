<%@ Page Language="C#" Inherits="admin_deng_lu" %><%= deng_lu() %>
