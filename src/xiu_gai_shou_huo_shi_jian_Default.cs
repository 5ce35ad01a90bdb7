/*
 * Builds a user-profile edit page or saves its changes, choosing by an action value taken from the
 * query string or else the form. The method first loads the current user's row from [yong_hu],
 * using the id returned by set_or_get_ip_admin. It then branches. With no action, it joins three
 * template files and fills their {$...} placeholders from the [guang_li_yuan] row with id 1, the
 * user's te_shu_shuo_ming and shou_huo_shi_jian, and four top-5 link lists. "xiu_gai" writes those
 * two columns back; "qu_xiao_xiu_gai" only redirects. zhi_zuo_url reads the filter fields that the
 * no-action branch sets, so it reflects this request only after that branch has run on the same
 * instance.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CBF.Common;

public partial class xiu_gai_shou_huo_shi_jian_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
	/// <summary>
	/// Every template read in the no-action branch goes through this one instance.
	/// </summary>
	private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Holds the output being built. Each switch branch overwrites it, and the method returns it.
    /// If the action matches no case, it returns whatever was stored before, which starts as the
    /// empty string.
    /// </summary>
    private string pageStr = string.Empty;
    public string _wang_zhan_ming;
   	public string _ping_dao_ming;
   	public string _yong_hu_id;
   	public string _biao_ti;
   	public string _shuo_ming;
   	/// <summary>
   	/// These filter fields use "0" to mean "not given"; zhi_zuo_url skips any filter whose value is
   	/// "0". fen_lei is the exception and defaults to "1".
   	/// </summary>
   	public string _zu_jin;
   	public string _fang_xing;
   	public string _shou_jia;
   	public string _guan_jian_ci;
   	public string _fen_lei;
    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
	protected System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
	
   		/// <summary>
   		/// Each property reads and writes the public field of the same name, so setting either one
   		/// changes the same value.
   		/// </summary>
   		public string wang_zhan_ming{ get { return _wang_zhan_ming  ;} set { _wang_zhan_ming  = value;} }

   		public string ping_dao_ming{ get { return _ping_dao_ming  ;} set { _ping_dao_ming  = value;} }

   		public string yong_hu_id{ get { return _yong_hu_id  ;} set { _yong_hu_id  = value;} }

   		public string biao_ti{ get { return _biao_ti  ;} set { _biao_ti  = value;} }

   		public string shuo_ming{ get { return _shuo_ming  ;} set { _shuo_ming  = value;} }

   		public string zu_jin{ get { return _zu_jin  ;} set { _zu_jin  = value;} }

   		public string fang_xing{ get { return _fang_xing  ;} set { _fang_xing  = value;} }

   		public string shou_jia{ get { return _shou_jia  ;} set { _shou_jia  = value;} }

   		public string guan_jian_ci{ get { return _guan_jian_ci  ;} set { _guan_jian_ci  = value;} }

   		public string fen_lei{ get { return _fen_lei  ;} set { _fen_lei  = value;} }

    /// <summary>
    /// Returns HTML or script text for the caller to write out. The user row must exist; otherwise
    /// the method returns early with an alert and a redirect, before any branch runs.
    /// </summary>
    public string zi_liao_xiu_gai()
    {
         // The query string wins; the form is read only when the query value is null or empty. The
         // final value is never null, so a request with neither value lands in case "" below.
         string xing_wei = Request.QueryString["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = Request.Form["xing_wei"];
                if (xing_wei == null || xing_wei == "")
                {
                    xing_wei = "";
                }
            }
        
        string sql = "";
        System.DateTime now = DateTime.Now;
        // The id is placed unquoted into the WHERE clause, so it must be the text of a number for
        // the query to parse.
        yong_hu_id = set_or_get_ip_admin("", "get");
        string yong_hu_ming, mi_ma, zhuang_tai, wen_ti, da_an, xing_ming, qq, Email, shou_ji, gu_ding_dian_hua, sheng_ri, tou_xiang, xing_bie, shou_huo_di_zhi, you_bian, cheng_shi, ji_fen, shou_huo_shi_jian, zhu_ce_shi_jian, yong_hu_lei_xing, yu_e, zhi_fu_mi_ma, ti_xian_mi_ma, sheng_fen_id, di_qu_id, xian_id, te_shu_shuo_ming, zhi_fu_da_lei, zhi_fu_zi_lei, yu_e_you_xian_ma;
        sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = "+yong_hu_id+"";
        System.Data.OleDb.OleDbDataReader yong_hu_du = yong_hu.OleDbHelper16.GetDataReader(sql);
        // Only the first matching row is read. When there is none, the reader and the helper are
        // both closed before the early return, because the normal close path further down is
        // skipped.
        if (yong_hu_du.Read())
        {
            yong_hu_ming = yong_hu_du["yong_hu_ming"].ToString();mi_ma = yong_hu_du["mi_ma"].ToString();zhuang_tai = yong_hu_du["zhuang_tai"].ToString();wen_ti = yong_hu_du["wen_ti"].ToString();da_an = yong_hu_du["da_an"].ToString();xing_ming = yong_hu_du["xing_ming"].ToString();qq = yong_hu_du["qq"].ToString();Email = yong_hu_du["Email"].ToString();shou_ji = yong_hu_du["shou_ji"].ToString();gu_ding_dian_hua = yong_hu_du["gu_ding_dian_hua"].ToString();sheng_ri = yong_hu_du["sheng_ri"].ToString();tou_xiang = yong_hu_du["tou_xiang"].ToString();xing_bie = yong_hu_du["xing_bie"].ToString();shou_huo_di_zhi = yong_hu_du["shou_huo_di_zhi"].ToString();you_bian = yong_hu_du["you_bian"].ToString();cheng_shi = yong_hu_du["cheng_shi"].ToString();ji_fen = yong_hu_du["ji_fen"].ToString();shou_huo_shi_jian = yong_hu_du["shou_huo_shi_jian"].ToString();zhu_ce_shi_jian = yong_hu_du["zhu_ce_shi_jian"].ToString();yong_hu_lei_xing = yong_hu_du["yong_hu_lei_xing"].ToString();yu_e = yong_hu_du["yu_e"].ToString();zhi_fu_mi_ma = yong_hu_du["zhi_fu_mi_ma"].ToString();ti_xian_mi_ma = yong_hu_du["ti_xian_mi_ma"].ToString();sheng_fen_id = yong_hu_du["sheng_fen_id"].ToString();di_qu_id = yong_hu_du["di_qu_id"].ToString();xian_id = yong_hu_du["xian_id"].ToString();te_shu_shuo_ming = yong_hu_du["te_shu_shuo_ming"].ToString();zhi_fu_da_lei = yong_hu_du["zhi_fu_da_lei"].ToString();zhi_fu_zi_lei = yong_hu_du["zhi_fu_zi_lei"].ToString();yu_e_you_xian_ma = yong_hu_du["yu_e_you_xian_ma"].ToString();
        }
        else
        {
            yong_hu_du.Close();
            yong_hu.OleDbHelper16.Close();
            pageStr = "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
            return pageStr;
        }
        // The reader and helper are closed before the switch, so each later query opens its own
        // reader.
        yong_hu_du.Close();
        yong_hu_du.Dispose();
        yong_hu.OleDbHelper16.Close();
		switch(xing_wei)
		{
            case "":
            	
                // The head, body and tail templates are joined first. Every Replace below then
                // works on the combined text, so a placeholder in any of the three files gets
                // filled.
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");
				
				
				zu_jin = Request.QueryString["zu_jin"];
				if(zu_jin == "" || zu_jin == null)
				{
					zu_jin = "0";
				}
				
				fang_xing = Request.QueryString["fang_xing"];
				if(fang_xing == "" || fang_xing == null)
				{
					fang_xing = "0";
				}
				
				shou_jia = Request.QueryString["shou_jia"];
				if(shou_jia == "" || shou_jia == null)
				{
					shou_jia = "0";
				}

				
				// The parameter is read under the key guan_jian_ci2, which is the same key
				// zhi_zuo_url writes. The literal prompt string compared here is treated the same
				// as an empty value.
				guan_jian_ci = Request.QueryString["guan_jian_ci2"];
				if(guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
				{
					guan_jian_ci = "0";
				}
				
				fen_lei = Request.QueryString["fen_lei"];
				if(fen_lei == "" || fen_lei == null)
				{
					fen_lei = "1";
				}

				ping_dao_ming = "会员后台管理";
                // Row id 1 must exist. The reader is indexed right after Read(), and reading a
                // column with no current row throws InvalidOperationException.
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                System.Data.OleDb.OleDbDataReader guang_li_yuan_du = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                guang_li_yuan_du.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua1"].ToString()));
                // The " - " separator is added even when the column is empty. For example, "123"
                // becomes " - 123", and "" becomes " - ".
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["bie_an"].ToString()));

                // The value is kept in the property because the QQ link markup below reuses it in
                // the alt and title text.
                wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_du["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                // {$biao_ti} is filled from the same wan_zhan_ming column as {$wang_zhan_ming}.
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["tong_ji_dai_ma"].ToString()));
                
                // A non-empty number is inserted into both the link URL and the image URL. An
                // empty one removes the placeholder, so no broken link appears. qq2 and qq3 follow
                // the same rule.
                if (guang_li_yuan_du["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_du["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_du["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (guang_li_yuan_du["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_du["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_du["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (guang_li_yuan_du["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_du["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_du["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }
                string fu_wu_fan_wei1 = "";
                // The service-range text is wrapped in a div only when it is non-empty.
                // {$shuo_ming} below gets the raw column value, with no wrapper and no
                // huan_yuan_te_shu_fu_hao call.
                if (guang_li_yuan_du["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei1 = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_du["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei1);
                pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_du["fu_wu_fan_wei"].ToString());
                guang_li_yuan_du.Close();
                guang_li_yuan_du.Dispose();
                guang_li_yuan.OleDbHelper2.Close();
                
                string guan_jian_ci1 = "", sql1;
                int i, j;
                sql1 = " where fen_lei = 1 and liu_yan_zhe_id = " + yong_hu_id;
                if (guan_jian_ci1 == "")
                {
                    guan_jian_ci1 = sql1;
                }
                string yong_hu_guan_li_zuo;
                // The left and right fragments are inserted after the earlier replacements. Any
                // placeholder inside them is filled only by Replace calls that run after this
                // point; those handled above would stay literal.
                yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
                string yong_hu_guan_li_you;
                yong_hu_guan_li_you = fo.readOneFile("\\yong_hu\\wo_de_zi_liao\\zi_liao_xiu_gai\\xiu_gai_shou_huo_shi_jian\\", "Default1.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
                // Wraps this link text in strong by exact string match. If the template's markup
                // differs even slightly, nothing changes.
                pageStr = pageStr.Replace(">资料修改</a>", "><strong>资料修改</strong></a>");

                pageStr = pageStr.Replace("{$te_shu_shuo_ming}", te_shu_shuo_ming);

                
                //shou_huo_shi_jian
                string[] shou_huo_shi_jian_xuan_xiang = { "送货时间不限", "只工作日(双休日/节假日不用送)", "只双休日/节假日送货(工作日不用送)" };
                // The stored value is a comma-separated list. Each of the three option strings is
                // compared, both sides trimmed, against every stored piece; a match turns
                // {$shou_huo_shi_jianN}, where N is the option index + 1, into a checked
                // attribute. For example, stored "送货时间不限" checks 1 and clears 2 and 3. An empty
                // stored value splits to [""], matches nothing, and clears all three.
                string[] yi_xuan_shi_jian = shou_huo_shi_jian.Split(',');
                for (i = 0; i < shou_huo_shi_jian_xuan_xiang.Length; i++)
                {
                    for (j = 0; j < yi_xuan_shi_jian.Length; j++)
                    {
                        if (shou_huo_shi_jian_xuan_xiang[i].Trim() == yi_xuan_shi_jian[j].Trim())
                        {
                            pageStr = pageStr.Replace("{$shou_huo_shi_jian" + (i + 1) + "}", "checked=\"true\"");
                        }

                    }
                    // After a match the placeholder is already gone, so this call does nothing.
                    // Without a match it removes the placeholder, leaving the box unchecked.
                    pageStr = pageStr.Replace("{$shou_huo_shi_jian" + (i + 1) + "}", "");
                }
                string shi_yong_bang_zu_biao_qian = "";
                // Takes the five lowest ids. Each row becomes a div holding an image and a link
                // whose path ends in "n" plus the id, with the title passed to ti_qu_zi_fu with
                // 10. With no rows, the placeholder becomes empty. The next three lists repeat
                // this pattern, each with its own table, helper and path prefix.
                sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
                System.Data.OleDb.OleDbDataReader shi_yong_bang_zu_du = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);


                while (shi_yong_bang_zu_du.Read())
                {

                    shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "<div class=\"di_h_y_l_hang\">";

                    shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_du["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_du["biao_ti"].ToString(), 10) + "</a>"; ;

                    shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "</div>";
                }
                shi_yong_bang_zu_du.Close();
                shi_yong_bang_zu_du.Dispose();
                shi_yong_bang_zu.OleDbHelper10.Close();
                pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);
                string shou_hou_fu_wu_biao_qian = "";
                // The same list pattern as above, using the shfw path and OleDbHelper11.
                sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
                System.Data.OleDb.OleDbDataReader shou_hou_fu_wu_du = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);


                while (shou_hou_fu_wu_du.Read())
                {

                    shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<div class=\"di_h_y_l_hang\">";

                    shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_du["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_du["biao_ti"].ToString(), 10) + "</a>"; ;

                    shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "</div>";
                }
                shou_hou_fu_wu_du.Close();
                shou_hou_fu_wu_du.Dispose();
                shou_hou_fu_wu.OleDbHelper11.Close();
                pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);


                string huo_qu_geng_xin_biao_qian = "";
                // The same list pattern, using the hqgx path and OleDbHelper12.
                sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
                System.Data.OleDb.OleDbDataReader huo_qu_geng_xin_du = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);


                while (huo_qu_geng_xin_du.Read())
                {

                    huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<div class=\"di_h_y_l_hang\">";

                    huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_du["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_du["biao_ti"].ToString(), 10) + "</a>"; ;

                    huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "</div>";
                }
                huo_qu_geng_xin_du.Close();
                huo_qu_geng_xin_du.Dispose();
                huo_qu_geng_xin.OleDbHelper12.Close();
                pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);
                string guan_yu_wo_men_biao_qian = "";
                // The same list pattern, using the gywm path and OleDbHelper14.
                sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
                System.Data.OleDb.OleDbDataReader guan_yu_wo_men_du = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);


                while (guan_yu_wo_men_du.Read())
                {

                    guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<div class=\"di_h_y_l_hang\">";

                    guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_du["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_du["biao_ti"].ToString(), 10) + "</a>"; ;

                    guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "</div>";
                }
                guan_yu_wo_men_du.Close();
                guan_yu_wo_men_du.Dispose();
                guan_yu_wo_men.OleDbHelper14.Close();
                pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);

                // Both link-row placeholders are always cleared on this page.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("00"));
                // Uses the host of the current request URL, without scheme or port.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
    			break;

            case "xiu_gai":
                te_shu_shuo_ming = base.get_url_or_form_zhi("te_shu_shuo_ming", "0");
                shou_huo_shi_jian = base.get_url_or_form_zhi("shou_huo_shi_jian", "0");

                // Doubling single quotes lets the value sit inside a quoted SQL literal; for
                // example, O'Neil becomes O''Neil. The ?? turns a null into an empty string first.
                sql = "update [yong_hu] set te_shu_shuo_ming = '" + (te_shu_shuo_ming ?? "").Replace("'", "''") + "',";
                sql = sql + "shou_huo_shi_jian = '" + (shou_huo_shi_jian ?? "").Replace("'", "''") + "' where id = "+yong_hu_id+"";

                // The redirect text is set before the update runs. If ExecuteCmd throws, the
                // exception propagates and this text is never returned.
                pageStr = "<script> alert('您的资料已修改(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";

                yong_hu.OleDbHelper16.ExecuteCmd(sql);
                yong_hu.OleDbHelper16.Close();
                break;
            // Cancel writes nothing to the database, but the user row has still been loaded and
            // checked above.
            case "qu_xiao_xiu_gai":
                pageStr = "<meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";
                break;

		}
        
        return pageStr;
    }
    /// <summary>
    /// Builds a query string that starts with "?". It first adds each stored filter except the one
    /// named by dang_qian_biao_qian, skipping any whose value is "0". It then appends the named
    /// parameter with zhi. For example, with zu_jin "2", fen_lei "1" and the others "0", the call
    /// ("ye","3") gives "?zu_jin=2&amp;fen_lei=1&amp;ye=3". If the fields were never set they are
    /// null, which is not "0", so each one appears with an empty value.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian,string zhi)
    {
        string zu_lianjie = "?";
        // The separator starts empty, so the first pair directly follows "?". After any pair is
        // added, it becomes "&".
        string fen_ge_fu = "";

        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                zu_lianjie = zu_lianjie + fen_ge_fu + "zu_jin=" + zu_jin;
                fen_ge_fu = "&";
            }
        }

        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                zu_lianjie = zu_lianjie + fen_ge_fu + "fang_xing=" + fang_xing;
                fen_ge_fu = "&";
            }
        }

        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                zu_lianjie = zu_lianjie + fen_ge_fu + "shou_jia=" + shou_jia;
                fen_ge_fu = "&";
            }
        }

        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            if (guan_jian_ci != "0")
            {
                zu_lianjie = zu_lianjie + fen_ge_fu + "guan_jian_ci2=" + guan_jian_ci;
                fen_ge_fu = "&";
            }
        }


        // fen_lei has no branch below that appends zhi. Passing "fen_lei" therefore drops that
        // parameter entirely.
        if (dang_qian_biao_qian != "fen_lei")
        {
            if (fen_lei != "0")
            {
                zu_lianjie = zu_lianjie + fen_ge_fu + "fen_lei=" + fen_lei;
                fen_ge_fu = "&";
            }
        }
        // "ye" is not a stored field, so it is only ever added here, and always last.
        if (dang_qian_biao_qian == "ye")
        {
            zu_lianjie = zu_lianjie + fen_ge_fu + "ye=" + zhi;
            fen_ge_fu = "&";
        }

        // The overridden parameter moves to the end of the string. For example, ("zu_jin","5")
        // with fen_lei "1" gives "?fen_lei=1&zu_jin=5".
        if (dang_qian_biao_qian == "zu_jin")
        {
            zu_lianjie = zu_lianjie + fen_ge_fu + "zu_jin=" + zhi;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            zu_lianjie = zu_lianjie + fen_ge_fu + "fang_xing=" + zhi;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            zu_lianjie = zu_lianjie + fen_ge_fu + "shou_jia=" + zhi;
            fen_ge_fu = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            zu_lianjie = zu_lianjie + fen_ge_fu + "guan_jian_ci2=" + zhi;
            fen_ge_fu = "&";
        }

        return zu_lianjie;
    }
}
