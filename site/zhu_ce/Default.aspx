<%@ Page Language="C#" Inherits="ye_zhu_zhu_ce_Default" %><%= qie_huan() %>
