<%@ Page Language="C#" Inherits="mjdp_Default" %><%= zhu_kong() %>
