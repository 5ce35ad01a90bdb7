<%@ Page Language="C#" Inherits="dian_ping_xiang_qing_Default" %><%= dian_ping_xiang_qing() %>
