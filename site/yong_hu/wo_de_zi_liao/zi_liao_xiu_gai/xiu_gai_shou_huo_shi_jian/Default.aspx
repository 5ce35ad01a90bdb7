<%@ Page Language="C#" Inherits="xiu_gai_shou_huo_shi_jian_Default" %><%= zi_liao_xiu_gai() %>
