<%@ Page Language="C#" Inherits="que_ren_fu_kuan_Default" %><%= fang_ru_gou_wu_dai() %>
