<%@ Page Language="C#" Inherits="ding_dan_xiu_gai_Default" %><%= zhu_han_shu() %>
