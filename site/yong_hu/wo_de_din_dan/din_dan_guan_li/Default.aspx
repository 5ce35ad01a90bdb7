<%@ Page Language="C#" Inherits="guang_li_chu_shou_Default" %><%= guang_li_chu_shou() %>
