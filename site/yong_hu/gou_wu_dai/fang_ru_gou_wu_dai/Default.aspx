<%@ Page Language="C#" Inherits="fang_ru_gou_wu_dai_Default" %><%= fang_ru_gou_wu_dai() %>
