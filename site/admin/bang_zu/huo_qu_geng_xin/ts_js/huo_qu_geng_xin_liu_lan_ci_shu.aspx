<%@ Page Language="C#" Inherits="Class_huo_qu_geng_xin_liu_lan_ci_shu" %><%= huo_qu_geng_xin_liu_lan_ci_shu() %>
