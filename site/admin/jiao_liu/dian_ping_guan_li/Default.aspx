<%@ Page Language="C#" Inherits="dian_ping_guan_li_Default" %><%= dian_ping_guan_li() %>
