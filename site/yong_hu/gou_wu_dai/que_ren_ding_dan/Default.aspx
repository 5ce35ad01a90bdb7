<%@ Page Language="C#" Inherits="que_ren_ding_dan_Default" %><%= shou_ye() %>
