<%@ Page Language="C#" Inherits="yong_hu_Default" %><%= yong_hu() %>
