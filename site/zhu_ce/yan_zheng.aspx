<%@ Page Language="C#" Inherits="zhu_ce_yan_zheng" %><%= yan_zheng() %>
