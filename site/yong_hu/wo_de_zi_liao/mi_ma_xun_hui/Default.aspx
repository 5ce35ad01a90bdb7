<%@ Page Language="C#" Inherits="mi_ma_xun_hui_Default" %><%= mi_ma_xun_hui() %>
