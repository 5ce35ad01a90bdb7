<%@ Page Language="C#" Inherits="cheng_gong_ti_jiao_Default" %><%= shou_ye() %>
