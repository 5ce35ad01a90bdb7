<%@ Page Language="C#" Inherits="din_dan_zhuang_tai_Default" %><%= guang_li_chu_shou() %>
