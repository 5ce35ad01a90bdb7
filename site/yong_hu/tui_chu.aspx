<%@ Page Language="C#" Inherits="yong_hu_tui_chu" %><%= tui_chu() %>
