<%@ Page Language="C#" Inherits="yan_zheng_ma" %>
