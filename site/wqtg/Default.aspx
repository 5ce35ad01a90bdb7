<%@ Page Language="C#" Inherits="wqtg_Default" %><%= zhu_kong() %>
