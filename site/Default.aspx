<%@ Page Language="C#" Inherits="_Default" %><%= zhu_kong() %>
