<%@ Page Language="C#" Inherits="xiu_gai_shou_huo_ren_Default" %><%= zi_liao_xiu_gai() %>
