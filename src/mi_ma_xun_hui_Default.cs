/*
 * Serves one page that loads the current user's row from the [yong_hu] table and then, depending
 * on the xing_wei request value, either saves a new wen_ti/da_an pair or builds the full HTML page
 * from template files. The page HTML is built in the pageStr field by reading templates and
 * replacing {$...} placeholders with values from [guang_li_yuan], [yong_hu] and four list tables.
 * The first-view branch also stores search parameters in the public fields, and zhi_zuo_url later
 * reads them back to build query strings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;
using CBF.Common;
using System.Net;   // 网络信息，比如IP
using System.Security.Cryptography;
using System.Web.SessionState;

/// <summary>
/// IRequiresSessionState is a marker interface that makes ASP.NET give this handler read/write
/// session state for the request.
/// </summary>
public class mi_ma_xun_hui_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    #region ==== 公开的属性-页面中获取cookie部分

    /// <summary>
    /// Public backing fields for the properties below; they are public themselves, so code can set
    /// them either directly or through the properties.
    /// </summary>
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

    #region ==== 去掉默认的Profile对象 ==============

    /// <summary>
    /// The cast throws InvalidCastException if the context's profile object is not a
    /// DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    #endregion 去掉默认的Profile对象 ========================

    /// <summary>
    /// Plain get/set wrappers over the public fields above, with no checks or conversion.
    /// </summary>
    public string wang_zhan_ming
    {
        set
        {
            _wang_zhan_ming = value;
        }
        get
        {
            return _wang_zhan_ming;
        }
    }
    public string ping_dao_ming
    {
        set
        {
            _ping_dao_ming = value;
        }
        get
        {
            return _ping_dao_ming;
        }
    }
    public string yong_hu_id
    {
        set
        {
            _yong_hu_id = value;
        }
        get
        {
            return _yong_hu_id;
        }
    }
    public string biao_ti
    {
        set
        {
            _biao_ti = value;
        }
        get
        {
            return _biao_ti;
        }
    }
    public string shuo_ming
    {
        set
        {
            _shuo_ming = value;
        }
        get
        {
            return _shuo_ming;
        }
    }


    public string zu_jin
    {
        set
        {
            _zu_jin = value;
        }
        get
        {
            return _zu_jin;
        }
    }
    public string fang_xing
    {
        set
        {
            _fang_xing = value;
        }
        get
        {
            return _fang_xing;
        }
    }
    public string shou_jia
    {
        set
        {
            _shou_jia = value;
        }
        get
        {
            return _shou_jia;
        }
    }
    public string guan_jian_ci
    {
        set
        {
            _guan_jian_ci = value;
        }
        get
        {
            return _guan_jian_ci;
        }
    }
    public string fen_lei
    {
        set
        {
            _fen_lei = value;
        }
        get
        {
            return _fen_lei;
        }
    }

    #endregion

    /// <summary>
    /// Used for every template read in this class; the paths passed to it are relative folders plus
    /// a file name.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();// 文件操作对象
    /// <summary>
    /// Stays string.Empty unless the first-view branch of mi_ma_xun_hui fills it, so any other
    /// branch that falls through returns an empty string.
    /// </summary>
    private string pageStr = string.Empty;// 每一页HTML代码记录文本

    #region  ==== 自定义函数 -----------------------

    #region  ==== 密码寻回 =================

    /// <summary>
    /// Returns HTML for the response: either a short alert-and-redirect snippet or the full page,
    /// and only the first-view branch builds a page.
    /// </summary>
    public string mi_ma_xun_hui()
    {
        // 我的控制参数
        string xing_wei = Request.QueryString["xing_wei"];
        // The query string wins; the form is only consulted when the query value is null or empty,
        // e.g. "?xing_wei=" with a posted xing_wei=xiu_gai gives "xiu_gai". A missing value in
        // both becomes "" and selects the first-view branch.
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        // 临时变量
        DateTime dang_qian_shi_jian = DateTime.Now; // 当前时间

        // 获得用户ID
        yong_hu_id = set_or_get_ip_admin("", "get");

        // 显示相关内容 *****************************
        string yong_hu_ming = "";
        string wen_ti = "";
        string da_an = "";
        string qq = "";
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
        string yu_e_you_xian_ma = "";
        string zhi_fu_da_lei = "";
        string zhi_fu_zi_lei = "";
        string yong_hu_mi_ma = "";
        string xing_ming = "";
        string shou_ji = "";
        string Email = "";
        string zhuang_tai = "";
        string wang_zhan_ming = "";

        // 读取用户数据  ************************
        string sql_str = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,"
            + "xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,"
            + "xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,"
            + "shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,"
            + "ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming "
            + "from [yong_hu] where id = " + yong_hu_id;
        // yong_hu_id is concatenated unquoted after set_or_get_ip_admin("", "get") supplies it, so
        // the query expects it to be numeric text.
        OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper16.GetDataReader(sql_str);
        // Only the first row is read; every column is turned into a string with ToString(), so a
        // DBNull becomes "".
        if (yong_hu_dr.Read())
        {
            // 赋值部分
            yong_hu_ming = yong_hu_dr["yong_hu_ming"].ToString();
            yong_hu_mi_ma = yong_hu_dr["mi_ma"].ToString();
            zhuang_tai = yong_hu_dr["zhuang_tai"].ToString();
            wen_ti = yong_hu_dr["wen_ti"].ToString();
            da_an = yong_hu_dr["da_an"].ToString();
            xing_ming = yong_hu_dr["xing_ming"].ToString();
            qq = yong_hu_dr["qq"].ToString();
            Email = yong_hu_dr["Email"].ToString();
            shou_ji = yong_hu_dr["shou_ji"].ToString();
            gu_ding_dian_hua = yong_hu_dr["gu_ding_dian_hua"].ToString();
            sheng_ri = yong_hu_dr["sheng_ri"].ToString();
            tou_xiang = yong_hu_dr["tou_xiang"].ToString();
            xing_bie = yong_hu_dr["xing_bie"].ToString();
            shou_huo_di_zhi = yong_hu_dr["shou_huo_di_zhi"].ToString();
            you_bian = yong_hu_dr["you_bian"].ToString();
            cheng_shi = yong_hu_dr["cheng_shi"].ToString();
            ji_fen = yong_hu_dr["ji_fen"].ToString();
            shou_huo_shi_jian = yong_hu_dr["shou_huo_shi_jian"].ToString();
            zhu_ce_shi_jian = yong_hu_dr["zhu_ce_shi_jian"].ToString();
            yong_hu_lei_xing = yong_hu_dr["yong_hu_lei_xing"].ToString();
            yu_e = yong_hu_dr["yu_e"].ToString();
            zhi_fu_mi_ma = yong_hu_dr["zhi_fu_mi_ma"].ToString();
            ti_xian_mi_ma = yong_hu_dr["ti_xian_mi_ma"].ToString();
            sheng_fen_id = yong_hu_dr["sheng_fen_id"].ToString();
            di_qu_id = yong_hu_dr["di_qu_id"].ToString();
            xian_id = yong_hu_dr["xian_id"].ToString();
            te_shu_shuo_ming = yong_hu_dr["te_shu_shuo_ming"].ToString();
            zhi_fu_da_lei = yong_hu_dr["zhi_fu_da_lei"].ToString();
            zhi_fu_zi_lei = yong_hu_dr["zhi_fu_zi_lei"].ToString();
            yu_e_you_xian_ma = yong_hu_dr["yu_e_you_xian_ma"].ToString();
        }
        else
        {
            // The reader and its helper are closed before the early return, because the shared
            // close below is never reached on this path.
            yong_hu_dr.Close();
            yong_hu.OleDbHelper16.Close();
            // With no matching row the response is an alert plus an immediate (0 second) meta
            // refresh to the login folder three levels up.
            return "<script> alert('没有此用户名 ！'); </script>"
                + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        // Closed here, before the switch, so the update and the later queries run with this reader
        // already released.
        yong_hu_dr.Close();
        yong_hu_dr.Dispose();
        yong_hu.OleDbHelper16.Close();

        // 根据操作码，分支操作

        switch (xing_wei)
        {
            #region ==== 修改部分  -------------

            // Save branch: takes wen_ti and da_an from the posted form only, not from the query
            // string.
            case "xiu_gai":

                wen_ti = Request.Form["wen_ti"];
                da_an = Request.Form["da_an"];

                // The length check counts characters: "ab" is rejected, "abc" is saved. Single
                // quotes are doubled for the SQL string literals, so it's becomes 'it''s'; a null
                // wen_ti is written as an empty string.
                if (da_an.Length >= 3)
                {
                    // 执行修改
                    sql_str = "update [yong_hu] set wen_ti = '" + (wen_ti ?? "").Replace("'", "''") + "',"
                    + "da_an = '" + da_an.Replace("'", "''") + "' "
                    + "where id = " + yong_hu_id;
                    // The WHERE clause limits the update to the row loaded above, using the same
                    // unquoted yong_hu_id.
                    yong_hu.OleDbHelper16.ExecuteCmd(sql_str);
                    yong_hu.OleDbHelper16.Close();
                    // Both outcomes answer with an alert and an immediate redirect to the URL
                    // lai_yuan_ye() returns, so no page is built in this branch.
                    return "<script> alert('密码寻回，验证问题 和 答案设置好了(*^__^*)'); </script>"
                        + "<meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
                }
                else
                {
                    // A too-short answer leaves the stored wen_ti and da_an unchanged.
                    return "<script> alert('答案不能少于3个字符(*^__^*)'); </script>"
                        + "<meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
                }

                #endregion   修改部分 ----------------

            // First-view branch: head, body and tail templates are concatenated in that order, and
            // every later Replace runs over the combined text.
            case "":

                #region ==== 首次浏览  =======================

                // 读取标准模板页面
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

                #region  ======  接收几个参数 =======

                // 1.---------搜索条件 主体类型条件------------
                zu_jin = Request.QueryString["zu_jin"];
                // Each search value falls back to "0" when null or empty, which zhi_zuo_url treats
                // as not set; fen_lei is the exception and falls back to "1".
                if (zu_jin == "" || zu_jin == null)
                {
                    zu_jin = "0";
                }

                // 2.-------房型条件-------------------------
                fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null)
                {
                    fang_xing = "0";
                }

                // 3.--------售价搜索条件----------------------
                shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null)
                {
                    shou_jia = "0";
                }
                // 4.--------关键词搜索条件----------------------
                guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                // The keyword also falls back to "0" when it still holds the input box's prompt
                // text, so the prompt is never carried into URLs.
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";
                }

                // 5.-------房间类型----------------
                fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    fen_lei = "1";
                }

                #endregion ============= 接收几个参数 ============

                ping_dao_ming = "会员后台管理";

                #region ==== 右上角信息 ============

                // Site-wide settings always come from the [guang_li_yuan] row with id 1.
                sql_str = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,"
                    + "gong_zuo_shi_jian,tong_ji_dai_ma,"
                    + "fu_wu_fan_wei,qq1,qq2,qq3 "
                    + " from [guang_li_yuan] where id = 1";
                OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql_str);
                // The result of Read() is not checked, so this section expects that row to exist;
                // with no row the column indexers below throw InvalidOperationException.
                guang_li_yuan_dr.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));

                // This assigns the local wang_zhan_ming declared earlier, which hides the property
                // of the same name, so _wang_zhan_ming keeps its previous value.
                wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString()); //网站标题

                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString()));
                // The separator is added even for an empty column: "123" gives " - 123" and ""
                // gives " - ".
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));

                // {$biao_ti} on the next line gets the same wan_zhan_ming column as this
                // placeholder, also passed through huan_yuan_te_shu_fu_hao.
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);

                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString()));

                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));

                #region ==== QQ显示部分 =========

                // A non-empty QQ number becomes a link plus a status image whose URLs carry the
                // number as stored, without huan_yuan_te_shu_fu_hao; an empty number just removes
                // the placeholder. The same pattern repeats for qq2 and qq3.
                if (guang_li_yuan_dr["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (guang_li_yuan_dr["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (guang_li_yuan_dr["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }

                #endregion ========== QQ显示部分 ============

                string fu_wu_fan_wei = "";
                // The div is only built when the column has text, so an empty value removes
                // {$fu_wu_fan_wei} without leaving an empty block.
                if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
                }

                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

                // {$shuo_ming} gets the raw column text, without the div wrapper and without
                // huan_yuan_te_shu_fu_hao.
                pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_dr["fu_wu_fan_wei"].ToString());


                // Reader first, then its helper's connection, the same order used for every query
                // in this method.
                guang_li_yuan_dr.Close();
                guang_li_yuan_dr.Dispose();
                guang_li_yuan.OleDbHelper2.Close();

                #endregion ==== 右上角信息 ==========

                #region ==== 把搜索参数，附加到URL 上 ===========

                string url_str1 = "";
                string geng_shen_url = "";

                // 生成更深的url
                geng_shen_url = " where fen_lei = 1 and liu_yan_zhe_id = " + yong_hu_id;

                if (url_str1 == "")
                {
                    url_str1 = geng_shen_url;
                }

                #endregion ==== 把搜索参数，附加到URL 上 ========

                #region ==== 左边部分  ===================

                string yong_hu_guan_li_zuo = "";
                yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");

                // The left menu is inserted after the site placeholders have already been
                // replaced, so only placeholders replaced later in this method are filled inside
                // it.
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
                // Marks the menu entry for this page by swapping its exact link text for a bold
                // version; the text must match the template exactly, and every occurrence is
                // changed.
                pageStr = pageStr.Replace(">密码寻回设置</a>", "><strong>密码寻回设置</strong></a>"); // 把与当前位置相符的功能修改成粗体

                #endregion ================= 左边部分 ===============

                #region  ==== 右边部分 ================

                string yong_hu_guan_li_you = "";

                #region ==== 读取右边模板 ========

                // The right-hand body comes from a different folder than the other templates; it
                // must be inserted before the {$yong_hu_ming} replace below so that its own
                // placeholder is filled.
                yong_hu_guan_li_you = fo.readOneFile("\\yong_hu\\wo_de_zi_liao\\mi_ma_xun_hui\\", "Default1.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);

                #endregion ================ 读取右边模板 ==========

                // yong_hu_ming is the only value from the user row that is placed into the page.
                pageStr = pageStr.Replace("{$yong_hu_ming}", yong_hu_ming);

                #endregion ==== 右边部分 ============



                #region ==== 右侧的，栏目分类标签 ==========

                // 使用指南 ==============
                string shi_yong_bang_zu_biao_qian = "";
                // Each of the four lists takes the first five rows by ascending id; with no rows
                // its placeholder becomes an empty string.
                sql_str = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
                OleDbDataReader shi_yong_bang_zu_dr = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql_str);
                // Each row becomes one div with an icon and a link to n plus the row id in the
                // list's folder; the title is shortened by ti_qu_zi_fu with 10 as the second
                // argument and is not passed through huan_yuan_te_shu_fu_hao.
                while (shi_yong_bang_zu_dr.Read())
                {
                    shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_dr["biao_ti"].ToString(), 10) + "</a>";
                    shi_yong_bang_zu_biao_qian += "</div>";
                }
                shi_yong_bang_zu_dr.Close();
                shi_yong_bang_zu_dr.Dispose();
                shi_yong_bang_zu.OleDbHelper10.Close();
                // The reader and helper are closed before the next list opens its own helper.
                pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);

                // 售后服务 ================
                string shou_hou_fu_wu_biao_qian = "";
                sql_str = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
                OleDbDataReader shou_hou_fu_wu_dr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql_str);
                while (shou_hou_fu_wu_dr.Read())
                {
                    shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_dr["biao_ti"].ToString(), 10) + "</a>";
                    shou_hou_fu_wu_biao_qian += "</div>";
                }
                shou_hou_fu_wu_dr.Close();
                shou_hou_fu_wu_dr.Dispose();
                shou_hou_fu_wu.OleDbHelper11.Close();
                pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);

                // 获取更新 ================
                string huo_qu_geng_xin_biao_qian = "";
                sql_str = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
                OleDbDataReader huo_qu_geng_xin_dr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql_str);
                while (huo_qu_geng_xin_dr.Read())
                {
                    huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_dr["biao_ti"].ToString(), 10) + "</a>";
                    huo_qu_geng_xin_biao_qian += "</div>";
                }
                huo_qu_geng_xin_dr.Close();
                huo_qu_geng_xin_dr.Dispose();
                huo_qu_geng_xin.OleDbHelper12.Close();
                pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);

                // 关于我们 ==================
                string guan_yu_wo_men_biao_qian = "";
                sql_str = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
                OleDbDataReader guan_yu_wo_men_dr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql_str);
                while (guan_yu_wo_men_dr.Read())
                {
                    guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_dr["biao_ti"].ToString(), 10) + "</a>";
                    guan_yu_wo_men_biao_qian += "</div>";
                }
                guan_yu_wo_men_dr.Close();
                guan_yu_wo_men_dr.Dispose();
                guan_yu_wo_men.OleDbHelper14.Close();
                pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);

                //---------------------------------

                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                // Both link-row placeholders are always cleared, so they never show in the page as
                // raw {$...} text.
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

                #endregion ===== 右侧的，栏目分类标签 ==========

                // Runs last, so any placeholders inside the navigation HTML that
                // ding_bu_dao_hang("00") returns stay unfilled.
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("00"));
                // Fills in the host name of the current request, without scheme or port.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);

                break;

                #endregion ==== 首次浏览 ========================

            // Any other xing_wei value skips both branches and returns the still-empty pageStr.
            default:
                break;

        }  //  判断操作 结束 switch 结束

        // Reached only by the first-view branch and the default branch; the other exits return
        // earlier.
        return pageStr;

    } // ==== 密码寻回 函数 结束 ==================








    #endregion ============ 密码寻回 ================



    #region ==== 生产URl 字符串 ========

    /// <summary>
    /// Builds a query string that keeps the current search fields and puts zhi under the key named
    /// by dang_qian_biao_qian. For example, with zu_jin "2", fen_lei "1" and the others "0",
    /// zhi_zuo_url("ye", "3") gives "?zu_jin=2&amp;fen_lei=1&amp;ye=3".
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {

        // fu_hao starts empty and becomes "&" after the first pair, so only later pairs get a
        // separator; if nothing is added the result is just "?".
        string url = "?";
        string fu_hao = "";

        // 1.------主体分类带参数------------

        if (dang_qian_biao_qian != "zu_jin")
        {
            // The field is skipped when it is the key being replaced, so that key appears only
            // once, carrying zhi. If the first-view branch has not set the field, it is null,
            // which is not equal to "0", so the key is added with an empty value.
            if (zu_jin != "0")
            {
                url = url + fu_hao + "zu_jin=" + zu_jin;
                fu_hao = "&";
            }
        }

        // 2.---------房型分类带参数-----------

        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                url = url + fu_hao + "fang_xing=" + fang_xing;
                fu_hao = "&";
            }
        }

        // 3.--------售价带参数 ----------------

        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                url = url + fu_hao + "shou_jia=" + shou_jia;
                fu_hao = "&";
            }
        }

        // 3.--------关键词搜索带参数 ---------

        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            // Uses the key guan_jian_ci2, the same name the first-view branch reads from the query
            // string.
            if (guan_jian_ci != "0")
            {
                url = url + fu_hao + "guan_jian_ci2=" + guan_jian_ci;
                fu_hao = "&";
            }
        }

        // 5.------房间类型 ----------------

        if (dang_qian_biao_qian != "fen_lei")
        {
            // Because the first-view branch defaults fen_lei to "1", this pair is normally
            // present.
            if (fen_lei != "0")
            {
                url = url + fu_hao + "fen_lei=" + fen_lei;
                fu_hao = "&";
            }
        }


        // --------------------------------------

        // 页码部分
        if (dang_qian_biao_qian == "ye")
        {
            // The page number is never stored in a field; it only appears when it is the key being
            // set.
            url = url + fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }

        // 主体类型-----------------
        if (dang_qian_biao_qian == "zu_jin")
        {
            // Set under the key when it is the one being replaced; the earlier check for the same
            // field skipped the stored value, e.g. zhi_zuo_url("zu_jin", "5") with all other
            // fields "0" gives "?zu_jin=5".
            url = url + fu_hao + "zu_jin=" + zhi;
            fu_hao = "&";
        }
        // 房型类型-----------------
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + fu_hao + "fang_xing=" + zhi;
            fu_hao = "&";
        }

        // 售价类型---------------------
        if (dang_qian_biao_qian == "shou_jia")
        {
            url = url + fu_hao + "shou_jia=" + zhi;
            fu_hao = "&";
        }

        // 关键词搜索类型---------------
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + fu_hao + "guan_jian_ci2=" + zhi;
            fu_hao = "&";
        }

        // Values are appended as given, without URL encoding.
        return url;



    }

    #endregion ==== 生产URl 字符串 ===========

    #endregion ==========================

}  //------- 页面代码 结束 ==================
