<%@ Page Language="C#" Inherits="admin_sp_jin_tai" %><%= sp_jin_tai() %>
