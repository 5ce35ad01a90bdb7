<%@ Page Language="C#" Inherits="Class_guan_yu_wo_men_liu_lan_ci_shu" %><%= guan_yu_wo_men_liu_lan_ci_shu() %>
