<%@ Page Language="C#" Inherits="wyzx_Default" %><%= shou_ye() %>
