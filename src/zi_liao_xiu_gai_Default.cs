/*
 * Loads the signed-in user's row from the yong_hu table and then does one of two things. When
 * xing_wei is "xiu_gai", it writes ten submitted contact fields back to that row. When xing_wei is
 * empty, it builds the edit page by concatenating header, body and footer templates into pageStr
 * and replacing {$...} placeholders with site settings, the user's stored values and short link
 * lists. zi_liao_xiu_gai is the entry point and returns the HTML string to emit. The query-string
 * filter values it stores in properties are what zhi_zuo_url later reads to rebuild links.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CBF.Common;
using System.Data.OleDb;

using System.Security.Cryptography;

public partial class zi_liao_xiu_gai_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    //-------------------------------
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;

    public string _biao_ti;//网站标题
    public string _shuo_ming;//网站说明
    /// <summary>
    /// Filter values read from the query string on the render path. zhi_zuo_url treats "0" in any
    /// of them as "not set".
    /// </summary>
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;
    //-------------------------

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // Casts the context profile to DefaultProfile, so a profile of another runtime type
            // throws InvalidCastException here.
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            // Exposes the HttpApplication that is serving the current request.
            return this.Context.ApplicationInstance;
        }
    }
    #region public
    //网站名称
    public string wang_zhan_ming
    {
        get
        {
            return _wang_zhan_ming;
        }
        set
        {
            _wang_zhan_ming = value;
        }
    }//
    //频道名称
    public string ping_dao_ming
    {
        get
        {
            return _ping_dao_ming;
        }
        set
        {
            _ping_dao_ming = value;
        }
    }//
    //用户ID
    public string yong_hu_id
    {
        get
        {
            return _yong_hu_id;
        }
        set
        {
            _yong_hu_id = value;
        }
    }//
    //网站标题
    public string biao_ti
    {
        get
        {
            return _biao_ti;
        }
        set
        {
            _biao_ti = value;
        }
    }
    //网站说明
    public string shuo_ming
    {
        get
        {
            return _shuo_ming;
        }
        set
        {
            _shuo_ming = value;
        }
    }
    //租金
    public string zu_jin
    {
        get
        {
            return _zu_jin;
        }
        set
        {
            _zu_jin = value;
        }
    }
    //房型
    public string fang_xing
    {
        get
        {
            return _fang_xing;
        }
        set
        {
            _fang_xing = value;
        }
    }
    //售价
    public string shou_jia
    {
        get
        {
            return _shou_jia;
        }
        set
        {
            _shou_jia = value;
        }
    }
    //关健词
    public string guan_jian_ci
    {
        get
        {
            return _guan_jian_ci;
        }
        set
        {
            _guan_jian_ci = value;
        }
    }
    //分类
    public string fen_lei
    {
        get
        {
            return _fen_lei;
        }
        set
        {
            _fen_lei = value;
        }
    }
    #endregion
    /// <summary>
    /// Returns either a script-plus-refresh response or the fully substituted page. The user row is
    /// always read first, because both branches depend on it, and a missing row ends the call
    /// early.
    /// </summary>
    public string zi_liao_xiu_gai()//模板替换程序
    {
        // The query string wins over the form. Null and empty are both normalized to "", so a
        // plain page load falls into the switch's "" case.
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


        // The user id is placed unquoted into the WHERE clauses below, so it is used as a numeric
        // id. An empty value produces a statement with nothing after "id =".
        yong_hu_id = set_or_get_ip_admin("", "get");

        #region 用户表信息
        string yong_hu_ming = "";
        string mi_ma = "";
        string zhuang_tai = "";
        string wen_ti = "";
        string da_an = "";
        string xing_ming = "";
        string qq = "";
        string Email = "";
        string shou_ji = "";
        string gu_ding_dian_hua = "";
        string sheng_ri = "";
        string tou_xiang = "";
        string xing_bie = "";
        string shou_huo_di_zhi = "";
        string you_bian = "";
        string cheng_shi = "";
        string ji_fen = "";
        string shou_huo_shi_jian = "";
        string zhu_ce_shi_jian = "";
        string yong_hu_lei_xing = "";
        string yu_e = "";
        string zhi_fu_mi_ma = "";
        string ti_xian_mi_ma = "";
        string sheng_fen_id = "";
        string di_qu_id = "";
        string xian_id = "";
        string te_shu_shuo_ming = "";

        string zhi_fu_da_lei = "";
        string zhi_fu_zi_lei = "";
        string yu_e_you_xian_ma = "";
        #endregion

        //------------------------------
        sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + yong_hu_id + "";
        // Only the first row is read. All thirty columns are copied as strings, even though only
        // some are used later.
        OleDbDataReader dr_yong_hu = yong_hu.OleDbHelper16.GetDataReader(sql);
        if (dr_yong_hu.Read())
        {

            yong_hu_ming = dr_yong_hu["yong_hu_ming"].ToString();
            mi_ma = dr_yong_hu["mi_ma"].ToString();
            zhuang_tai = dr_yong_hu["zhuang_tai"].ToString();
            wen_ti = dr_yong_hu["wen_ti"].ToString();
            da_an = dr_yong_hu["da_an"].ToString();
            xing_ming = dr_yong_hu["xing_ming"].ToString();
            qq = dr_yong_hu["qq"].ToString();
            Email = dr_yong_hu["Email"].ToString();
            shou_ji = dr_yong_hu["shou_ji"].ToString();
            gu_ding_dian_hua = dr_yong_hu["gu_ding_dian_hua"].ToString();
            sheng_ri = dr_yong_hu["sheng_ri"].ToString();
            tou_xiang = dr_yong_hu["tou_xiang"].ToString();
            xing_bie = dr_yong_hu["xing_bie"].ToString();
            shou_huo_di_zhi = dr_yong_hu["shou_huo_di_zhi"].ToString();
            you_bian = dr_yong_hu["you_bian"].ToString();
            cheng_shi = dr_yong_hu["cheng_shi"].ToString();
            ji_fen = dr_yong_hu["ji_fen"].ToString();
            shou_huo_shi_jian = dr_yong_hu["shou_huo_shi_jian"].ToString();
            zhu_ce_shi_jian = dr_yong_hu["zhu_ce_shi_jian"].ToString();
            yong_hu_lei_xing = dr_yong_hu["yong_hu_lei_xing"].ToString();
            yu_e = dr_yong_hu["yu_e"].ToString();
            zhi_fu_mi_ma = dr_yong_hu["zhi_fu_mi_ma"].ToString();
            ti_xian_mi_ma = dr_yong_hu["ti_xian_mi_ma"].ToString();
            sheng_fen_id = dr_yong_hu["sheng_fen_id"].ToString();
            di_qu_id = dr_yong_hu["di_qu_id"].ToString();
            xian_id = dr_yong_hu["xian_id"].ToString();
            te_shu_shuo_ming = dr_yong_hu["te_shu_shuo_ming"].ToString();

            zhi_fu_da_lei = dr_yong_hu["zhi_fu_da_lei"].ToString();
            zhi_fu_zi_lei = dr_yong_hu["zhi_fu_zi_lei"].ToString();
            yu_e_you_xian_ma = dr_yong_hu["yu_e_you_xian_ma"].ToString();
        }
        else
        {

            // No matching row: the reader and helper are closed before returning, since the normal
            // close calls below are skipped by this early return.
            dr_yong_hu.Close();
            yong_hu.OleDbHelper16.Close();
            // The alert is followed by a zero-second meta refresh, so the browser leaves this page
            // immediately.
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        // The reader and connection are closed before branching, so each branch opens its own
        // database work.
        dr_yong_hu.Close();
        dr_yong_hu.Dispose();
        yong_hu.OleDbHelper16.Close();

        // Any xing_wei value other than "xiu_gai" or "" hits default and returns pageStr
        // untouched, which starts as an empty string.
        switch (xing_wei)
        {
            default:
                break;
            case "xiu_gai":
                //修改
                //获取前台传来的参数
                xing_ming = get_url_or_form_zhi("xing_ming", "0");
                // These ten submitted values replace the ones loaded from the row. Only these ten
                // columns are written, and every other column of the user keeps its stored value.
                shou_ji = get_url_or_form_zhi("shou_ji", "0");
                gu_ding_dian_hua = get_url_or_form_zhi("gu_ding_dian_hua", "0");
                you_bian = get_url_or_form_zhi("you_bian", "0");
                xing_bie = get_url_or_form_zhi("xing_bie", "0");
                sheng_ri = get_url_or_form_zhi("sheng_ri", "0");
                cheng_shi = get_url_or_form_zhi("cheng_shi", "0");
                qq = get_url_or_form_zhi("qq", "0");
                shou_huo_di_zhi = get_url_or_form_zhi("shou_huo_di_zhi", "0");
                Email = get_url_or_form_zhi("Email", "0");

                // Each value is passed through zhuan_yi_dan_yin_hao before being wrapped in
                // quotes. For example, a city of O'Hare becomes O''Hare, which the SQL literal
                // reads back as a single quote.
                sql = "update [yong_hu] set shou_ji = '" + zhuan_yi_dan_yin_hao(shou_ji) +
                    "',Email = '" + zhuan_yi_dan_yin_hao(Email) + "',shou_huo_di_zhi = '" + zhuan_yi_dan_yin_hao(shou_huo_di_zhi) +
                    "',qq = '" + zhuan_yi_dan_yin_hao(qq) + "',cheng_shi = '" + zhuan_yi_dan_yin_hao(cheng_shi) +
                    "',sheng_ri = '" + zhuan_yi_dan_yin_hao(sheng_ri) + "',xing_bie = '" + zhuan_yi_dan_yin_hao(xing_bie) +
                    "',you_bian = '" + zhuan_yi_dan_yin_hao(you_bian) + "',gu_ding_dian_hua = '" + zhuan_yi_dan_yin_hao(gu_ding_dian_hua) + "'" +
                    ",xing_ming = '" + zhuan_yi_dan_yin_hao(xing_ming) + "' where id = " + yong_hu_id + "";

                yong_hu.OleDbHelper16.ExecuteCmd(sql);
                yong_hu.OleDbHelper16.Close();
                // After the update, the user sees an alert and is then refreshed to whatever URL
                // lai_yuan_ye returns.
                return "<script> alert('您的资料已修改(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

            case "":
                // The three templates are joined in order: head, body, foot. Every later Replace
                // runs over the whole string, so a placeholder in any of the three gets filled.
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
                #region 取参数组
                // Filters come only from the query string. Missing or empty values become "0",
                // which zhi_zuo_url reads as "omit this parameter".
                zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";
                }
                fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null)
                {
                    fang_xing = "0";
                }
                shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";
                }
                // The keyword is read from the guan_jian_ci2 key. The search box's default prompt
                // text is treated the same as an empty value.
                guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";
                }
                fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    // fen_lei defaults to "1" rather than "0", so zhi_zuo_url always includes it
                    // unless fen_lei is the key being changed.
                    fen_lei = "1";
                }
                #endregion
                //======================================================
                ping_dao_ming = "会员后台管理";



                //============================================
                //============================================
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                // The single settings row with id 1 supplies contact details, the site name and
                // footer text for the page.
                OleDbDataReader dr_guang_li_yuan = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                dr_guang_li_yuan.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua1"].ToString()));
                // The " - " separator is added even when dian_hua2 or dian_hua3 is empty, so an
                // empty number still leaves the dash in the page.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["bie_an"].ToString()));

                // Decoded once and reused for {$wang_zhan_ming}, {$biao_ti} and the link text
                // below. This local hides the wang_zhan_ming property, so the property is not
                // assigned here.
                string wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["wan_zhan_ming"].ToString());

                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["wan_zhan_ming"].ToString()));


                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["tong_ji_dai_ma"].ToString()));
                //替换qq
                if (dr_guang_li_yuan["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" +
                        dr_guang_li_yuan["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                        dr_guang_li_yuan["qq1"].ToString() + ":41\" alt=\"点击这里给" +
                        wang_zhan_ming + "发消息\" title=\"点击这里给" +
                        wang_zhan_ming + "发消息\"></a>");
                }
                else
                {

                    pageStr = pageStr.Replace("{$qq1}", "");

                }
                if (dr_guang_li_yuan["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" +
                        dr_guang_li_yuan["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                        dr_guang_li_yuan["qq2"].ToString() + ":41\" alt=\"点击这里给" +
                        wang_zhan_ming + "发消息\" title=\"点击这里给" +
                        wang_zhan_ming + "发消息\"></a>");
                }
                else
                {

                    pageStr = pageStr.Replace("{$qq2}", "");

                }
                if (dr_guang_li_yuan["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" +
                        dr_guang_li_yuan["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" +
                        dr_guang_li_yuan["qq3"].ToString() + ":41\" alt=\"点击这里给" +
                        wang_zhan_ming + "发消息\" title=\"点击这里给" +
                        wang_zhan_ming + "发消息\"></a>");
                }
                else
                {

                    pageStr = pageStr.Replace("{$qq3}", "");

                }


                string fu_wu_fan_wei = "";
                // The wrapper div is emitted only when fu_wu_fan_wei has text. {$shuo_ming}
                // receives the raw value either way, including "".
                if (dr_guang_li_yuan["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr_guang_li_yuan["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", dr_guang_li_yuan["fu_wu_fan_wei"].ToString());


                // Closed only after the last read of this row's columns, since the reader must
                // stay open while fields are accessed.
                dr_guang_li_yuan.Close();
                dr_guang_li_yuan.Dispose();
                guang_li_yuan.OleDbHelper2.Close();


                string yong_hu_guan_li_zuo = "";
                // The left menu and right content templates are inserted before the user-field
                // replacements. This lets placeholders inside them, such as {$xing_ming}, still be
                // filled. Moving these inserts after those Replace calls would leave such
                // placeholders raw in the output.
                yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
                string yong_hu_guan_li_you = "";
                yong_hu_guan_li_you = fo.readOneFile("\\yong_hu\\wo_de_zi_liao\\zi_liao_xiu_gai\\", "Default1.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);

                // Bolds the menu link with this text, which marks the current section in the
                // inserted menu.
                pageStr = pageStr.Replace(">资料修改</a>", "><strong>资料修改</strong></a>");

                // On this path the values are the ones loaded from the user row, since the edit
                // branch returned earlier.
                pageStr = pageStr.Replace("{$xing_ming}", xing_ming);

                pageStr = pageStr.Replace("{$shou_ji}", shou_ji);
                pageStr = pageStr.Replace("{$gu_ding_dian_hua}", gu_ding_dian_hua);
                pageStr = pageStr.Replace("{$you_bian}", you_bian);
                // Option i maps to placeholder {$xing_bie(i+1)}. For a stored gender of "女 ",
                // trimming matches index 1, so {$xing_bie2} becomes selected="selected" and
                // {$xing_bie1} is cleared. When nothing matches, both are cleared and no option is
                // preselected.
                string[] xing_bie_xuan_xiang = { "男", "女" };
                for (int i = 0; i < xing_bie_xuan_xiang.Length; i++)
                {

                    if (xing_bie_xuan_xiang[i].Trim() == xing_bie.Trim())
                    {
                        pageStr = pageStr.Replace("{$xing_bie" + (i + 1) + "}", "selected=\"selected\"");

                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$xing_bie" + (i + 1) + "}", "");
                    }

                }


                pageStr = pageStr.Replace("{$sheng_ri}", sheng_ri);
                pageStr = pageStr.Replace("{$cheng_shi}", cheng_shi);

                pageStr = pageStr.Replace("{$qq}", qq);
                pageStr = pageStr.Replace("{$shou_huo_di_zhi}", shou_huo_di_zhi);
                pageStr = pageStr.Replace("{$Email}", Email);



                //------------实用邦组标签---------------
                string shi_yong_bang_zu_biao_qian;
                shi_yong_bang_zu_biao_qian = "";
                // First of four identical link lists. It takes up to 5 rows in ascending id order
                // and builds one div per row with an icon and a link to n<id> under the section
                // path, titled with ti_qu_zi_fu(title, 10). With zero rows, the placeholder is
                // replaced by "".
                sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
                OleDbDataReader dr_shi_yong_bang_zu = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
                while (dr_shi_yong_bang_zu.Read())
                {
                    shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + dr_shi_yong_bang_zu["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_shi_yong_bang_zu["biao_ti"].ToString(), 10) + "</a>";
                    shi_yong_bang_zu_biao_qian += "</div>";
                }
                dr_shi_yong_bang_zu.Close();
                dr_shi_yong_bang_zu.Dispose();
                shi_yong_bang_zu.OleDbHelper10.Close();
                pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);

                //------------售后服务组标签---------------
                string shou_hou_fu_wu_biao_qian;
                shou_hou_fu_wu_biao_qian = "";
                // Same pattern as the list above, for the shou_hou_fu_wu table and its section
                // path.
                sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
                OleDbDataReader dr_shou_hou_fu_wu = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
                while (dr_shou_hou_fu_wu.Read())
                {
                    shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + dr_shou_hou_fu_wu["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_shou_hou_fu_wu["biao_ti"].ToString(), 10) + "</a>";
                    shou_hou_fu_wu_biao_qian += "</div>";
                }
                dr_shou_hou_fu_wu.Close();
                dr_shou_hou_fu_wu.Dispose();
                shou_hou_fu_wu.OleDbHelper11.Close();
                pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);

                //------------相关组标签---------------
                string huo_qu_geng_xin_biao_qian;
                huo_qu_geng_xin_biao_qian = "";
                // Same pattern again, for the huo_qu_geng_xin table.
                sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
                OleDbDataReader dr_huo_qu_geng_xin = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
                while (dr_huo_qu_geng_xin.Read())
                {
                    huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + dr_huo_qu_geng_xin["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_huo_qu_geng_xin["biao_ti"].ToString(), 10) + "</a>";
                    huo_qu_geng_xin_biao_qian += "</div>";
                }
                dr_huo_qu_geng_xin.Close();
                dr_huo_qu_geng_xin.Dispose();
                huo_qu_geng_xin.OleDbHelper12.Close();
                pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);

                //------------相关组标签---------------
                string guan_yu_wo_men_biao_qian;
                guan_yu_wo_men_biao_qian = "";
                // Same pattern again, for the guan_yu_wo_men table. Each list uses its own helper,
                // which is closed after its reader.
                sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
                OleDbDataReader dr_guan_yu_wo_men = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
                while (dr_guan_yu_wo_men.Read())
                {
                    guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + dr_guan_yu_wo_men["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_guan_yu_wo_men["biao_ti"].ToString(), 10) + "</a>";
                    guan_yu_wo_men_biao_qian += "</div>";
                }
                dr_guan_yu_wo_men.Close();
                dr_guan_yu_wo_men.Dispose();
                guan_yu_wo_men.OleDbHelper14.Close();
                pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);
                //------------相关组标签end-----------

                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                // Both link-row placeholders are always cleared on this page.
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

                // The top navigation comes from ding_bu_dao_hang("00"). The host placeholder takes
                // the current request's host name, without scheme or port.
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("00"));
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);


                break;
                //===============================
                //===============================
        }

        // Only the "" branch fills pageStr. The edit and missing-user paths return earlier.
        return pageStr;
    }
    //单引号转义
    private string zhuan_yi_dan_yin_hao(string zhi)
    {
        // Null is passed through unchanged. Any other value has each single quote doubled, so
        // "a'b" becomes "a''b".
        if (zhi == null)
        {
            return zhi;
        }
        return zhi.Replace("'", "''");
    }
    /// <summary>
    /// fo reads the template files. pageStr is the per-instance buffer that the render branch
    /// builds and zi_liao_xiu_gai returns.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;
    /// <summary>
    /// Builds a query string starting with "?". It first carries over each current filter except
    /// the one named by dang_qian_biao_qian, skipping any equal to "0", then appends the named key
    /// with zhi. For example, with zu_jin "2", fen_lei "1" and the others "0", the call
    /// ("fang_xing", "3") gives "?zu_jin=2&amp;fen_lei=1&amp;fang_xing=3".
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";
        // fu_hao starts empty, so the first pair follows "?" directly and each later pair is
        // prefixed with "&".
        string fu_hao = "";

        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url += fu_hao + "zu_jin=" + zu_jin;
            fu_hao = "&";
        }

        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            url += fu_hao + "fang_xing=" + fang_xing;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            url += fu_hao + "shou_jia=" + shou_jia;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            url += fu_hao + "guan_jian_ci2=" + guan_jian_ci;
            fu_hao = "&";
        }
        // When dang_qian_biao_qian is "fen_lei", the existing value is skipped here and no later
        // branch appends zhi for it, so the result has no fen_lei at all.
        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            url += fu_hao + "fen_lei=" + fen_lei;
            fu_hao = "&";
        }

        // "ye" is not one of the stored filters. It is never carried over, only appended when
        // named, so all current filters are kept and the page number is added at the end.
        if (dang_qian_biao_qian == "ye")
        {
            url += fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url += fu_hao + "zu_jin=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url += fu_hao + "fang_xing=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url += fu_hao + "shou_jia=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url += fu_hao + "guan_jian_ci2=" + zhi;
            fu_hao = "&";
        }
        // If nothing applies, the result is just "?".
        return url;
    }
}
