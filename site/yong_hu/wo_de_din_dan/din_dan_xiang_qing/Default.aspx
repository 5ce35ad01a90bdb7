<%@ Page Language="C#" Inherits="din_dan_xiang_qing_Default" %><%= guang_li_chu_shou() %>
