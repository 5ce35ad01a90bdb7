/*
 * Builds one HTML page listing rows of the liu_yan_ban table and, on a submit request, stores a
 * new row from the posted Content for a logged-in user. zhu_kong is the entry point: a submit goes
 * straight to shou_ye, while every other request is served from an HTML file cached per query
 * string, rebuilt by shou_ye when that file's age falls outside a range set by gen_xin_txt.
 * shou_ye joins three template files and fills each {$...} marker with fragments built from many
 * tables, calling xin_xi_lie_biao_fen_ye for the paged list and zhi_zuo_url for links that keep
 * the current filters. State passes through instance members: the filter properties set in shou_ye
 * are read by zhi_zuo_url, the sql field holds each query in turn, and shuo_ming is filled while
 * the list is built, before shou_ye places it.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using CBF.Common;
/// <summary>
/// Implementing IRequiresSessionState gives this handler read and write access to session state on
/// each request.
/// </summary>
public class lyb_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Backing fields for the public string properties below; all start null, and shou_ye assigns
    /// the filter ones from the request, so they hold request values only after that step has run.
    /// </summary>
    private string _ye = null;
    private string _keywords = null;
    /// <summary>
    /// _sql holds only the most recent query text, because shou_ye overwrites it before each
    /// database call.
    /// </summary>
    private string _sql = null;
    private string _da_lei = null;
    private string _zi_lei = null;
    private string _pin_pai = null;
    private string _gong_xiao = null;
    private string _zhan_kai_zi_lei = null;
    private string _zi_lei_geng_duo = null;
    private string _pin_pai_geng_duo = null;
    private string _gong_xiao_geng_duo = null;
    private string _pai_xu = null;
    private string _xiang_xi_ci = null;
    /// <summary>
    /// Casts the HttpContext profile to DefaultProfile; the cast throws InvalidCastException if the
    /// configured profile is of another type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Returns the HttpApplication that is processing the current request, read from Context on
    /// each access.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Set from the request in shou_ye, but the list reads the page directly from
    /// Request.QueryString, and zhi_zuo_url never carries ye over from the current request.
    /// </summary>
    public string ye
    {
        get
        {
            return _ye;
        }
        set
        {
            _ye = value;
        }
    }
    public string keywords
    {
        get
        {
            return _keywords;
        }
        set
        {
            _keywords = value;
        }
    }
    public string sql
    {
        get
        {
            return _sql;
        }
        set
        {
            _sql = value;
        }
    }
    /// <summary>
    /// Category id as text; "0" means none chosen, which drops the shang_ji_fen_lei_id filter and
    /// highlights the da_lei=0 link.
    /// </summary>
    public string da_lei
    {
        get
        {
            return _da_lei;
        }
        set
        {
            _da_lei = value;
        }
    }
    public string zi_lei
    {
        get
        {
            return _zi_lei;
        }
        set
        {
            _zi_lei = value;
        }
    }
    public string pin_pai
    {
        get
        {
            return _pin_pai;
        }
        set
        {
            _pin_pai = value;
        }
    }
    public string gong_xiao
    {
        get
        {
            return _gong_xiao;
        }
        set
        {
            _gong_xiao = value;
        }
    }
    /// <summary>
    /// Every filter link built in shou_ye sets this to "ok"; then the toggle script is emitted and
    /// zhi_zuo_url keeps the flag in later links.
    /// </summary>
    public string zhan_kai_zi_lei
    {
        get
        {
            return _zhan_kai_zi_lei;
        }
        set
        {
            _zhan_kai_zi_lei = value;
        }
    }
    /// <summary>
    /// When "ok", the expanded subcategory row is shown and the collapsed one hidden;
    /// pin_pai_geng_duo and gong_xiao_geng_duo do the same for the brand and gong_xiao rows.
    /// </summary>
    public string zi_lei_geng_duo
    {
        get
        {
            return _zi_lei_geng_duo;
        }
        set
        {
            _zi_lei_geng_duo = value;
        }
    }
    public string pin_pai_geng_duo
    {
        get
        {
            return _pin_pai_geng_duo;
        }
        set
        {
            _pin_pai_geng_duo = value;
        }
    }
    public string gong_xiao_geng_duo
    {
        get
        {
            return _gong_xiao_geng_duo;
        }
        set
        {
            _gong_xiao_geng_duo = value;
        }
    }
    /// <summary>
    /// Selected sort tab, "1" to "6"; any other value highlights no tab.
    /// </summary>
    public string pai_xu
    {
        get
        {
            return _pai_xu;
        }
        set
        {
            _pai_xu = value;
        }
    }
    public string xiang_xi_ci
    {
        get
        {
            return _xiang_xi_ci;
        }
        set
        {
            _xiang_xi_ci = value;
        }
    }
    /// <summary>
    /// Each readOneFile and writeOneFile call in this class goes through this one instance, with a
    /// directory and a file name passed separately.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Holds the page being built; shou_ye assembles and returns it, and zhu_kong reuses the field
    /// for the cached or rebuilt text.
    /// </summary>
    string pageStr=string.Empty;  
    /// <summary>
    /// Returns the finished page for the request; the output of fang_dao_ban("no", "yes") is
    /// appended only after the cache step, so it is never written into a cache file.
    /// </summary>
    public string zhu_kong()
    {

        // ping_dao_mu_lu_ming must be set before the cache path is built below, since both the
        // cleanup call and the cache file path start with it, giving \lyb\huan_cun\.
        ping_dao_mu_lu_ming = "lyb";
        ping_dao_ming = "留言板";
        //提交留言不走缓存
        if (get_url_or_form_zhi("xing_wei", "") == "ti_jiao")
        {
            // A submit is handled on every request without reading or writing the cache, so the
            // insert always runs and its alert response is never stored.
            return shou_ye() + fang_dao_ban("no", "yes");
        }
        string url = Request.Url.AbsoluteUri;
        // The cache key is the query string: when the URL contains ".aspx?", the text after that
        // marker goes through liu_zi_mu_he_shu_zi, so ".../Default.aspx?da_lei=3&ye=2" is keyed by
        // its result for "da_lei=3&ye=2"; a URL without that marker uses the fixed key "Default".
        if (url.Replace(".aspx?", "*") != url)
        {
            //防止注入
            url = liu_zi_mu_he_shu_zi(url.Replace(".aspx?", "*").Split('*')[1]);
        }
        else
        {
            url = "Default";
        }

        // gen_xin_txt supplies two numbers as text: index 0 sets the accepted range below and
        // index 1 is passed on to both helper calls; Convert.ToInt32 throws FormatException if
        // either is not an integer.
        string[] gen_xin = gen_xin_txt;
        int shi_chang = System.Convert.ToInt32(gen_xin[0]);
        int dan_wei = System.Convert.ToInt32(gen_xin[1]);
        // Runs before this page's file age is measured, with the same two settings and the cache
        // directory.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\");
        string huan_cun_lu_jing = "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\";
        string huan_cun_wen_jian_ming = url + ".html";
        // xiu_gai_duo_jiu gets the unit and the cache file path; its integer result is tested
        // against both a positive and a negative bound.
        int yi_guo_shi_chang = xiu_gai_duo_jiu(dan_wei, huan_cun_lu_jing + huan_cun_wen_jian_ming);
        // The accepted range is -(shi_chang - 1) to shi_chang - 1 inclusive: shi_chang 5 accepts
        // -4 through 4, so a result of 3 reads the cache while 5 or -5 rebuilds it.
        int shang_xian = shi_chang - 1;//公式的值1
        int xia_xian = -(shi_chang - 1);//公式的值2
        // With shi_chang 1 the range is exactly 0 to 0, so any nonzero result rebuilds the page.
        if (shi_chang == 1)
        {
            xia_xian = 0;
        }
        /*********
         * 更新
         * *******/
        if (yi_guo_shi_chang > shang_xian || yi_guo_shi_chang < xia_xian)
        {
            // Outside the range the page is rebuilt with shou_ye and written to the cache; a
            // failed write is caught and ignored, and the fresh page is still returned.
            pageStr = shou_ye();
            try
            {
                fo.writeOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming, pageStr);
            }
            catch (Exception)
            {
            }
        }
        else
        {
            // Inside the range the cached HTML is returned as is, so template, database and filter
            // changes show only after the file is rebuilt.
            pageStr = fo.readOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming);
        }
        return pageStr + fang_dao_ban("no", "yes");
    }
    /// <summary>
    /// Handles a submit, or builds the full page for any other xing_wei value: it reads the
    /// templates, sets the filter properties, fills each marker in turn and returns pageStr; later
    /// replacements depend on members set earlier, such as shuo_ming set while the list is built.
    /// </summary>
    public string shou_ye()
    {
        string xing_wei = get_url_or_form_zhi("xing_wei", "");
        switch (xing_wei)
        {
            case "ti_jiao":
                {
                    // Only a user for whom deng_lu_zhuang_tai("qian_tai") returns that exact text
                    // may post; others get an alert and a zero-second refresh to
                    // ../../../deng_lu/.
                    if (deng_lu_zhuang_tai("qian_tai") != "已登陆")
                    {
                        return "<script> alert('你还没有登录呢 (*^__^*),请登陆后再来留言！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                    }
                    string yong_hu_id = set_or_get_ip_admin("", "get");
                    string neirong = get_url_or_form_zhi("Content", "");
                    DateTime shi_jian = System.DateTime.Now;
                    // Null becomes empty and each single quote is doubled so the values stay
                    // inside the quoted SQL literals of the insert; a message reading it's appears
                    // as it''s in the statement text.
                    neirong = (neirong ?? "").Replace("'", "''");
                    yong_hu_id = (yong_hu_id ?? "").Replace("'", "''");

                    // The time is written as DateTime.Now.ToString(), so its text follows the
                    // server's current culture settings.
                    this.sql = "insert into [liu_yan_ban](nei_rong,yong_hu_id,shi_jian) values('" + neirong + "','" + yong_hu_id + "','" + shi_jian.ToString() + "')";
                    liu_yan_ban.OleDbHelper18.ExecuteCmd(this.sql);


                    // After the insert the response is again an alert plus an immediate refresh to
                    // ../../../deng_lu/, so no listing is rendered for a submit.
                    return "<script> alert('留言成功 (*^__^*)！'); </script>"
                        + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                }
        }
        /****读取内容模板******/
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        // The page is tou.html, this page's Default.html and wei.html concatenated in that order,
        // and each {$...} marker in any of the three is replaced below.
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\liu_yan_ban\\", "Default.html");
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");
        /***读入网址参数的参数***/
        this.da_lei = get_url_or_form_zhi("da_lei", "0");
        this.zi_lei = get_url_or_form_zhi("zi_lei", "0");
        this.pin_pai = get_url_or_form_zhi("pin_pai", "0");
        this.gong_xiao = get_url_or_form_zhi("gong_xiao", "0");
        this.ye = get_url_or_form_zhi("ye", "0");
        this.zhan_kai_zi_lei = get_url_or_form_zhi("zhan_kai_zi_lei", "0");
        this.zi_lei_geng_duo = get_url_or_form_zhi("zi_lei_geng_duo", "0");
        this.pin_pai_geng_duo = get_url_or_form_zhi("pin_pai_geng_duo", "0");
        this.gong_xiao_geng_duo = get_url_or_form_zhi("gong_xiao_geng_duo", "0");
        this.pai_xu = get_url_or_form_zhi("pai_xu", "0");

        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Reads the guang_li_yuan row with id 1; the reader is advanced once and every column
        // below comes from that row.
        OleDbDataReader guang_li_yuan_re = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        guang_li_yuan_re.Read();
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["dian_hua1"].ToString()));
        // The second and third phone values get a " - " prefix, which is added even when the
        // column is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_re["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_re["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["bie_an"].ToString()));
        // Kept in a variable because it is reused in the qq link text, the review headings and a
        // second replacement near the end.
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_re["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["gong_zuo_shi_jian"].ToString()));

        // yun_fei and mian_yun_fei are inserted as read, without the huan_yuan_te_shu_fu_hao step
        // the other columns pass through.
        string yun_fei = guang_li_yuan_re["yun_fei"].ToString();
        string mian_yun_fei = guang_li_yuan_re["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_re["tong_ji_dai_ma"].ToString()));
        // Each of the three qq columns becomes an anchor and image built from the same number,
        // with wang_zhan_ming in alt and title; an empty column clears its marker.
        if (guang_li_yuan_re["qq1"].ToString() != "")
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_re["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_re["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        else
            pageStr = pageStr.Replace("{$qq1}", "");

        if (guang_li_yuan_re["qq2"].ToString() != "")
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_re["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_re["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        else
            pageStr = pageStr.Replace("{$qq2}", "");

        if (guang_li_yuan_re["qq3"].ToString() != "")
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_re["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_re["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        else
            pageStr = pageStr.Replace("{$qq3}", "");

        string fu_wu_fan_wei = "";
        // The fu_wu_fan_wei block is emitted only when the column has text; otherwise its marker
        // becomes empty.
        if (guang_li_yuan_re["fu_wu_fan_wei"].ToString() != "")
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_re["fu_wu_fan_wei"].ToString() + "</div>";
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

        // The reader and then its helper connection are closed before the next query, which goes
        // through a different helper class.
        guang_li_yuan_re.Close();
        guang_li_yuan_re.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        //{$da_lei_biao_qian}
        string da_lei_html = "";
        // Counts rows so that the da_lei=0 link is prepended exactly once, just before the first
        // category; if the da_lei table has no rows the bar has no links at all.
        int da_lei_ji_shu = 0;
        sql = "select id,fen_lei_ming from [da_lei] order by id asc";
        OleDbDataReader da_lei_re = global::da_lei.OleDbHelper4.GetDataReader(sql);
        while (da_lei_re.Read())
        {
            if (da_lei_ji_shu == 0)
            {
                // Highlighted markup uses class c_d_d_l_yuan_su2 with an inner div; the da_lei=0
                // link gets it when da_lei is "0".
                if (this.da_lei == "0")
                    da_lei_html += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                else
                    da_lei_html += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
            }
            // A category is highlighted only when its id text equals da_lei exactly, so "03" in
            // the query highlights nothing.
            if (this.da_lei == da_lei_re["id"].ToString())
                da_lei_html += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=" + da_lei_re["id"].ToString() + "\">" + da_lei_re["fen_lei_ming"].ToString() + "</a></div></div>";
            else
                da_lei_html += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=" + da_lei_re["id"].ToString() + "\">" + da_lei_re["fen_lei_ming"].ToString() + "</a></div>";
            da_lei_ji_shu++;
        }
        da_lei_re.Close();
        da_lei_re.Dispose();
        global::da_lei.OleDbHelper4.Close();
        pageStr = pageStr.Replace("{$da_lei_biao_qian}", da_lei_html);

        //{$pin_pai_biao_qian}
        int da_lei_id;
        // TryParse leaves 0 for non-numeric text, so da_lei "abc" gives the clause
        // shang_ji_fen_lei_id = 0, while only the exact text "0" drops the clause; the same clause
        // is reused for the brand, subcategory and gong_xiao queries.
        int.TryParse(this.da_lei, out da_lei_id);
        string pp_sql_where = " where shang_ji_fen_lei_id = " + da_lei_id + " ";
        if (this.da_lei == "0")
            pp_sql_where = " ";
        // pin_pai_te_xie_1 and _3 are the style attributes of the collapsed and expanded brand
        // rows, and pin_pai_te_xie_2 becomes "ok" when some brand did not fit the collapsed row;
        // by default the expanded row is hidden, and pin_pai_geng_duo "ok" swaps the two.
        string pin_pai_te_xie_1 = "";
        string pin_pai_te_xie_2 = "";
        string pin_pai_te_xie_3 = "style=\"display: none;\"";
        if (pin_pai_geng_duo == "ok")
        {
            pin_pai_te_xie_1 = "style=\"display: none;\"";
            pin_pai_te_xie_3 = "";
        }
        string pin_pai_biao_qian_1 = "";
        // The collapsed row (id pp_a1) and the expanded row (id pp_b1) are built side by side from
        // one reader, so both hold the same brands.
        pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + pin_pai_te_xie_1 + ">";
        pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "<div class=\"c_d_z_l_h_zhong\">";
        string pin_pai_biao_qian_2 = "";
        pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + pin_pai_te_xie_3 + ">";
        pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong\">";
        string pin_pai_chang_du_ce = "";
        string pin_pai_chang_du_ce2 = "";

        int pin_pai_ce_jian_shu = 0;
        sql = "select id,fen_lei_ming from [pin_pai]" + pp_sql_where + "order by id asc";
        OleDbDataReader pin_pai_re = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        while (pin_pai_re.Read())
        {
            // The collapsed row takes brands while the names already added total fewer than 52
            // characters, counted before the current one; with 10-character names brands 1 to 6
            // fit (50 before the sixth), the seventh sees 60, is left out and sets the flag. That
            // counter never resets, so every later brand is left out too.
            if (pin_pai_chang_du_ce.Length < 52)
            {
                // A brand whose id text equals pin_pai gets class c_d_z_l_h_bei_dian and the rest
                // c_d_z_l_h_dai_dian; each link keeps da_lei, URL-encoded, and adds
                // zhan_kai_zi_lei=ok.
                if (this.pin_pai == pin_pai_re["id"].ToString())
                    pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&pin_pai=" + pin_pai_re["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_re["fen_lei_ming"].ToString() + "</a></div>";
                else
                    pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&pin_pai=" + pin_pai_re["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_re["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
                pin_pai_te_xie_2 = "ok";
            // Every brand goes into the expanded row, whose links also add pin_pai_geng_duo=ok so
            // that row is still open after the click.
            if (this.pin_pai == pin_pai_re["id"].ToString())
                pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&pin_pai=" + pin_pai_re["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_re["fen_lei_ming"].ToString() + "</a></div>";
            else
                pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&pin_pai=" + pin_pai_re["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_re["fen_lei_ming"].ToString() + "</a></div>";
            // The expanded row is split after the current brand is appended but before its name is
            // counted: the first break comes once earlier names exceed 52 characters, later ones
            // past 62. With 10-character names brands 1 to 7 make the first line, the counter
            // restarts with brand 7's 10 characters, and brands 8 to 14 make the second.
            if (pin_pai_chang_du_ce2.Length > 52 && pin_pai_ce_jian_shu == 0)
            {
                // pin_pai_ce_jian_shu limits the 52-character rule to the first break; after it
                // only the 62-character rule applies.
                pin_pai_ce_jian_shu = pin_pai_ce_jian_shu + 1;
                pin_pai_chang_du_ce2 = "";
                pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "</div>";
                pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (pin_pai_chang_du_ce2.Length > 62)
            {
                pin_pai_chang_du_ce2 = "";
                pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "</div>";
                pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            pin_pai_chang_du_ce = pin_pai_chang_du_ce + pin_pai_re["fen_lei_ming"].ToString();
            pin_pai_chang_du_ce2 = pin_pai_chang_du_ce2 + pin_pai_re["fen_lei_ming"].ToString();
        }
        pin_pai_re.Close();
        pin_pai_re.Dispose();
        global::pin_pai.OleDbHelper6.Close();
        pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "</div>";
        // The link calling dian_ji_pin_pai('1') is added to the collapsed row only when some brand
        // was left out of it; the expanded row always ends with its own link to the same function.
        if (pin_pai_te_xie_2 == "ok")
        {
            pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }
        pin_pai_biao_qian_1 = pin_pai_biao_qian_1 + "</div>";
        //关闭品牌标签
        pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "</div>";
        pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";
        pin_pai_biao_qian_2 = pin_pai_biao_qian_2 + "</div>";
        // Both rows fill {$pin_pai_biao_qian}, collapsed first; which one shows is decided by the
        // style attributes chosen above.
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", pin_pai_biao_qian_1 + pin_pai_biao_qian_2);


        //{$zi_lei_biao_qian}
        string zi_lei_te_xie_1 = "";
        // The subcategory block repeats the brand logic with ids pp_a2 and pp_b2 and
        // dian_ji_pin_pai('2'), but its flag names differ: here zi_lei_te_xie_1 is the overflow
        // flag and zi_lei_te_xie_2 hides the collapsed row.
        string zi_lei_te_xie_2 = "";
        string zi_lei_te_xie_3 = "style=\"display: none;\"";
        if (zi_lei_geng_duo == "ok")
        {
            zi_lei_te_xie_2 = "style=\"display: none;\"";
            zi_lei_te_xie_3 = "";
        }
        string zi_lei_biao_qian_1 = "";
        zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + zi_lei_te_xie_2 + ">";
        zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "<div class=\"c_d_z_l_h_zhong\">";
        string zi_lei_biao_qian_2 = "";
        zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + zi_lei_te_xie_3 + ">";
        zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong\">";
        string zi_lei_chang_du_ce = "";
        string zi_lei_chang_du_ce2 = "";
        int zi_lei_ce_jian_shu = 0;
        // Subcategories are filtered by the same pp_sql_where as brands, so they too depend on
        // da_lei.
        sql = "select id,fen_lei_ming from [zi_lei]" + pp_sql_where + "order by id asc";
        OleDbDataReader zi_lei_re = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        while (zi_lei_re.Read())
        {
            if (zi_lei_chang_du_ce.Length < 52)
            {
                // Subcategory links carry only da_lei, the chosen zi_lei and zhan_kai_zi_lei=ok,
                // so choosing a subcategory drops any brand choice.
                if (this.zi_lei == zi_lei_re["id"].ToString())
                    zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&zi_lei=" + zi_lei_re["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_re["fen_lei_ming"].ToString() + "</a></div>";
                else
                    zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&zi_lei=" + zi_lei_re["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_re["fen_lei_ming"].ToString() + "</a></div>";
            }

            else
                zi_lei_te_xie_1 = "ok";
            if (this.zi_lei == zi_lei_re["id"].ToString())
                zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&zi_lei=" + zi_lei_re["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_re["fen_lei_ming"].ToString() + "</a></div>";
            else
                zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&zi_lei=" + zi_lei_re["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_re["fen_lei_ming"].ToString() + "</a></div>";
            // Same splitting rule as the brand row: first break once earlier names exceed 52
            // characters, later breaks past 62, each counted before the current name is added.
            if (zi_lei_chang_du_ce2.Length > 52 && zi_lei_ce_jian_shu == 0)
            {
                zi_lei_ce_jian_shu = zi_lei_ce_jian_shu + 1;
                zi_lei_chang_du_ce2 = "";
                zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "</div>";
                zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zi_lei_chang_du_ce2.Length > 62)
            {
                zi_lei_chang_du_ce2 = "";
                zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "</div>";
                zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            zi_lei_chang_du_ce = zi_lei_chang_du_ce + zi_lei_re["fen_lei_ming"].ToString();
            zi_lei_chang_du_ce2 = zi_lei_chang_du_ce2 + zi_lei_re["fen_lei_ming"].ToString();
        }
        zi_lei_re.Close();
        zi_lei_re.Dispose();
        global::zi_lei.OleDbHelper5.Close();
        zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "</div>";
        if (zi_lei_te_xie_1 == "ok")
        {
            zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }
        zi_lei_biao_qian_1 = zi_lei_biao_qian_1 + "</div>";

        zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "</div>";
        zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";
        zi_lei_biao_qian_2 = zi_lei_biao_qian_2 + "</div>";
        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", zi_lei_biao_qian_1 + zi_lei_biao_qian_2);

        //{$gong_xiao_biao_qian}
        string gong_xiao_te_xie_1 = "";
        // The third copy of the pattern, with ids pp_a3 and pp_b3 and dian_ji_pin_pai('3'); as
        // with subcategories, gong_xiao_te_xie_1 is the overflow flag and _2 hides the collapsed
        // row when gong_xiao_geng_duo is "ok".
        string gong_xiao_te_xie_2 = "";
        string gong_xiao_te_xie_3 = "style=\"display: none;\"";
        if (gong_xiao_geng_duo == "ok")
        {
            gong_xiao_te_xie_2 = "style=\"display: none;\"";
            gong_xiao_te_xie_3 = "";
        }
        string gong_xiao_biao_qian_1 = "";
        gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + gong_xiao_te_xie_2 + ">";
        gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "<div class=\"c_d_z_l_h_zhong\">";
        string gong_xiao_biao_qian_2 = "";
        gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + gong_xiao_te_xie_3 + ">";
        gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong\">";
        string gong_xiao_chang_du_ce = "";
        string gong_xiao_chang_du_ce2 = "";
        int gong_xiao_ce_jian_shu = 0;
        sql = "select id,fen_lei_ming from [gong_xiao]" + pp_sql_where + "order by id asc";
        OleDbDataReader gong_xiao_re = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        while (gong_xiao_re.Read())
        {
            if (gong_xiao_chang_du_ce.Length < 52)
            {
                // These links keep only da_lei and the chosen gong_xiao, so this choice drops any
                // brand or subcategory filter.
                if (this.gong_xiao == gong_xiao_re["id"].ToString())
                    gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&gong_xiao=" + gong_xiao_re["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_re["fen_lei_ming"].ToString() + "</a></div>";
                else
                    gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&gong_xiao=" + gong_xiao_re["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_re["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
                gong_xiao_te_xie_1 = "ok";
            if (this.gong_xiao == gong_xiao_re["id"].ToString())
                gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&gong_xiao=" + gong_xiao_re["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_re["fen_lei_ming"].ToString() + "</a></div>";
            else
                gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + HttpUtility.UrlEncode(this.da_lei) + "&gong_xiao=" + gong_xiao_re["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_re["fen_lei_ming"].ToString() + "</a></div>";
            if (gong_xiao_chang_du_ce2.Length > 52 && gong_xiao_ce_jian_shu == 0)
            {
                gong_xiao_ce_jian_shu = gong_xiao_ce_jian_shu + 1;
                gong_xiao_chang_du_ce2 = "";
                gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "</div>";
                gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (gong_xiao_chang_du_ce2.Length > 62)
            {
                gong_xiao_chang_du_ce2 = "";
                gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "</div>";
                gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            gong_xiao_chang_du_ce = gong_xiao_chang_du_ce + gong_xiao_re["fen_lei_ming"].ToString();
            gong_xiao_chang_du_ce2 = gong_xiao_chang_du_ce2 + gong_xiao_re["fen_lei_ming"].ToString();
        }
        gong_xiao_re.Close();
        gong_xiao_re.Dispose();
        global::gong_xiao.OleDbHelper7.Close();
        gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "</div>";
        if (gong_xiao_te_xie_1 == "ok")
        {
            gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }
        gong_xiao_biao_qian_1 = gong_xiao_biao_qian_1 + "</div>";

        gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "</div>";
        gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";
        gong_xiao_biao_qian_2 = gong_xiao_biao_qian_2 + "</div>";
        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", gong_xiao_biao_qian_1 + gong_xiao_biao_qian_2);

        string zhan_kai_zi_lei_biao_qian = "";
        // When zhan_kai_zi_lei is "ok" an inline script flips the display of the elements with ids
        // a1007, b1007 and c1007 once, where it sits in the page: if a1007 is visible it is hidden
        // and the other two shown, otherwise the reverse; in every other case the marker becomes
        // empty.
        if (zhan_kai_zi_lei == "ok")
        {
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "<script language=\"javascript\">";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "var obj1 = document.getElementById(\"a1007\");";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "var obj2 = document.getElementById(\"b1007\");";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "var obj3 = document.getElementById(\"c1007\");";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "if(obj1.style.display==\"\")";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "{";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "obj1.style.display = \"none\";";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "obj2.style.display = \"\";";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "obj3.style.display = \"\";";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "}";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "else{";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "obj1.style.display = \"\";";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "obj2.style.display = \"none\";";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "obj3.style.display = \"none\";";
            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "}";

            zhan_kai_zi_lei_biao_qian = zhan_kai_zi_lei_biao_qian + "</script>";
        }
        pageStr = pageStr.Replace("{$zhan_kai_zi_lei_biao_qian}", zhan_kai_zi_lei_biao_qian);


        string cha_xun_tiao_jian = "";
        // cha_xun_tiao_jian is still empty at the check below, so the listing always uses
        // zhuang_tai = 2; the clause keeps its surrounding spaces because it is spliced between
        // the table name and order by.
        string mo_ren_tiao_jian = " where zhuang_tai = 2 ";

        // Read again from the request with the same "0" argument as above.
        pai_xu = get_url_or_form_zhi("pai_xu", "0");
        if (cha_xun_tiao_jian == "")
            cha_xun_tiao_jian = mo_ren_tiao_jian;
        // The list is always ordered by id descending; pai_xu only picks the highlighted tab and
        // shapes the tab links.
        string lie_ming = "id";
        string zhen_dao_xu = "desc";
        string shang_pin_pai_xu_biao_qian = "";

        // ming and zhi are parallel arrays: tab z shows ming[z] and links with pai_xu=zhi[z], so
        // adding a tab needs an entry in both.
        string[] ming = new string[] { "最新", "人气", "价格低到高", "价格高到低", "时间", "购买人数" };
        string[] zhi = new string[] { "1", "2", "3", "4", "5", "6" };
        for (int z = 0; z < zhi.Length; z++)
        {
            // The tab whose value equals pai_xu gets p_x_h_z_bei_dian; each link comes from
            // zhi_zuo_url, which keeps the other filters but drops ye.
            if (pai_xu == zhi[z])
                shang_pin_pai_xu_biao_qian = shang_pin_pai_xu_biao_qian + "<div class=\"p_x_h_z_bei_dian\"><a title=\"浏览" + ming[z] + "\" href=\"" + zhi_zuo_url("pai_xu", zhi[z]) + "\">" + ming[z] + "</a></div>";
            else
                shang_pin_pai_xu_biao_qian = shang_pin_pai_xu_biao_qian + "<div class=\"p_x_h_z_dai_dian\"><a title=\"点击浏览" + ming[z] + "\" href=\"" + zhi_zuo_url("pai_xu", zhi[z]) + "\">" + ming[z] + "</a></div>";
        }
        pageStr = pageStr.Replace("{$shang_pin_pai_xu_biao_qian}", shang_pin_pai_xu_biao_qian);
        // The page URL carries the literal {$di_ji_ye} as its ye value, such as
        // ?da_lei=3&ye={$di_ji_ye}, and is handed to the list method for its pager; index 0 of the
        // result is the table HTML and index 1 the pager.
        string[] xin_xi_lie_biao = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian, lie_ming, zhen_dao_xu, zhi_zuo_url("ye", "{$di_ji_ye}"));
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao[0]);
        pageStr = pageStr.Replace("{$fen_ye_lan}", xin_xi_lie_biao[1]);
        /*************动态调用顶部导航**********************/
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("5"));
        /***********结束动态调用顶部导航******************/
        //{$guang_gao_gif}
        //{$guang_gao_link}
        //底部广告区
        string guang_gao_gif_html = "";
        string guang_gao_gif_biao_qian = "";
        string guang_gao_link_biao_qian = "";
        string guang_gao_ming_biao_qian = "";
        int di_bu_guang_gao_di_jishu = 0;
        // Up to 12 rows with guang_gao_wei_zhi 2 are read; their image paths, links and names go
        // into three pipe-separated lists with matching positions, so two rows give
        // ".../a.gif|.../b.gif" and "linkA|linkB".
        sql = "select top 12 guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        OleDbDataReader guang_gao_re = guang_gao.OleDbHelper13.GetDataReader(sql);
        while (guang_gao_re.Read())
        {
            guang_gao_gif_html = guang_gao_gif_html + "<a href=\"" + guang_gao_re["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + guang_gao_re["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_re["guang_gao_gif"].ToString() + "\" alt=\"" + guang_gao_re["guang_gao_ming"].ToString() + "\" width=\"980\" height=\"100\" border=\"0\"></a>";
            // The first row adds no leading pipe and each later row adds one, so no list starts
            // with an empty entry; names are shortened with ti_qu_zi_fu to 8.
            if (di_bu_guang_gao_di_jishu == 0)
            {
                guang_gao_gif_biao_qian = guang_gao_gif_biao_qian + "../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_re["guang_gao_gif"].ToString();
                guang_gao_link_biao_qian = guang_gao_link_biao_qian + guang_gao_re["guang_gao_link"].ToString();
                guang_gao_ming_biao_qian = guang_gao_ming_biao_qian + ti_qu_zi_fu(guang_gao_re["guang_gao_ming"].ToString(), 8);
            }
            else
            {
                guang_gao_gif_biao_qian = guang_gao_gif_biao_qian + "|../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_re["guang_gao_gif"].ToString();
                guang_gao_link_biao_qian = guang_gao_link_biao_qian + "|" + guang_gao_re["guang_gao_link"].ToString();
                guang_gao_ming_biao_qian = guang_gao_ming_biao_qian + "|" + ti_qu_zi_fu(guang_gao_re["guang_gao_ming"].ToString(), 8);
            }

            di_bu_guang_gao_di_jishu++;
        }
        guang_gao_re.Close();
        guang_gao_re.Dispose();
        guang_gao.OleDbHelper13.Close();

        pageStr = pageStr.Replace("{$guang_gao_gif}", guang_gao_gif_biao_qian);
        pageStr = pageStr.Replace("{$guang_gao_link}", guang_gao_link_biao_qian);
        pageStr = pageStr.Replace("{$guang_gao_ming}", guang_gao_ming_biao_qian);

        /*****输出右边最新购买用户的评价动态********/
        string you_bian_zui_xin_mai_jia_ping_lun_html = "";
        string you_bian_zui_xin_mai_jia_ping_lun_wa_lou_kong = "";
        string you_bian_zui_xin_mai_jia_ping_lun_lian_jie = "";
        string you_bian_zui_xin_mai_jia_ping_lun_lian_jie_ming = "";

        // Takes the eight newest dian_ping rows and for each looks up its product and its user
        // with two further queries, so this block can run up to 1 + 8 × 2 = 17 queries.
        sql = "select top 8 id,shang_pin_id,nei_rong,hui_fu,Time,yong_hu_id from [dian_ping]  order by id desc";
        OleDbDataReader dian_ping_re = dian_ping.OleDbHelper15.GetDataReader(sql);
        while (dian_ping_re.Read())
        {
            sql = "select top 1 id,sp_ming_cheng,fa_bu_shi_jian from [shang_pin] where id = " + dian_ping_re["shang_pin_id"].ToString();
            OleDbDataReader shang_pin_re = shang_pin.OleDbHelper8.GetDataReader(sql);
            if (shang_pin_re.Read())
            {
                // The product link is shi_jian_mu_lu of fa_bu_shi_jian followed by the id, placed
                // between "sp" and ".html" in the anchor below.
                you_bian_zui_xin_mai_jia_ping_lun_lian_jie = shi_jian_mu_lu(shang_pin_re["fa_bu_shi_jian"].ToString()) + shang_pin_re["id"].ToString();
                you_bian_zui_xin_mai_jia_ping_lun_lian_jie_ming = shang_pin_re["sp_ming_cheng"].ToString();
            }
            shang_pin_re.Close();
            shang_pin_re.Dispose();
            shang_pin.OleDbHelper8.Close();
            sql = "select top 1 yong_hu_ming,xing_ming,ji_fen from [yong_hu] where id = " + dian_ping_re["yong_hu_id"].ToString();
            OleDbDataReader yong_hu_re = yong_hu.OleDbHelper16.GetDataReader(sql);
            if (yong_hu_re.Read())
            {
                // The shown name is xing_ming when it has text, otherwise yong_hu_ming, either one
                // cut with ti_qu_zi_fu to 5.
                if (yong_hu_re["xing_ming"].ToString() == "")
                    you_bian_zui_xin_mai_jia_ping_lun_wa_lou_kong = ti_qu_zi_fu(yong_hu_re["yong_hu_ming"].ToString(), 5);
                else
                    you_bian_zui_xin_mai_jia_ping_lun_wa_lou_kong = ti_qu_zi_fu(yong_hu_re["xing_ming"].ToString(), 5);
            }
            yong_hu_re.Close();
            yong_hu_re.Dispose();
            yong_hu.OleDbHelper16.Close();

            you_bian_zui_xin_mai_jia_ping_lun_html = you_bian_zui_xin_mai_jia_ping_lun_html + "<div class=\"z_y_h_xia2\">";
            you_bian_zui_xin_mai_jia_ping_lun_html = you_bian_zui_xin_mai_jia_ping_lun_html + "<div STYLE=\"margin:20px 0 0 10px;font-size: 12px;font-weight: bold;color: #000000;\">" + you_bian_zui_xin_mai_jia_ping_lun_wa_lou_kong + "评论了Ta在" + wang_zhan_ming + "买到的</div>";
            you_bian_zui_xin_mai_jia_ping_lun_html = you_bian_zui_xin_mai_jia_ping_lun_html + "<div class=\"z_y_h_x2_cp\"><a href=\"../../../../sp" + you_bian_zui_xin_mai_jia_ping_lun_lian_jie + ".html\" >" + you_bian_zui_xin_mai_jia_ping_lun_lian_jie_ming + "</a></div>";
            you_bian_zui_xin_mai_jia_ping_lun_html = you_bian_zui_xin_mai_jia_ping_lun_html + "<div STYLE=\"margin:5px 0 0 10px;font-size: 14px;font-weight: bold;color: #000000;\"><img src=\"../../../../tu_pian/rgwf.gif\" width=\"20\" height=\"30\" ";
            // Review text is HTML-encoded before insertion, so markup in a review shows as text.
            you_bian_zui_xin_mai_jia_ping_lun_html = you_bian_zui_xin_mai_jia_ping_lun_html + "border=\"0\">" + HttpUtility.HtmlEncode(dian_ping_re["nei_rong"].ToString()) + "</div>";
            you_bian_zui_xin_mai_jia_ping_lun_html = you_bian_zui_xin_mai_jia_ping_lun_html + "</div>";
        }
        dian_ping_re.Close();
        dian_ping_re.Dispose();
        dian_ping.OleDbHelper15.Close();
        pageStr = pageStr.Replace("{$you_bian_zui_xin_mai_jia_ping_lun}", you_bian_zui_xin_mai_jia_ping_lun_html);
        //模板用的表标签替换
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$keywords}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");
        // shuo_ming is filled while xin_xi_lie_biao_fen_ye builds the list, so this replacement
        // must stay after that call; null becomes empty.
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming ?? "");
        pageStr = pageStr.Replace("{$biao_ti}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");


        //链接等
        //{$wen_zi_link_hang}
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        // Text links are read through the guang_li_yuan helper, which is closed afterwards; at
        // most 30 rows with lian_jie_lei_xing 0 are used.
        OleDbDataReader wen_zi_link_re = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string wen_zi_link_hang = "<div class=\"di_nei_rong\">";
        string wen_zi_link_chang_du_ce = "";
        int wen_zi_link_hang_bian_shu = 0;
        while (wen_zi_link_re.Read())
        {
            // A new di_nei_rong line starts once the names already on the current line exceed 60
            // characters, counted before the current link; the very first link gets class
            // you_qing_link1 and the label text, later ones you_qing_link.
            if (wen_zi_link_chang_du_ce.Length > 60)
            {
                wen_zi_link_hang = wen_zi_link_hang + "</div><div class=\"di_nei_rong\">";
                wen_zi_link_chang_du_ce = "";
            }
            if (wen_zi_link_hang_bian_shu == 0)
            {
                wen_zi_link_hang = wen_zi_link_hang + "<div class=\"you_qing_link1\">友情链接：";

            }
            else
            {
                wen_zi_link_hang = wen_zi_link_hang + "<div class=\"you_qing_link\">";
            }
            wen_zi_link_chang_du_ce = wen_zi_link_chang_du_ce + wen_zi_link_re["link_ming"].ToString();
            wen_zi_link_hang = wen_zi_link_hang + "<a href=\"" + wen_zi_link_re["link_url"].ToString() + "\" target=\"_blank\">" + wen_zi_link_re["link_ming"].ToString() + "</a></div>";
            wen_zi_link_hang_bian_shu++;
        }
        wen_zi_link_re.Close();
        wen_zi_link_re.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        wen_zi_link_hang = wen_zi_link_hang + "</div>";
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);
        //{$tu_pian_link_hang}
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        // Image links with lian_jie_lei_xing 1 follow; the loop stops when the counter reaches 9,
        // so at most nine image links get an anchor.
        OleDbDataReader tu_pian_link_re = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string tu_pian_link_hang = "<div class=\"di_nei_rong\">";
        int tu_pian_link_ji_shu = 0;
        while (tu_pian_link_re.Read())
        {
            if (tu_pian_link_ji_shu == 0)
            {
                tu_pian_link_hang = tu_pian_link_hang + "<div class=\"you_qing_link1\">";
            }
            else
            {
                tu_pian_link_hang = tu_pian_link_hang + "<div class=\"you_qing_link\">";
            }
            if (tu_pian_link_ji_shu == 9)
            {
                break;
            }
            tu_pian_link_hang = tu_pian_link_hang + "<a href=\"" + tu_pian_link_re["link_url"].ToString() + "\" target=\"_blank\"><img src=\"" + tu_pian_link_re["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + tu_pian_link_re["link_ming"].ToString() + "\"></a></div>";
            tu_pian_link_ji_shu++;
        }
        tu_pian_link_re.Close();
        tu_pian_link_re.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        tu_pian_link_hang = tu_pian_link_hang + "</div>";
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);
        // Removes an empty wrapper, which is exactly what either link block becomes when it has no
        // rows; with no image links tu_pian_link_hang is just <div class="di_nei_rong"></div>.
        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");


        //右边的导航{$shi_yong_bang_zu_biao_qian}
        string dh_shi_yong_bang_zu_biao_qian = "";
        // The four lists below share one pattern: the first five rows by ascending id, titles cut
        // with ti_qu_zi_fu to 10, each linking to its folder (sybz, shfw, hqgx, gywm) plus n and
        // the id.
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        OleDbDataReader shi_yong_bang_zu_re = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while (shi_yong_bang_zu_re.Read())
        {
            dh_shi_yong_bang_zu_biao_qian = dh_shi_yong_bang_zu_biao_qian + "<div class=\"di_h_y_l_hang\">";
            dh_shi_yong_bang_zu_biao_qian = dh_shi_yong_bang_zu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_re["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_re["biao_ti"].ToString(), 10) + "</a>";
            dh_shi_yong_bang_zu_biao_qian = dh_shi_yong_bang_zu_biao_qian + "</div>";
        }
        shi_yong_bang_zu_re.Close();
        shi_yong_bang_zu_re.Dispose();
        shi_yong_bang_zu.OleDbHelper10.Close();
        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", dh_shi_yong_bang_zu_biao_qian);
        //右边的导航{$shou_hou_fu_wu_biao_qian}
        string dh_shou_hou_fu_wu_biao_qian = "";
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader shou_hou_fu_wu_re = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while (shou_hou_fu_wu_re.Read())
        {
            dh_shou_hou_fu_wu_biao_qian = dh_shou_hou_fu_wu_biao_qian + "<div class=\"di_h_y_l_hang\">";
            dh_shou_hou_fu_wu_biao_qian = dh_shou_hou_fu_wu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_re["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_re["biao_ti"].ToString(), 10) + "</a>";
            dh_shou_hou_fu_wu_biao_qian = dh_shou_hou_fu_wu_biao_qian + "</div>";
        }
        shou_hou_fu_wu_re.Close();
        shou_hou_fu_wu_re.Dispose();
        shou_hou_fu_wu.OleDbHelper11.Close();
        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", dh_shou_hou_fu_wu_biao_qian);
        //右边的导航{$huo_qu_geng_xin_biao_qian}
        string dh_huo_qu_geng_xin_biao_qian = "";
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader huo_qu_geng_xin_re = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while (huo_qu_geng_xin_re.Read())
        {
            dh_huo_qu_geng_xin_biao_qian = dh_huo_qu_geng_xin_biao_qian + "<div class=\"di_h_y_l_hang\">";
            dh_huo_qu_geng_xin_biao_qian = dh_huo_qu_geng_xin_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_re["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_re["biao_ti"].ToString(), 10) + "</a>";
            dh_huo_qu_geng_xin_biao_qian = dh_huo_qu_geng_xin_biao_qian + "</div>";
        }
        huo_qu_geng_xin_re.Close();
        huo_qu_geng_xin_re.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();
        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", dh_huo_qu_geng_xin_biao_qian);
        //右边的导航{$guan_yu_wo_men_biao_qian}
        string dh_guan_yu_wo_men_biao_qian = "";
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader guan_yu_wo_men_re = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while (guan_yu_wo_men_re.Read())
        {
            dh_guan_yu_wo_men_biao_qian = dh_guan_yu_wo_men_biao_qian + "<div class=\"di_h_y_l_hang\">";
            dh_guan_yu_wo_men_biao_qian = dh_guan_yu_wo_men_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_re["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_re["biao_ti"].ToString(), 10) + "</a>";
            dh_guan_yu_wo_men_biao_qian = dh_guan_yu_wo_men_biao_qian + "</div>";
        }
        guan_yu_wo_men_re.Close();
        guan_yu_wo_men_re.Dispose();
        guan_yu_wo_men.OleDbHelper14.Close();
        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", dh_guan_yu_wo_men_biao_qian);
        // zhu_kong may write this text to the cache file unchanged.
        return pageStr;
    }
    /// <summary>
    /// Builds the message table and its pager: up to 666 matching rows are loaded into a DataTable
    /// and the ten for the current page are rendered, each with its own user lookup. Returns two
    /// strings, [0] the table HTML and [1] the pager HTML or empty. The condition, column and
    /// direction are spliced into the SQL text as given.
    /// </summary>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        string[] jie_guo = new string[2] { "", "" };

        //返回数据集的表，以便下面进行筛选分页等动作。
        string zi_fu_chuan = "";
        /************************ 分页开始 ***************************/

        //把地址分解取得数值
        zi_fu_chuan = dang_qian_ye_ma(Request.QueryString["ye"]);
        // fen_ye keeps the parsed page as given, which is 0 when the text is "0"; the pager
        // receives it, while ye_ma below turns empty, null or "0" into 1.
        int fen_ye = System.Convert.ToInt32(zi_fu_chuan);
        if (zi_fu_chuan == "" || zi_fu_chuan == null || zi_fu_chuan == "0")
        {
            zi_fu_chuan = "1";
        }
        int ye_ma = System.Convert.ToInt32(zi_fu_chuan); //实际页码        
        //每页多少记录
        int mei_ye_ji_lu_shu = 10;
        // Rows are indexed from 0, so page 3 starts at (3 - 1) × 10 = 20.
        int qi_shi_ji_lu = ((ye_ma - 1) * mei_ye_ji_lu_shu);


        /**************对接数据库，返回数据集*************/
        zi_fu_chuan = "select top 666 id,nei_rong,hui_fu,shi_jian,yong_hu_id from [liu_yan_ban] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi;
        // Pages are cut from this loaded table, so only the first 666 rows in the requested order
        // can appear on any page.
        DataTable liu_yan_biao = liu_yan_ban.OleDbHelper18.GetDataSet(zi_fu_chuan).Tables[0];//返回的数据集
        /*******表赋值*********/
        int ji_lu_zong_shu = liu_yan_biao.Rows.Count;
        int ji_lu_jie_shu = 0;
        // The end index is capped at the row count: with 25 rows, page 3 renders indices 20 to 24,
        // and page 4 starts at 30, above 25, so the loop never runs and the table is empty.
        if (qi_shi_ji_lu + mei_ye_ji_lu_shu > liu_yan_biao.Rows.Count)
            ji_lu_jie_shu = liu_yan_biao.Rows.Count;
        else
            ji_lu_jie_shu = qi_shi_ji_lu + mei_ye_ji_lu_shu;
        /*****数据集的值赋读取***/
        jie_guo[0] = jie_guo[0] + "<table>";

        string yong_hu_ming = "", yong_hu_xing_ming = "";
        string liu_yan_ban_shi_jian = "";
        for (int i = qi_shi_ji_lu; i < ji_lu_jie_shu; i++)
        {
            //输出系列关键字
            if (i < qi_shi_ji_lu + 3)
            {
                // The first three rows of the page extend shuo_ming with a comma, the encoded
                // message, a comma and the reply; once it passes 80 characters it is cut with
                // ti_qu_zi_fu to 80, and shou_ye later puts it in {$shuo_ming}.
                shuo_ming = shuo_ming + "," + HttpUtility.HtmlEncode(liu_yan_biao.Rows[i]["nei_rong"].ToString()) + "," + liu_yan_biao.Rows[i]["hui_fu"];
                if (shuo_ming.Length > 80)
                    shuo_ming = ti_qu_zi_fu(shuo_ming, 80);
            }

            // Each row's author is looked up by yong_hu_id, one query per row, with reader and
            // helper closed before the next row.
            zi_fu_chuan = "select top 1 yong_hu_ming,xing_ming,ji_fen from [yong_hu] where id = " + liu_yan_biao.Rows[i]["yong_hu_id"].ToString();
            OleDbDataReader yong_hu_re = yong_hu.OleDbHelper16.GetDataReader(zi_fu_chuan);
            if (yong_hu_re.Read())
            {
                yong_hu_ming = yong_hu_re["yong_hu_ming"].ToString();
                yong_hu_xing_ming = yong_hu_re["xing_ming"].ToString();
            }
            yong_hu_re.Close();
            yong_hu_re.Dispose();
            yong_hu.OleDbHelper16.Close();
            // An author without xing_ming is shown by yong_hu_ming.
            if (yong_hu_xing_ming == "")
                yong_hu_xing_ming = yong_hu_ming;

            // The elapsed time is first taken with shi_jian_jian_ge(4, ...) and the 天 suffix; only
            // when that gives exactly "0天" is it replaced by shi_jian_jian_ge(3, ...) with the 小时
            // suffix, so a row shows text such as 2天 or 5小时.
            liu_yan_ban_shi_jian = shi_jian_jian_ge(4, liu_yan_biao.Rows[i]["shi_jian"].ToString()) + "天";
            if (liu_yan_ban_shi_jian == "0天")
            {
                liu_yan_ban_shi_jian = shi_jian_jian_ge(3, liu_yan_biao.Rows[i]["shi_jian"].ToString()) + "小时";
            }
            /****这是一个表格开始**/
            jie_guo[0] = jie_guo[0] + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            // Each message is one table row whose mouse handlers set class A or V; inside are a
            // header line with the id in the image alt text, the author and the elapsed time, then
            // the encoded message and the reply block.
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_hang\">";//总区开始
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_xing_ming\">";//第一行开始
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_x_m_lie\"><img src=\"../../../../tu_pian/ly.gif\" width=\"37\" height=\"17\" border=\"0\" alt=\"第" + liu_yan_biao.Rows[i]["id"].ToString() + "条留言\"></div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_x_m_jg\"></div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_x_m_lie\"><strong><font color=\"#999999\">" + yong_hu_xing_ming + "</font></strong></div>";//姓名
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_x_m_jg\"></div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_x_m_lie\"><font color=\"#999999\">(" + liu_yan_ban_shi_jian + "前)</font></div>";//时间
            jie_guo[0] = jie_guo[0] + "</div>";//第一行结束
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_nei_rong\">" + HttpUtility.HtmlEncode(liu_yan_biao.Rows[i]["nei_rong"].ToString()) + "</div>";//客户留言内容
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_hui_fu\">";//最大回复区域开始
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_h_f_shang\">客服回复：</div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"l_y_b_h_f_xia\">" + liu_yan_biao.Rows[i]["hui_fu"] + "</div>";
            jie_guo[0] = jie_guo[0] + "</div>";//最大回复结束
            jie_guo[0] = jie_guo[0] + "</div>";//总区结束
            jie_guo[0] = jie_guo[0] + "</td></tr>";
        }
        // The DataTable is disposed and the liu_yan_ban helper closed once every row is rendered;
        // the per-row user queries go through a separate helper.
        liu_yan_biao.Dispose();
        liu_yan_ban.OleDbHelper18.Close();
        jie_guo[0] = jie_guo[0] + "</table>";
        /********分页输出*********/
        if (ji_lu_zong_shu > mei_ye_ji_lu_shu)
        {
            // The pager is added only when there are more than 10 rows in total; fen_ye_lan
            // receives the raw page, the page size, the total, the URL carrying {$di_ji_ye}, and
            // 8.
            jie_guo[1] = jie_guo[1] + "<div class=\"dian_pin_fen_ye\">";
            jie_guo[1] = jie_guo[1] + fen_ye_lan(fen_ye, mei_ye_ji_lu_shu, ji_lu_zong_shu, fen_ye_url, 8);
            jie_guo[1] = jie_guo[1] + "</div>";
        }


        return jie_guo;
    }
    /// <summary>
    /// Builds a query string that keeps each filter not equal to "0", except the one named by
    /// dang_qian_biao_qian, then appends that one with zhi. Kept values are URL-encoded and zhi is
    /// appended as given. Call it only after shou_ye has set the properties: a null property is not
    /// "0" and would be written with an empty value.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // fu_hao stays empty until the first pair is written, so the result starts "?key=" and
        // each later pair is prefixed with &.
        string url = "?";
        string fu_hao = "";
        // With da_lei "3", pai_xu "2" and every other filter "0", zhi_zuo_url("pai_xu", "4") gives
        // ?da_lei=3&pai_xu=4, and zhi_zuo_url("ye", "{$di_ji_ye}") gives
        // ?da_lei=3&pai_xu=2&ye={$di_ji_ye}.
        if (dang_qian_biao_qian != "da_lei")
            if (this.da_lei != "0")
            {
                url = url + fu_hao + "da_lei=" + HttpUtility.UrlEncode(this.da_lei);
                fu_hao = "&";
            }
        if (dang_qian_biao_qian != "zi_lei")
            if (this.zi_lei != "0")
            {
                url = url + fu_hao + "zi_lei=" + HttpUtility.UrlEncode(this.zi_lei);
                fu_hao = "&";
            }
        if (dang_qian_biao_qian != "pin_pai")
            if (this.pin_pai != "0")
            {
                url = url + fu_hao + "pin_pai=" + HttpUtility.UrlEncode(this.pin_pai);
                fu_hao = "&";
            }
        if (dang_qian_biao_qian != "gong_xiao")
            if (this.gong_xiao != "0")
            {
                url = url + fu_hao + "gong_xiao=" + HttpUtility.UrlEncode(this.gong_xiao);
                fu_hao = "&";
            }

        // zhan_kai_zi_lei and the three geng_duo flags are only carried over; passing one of their
        // names as dang_qian_biao_qian drops it and appends nothing in its place.
        if (dang_qian_biao_qian != "zhan_kai_zi_lei")
            if (zhan_kai_zi_lei != "0")
            {
                url = url + fu_hao + "zhan_kai_zi_lei=" + HttpUtility.UrlEncode(zhan_kai_zi_lei);
                fu_hao = "&";
            }

        if (dang_qian_biao_qian != "zi_lei_geng_duo")
            if (zi_lei_geng_duo != "0")
            {
                url = url + fu_hao + "zi_lei_geng_duo=" + HttpUtility.UrlEncode(zi_lei_geng_duo);
                fu_hao = "&";
            }

        if (dang_qian_biao_qian != "pin_pai_geng_duo")
            if (pin_pai_geng_duo != "0")
            {
                url = url + fu_hao + "pin_pai_geng_duo=" + HttpUtility.UrlEncode(pin_pai_geng_duo);
                fu_hao = "&";
            }

        if (dang_qian_biao_qian != "gong_xiao_geng_duo")
            if (gong_xiao_geng_duo != "0")
            {
                url = url + fu_hao + "gong_xiao_geng_duo=" + HttpUtility.UrlEncode(gong_xiao_geng_duo);
                fu_hao = "&";
            }

        if (dang_qian_biao_qian != "pai_xu")
            if (pai_xu != "0")
            {
                url = url + fu_hao + "pai_xu=" + HttpUtility.UrlEncode(pai_xu);
                fu_hao = "&";
            }

        // Only ye, da_lei, zi_lei, pin_pai, gong_xiao and pai_xu can be set to zhi, and the chosen
        // pair always comes last; with no other filter set the result is just ?ye= followed by
        // zhi.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "da_lei")
        {
            url = url + fu_hao + "da_lei=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zi_lei")
        {
            url = url + fu_hao + "zi_lei=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "pin_pai")
        {
            url = url + fu_hao + "pin_pai=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "gong_xiao")
        {
            url = url + fu_hao + "gong_xiao=" + zhi;
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "pai_xu")
        {
            url = url + fu_hao + "pai_xu=" + zhi;
            fu_hao = "&";
        }
        // When dang_qian_biao_qian names none of the handled keys and no filter is set, the result
        // is the bare "?".
        return url;
    }
}
