<%@ Page Language="C#" Inherits="deng_lu_Default" %><%= qie_huan() %>
