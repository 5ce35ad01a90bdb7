<%@ Page Language="C#" Inherits="mi_ma_xiu_gai_Default" %><%= mi_ma_xiu_gai() %>
