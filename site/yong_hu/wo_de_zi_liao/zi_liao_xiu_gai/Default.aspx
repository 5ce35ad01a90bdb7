<%@ Page Language="C#" Inherits="zi_liao_xiu_gai_Default" %><%= zi_liao_xiu_gai() %>
