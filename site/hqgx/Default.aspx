<%@ Page Language="C#" Inherits="huo_qu_geng_xin_lie_biao" %><%= zhu_kong() %>
