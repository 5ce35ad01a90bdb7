<%@ Page Language="C#" Inherits="admin_esf_cj_guan_li" %><%= esf_cj_guan_li() %>
