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
	private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;
    public string _wang_zhan_ming;
   	public string _ping_dao_ming;
   	public string _yong_hu_id;
   	public string _biao_ti;
   	public string _shuo_ming;
   	public string _zu_jin;
   	public string _fang_xing;
   	public string _shou_jia;
   	public string _guan_jian_ci;
   	public string _fen_lei;
    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
	protected System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
	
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

    public string zi_liao_xiu_gai()
    {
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
        yong_hu_id = set_or_get_ip_admin("", "get");
        string yong_hu_ming, mi_ma, zhuang_tai, wen_ti, da_an, xing_ming, qq, Email, shou_ji, gu_ding_dian_hua, sheng_ri, tou_xiang, xing_bie, shou_huo_di_zhi, you_bian, cheng_shi, ji_fen, shou_huo_shi_jian, zhu_ce_shi_jian, yong_hu_lei_xing, yu_e, zhi_fu_mi_ma, ti_xian_mi_ma, sheng_fen_id, di_qu_id, xian_id, te_shu_shuo_ming, zhi_fu_da_lei, zhi_fu_zi_lei, yu_e_you_xian_ma;
        sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = "+yong_hu_id+"";
        System.Data.OleDb.OleDbDataReader rs = yong_hu.OleDbHelper16.GetDataReader(sql);
        if (rs.Read())
        {
            yong_hu_ming = rs["yong_hu_ming"].ToString();mi_ma = rs["mi_ma"].ToString();zhuang_tai = rs["zhuang_tai"].ToString();wen_ti = rs["wen_ti"].ToString();da_an = rs["da_an"].ToString();xing_ming = rs["xing_ming"].ToString();qq = rs["qq"].ToString();Email = rs["Email"].ToString();shou_ji = rs["shou_ji"].ToString();gu_ding_dian_hua = rs["gu_ding_dian_hua"].ToString();sheng_ri = rs["sheng_ri"].ToString();tou_xiang = rs["tou_xiang"].ToString();xing_bie = rs["xing_bie"].ToString();shou_huo_di_zhi = rs["shou_huo_di_zhi"].ToString();you_bian = rs["you_bian"].ToString();cheng_shi = rs["cheng_shi"].ToString();ji_fen = rs["ji_fen"].ToString();shou_huo_shi_jian = rs["shou_huo_shi_jian"].ToString();zhu_ce_shi_jian = rs["zhu_ce_shi_jian"].ToString();yong_hu_lei_xing = rs["yong_hu_lei_xing"].ToString();yu_e = rs["yu_e"].ToString();zhi_fu_mi_ma = rs["zhi_fu_mi_ma"].ToString();ti_xian_mi_ma = rs["ti_xian_mi_ma"].ToString();sheng_fen_id = rs["sheng_fen_id"].ToString();di_qu_id = rs["di_qu_id"].ToString();xian_id = rs["xian_id"].ToString();te_shu_shuo_ming = rs["te_shu_shuo_ming"].ToString();zhi_fu_da_lei = rs["zhi_fu_da_lei"].ToString();zhi_fu_zi_lei = rs["zhi_fu_zi_lei"].ToString();yu_e_you_xian_ma = rs["yu_e_you_xian_ma"].ToString();
        }
        else
        {
            rs.Close();
            yong_hu.OleDbHelper16.Close();
            pageStr = "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
            return pageStr;
        }
        rs.Close();
        rs.Dispose();
        yong_hu.OleDbHelper16.Close();
		switch(xing_wei)
		{
            case "":
            	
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
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                System.Data.OleDb.OleDbDataReader rs1 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                rs1.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(rs1["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(rs1["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(rs1["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(rs1["dian_hua1"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(rs1["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(rs1["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(rs1["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(rs1["bie_an"].ToString()));

                wang_zhan_ming = huan_yuan_te_shu_fu_hao(rs1["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(rs1["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(rs1["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(rs1["tong_ji_dai_ma"].ToString()));
                
                if (rs1["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + rs1["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + rs1["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (rs1["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + rs1["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + rs1["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (rs1["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + rs1["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + rs1["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }
                string fu_wu_fan_wei1 = "";
                if (rs1["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei1 = "<div class=\"di_nei_rong\">服务范围：" + rs1["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei1);
                pageStr = pageStr.Replace("{$shuo_ming}", rs1["fu_wu_fan_wei"].ToString());
                rs1.Close();
                rs1.Dispose();
                guang_li_yuan.OleDbHelper2.Close();
                
                string guan_jian_ci1 = "", sql1;
                int i, j;
                sql1 = " where fen_lei = 1 and liu_yan_zhe_id = " + yong_hu_id;
                if (guan_jian_ci1 == "")
                {
                    guan_jian_ci1 = sql1;
                }
                string yong_hu_guan_li_zuo;
                yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
                string yong_hu_guan_li_you;
                yong_hu_guan_li_you = fo.readOneFile("\\yong_hu\\wo_de_zi_liao\\zi_liao_xiu_gai\\xiu_gai_shou_huo_shi_jian\\", "Default1.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
                pageStr = pageStr.Replace(">资料修改</a>", "><strong>资料修改</strong></a>");

                pageStr = pageStr.Replace("{$te_shu_shuo_ming}", te_shu_shuo_ming);

                
                //shou_huo_shi_jian
                string[] a2lay3 = { "送货时间不限", "只工作日(双休日/节假日不用送)", "只双休日/节假日送货(工作日不用送)" };
                string[] array = shou_huo_shi_jian.Split(',');
                for (i = 0; i < a2lay3.Length; i++)
                {
                    for (j = 0; j < array.Length; j++)
                    {
                        if (a2lay3[i].Trim() == array[j].Trim())
                        {
                            pageStr = pageStr.Replace("{$shou_huo_shi_jian" + (i + 1) + "}", "checked=\"true\"");
                        }

                    }
                    pageStr = pageStr.Replace("{$shou_huo_shi_jian" + (i + 1) + "}", "");
                }
                string shi_yong_bang_zu1 = "";
                sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
                System.Data.OleDb.OleDbDataReader a2rs31 = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);


                while (a2rs31.Read())
                {

                    shi_yong_bang_zu1 = shi_yong_bang_zu1 + "<div class=\"di_h_y_l_hang\">";

                    shi_yong_bang_zu1 = shi_yong_bang_zu1 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + a2rs31["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(a2rs31["biao_ti"].ToString(), 10) + "</a>"; ;

                    shi_yong_bang_zu1 = shi_yong_bang_zu1 + "</div>";
                }
                a2rs31.Close();
                a2rs31.Dispose();
                shi_yong_bang_zu.OleDbHelper10.Close();
                pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu1);
                string shou_hou_fu_wu1 = "";
                sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
                System.Data.OleDb.OleDbDataReader a2rs32 = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);


                while (a2rs32.Read())
                {

                    shou_hou_fu_wu1 = shou_hou_fu_wu1 + "<div class=\"di_h_y_l_hang\">";

                    shou_hou_fu_wu1 = shou_hou_fu_wu1 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + a2rs32["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(a2rs32["biao_ti"].ToString(), 10) + "</a>"; ;

                    shou_hou_fu_wu1 = shou_hou_fu_wu1 + "</div>";
                }
                a2rs32.Close();
                a2rs32.Dispose();
                shou_hou_fu_wu.OleDbHelper11.Close();
                pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu1);


                string huo_qu_geng_xin1 = "";
                sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
                System.Data.OleDb.OleDbDataReader a2rs33 = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);


                while (a2rs33.Read())
                {

                    huo_qu_geng_xin1 = huo_qu_geng_xin1 + "<div class=\"di_h_y_l_hang\">";

                    huo_qu_geng_xin1 = huo_qu_geng_xin1 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + a2rs33["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(a2rs33["biao_ti"].ToString(), 10) + "</a>"; ;

                    huo_qu_geng_xin1 = huo_qu_geng_xin1 + "</div>";
                }
                a2rs33.Close();
                a2rs33.Dispose();
                huo_qu_geng_xin.OleDbHelper12.Close();
                pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin1);
                string guan_yu_wo_men1 = "";
                sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
                System.Data.OleDb.OleDbDataReader a2rs34 = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);


                while (a2rs34.Read())
                {

                    guan_yu_wo_men1 = guan_yu_wo_men1 + "<div class=\"di_h_y_l_hang\">";

                    guan_yu_wo_men1 = guan_yu_wo_men1 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + a2rs34["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(a2rs34["biao_ti"].ToString(), 10) + "</a>"; ;

                    guan_yu_wo_men1 = guan_yu_wo_men1 + "</div>";
                }
                a2rs34.Close();
                a2rs34.Dispose();
                guan_yu_wo_men.OleDbHelper14.Close();
                pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men1);

                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("00"));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
    			break;

            case "xiu_gai":
                te_shu_shuo_ming = base.get_url_or_form_zhi("te_shu_shuo_ming", "0");
                shou_huo_shi_jian = base.get_url_or_form_zhi("shou_huo_shi_jian", "0");

                sql = "update [yong_hu] set te_shu_shuo_ming = '" + (te_shu_shuo_ming ?? "").Replace("'", "''") + "',";
                sql = sql + "shou_huo_shi_jian = '" + (shou_huo_shi_jian ?? "").Replace("'", "''") + "' where id = "+yong_hu_id+"";

                pageStr = "<script> alert('您的资料已修改(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";

                yong_hu.OleDbHelper16.ExecuteCmd(sql);
                yong_hu.OleDbHelper16.Close();
                break;
            case "qu_xiao_xiu_gai":
                pageStr = "<meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";
                break;

		}
        
        return pageStr;
    }
    public string zhi_zuo_url(string dang_qian_biao_qian,string zhi)
    {
        string zu_lianjie = "?";
        string o = "";

        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                zu_lianjie = zu_lianjie + o + "zu_jin=" + zu_jin;
                o = "&";
            }
        }

        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                zu_lianjie = zu_lianjie + o + "fang_xing=" + fang_xing;
                o = "&";
            }
        }

        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                zu_lianjie = zu_lianjie + o + "shou_jia=" + shou_jia;
                o = "&";
            }
        }

        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            if (guan_jian_ci != "0")
            {
                zu_lianjie = zu_lianjie + o + "guan_jian_ci2=" + guan_jian_ci;
                o = "&";
            }
        }


        if (dang_qian_biao_qian != "fen_lei")
        {
            if (fen_lei != "0")
            {
                zu_lianjie = zu_lianjie + o + "fen_lei=" + fen_lei;
                o = "&";
            }
        }
        if (dang_qian_biao_qian == "ye")
        {
            zu_lianjie = zu_lianjie + o + "ye=" + zhi;
            o = "&";
        }

        if (dang_qian_biao_qian == "zu_jin")
        {
            zu_lianjie = zu_lianjie + o + "zu_jin=" + zhi;
            o = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            zu_lianjie = zu_lianjie + o + "fang_xing=" + zhi;
            o = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            zu_lianjie = zu_lianjie + o + "shou_jia=" + zhi;
            o = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            zu_lianjie = zu_lianjie + o + "guan_jian_ci2=" + zhi;
            o = "&";
        }

        return zu_lianjie;
    }
}
