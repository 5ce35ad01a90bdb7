<%@ Page Language="C#" Inherits="xiu_gai_zhi_fu_fang_shi_Default" %><%= zi_liao_xiu_gai() %>
