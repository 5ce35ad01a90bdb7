/*
 * Serves a logged-in member's password page: one public entry method either assembles an HTML page
 * from template files or processes a password-change form post, chosen by a "xing_wei" value. Both
 * paths first check login through deng_lu_zhuang_tai, take the user id from set_or_get_ip_admin
 * and confirm that a matching [yong_hu] row exists. The render path fills "{$name}" placeholders
 * with values read through several OleDb helper objects, closing each reader before its helper.
 * The change path caps successful changes per session with a counter. zhi_zuo_url builds query
 * strings from the filter fields, which mi_ma_xiu_gai sets only in its render path.
 */
using System;
using System.Data.OleDb;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CBF.Common;

public partial class mi_ma_xiu_gai_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    #region 字段
    /// <summary>
    /// Template loader; readOneFile takes a folder and a file name, and its results are
    /// concatenated into pageStr.
    /// </summary>
    private CBF.Common.FileOper fo = new FileOper();
    /// <summary>
    /// Accumulates the rendered HTML and is the method's final return value; it stays empty unless
    /// the render branch runs.
    /// </summary>
    private string pageStr = string.Empty;

    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    /// <summary>
    /// Set from set_or_get_ip_admin in mi_ma_xiu_gai and spliced directly into the SQL text of the
    /// lookup and update queries.
    /// </summary>
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    /// <summary>
    /// These filter fields use "0" to mean "not given", except fen_lei, whose default is "1";
    /// zhi_zuo_url omits any field equal to "0".
    /// </summary>
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;
    #endregion

    #region 属性
    /// <summary>
    /// Each property reads and writes the public field of the same name, so code using either path
    /// shares one value.
    /// </summary>
    public string wang_zhan_ming
    {
        get { return this._wang_zhan_ming; }
        set { this._wang_zhan_ming = value; }
    }

    public string ping_dao_ming
    {
        get { return this._ping_dao_ming; }
        set { this._ping_dao_ming = value; }
    }

    public string yong_hu_id
    {
        get { return this._yong_hu_id; }
        set { this._yong_hu_id = value; }
    }

    public string biao_ti
    {
        get { return this._biao_ti; }
        set { this._biao_ti = value; }
    }

    public string shuo_ming
    {
        get { return this._shuo_ming; }
        set { this._shuo_ming = value; }
    }

    public string zu_jin
    {
        get { return this._zu_jin; }
        set { this._zu_jin = value; }
    }

    public string fang_xing
    {
        get { return this._fang_xing; }
        set { this._fang_xing = value; }
    }

    public string shou_jia
    {
        get { return this._shou_jia; }
        set { this._shou_jia = value; }
    }

    public string guan_jian_ci
    {
        get { return this._guan_jian_ci; }
        set { this._guan_jian_ci = value; }
    }

    public string fen_lei
    {
        get { return this._fen_lei; }
        set { this._fen_lei = value; }
    }
    #endregion

    #region 程序入口
    /// <summary>
    /// Returns the response body: a full page, an alert script with a redirect when login or the
    /// user lookup fails, or a refresh after a change attempt.
    /// </summary>
    public string mi_ma_xiu_gai()
    {
        // The action comes from the query string, then from the form; null and empty both end as
        // "". Example: a POST with xing_wei=xiu_gai in the form and none in the URL yields
        // "xiu_gai".
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "") { xing_wei = ""; }
        }
        // The login check runs before any database access; a failing check returns an alert plus a
        // zero-second meta refresh to the login folder three levels up.
        if (this.deng_lu_zhuang_tai("qian_tai") != "已登陆")//这用户没有登陆
        {
            return "<script> alert('你还没有登录呢 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }

        // Called with an empty value and "get"; the string it returns is used below as the numeric
        // id in SQL.
        yong_hu_id = this.set_or_get_ip_admin("", "get");

        // Many columns are selected, but only whether Read finds a row is used here.
        sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + yong_hu_id + "";
        OleDbDataReader dr_yong_hu = yong_hu.OleDbHelper16.GetDataReader(sql);
        // With no matching row, the reader and its helper are closed before the redirect is
        // returned.
        if (!dr_yong_hu.Read())
        {
            dr_yong_hu.Close();
            yong_hu.OleDbHelper16.Close();
            return "<script> alert('没有此用户名 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        // The reader is closed and disposed before the helper connection is closed, and the same
        // order is used for every query below.
        dr_yong_hu.Close();
        dr_yong_hu.Dispose();
        yong_hu.OleDbHelper16.Close();


        // Any action other than "" or "xiu_gai" matches no case, so the method returns pageStr as
        // it stands, normally empty.
        switch (xing_wei)
        {
            case "":
                // Header, body and footer templates are joined first, so every later Replace acts
                // on the whole page.
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
                #region 获取状态参数
                zu_jin = Request.QueryString["zu_jin"];
                if (zu_jin == "" || zu_jin == null) { zu_jin = "0"; }
                fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null) { fang_xing = "0"; }
                shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null) { shou_jia = "0"; }
                guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                // The value is read from the "guan_jian_ci2" parameter, and the search box's hint
                // text is treated like an empty value.
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词") { guan_jian_ci = "0"; }
                fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null) { fen_lei = "1"; }
                #endregion
                ping_dao_ming = "会员后台管理";
                #region 读取广告联系信息
                // The settings row with id 1 is assumed to exist; Read's result is not checked,
                // and indexing a reader with no current row throws.
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                OleDbDataReader dr_guang_li_yuan = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                dr_guang_li_yuan.Read();
                // Each text value passes through huan_yuan_te_shu_fu_hao before it goes into the
                // page.
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["di_zhi"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua1}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua1"].ToString()));
                // Second and third phones get a " - " prefix even when their column is empty.
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua2"].ToString()));
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua3"].ToString()));
                pageStr = pageStr.Replace("{$you_xiang}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["bie_an"].ToString()));
                // The site name is kept in a field because it also goes into the QQ link text and
                // the alerts; the same value fills {$biao_ti}.
                wang_zhan_ming = this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                pageStr = pageStr.Replace("{$biao_ti}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", this.huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["tong_ji_dai_ma"].ToString()));
                
                
                // A non-empty QQ number becomes link-plus-image markup with the number embedded
                // twice and the site name in alt and title; "&#038;" is the HTML character
                // reference for "&". An empty number removes the placeholder.
                if (dr_guang_li_yuan["qq1"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                if (dr_guang_li_yuan["qq2"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                if (dr_guang_li_yuan["qq3"].ToString() != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }
                string fu_wu_fan_wei = "";
                // The service-range text is wrapped in a div only when present. {$shuo_ming} gets
                // the raw column value without huan_yuan_te_shu_fu_hao.
                if (dr_guang_li_yuan["fu_wu_fan_wei"].ToString() != "") { fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr_guang_li_yuan["fu_wu_fan_wei"].ToString() + "</div>"; }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", dr_guang_li_yuan["fu_wu_fan_wei"].ToString());
                dr_guang_li_yuan.Close();
                dr_guang_li_yuan.Dispose();
                guang_li_yuan.OleDbHelper2.Close();
                #endregion

                #region 左边
                string yong_hu_guan_li_zuo_mo_ban = "";
                // Left menu template; it must be inserted before the next Replace so that its link
                // text is present to match.
                yong_hu_guan_li_zuo_mo_ban = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo_mo_ban);

                // Bolds the current menu entry by exact text match; if the template's link text
                // differs, nothing changes.
                pageStr = pageStr.Replace(">密码修改</a>", "><strong>密码修改</strong></a>");
                #endregion
                #region 右边
                string yong_hu_guan_li_you_mo_ban = "";
                // The right pane is read from a folder outside the mo_ban tree that holds the
                // other templates.
                yong_hu_guan_li_you_mo_ban = fo.readOneFile("\\yong_hu\\wo_de_zi_liao\\mi_ma_xiu_gai\\", "Default1.html");
                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you_mo_ban);

                #endregion

                #region 右边快速导航

                // Each of the four quick-nav blocks takes the first five rows by ascending id from
                // its own table and helper, truncates titles with ti_qu_zi_fu(title, 10), and
                // links to "n" followed by the id under that section's folder.
                string shi_yong_bang_zu_biao_qian = "";
                sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
                OleDbDataReader rd_sybz = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
                while (rd_sybz.Read())
                {
                    shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + rd_sybz["id"].ToString() + "\" target=\"_blank\">" + this.ti_qu_zi_fu(rd_sybz["biao_ti"].ToString(), 10) + "</a>";
                    shi_yong_bang_zu_biao_qian += "</div>";
                }
                rd_sybz.Close();
                rd_sybz.Dispose();
                shi_yong_bang_zu.OleDbHelper10.Close();

                pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);

                string shou_hou_fu_wu_biao_qian = "";
                sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
                OleDbDataReader rd_shfw = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
                while (rd_shfw.Read())
                {
                    shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + rd_shfw["id"].ToString() + "\" target=\"_blank\">" + this.ti_qu_zi_fu(rd_shfw["biao_ti"].ToString(), 10) + "</a>";
                    shou_hou_fu_wu_biao_qian += "</div>";
                }
                rd_shfw.Close();
                rd_shfw.Dispose();
                shou_hou_fu_wu.OleDbHelper11.Close();

                pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);

                string huo_qu_geng_xin_biao_qian = "";
                sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
                OleDbDataReader rd_hqgx = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
                while (rd_hqgx.Read())
                {
                    huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + rd_hqgx["id"].ToString() + "\" target=\"_blank\">" + this.ti_qu_zi_fu(rd_hqgx["biao_ti"].ToString(), 10) + "</a>";
                    huo_qu_geng_xin_biao_qian += "</div>";
                }
                rd_hqgx.Close();
                rd_hqgx.Dispose();
                huo_qu_geng_xin.OleDbHelper12.Close();

                pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);

                string guan_yu_wo_men_biao_qian = "";
                sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
                OleDbDataReader rd_gywm = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
                while (rd_gywm.Read())
                {
                    guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + rd_gywm["id"].ToString() + "\" target=\"_blank\">" + this.ti_qu_zi_fu(rd_gywm["biao_ti"].ToString(), 10) + "</a>";
                    guan_yu_wo_men_biao_qian += "</div>";
                }
                rd_gywm.Close();
                rd_gywm.Dispose();
                guan_yu_wo_men.OleDbHelper14.Close();

                pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);

                // Link rows are cleared so that no raw placeholder text remains on this page.
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                #endregion
                #region 顶部导航
                // Top navigation comes from ding_bu_dao_hang with "00".
                pageStr = pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang("00"));//顶部导航
                #endregion
                // Host name of the current request, such as the domain without scheme or port.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);//当前域名
                break;
            case "xiu_gai":
                string xin_mi_ma = Request.Form["xin_mi_ma"];
                string que_ren_mi_ma = Request.Form["que_ren_mi_ma"];
                string yuan_mi_ma = Request.Form["mi_ma"];
                // The counter starts as the string "0" and is later stored as an int; ToString
                // followed by Convert.ToInt32 reads both forms.
                if (Session["xiu_gai_guang_li_yuan_mi_ma"] == null) { Session["xiu_gai_guang_li_yuan_mi_ma"] = "0"; }
                // Only successful changes increment the counter, so a session allows three
                // changes. For example, after successes at counts 0, 1 and 2 the counter reaches 3
                // and further attempts get the "too many" alert. Failed attempts are not counted.
                if (Convert.ToInt32(Session["xiu_gai_guang_li_yuan_mi_ma"].ToString()) < 3)//修改次数控制
                {
                    // The inherited sql field is reused to hold jian_cha_mi_ma's result, and
                    // success is recognised only by an exact match with the green marker string.
                    sql = this.jian_cha_mi_ma(yuan_mi_ma);
                    if (sql != "<font color='green'>正确</font>")
                    {
                        Response.Write("<script> alert(' " + wang_zhan_ming + " 提示 → 原始密码错误'); </script>");
                    }
                    else
                    {
                        sql = "select mi_ma from [yong_hu] where id = " + yong_hu_id + "";
                        OleDbDataReader dr_mi_ma = yong_hu.OleDbHelper16.GetDataReader(sql);
                        dr_mi_ma.Read();
                        // The old password must match the stored value and the new one must not
                        // match it; failing either check gives the same "original password wrong"
                        // alert.
                        if (mi_ma_xiang_fu(yuan_mi_ma, dr_mi_ma["mi_ma"].ToString()) && !mi_ma_xiang_fu(xin_mi_ma, dr_mi_ma["mi_ma"].ToString()))
                        {//检查原始密码和输入的是否一样
                            sql = this.jian_cha_mi_ma(xin_mi_ma);
                            if (sql != "<font color='green'>正确</font>")
                            {
                                Response.Write("<script> alert(' " + wang_zhan_ming + " 提示 → 新密码格式错误'); </script>");
                            }
                            else
                            {
                                // Confirmation uses == on strings, an ordinal, case-sensitive
                                // comparison.
                                if (xin_mi_ma == que_ren_mi_ma)
                                {
                                    // The stored value is mi_ma_san_lie of the new password, and
                                    // the session's "mi_ma" is set from the same call so that it
                                    // matches the updated row.
                                    sql = "update [yong_hu] set mi_ma = '" + mi_ma_san_lie(xin_mi_ma) + "' where id = " + yong_hu_id;
                                    yong_hu.OleDbHelper16.ExecuteCmd(sql);
                                    yong_hu.OleDbHelper16.Close();
                                    Session["mi_ma"] = mi_ma_san_lie(xin_mi_ma);
                                    Session["xiu_gai_guang_li_yuan_mi_ma"] = Convert.ToInt32(Session["xiu_gai_guang_li_yuan_mi_ma"].ToString()) + 1;

                                    Response.Write("<script> alert(' " + wang_zhan_ming + " 提示 → 密码成功修改'); </script>");
                                }
                                else
                                {
                                    Response.Write("<script> alert(' " + wang_zhan_ming + " 提示 → 确认密码错误'); </script>");
                                }

                            }
                        }
                        else
                        {
                            Response.Write("<script> alert(' " + wang_zhan_ming + " 提示 → 原始密码错误'); </script>");
                        }
                        // The reader opened for the stored password is closed on every inner path,
                        // including after the update has already closed the helper.
                        dr_mi_ma.Close();
                        dr_mi_ma.Dispose();
                        yong_hu.OleDbHelper16.Close();
                    }
                }
                else
                {
                    Response.Write("<script> alert(' " + wang_zhan_ming + " 提示 → 短时间内 修改次数过多了'); </script>");
                }
                // Every xiu_gai outcome ends here: any alert has already been written to Response,
                // and the returned meta refresh goes to lai_yuan_ye().
                return "<meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

        }
        return pageStr;
    }
    #endregion

    /// <summary>
    /// 制作URL
    /// </summary>
    /// <param name="dang_qian_biao_qian">当前标签</param>
    /// <param name="zhi">标签值</param>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Starts from "?" and carries each filter that is not "0", skipping the one named by
        // dang_qian_biao_qian, then appends that name with zhi. Example: zu_jin "2", fen_lei "1",
        // others "0", and a call with ("ye", "3") gives "?zu_jin=2&fen_lei=1&ye=3".
        string url = "?";
        // Separator is empty until the first pair is written, then "&", so no "&" follows the "?".
        string fu_hao = "";
        if (dang_qian_biao_qian != "zu_jin" && (zu_jin != "0")) { url += fu_hao + "zu_jin=" + zu_jin; fu_hao = "&"; }
        if (dang_qian_biao_qian != "fang_xing" && (fang_xing != "0")) { url += fu_hao + "fang_xing=" + fang_xing; fu_hao = "&"; }
        if (dang_qian_biao_qian != "shou_jia" && (shou_jia != "0")) { url += fu_hao + "shou_jia=" + shou_jia; fu_hao = "&"; }
        if (dang_qian_biao_qian != "guan_jian_ci2" && (guan_jian_ci != "0")) { url += fu_hao + "guan_jian_ci2=" + guan_jian_ci; fu_hao = "&"; }
        if (dang_qian_biao_qian != "fen_lei" && (fen_lei != "0")) { url += fu_hao + "fen_lei=" + fen_lei; fu_hao = "&"; }

        // "ye" is never carried from state; it appears only when it is the tag being set. An
        // unrecognised tag with every filter at "0" returns "?" alone.
        if (dang_qian_biao_qian == "ye") { url += fu_hao + "ye=" + zhi; fu_hao = "&"; }
        if (dang_qian_biao_qian == "zu_jin") { url += fu_hao + "zu_jin=" + zhi; fu_hao = "&"; }
        if (dang_qian_biao_qian == "fang_xing") { url += fu_hao + "fang_xing=" + zhi; fu_hao = "&"; }
        if (dang_qian_biao_qian == "shou_jia") { url += fu_hao + "shou_jia=" + zhi; fu_hao = "&"; }
        if (dang_qian_biao_qian == "guan_jian_ci2") { url += fu_hao + "guan_jian_ci2=" + zhi; fu_hao = "&"; }
        return url;
    }
}
