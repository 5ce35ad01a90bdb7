/*
 * Builds one HTML page as a string. It loads a template and checks for a logged-in user whose id
 * must parse as a number and match a row in the yong_hu table; if either check fails it returns an
 * alert and redirect snippet instead. It then fills the template's {$name} placeholders with
 * settings from row 1 of guang_li_yuan, reads four request values, and returns the page with an
 * uppercased zi_fu_jia_mi result appended. All of this happens inside shou_ye, which builds up the
 * shared pageStr field step by step; the eleven properties are plain string holders.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Security.Cryptography;
using CBF.Common;
using System.Data.OleDb;
using System.Web.Script.Serialization;
using yong_hu;

public partial class wyzx_Default : PublicClass
{

    /// <summary>
    /// Used only to read the HTML template file that shou_ye starts from.
    /// </summary>
    private FileOper fo = new FileOper();
		/// <summary>
		/// Holds the page text between steps. Each Replace call returns a new string, so every step
		/// has to assign its result back to this field.
		/// </summary>
		private string pageStr = string.Empty;

    #region 属性

    /// <summary>
    /// Backing fields for the properties below. They start as null, and the accessors store and
    /// return values with no checks.
    /// </summary>
    private string _ye;
    private string _da_lei;
    private string _zi_lei;
    private string _pin_pai;
    private string _gong_xiao;
    private string _zhan_kai_zi_lei;
    private string _zi_lei_geng_duo;
    private string _pin_pai_geng_duo;
    private string _gong_xiao_geng_duo;
    private string _pai_xu;
    private string _xiang_xi_ci;


    public string ye
    {
        get { return _ye; }
        set { _ye = value; }
    }

    public string da_lei
    {
        get { return _da_lei; }
        set { _da_lei = value; }
    }

    public string zi_lei
    {
        get { return _zi_lei; }
        set { _zi_lei = value; }
    }

    public string pin_pai
    {
        get { return _pin_pai; }
        set { _pin_pai = value; }
    }

    public string gong_xiao
    {
        get { return _gong_xiao; }
        set { _gong_xiao = value; }
    }

    public string zhan_kai_zi_lei
    {
        get { return _zhan_kai_zi_lei; }
        set { _zhan_kai_zi_lei = value; }
    }

    public string zi_lei_geng_duo
    {
        get { return _zi_lei_geng_duo; }
        set { _zi_lei_geng_duo = value; }
    }

    public string pin_pai_geng_duo
    {
        get { return _pin_pai_geng_duo; }
        set { _pin_pai_geng_duo = value; }
    }

    public string gong_xiao_geng_duo
    {
        get { return _gong_xiao_geng_duo; }
        set { _gong_xiao_geng_duo = value; }
    }

    public string pai_xu
    {
        get { return _pai_xu; }
        set { _pai_xu = value; }
    }

    public string xiang_xi_ci
    {
        get { return _xiang_xi_ci; }
        set { _xiang_xi_ci = value; }
    }

    #endregion

    /// <summary>
    /// Returns either the filled page or a short script that shows an alert and sends the browser
    /// to the deng_lu login folder three levels up.
    /// </summary>
    public string shou_ye()
    {


      string yong_hu_id_str = set_or_get_ip_admin("", "get");//验证登录

      // The template is read before the user check below, so it is loaded even when the method
      // goes on to return the redirect.
      pageStr = fo.readOneFile("\\yong_hu\\zhi_fu\\zhi_xing\\wyzx\\", "Default1.html");

      yong_hu_id_str = set_or_get_ip_admin("", "get");//验证登录

      long yong_hu_id;
      // TryParse fails on an empty, non-numeric or out-of-range value, such as "" or "abc", and
      // then the redirect is returned. A successful parse means the id put into the SQL below is
      // only the digits of a long.
      if (!long.TryParse(yong_hu_id_str, out yong_hu_id))
      {
        return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
      }

      // The sql field is declared outside this class body. It is reused for both queries.
      sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + yong_hu_id;
      OleDbDataReader yong_hu_du = OleDbHelper16.GetDataReader(sql);
      // The column values are copied into locals, but only whether a row exists changes what the
      // method returns.
      if (yong_hu_du.Read())
      {

      string yong_hu_ming = yong_hu_du["yong_hu_ming"].ToString();
      string mi_ma =  yong_hu_du["mi_ma"].ToString();
      string zhuang_tai =  yong_hu_du["zhuang_tai"].ToString();
      string wen_ti =  yong_hu_du["wen_ti"].ToString();
      string da_an = yong_hu_du["da_an"].ToString();
      string xing_ming =  yong_hu_du["xing_ming"].ToString();
      string qq =  yong_hu_du["qq"].ToString();
      string Email =  yong_hu_du["Email"].ToString();
      string shou_ji =  yong_hu_du["shou_ji"].ToString();
      string gu_ding_dian_hua =  yong_hu_du["gu_ding_dian_hua"].ToString();
      string sheng_ri =  yong_hu_du["sheng_ri"].ToString();
      string tou_xiang =  yong_hu_du["tou_xiang"].ToString();
      string xing_bie =  yong_hu_du["xing_bie"].ToString();
      string shou_huo_di_zhi = yong_hu_du["shou_huo_di_zhi"].ToString();
      string you_bian =  yong_hu_du["you_bian"].ToString();
      string cheng_shi =  yong_hu_du["cheng_shi"].ToString();
      string ji_fen =  yong_hu_du["ji_fen"].ToString();
      string shou_huo_shi_jian =  yong_hu_du["shou_huo_shi_jian"].ToString();
      string zhu_ce_shi_jian =  yong_hu_du["zhu_ce_shi_jian"].ToString();
      string yong_hu_lei_xing = yong_hu_du["yong_hu_lei_xing"].ToString();
      string yu_e =  yong_hu_du["yu_e"].ToString();
      string zhi_fu_mi_ma =  yong_hu_du["zhi_fu_mi_ma"].ToString();
      string ti_xian_mi_ma =  yong_hu_du["ti_xian_mi_ma"].ToString();
      string sheng_fen_id =  yong_hu_du["sheng_fen_id"].ToString();
      string di_qu_id = yong_hu_du["di_qu_id"].ToString();
      string xian_id =  yong_hu_du["xian_id"].ToString();
      string te_shu_shuo_ming =  yong_hu_du["te_shu_shuo_ming"].ToString();
      string zhi_fu_da_lei = yong_hu_du["zhi_fu_da_lei"].ToString();
      string zhi_fu_zi_lei =  yong_hu_du["zhi_fu_zi_lei"].ToString();
      string yu_e_you_xian_ma =  yong_hu_du["yu_e_you_xian_ma"].ToString();


      }
      else
      {
        // With no row, the reader and the helper's connection are closed first, and then the same
        // redirect as for a bad id is returned.
        yong_hu_du.Close();
        yong_hu.OleDbHelper16.Close();
        return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
      }

      // The reader is closed before the second query, and the second query runs through a
      // different helper class.
      yong_hu_du.Close();
      yong_hu_du.Dispose();
      yong_hu.OleDbHelper16.Close();



      
      // The site settings always come from the row with id 1.
      sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
      OleDbDataReader guang_li_yuan_du = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
      guang_li_yuan_du.Read();
      // string.Replace swaps every occurrence, so a placeholder used several times in the template
      // is filled everywhere. Most values go through huan_yuan_te_shu_fu_hao before they are
      // inserted.
      pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["gong_si_qu_yu"].ToString()));
      pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["lian_xi_ren"].ToString()));
      pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["di_zhi"].ToString()));
      pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua1"].ToString()));
      // The " - " separator is added even when dian_hua2 is empty, so an empty column still leaves
      // " - " on the page.
      pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua2"].ToString()));
      pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua3"].ToString()));
      pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["you_xiang"].ToString()));
      pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["bie_an"].ToString()));
      string wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_du["wan_zhan_ming"].ToString());
      pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
      // biao_ti is not set in this method; it is inserted as it is.
      pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
      pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["gong_zuo_shi_jian"].ToString()));
      // yun_fei and mian_yun_fei are inserted raw, without going through huan_yuan_te_shu_fu_hao.
      string yun_fei = guang_li_yuan_du["yun_fei"].ToString();
      string mian_yun_fei = guang_li_yuan_du["mian_yun_fei"].ToString();
      pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
      pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
      pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["tong_ji_dai_ma"].ToString()));


      // Each of the three QQ slots is filled with a link only when its column is non-empty;
      // otherwise its placeholder is removed.
      if (guang_li_yuan_du["qq1"].ToString() != "")
      {
        // &#038; is the numeric HTML entity for an ampersand. For a qq1 value of 12345, the link
        // gets uin=12345 and the image source ends in p=2:12345:41. The site name appears in both
        // alt and title.
        pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_du["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_du["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
      }
      else
        pageStr = pageStr.Replace("{$qq1}", "");

      if (guang_li_yuan_du["qq2"].ToString() != "")
      {
        pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_du["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_du["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
      }
      else
        pageStr = pageStr.Replace("{$qq2}", "");

      if (guang_li_yuan_du["qq3"].ToString() != "")
      {
        pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_du["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_du["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
      }
      else
        pageStr = pageStr.Replace("{$qq3}", "");


      // Starts empty, so an empty fu_wu_fan_wei column removes its placeholder.
      string str_fu_wu_fan_wei = "";
      if (guang_li_yuan_du["fu_wu_fan_wei"].ToString() != "")
      {
          // Only a non-empty value is wrapped in the di_nei_rong div with its label.
          str_fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_du["fu_wu_fan_wei"].ToString() + "</div>";
      }
      pageStr = pageStr.Replace("{$fu_wu_fan_wei}", str_fu_wu_fan_wei);
      // {$shuo_ming} gets the same column raw, without the div and without
      // huan_yuan_te_shu_fu_hao.
      pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_du["fu_wu_fan_wei"].ToString());
      // The settings reader and its helper connection are released only after the last column read
      // above.
      guang_li_yuan_du.Close();
      guang_li_yuan_du.Dispose();
      guang_li_yuan.OleDbHelper2.Close();
        


      // Each value falls back to "0" when get_url_or_form_zhi does not find it. None of the four
      // is used in building the return value.
      string dian_dan_id = get_url_or_form_zhi("dian_dan_id", "0");
      string dian_dan_jin_e = get_url_or_form_zhi("dian_dan_jin_e", "0");
      string xu_lie_hao = get_url_or_form_zhi("xu_lie_hao", "0");
      string xia_dan_shi_jian = get_url_or_form_zhi("xia_dan_shi_jian", "0");
        
        // The fixed string is passed to zi_fu_jia_mi with "md5" and "gb2312". Its uppercased
        // result is appended straight after the page text, with no separator.
        return pageStr + zi_fu_jia_mi("36CNYgo-2040-1-MERCHANT_ID_PLACEHOLDERhttp://shop.example/order/chinabank/notify.phpMD5_KEY_PLACEHOLDER", "md5", "gb2312").ToUpper();
    }
}
