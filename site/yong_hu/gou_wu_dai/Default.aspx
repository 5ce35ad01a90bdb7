<%@ Page Language="C#" Inherits="gou_wu_dai_Default" %><%= shou_ye() %>
