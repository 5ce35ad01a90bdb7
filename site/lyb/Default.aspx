<%@ Page Language="C#" Inherits="lyb_Default" %><%= zhu_kong() %>
