<%@ Page Language="C#" Inherits="Class_shi_yong_bang_zu_liu_lan_ci_shu" %><%= shi_yong_bang_zu_liu_lan_ci_shu() %>
