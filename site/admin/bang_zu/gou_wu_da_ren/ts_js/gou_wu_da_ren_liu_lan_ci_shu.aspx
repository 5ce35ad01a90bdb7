<%@ Page Language="C#" Inherits="Class_gou_wu_da_ren_liu_lan_ci_shu" %><%= gou_wu_da_ren_liu_lan_ci_shu() %>
