/*
 * Renders and saves the static HTML page for one product. sp_zhan_shi joins three template files,
 * then fills {$...} placeholders in the shared pageStr field from the settings row, the product
 * row and its images, the category tables, ads, links and footer lists. It then writes the page to
 * a file and returns it. string.Replace substitutes every occurrence at once, so a placeholder
 * consumed early cannot be filled later. Request flags read at the start decide which filter
 * blocks are visible and feed zhi_zuo_url, which rebuilds query strings for the sort links. Each
 * reader and its helper are closed before the next query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CBF.Common;

using System.Data.OleDb;
using System.Web.SessionState;


/// <summary>
/// IRequiresSessionState is the ASP.NET marker interface that gives this handler read-write session
/// access; the page logic itself is in sp_zhan_shi and zhi_zuo_url below.
/// </summary>
public class zhan_shi_Default : PublicClass, IRequiresSessionState
{
    FileOper fo = new FileOper();
    /// <summary>
    /// Holds the page under construction for every step of sp_zhan_shi. It is overwritten, not
    /// appended to, at the start of each call, so calling sp_zhan_shi twice on one instance does
    /// not carry the earlier page over.
    /// </summary>
    string pageStr = string.Empty;
    #region 网页属性器
    /// <summary>
    /// Casts the request's profile object to DefaultProfile; the cast throws InvalidCastException
    /// if the configured profile is of another type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    /// <summary>
    /// Backing fields for the query-state properties below. sp_zhan_shi fills zhan_kai_zi_lei,
    /// zi_lei_geng_duo, pin_pai_geng_duo, gong_xiao_geng_duo and pai_xu from the request. da_lei,
    /// zi_lei, pin_pai and gong_xiao are not assigned in this class. zhi_zuo_url reads all of them
    /// back.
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
    /// Renders the product whose id string is "159" through sp_zhan_shi, so it also performs that
    /// method's file write and returns either the page HTML or the not-found message.
    /// </summary>
    public string diao_yong()
    {
        return sp_zhan_shi("159");
    }
    /// <summary>
    /// 商品展示
    /// </summary>
    /// <param name="shang_pin_id"></param>
    /// <returns></returns>
    public string sp_zhan_shi(string shang_pin_id)
    {
        // The page is the three readOneFile results joined in this order, and every placeholder
        // below is searched for in the combined text, whichever template it came from.
        pageStr = fo.readOneFile(@"\mo_ban\", @"tou.html");
        pageStr += fo.readOneFile(@"\mo_ban\zhan_shi\", @"Default.html");
        pageStr += fo.readOneFile(@"\mo_ban\", @"wei.html");
        // Each request value is read with "0" passed as the default. The rest of the class treats
        // "0" as off: the filter blocks only change on "ok", and zhi_zuo_url leaves out any
        // parameter equal to "0".
        zhan_kai_zi_lei = get_url_or_form_zhi("zhan_kai_zi_lei", "0");
        zi_lei_geng_duo = get_url_or_form_zhi("zi_lei_geng_duo", "0");
        //品牌更多
        pin_pai_geng_duo = get_url_or_form_zhi("pin_pai_geng_duo", "0");
        //功效更多
        gong_xiao_geng_duo = get_url_or_form_zhi("gong_xiao_geng_duo", "0");
        //商品排序
        pai_xu = get_url_or_form_zhi("pai_xu", "0");
        //读取系统联系信息
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // The Read result is not checked, so the settings row with id 1 must exist. Every column
        // lookup below needs a current row and throws InvalidOperationException without one.
        OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        guang_li_yuan_dr.Read();
        // Most settings text goes through huan_yuan_te_shu_fu_hao before insertion; yun_fei and
        // mian_yun_fei below are inserted exactly as stored.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString()));
        // The " - " separator is prepended even when dian_hua2 is empty, so the template shows it
        // whether or not a second number is set; dian_hua3 works the same way.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));
        // Kept in a local because the three QQ link blocks below reuse it in their alt and title
        // text.
        string wan_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wan_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString()));
        string yun_fei = guang_li_yuan_dr["yun_fei"].ToString();
        string mian_yun_fei = guang_li_yuan_dr["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
        //统计代码
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));
        //联系方式
        //QQ1
        if (guang_li_yuan_dr["qq1"].ToString() != "")
        {
            // A non-empty qq1 column is placed into both the link URL and the image URL. An empty
            // one replaces the placeholder with an empty string so no raw {$qq1} is left; qq2 and
            // qq3 follow the same rule.
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        //QQ2
        if (guang_li_yuan_dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        //QQ3
        if (guang_li_yuan_dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        //服务范围


        string bq_fu_wu_fan_wei = "";
        // The di_nei_rong wrapper is only built for a non-empty column, so an empty value removes
        // the placeholder entirely instead of leaving an empty div.
        if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
        {
            bq_fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";

        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", bq_fu_wu_fan_wei);

        // The settings reader and OleDbHelper2 are closed here; OleDbHelper2 is used again for
        // both link queries further down.
        guang_li_yuan_dr.Close();
        guang_li_yuan_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        #region 读取商品详细信息
        // These locals start empty. All of them are overwritten when the product row is found, and
        // the method returns before using them otherwise.
        string shang_pin_da_lei_id = "";
        string shang_pin_zi_lei_id = "";
        string shang_pin_pin_pai_id = "";
        string shang_pin_gong_xiao_id = "";
        string shang_pin_ming_cheng = "";
        string shang_pin_cai_zhi = "";
        string shang_pin_chan_di = "";
        string shang_pin_zhuang_tai = "";
        string shang_pin_liu_lan_ci_shu = "";
        string shang_pin_xian_jia = "";
        string shang_pin_yuan_jia = "";
        string shang_pin_ji_fen = "";
        string shang_pin_chi_ma1 = "";
        string shang_pin_chi_ma1_zong_shu = "";
        string shang_pin_chi_ma2 = "";
        string shang_pin_chi_ma2_zong_shu = "";
        string shang_pin_chi_ma3 = "";
        string shang_pin_chi_ma3_zong_shu = "";
        string shang_pin_chi_ma4 = "";
        string shang_pin_chi_ma4_zong_shu = "";
        string shang_pin_chi_ma5 = "";
        string shang_pin_chi_ma5_zong_shu = "";
        string shang_pin_shuo_ming = "";
        string shang_pin_fa_bu_shi_jian = "";
        string shang_pin_kai_shi = "";
        string shang_pin_jie_shu = "";
        string shang_pin_tui_jia_shi_jian = "";
        string shang_pin_gou_mai_ren_shu = "";

        // A shang_pin_id that does not parse leaves shang_pin_id_zhi at 0, so "abc" queries id =
        // 0. Only the parsed number reaches the SQL; the raw string is still used for the
        // placeholder, the link and the file name below.
        long shang_pin_id_zhi;
        long.TryParse(shang_pin_id, out shang_pin_id_zhi);

        sql = "select top 1 da_lei,zi_lei,pin_pai,gong_xiao,sp_ming_cheng,cai_zhi,chan_di,zhuang_tai,liu_lan_ci_shu,xian_jia,yuan_jia,ji_fen,chi_ma1,chi_ma1_zong_shu,chi_ma2,chi_ma2_zong_shu,chi_ma3,chi_ma3_zong_shu,chi_ma4,chi_ma4_zong_shu,chi_ma5,chi_ma5_zong_shu,shuo_ming,fa_bu_shi_jian,kai_shi,jie_shu,tui_jia_shi_jian,gou_mai_ren_shu from [shang_pin] where id = " + shang_pin_id_zhi.ToString();
        OleDbDataReader shang_pin_dr = shang_pin.OleDbHelper8.GetDataReader(sql);
        // A missing product ends the method with a plain text message. No page is built and no
        // file is written, and the caller receives that message as the return value.
        if (shang_pin_dr.Read())
        {
            shang_pin_da_lei_id = shang_pin_dr["da_lei"].ToString();
            shang_pin_zi_lei_id = shang_pin_dr["zi_lei"].ToString();
            shang_pin_pin_pai_id = shang_pin_dr["pin_pai"].ToString();
            shang_pin_gong_xiao_id = shang_pin_dr["gong_xiao"].ToString();
            shang_pin_ming_cheng = shang_pin_dr["sp_ming_cheng"].ToString();
            shang_pin_cai_zhi = shang_pin_dr["cai_zhi"].ToString();
            shang_pin_chan_di = shang_pin_dr["chan_di"].ToString();
            shang_pin_zhuang_tai = shang_pin_dr["zhuang_tai"].ToString();
            shang_pin_liu_lan_ci_shu = shang_pin_dr["liu_lan_ci_shu"].ToString();
            shang_pin_xian_jia = shang_pin_dr["xian_jia"].ToString();
            shang_pin_yuan_jia = shang_pin_dr["yuan_jia"].ToString();
            shang_pin_ji_fen = shang_pin_dr["ji_fen"].ToString();
            shang_pin_chi_ma1 = shang_pin_dr["chi_ma1"].ToString();
            shang_pin_chi_ma1_zong_shu = shang_pin_dr["chi_ma1_zong_shu"].ToString();
            shang_pin_chi_ma2 = shang_pin_dr["chi_ma2"].ToString();
            shang_pin_chi_ma2_zong_shu = shang_pin_dr["chi_ma2_zong_shu"].ToString();
            shang_pin_chi_ma3 = shang_pin_dr["chi_ma3"].ToString();
            shang_pin_chi_ma3_zong_shu = shang_pin_dr["chi_ma3_zong_shu"].ToString();
            shang_pin_chi_ma4 = shang_pin_dr["chi_ma4"].ToString();
            shang_pin_chi_ma4_zong_shu = shang_pin_dr["chi_ma4_zong_shu"].ToString();
            shang_pin_chi_ma5 = shang_pin_dr["chi_ma5"].ToString();
            shang_pin_chi_ma5_zong_shu = shang_pin_dr["chi_ma5_zong_shu"].ToString();
            // Of the product columns, only shuo_ming goes through huan_yuan_te_shu_fu_hao. It is
            // later both inserted whole and reduced for the {$shuo_ming} placeholder.
            shang_pin_shuo_ming = huan_yuan_te_shu_fu_hao(shang_pin_dr["shuo_ming"].ToString());
            shang_pin_fa_bu_shi_jian = shang_pin_dr["fa_bu_shi_jian"].ToString();
            shang_pin_kai_shi = shang_pin_dr["kai_shi"].ToString();
            shang_pin_jie_shu = shang_pin_dr["jie_shu"].ToString();
            shang_pin_tui_jia_shi_jian = shang_pin_dr["tui_jia_shi_jian"].ToString();
            shang_pin_gou_mai_ren_shu = shang_pin_dr["gou_mai_ren_shu"].ToString();
        }
        else
        {
            shang_pin_dr.Close();
            shang_pin.OleDbHelper8.Close();
            return "没有此商品";
        }
        shang_pin_dr.Close();
        shang_pin_dr.Dispose();
        shang_pin.OleDbHelper8.Close();

        #endregion
        #region 读取本次商品其他分类名称
        // Category ids become display names through helper calls. bq_da_lei_ming is only used in
        // the breadcrumb, while the other three also fill {$zi_lei}, {$pin_pai} and {$gong_xiao}.
        string bq_da_lei_ming = da_lei_ming(shang_pin_da_lei_id);
        string bq_zi_lei_ming = zi_lei_ming(shang_pin_zi_lei_id);
        string bq_pin_pai_ming = pin_pai_ming(shang_pin_pin_pai_id);
        string bq_gong_xiao_ming = gong_xiao_ming(shang_pin_gong_xiao_id);

        // The raw argument is used here, not the parsed number: for "0159" the SQL used id 159,
        // but the page shows "0159".
        pageStr = pageStr.Replace("{$shang_pin_id}", shang_pin_id);
        pageStr = pageStr.Replace("{$sp_ming_cheng}", shang_pin_ming_cheng);

 
        biao_ti = shang_pin_ming_cheng + "只要" + shang_pin_xian_jia + "元,节省" + (Convert.ToDouble(shang_pin_yuan_jia) - Convert.ToDouble(shang_pin_xian_jia)).ToString() + "元";
        keywords = shang_pin_ming_cheng + shang_pin_xian_jia + "元";
        pageStr = pageStr.Replace("{$cai_zhi}", shang_pin_cai_zhi);
        pageStr = pageStr.Replace("{$chan_di}", shang_pin_chan_di);
        pageStr = pageStr.Replace("{$zi_lei}", bq_zi_lei_ming);
        pageStr = pageStr.Replace("{$pin_pai}", bq_pin_pai_ming);
        pageStr = pageStr.Replace("{$gong_xiao}", bq_gong_xiao_ming);
        pageStr = pageStr.Replace("{$liu_lan_ci_shu}", shang_pin_liu_lan_ci_shu);
        pageStr = pageStr.Replace("{$xian_jia}", shang_pin_xian_jia);
        pageStr = pageStr.Replace("{$yuan_jia}", shang_pin_yuan_jia);
        pageStr = pageStr.Replace("{$ji_fen}", shang_pin_ji_fen);
        // The discount is the price ratio in tenths: 59 over 199 is 0.2965, times 10 is 2.965,
        // formatted with "0.0" as "3.0". A yuan_jia of 0 gives Infinity or NaN rather than an
        // exception, and that value is what gets formatted.
        double zhe_kou_zhi = (Convert.ToDouble(shang_pin_xian_jia) / Convert.ToDouble(shang_pin_yuan_jia)) * 10;
        string zhe_kou = zhe_kou_zhi.ToString("0.0");
        pageStr = pageStr.Replace("{$zhe_kou}", zhe_kou);
        pageStr = pageStr.Replace("{$jie_sheng}", (Convert.ToDouble(shang_pin_yuan_jia) - Convert.ToDouble(shang_pin_xian_jia)).ToString());
        pageStr = pageStr.Replace("{$chi_ma1}", shang_pin_chi_ma1);
        pageStr = pageStr.Replace("{$chi_ma1_zong_shu}", shang_pin_chi_ma1_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma2}", shang_pin_chi_ma2);
        pageStr = pageStr.Replace("{$chi_ma2_zong_shu}", shang_pin_chi_ma2_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma3}", shang_pin_chi_ma3);
        pageStr = pageStr.Replace("{$chi_ma3_zong_shu}", shang_pin_chi_ma3_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma4}", shang_pin_chi_ma4);
        pageStr = pageStr.Replace("{$chi_ma4_zong_shu}", shang_pin_chi_ma4_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma5}", shang_pin_chi_ma5);
        pageStr = pageStr.Replace("{$chi_ma5_zong_shu}", shang_pin_chi_ma5_zong_shu);
        pageStr = pageStr.Replace("{$sp_shuo_ming}", shang_pin_shuo_ming);
        // shuo_ming is an inherited member holding the description passed through qu_diao_html and
        // then ti_qu_zi_fu with a limit argument of 100; it fills {$shuo_ming} near the end.
        shuo_ming = ti_qu_zi_fu(qu_diao_html(shang_pin_shuo_ming), 100);
        pageStr = pageStr.Replace("{$fa_bu_shi_jian}", shang_pin_fa_bu_shi_jian);
        pageStr = pageStr.Replace("{$kai_shi}", shang_pin_kai_shi);
        pageStr = pageStr.Replace("{$jie_shu}", shang_pin_jie_shu);
        pageStr = pageStr.Replace("{$gou_mai_ren_shu}", shang_pin_gou_mai_ren_shu);

        // Follows the same sp + shi_jian_mu_lu(fa_bu_shi_jian) + id + ".html" naming as the file
        // written at the end of the method, behind a five-level relative prefix.
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../../sp" + shi_jian_mu_lu(shang_pin_fa_bu_shi_jian) + shang_pin_id + ".html");

        #endregion

        #region 商品图片
        //读取本商品相应的全部图片地址
        string sp_tu_pian_lian_jie = "";
        string sp_biao_ti_tu_lian_jie = "";
        // Every image row of the product becomes a 500x630 linked image in read order; the query
        // has no ORDER BY, so that order is whatever the database returns.
        sql = "select wen_jian_ming,shi_jian,miao_shu,tu_pian_lei_xing from [sp_tu_pian] where shang_pin_id = " + shang_pin_id_zhi.ToString();
        OleDbDataReader sp_tu_pian_dr = sp_tu_pian.OleDbHelper9.GetDataReader(sql);
        while (sp_tu_pian_dr.Read())
        {
            sp_biao_ti_tu_lian_jie = "../../../../sp/tu_pian" + shi_jian_mu_lu(sp_tu_pian_dr["shi_jian"].ToString()) + sp_tu_pian_dr["wen_jian_ming"].ToString();
            // Rows with tu_pian_lei_xing "1" also fill {$biao_ti_tu} and {$biao_ti_tu_miao_shu}.
            // Replace consumes the placeholder, so only the first such row takes effect. With no
            // such row, both placeholders stay in the page as literal text.
            if (sp_tu_pian_dr["tu_pian_lei_xing"].ToString() == "1")
            {
                pageStr = pageStr.Replace("{$biao_ti_tu}", sp_biao_ti_tu_lian_jie);
                pageStr = pageStr.Replace("{$biao_ti_tu_miao_shu}", sp_tu_pian_dr["miao_shu"].ToString());
            }
            sp_tu_pian_lian_jie += "<div class=\"d_t_hang\"><a href=\"" + sp_biao_ti_tu_lian_jie + "\"  target=\"_blank\">";
            sp_tu_pian_lian_jie += ("<img src=\"" + sp_biao_ti_tu_lian_jie + "\" width=\"500\" height=\"630\" border=\"0\" alt=\"" + sp_tu_pian_dr["miao_shu"].ToString() + "\"></a>");
            sp_tu_pian_lian_jie += "</div>";
        }
        sp_tu_pian_dr.Close();
        sp_tu_pian_dr.Dispose();
        sp_tu_pian.OleDbHelper9.Close();
        pageStr = pageStr.Replace("{$tu_pian_biao_qian}", sp_tu_pian_lian_jie);
        #endregion




        #region 头条下所有大类列表
        string da_lei_biao_qian = "";
        int da_lei_ji_shu = 0;
        sql = "select id,fen_lei_ming from [da_lei] order by id asc";
        // global:: is needed because this class has a da_lei property that would otherwise hide
        // the type of the same name; pin_pai, zi_lei and gong_xiao below need it for the same
        // reason.
        OleDbDataReader da_lei_dr = global::da_lei.OleDbHelper4.GetDataReader(sql);
        while (da_lei_dr.Read())
        {
            // On the first row only, an extra entry linking da_lei=0 is emitted ahead of the real
            // categories, highlighted when the product's da_lei is "0". If the table has no rows,
            // this entry is not emitted either.
            if (da_lei_ji_shu == 0)
            {
                if (shang_pin_da_lei_id == "0")
                {
                    da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                }
                else
                {
                    da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }
            // The product's own category gets the nested c_d_d_l_yuan_su2 markup. Ids are compared
            // as strings, so "5" and "05" would not match.
            if (shang_pin_da_lei_id == da_lei_dr["id"].ToString())
            {
                da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div></div>";
            }
            else
            {
                da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            da_lei_ji_shu++;
        }
        da_lei_dr.Close();
        da_lei_dr.Dispose();
        global::da_lei.OleDbHelper4.Close();
        pageStr = pageStr.Replace("{$da_lei_biao_qian}", da_lei_biao_qian);
        #endregion
        #region 左边的分类筛选WHERE子查询部份
        // This WHERE fragment is shared by the pin_pai, zi_lei and gong_xiao queries, which append
        // "order by" directly after it, so both variants end with a space. With da_lei "0" the
        // three lists are unfiltered.
        string shai_xuan_tiao_jian = " where shang_ji_fen_lei_id = " + shang_pin_da_lei_id + " ";
        if (shang_pin_da_lei_id == "0")
        {
            shai_xuan_tiao_jian = " ";
        }
        #endregion

        #region 左边的一列分类－品牌筛选标签
        string pp_shou_qi_yang_shi = "";
        string pp_you_geng_duo = "";
        string pp_geng_duo_yang_shi = "style=\"display: none;\"";
        // A collapsed and a full version of the list are always both emitted. pin_pai_geng_duo
        // equal to "ok" swaps which one carries display: none; any other value, including the
        // default "0", shows the collapsed one.
        if (pin_pai_geng_duo == "ok")
        {
            pp_shou_qi_yang_shi = "style=\"display: none;\"";
            pp_geng_duo_yang_shi = "";
        }
        #region pp_a1 每超过52清空 pp_ming_lei_ji zao_dao_pp_huan_hang_shu+1直接加空格
        string pp_shou_qi_html = "";
        pp_shou_qi_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + pp_shou_qi_yang_shi + ">";
        pp_shou_qi_html += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pp_shou_qi_html += "<div class=\"c_d_z_l_h_zhong\">";
        #endregion


        #region pp_b1 每超过52清空 pp_ming_ben_hang zao_dao_pp_huan_hang_shu+1直接加空格
        string pp_quan_bu_html = "";
        pp_quan_bu_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + pp_geng_duo_yang_shi + ">";
        pp_quan_bu_html += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pp_quan_bu_html += "<div class=\"c_d_z_l_h_zhong\">";
        #endregion

        // pp_ming_lei_ji accumulates every name for the collapsed cutoff, and pp_ming_ben_hang
        // holds the names of the current row of the full list. pp_huan_hang_shu only goes from 0
        // to 1, marking that the first row break has happened.
        string pp_ming_lei_ji = "";
        string pp_ming_ben_hang = "";
        int pp_huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [pin_pai]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader pin_pai_dr = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        while (pin_pai_dr.Read())
        {
            #region 处理pp_shou_qi_html
            //一行最多显示的汉字数量为25，拆为两行为50
            if (pp_ming_lei_ji.Length < 52)
            {
                // An entry enters the collapsed list while the names before it total under 52
                // characters. With four-character names, entries 1 to 13 fit (0 to 48 before
                // each). The 14th, with 52 before it, is skipped and sets pp_you_geng_duo. The
                // test counts characters, not display width.
                if (shang_pin_pin_pai_id == pin_pai_dr["id"].ToString())
                {
                    pp_shou_qi_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    pp_shou_qi_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                pp_you_geng_duo = "ok";
            }
            #endregion

            // The full list includes every row. Its links add pin_pai_geng_duo=ok, the same value
            // this method checks to show the full block instead of the collapsed one.
            if (shang_pin_pin_pai_id == pin_pai_dr["id"].ToString())
            {
                pp_quan_bu_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                pp_quan_bu_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            //够了一行加换行
            if (pp_ming_ben_hang.Length > 52 && pp_huan_hang_shu == 0)
            {
                // Breaks are decided before the current name is counted: the first row closes once
                // earlier names exceed 52 characters, later rows once they exceed 62. The
                // triggering entry is already on the old row, yet its name starts the new row's
                // count. With four-character names the first break follows the 15th entry (56
                // before its check).
                pp_huan_hang_shu++;
                pp_ming_ben_hang = "";
                pp_quan_bu_html += "</div>";
                pp_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (pp_ming_ben_hang.Length > 62)
            {
                pp_ming_ben_hang = "";
                pp_quan_bu_html += "</div>";
                pp_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }

            pp_ming_lei_ji += pin_pai_dr["fen_lei_ming"].ToString();
            pp_ming_ben_hang += pin_pai_dr["fen_lei_ming"].ToString();


        }
        pin_pai_dr.Close();
        pin_pai_dr.Dispose();
        global::pin_pai.OleDbHelper6.Close();

        pp_shou_qi_html += "</div>";
        // The 查看更多 link is added only when at least one entry was left out of the collapsed list,
        // while the full list always gets its 收起更多 link. The argument '1' matches the numeric
        // suffix of the pp_a1 and pp_b1 ids.
        if (pp_you_geng_duo == "ok")
        {
            pp_shou_qi_html += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }
        pp_shou_qi_html += "</div>";
        pp_quan_bu_html += "</div>";
        pp_quan_bu_html += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";
        pp_quan_bu_html += "</div>";
        #region 组装两部分 放入对应于模板中的字段里
        // Both versions go into the single placeholder, collapsed first.
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", pp_shou_qi_html + pp_quan_bu_html);
        #endregion
        #endregion

        #region 左边的一列分类－子类筛选标签
        // Same two-version scheme as the pin_pai block, switched by zi_lei_geng_duo, with ids
        // pp_a2 and pp_b2 and JavaScript argument '2'.
        string zl_shou_qi_yang_shi = "";
        string zl_you_geng_duo = "";
        string zl_geng_duo_yang_shi = "style=\"display: none;\"";
        if (zi_lei_geng_duo == "ok")
        {
            zl_shou_qi_yang_shi = "style=\"display: none;\"";
            zl_geng_duo_yang_shi = "";
        }
        #region zl_a1 每超过52清空 zl_ming_lei_ji zao_dao_zl_huan_hang_shu+1直接加空格
        string zl_shou_qi_html = "";
        zl_shou_qi_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + zl_shou_qi_yang_shi + ">";
        zl_shou_qi_html += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zl_shou_qi_html += "<div class=\"c_d_z_l_h_zhong\">";
        #endregion


        #region zl_b1 每超过52清空 zl_ming_ben_hang zao_dao_zl_huan_hang_shu+1直接加空格
        string zl_quan_bu_html = "";
        zl_quan_bu_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + zl_geng_duo_yang_shi + ">";
        zl_quan_bu_html += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zl_quan_bu_html += "<div class=\"c_d_z_l_h_zhong\">";
        #endregion



        string zl_ming_lei_ji = "";
        string zl_ming_ben_hang = "";
        int zl_huan_hang_shu = 0;

        // Filtered by the same shai_xuan_tiao_jian fragment; the 52-character collapsed cutoff,
        // the 52 and 62 character row breaks and the single first-break flag work exactly as for
        // pin_pai.
        sql = "select id,fen_lei_ming from [zi_lei]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader zi_lei_dr = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        while (zi_lei_dr.Read())
        {
            #region 处理zl_shou_qi_html
            //一行最多显示的汉字数量为25，拆为两行为50
            if (zl_ming_lei_ji.Length < 52)
            {
                if (shang_pin_zi_lei_id == zi_lei_dr["id"].ToString())
                {
                    zl_shou_qi_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    zl_shou_qi_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                zl_you_geng_duo = "ok";
            }
            #endregion


            if (shang_pin_zi_lei_id == zi_lei_dr["id"].ToString())
            {
                // Full-list links carry zi_lei_geng_duo=ok. All zi_lei links keep the product's
                // da_lei and add zhan_kai_zi_lei=ok.
                zl_quan_bu_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zl_quan_bu_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            //够了一行加换行
            if (zl_ming_ben_hang.Length > 52 && zl_huan_hang_shu == 0)
            {
                zl_huan_hang_shu++;
                zl_ming_ben_hang = "";
                zl_quan_bu_html += "</div>";
                zl_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zl_ming_ben_hang.Length > 62)
            {
                zl_ming_ben_hang = "";
                zl_quan_bu_html += "</div>";
                zl_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }

            zl_ming_lei_ji += zi_lei_dr["fen_lei_ming"].ToString();
            zl_ming_ben_hang += zi_lei_dr["fen_lei_ming"].ToString();


        }
        zi_lei_dr.Close();
        zi_lei_dr.Dispose();
        global::zi_lei.OleDbHelper5.Close();

        zl_shou_qi_html += "</div>";
        if (zl_you_geng_duo == "ok")
        {
            zl_shou_qi_html += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }
        zl_shou_qi_html += "</div>";
        zl_quan_bu_html += "</div>";
        zl_quan_bu_html += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";
        zl_quan_bu_html += "</div>";
        #region 组装两部分 放入对应于模板中的字段里
        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", zl_shou_qi_html + zl_quan_bu_html);
        #endregion
        #endregion

        #region 左边的一列分类－功效筛选标签
        // Third instance of the same scheme, for gong_xiao, switched by gong_xiao_geng_duo, with
        // ids pp_a3 and pp_b3 and argument '3'.
        string gx_shou_qi_yang_shi = "";
        string gx_you_geng_duo = "";
        string gx_geng_duo_yang_shi = "style=\"display: none;\"";
        if (gong_xiao_geng_duo == "ok")
        {
            gx_shou_qi_yang_shi = "style=\"display: none;\"";
            gx_geng_duo_yang_shi = "";
        }
        #region gxl_a1 每超过52清空 gx_ming_lei_ji zao_dao_gx_huan_hang_shu+1直接加空格
        string gx_shou_qi_html = "";
        gx_shou_qi_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + gx_shou_qi_yang_shi + ">";
        gx_shou_qi_html += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gx_shou_qi_html += "<div class=\"c_d_z_l_h_zhong\">";
        #endregion


        #region gxl_b1 每超过52清空 gx_ming_ben_hang zao_dao_gx_huan_hang_shu+1直接加空格
        string gx_quan_bu_html = "";
        gx_quan_bu_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + gx_geng_duo_yang_shi + ">";
        gx_quan_bu_html += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gx_quan_bu_html += "<div class=\"c_d_z_l_h_zhong\">";
        #endregion



        string gx_ming_lei_ji = "";
        string gx_ming_ben_hang = "";
        int gx_huan_hang_shu = 0;

        // Only the full version's links add gong_xiao_geng_duo=ok; the collapsed version's links
        // carry just da_lei, gong_xiao and zhan_kai_zi_lei.
        sql = "select id,fen_lei_ming from [gong_xiao]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader gong_xiao_dr = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        while (gong_xiao_dr.Read())
        {
            #region 处理gx_shou_qi_html
            //一行最多显示的汉字数量为25，拆为两行为50
            if (gx_ming_lei_ji.Length < 52)
            {
                if (shang_pin_gong_xiao_id == gong_xiao_dr["id"].ToString())
                {
                    gx_shou_qi_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    gx_shou_qi_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                gx_you_geng_duo = "ok";
            }
            #endregion


            if (shang_pin_gong_xiao_id == gong_xiao_dr["id"].ToString())
            {
                gx_quan_bu_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                gx_quan_bu_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            //够了一行加换行
            if (gx_ming_ben_hang.Length > 52 && gx_huan_hang_shu == 0)
            {
                gx_huan_hang_shu++;
                gx_ming_ben_hang = "";
                gx_quan_bu_html += "</div>";
                gx_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (gx_ming_ben_hang.Length > 62)
            {
                gx_ming_ben_hang = "";
                gx_quan_bu_html += "</div>";
                gx_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }

            gx_ming_lei_ji += gong_xiao_dr["fen_lei_ming"].ToString();
            gx_ming_ben_hang += gong_xiao_dr["fen_lei_ming"].ToString();


        }
        gong_xiao_dr.Close();
        gong_xiao_dr.Dispose();
        global::gong_xiao.OleDbHelper7.Close();

        gx_shou_qi_html += "</div>";
        if (gx_you_geng_duo == "ok")
        {
            gx_shou_qi_html += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }
        gx_shou_qi_html += "</div>";
        gx_quan_bu_html += "</div>";
        gx_quan_bu_html += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";
        gx_quan_bu_html += "</div>";
        #region 组装两部分 放入对应于模板中的字段里
        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", gx_shou_qi_html + gx_quan_bu_html);
        #endregion
        #endregion



        #region 把分类筛选方式也接上
        string zhan_kai_zi_lei_biao_qian = "";
        // Only zhan_kai_zi_lei "ok" emits this inline script, which swaps the display of element
        // a1007 against b1007 and c1007. Inline script runs where the placeholder sits, so those
        // elements must come earlier in the template or getElementById returns null.
        if (zhan_kai_zi_lei == "ok")
        {
            zhan_kai_zi_lei_biao_qian += "<script language=\"javascript\">";
            zhan_kai_zi_lei_biao_qian += "var obj1 = document.getElementById(\"a1007\");";
            zhan_kai_zi_lei_biao_qian += "var obj2 = document.getElementById(\"b1007\");";
            zhan_kai_zi_lei_biao_qian += "var obj3 = document.getElementById(\"c1007\");";
            zhan_kai_zi_lei_biao_qian += "if(obj1.style.display==\"\")";
            zhan_kai_zi_lei_biao_qian += "{";
            zhan_kai_zi_lei_biao_qian += "obj1.style.display = \"none\";";
            zhan_kai_zi_lei_biao_qian += "obj2.style.display = \"\";";
            zhan_kai_zi_lei_biao_qian += "obj3.style.display = \"\";";
            zhan_kai_zi_lei_biao_qian += "}";
            zhan_kai_zi_lei_biao_qian += "else{";
            zhan_kai_zi_lei_biao_qian += "obj1.style.display = \"\";";
            zhan_kai_zi_lei_biao_qian += "obj2.style.display = \"none\";";
            zhan_kai_zi_lei_biao_qian += "obj3.style.display = \"none\";";
            zhan_kai_zi_lei_biao_qian += "}";
            zhan_kai_zi_lei_biao_qian += "</script>";
        }
        pageStr = pageStr.Replace("{$zhan_kai_zi_lei_biao_qian}", zhan_kai_zi_lei_biao_qian);
        #endregion


        string shang_pin_pai_xu_biao_qian = "";
        // Names and values are parallel arrays matched by index, so value "3" pairs with the third
        // name. The default pai_xu "0" matches none, so no sort link is highlighted.
        string[] pai_xu_ming = { "最新", "人气", "价格低到高", "价格高到低", "时间", "购买人数" };
        string[] pai_xu_zhi = { "1", "2", "3", "4", "5", "6" };

        for (int i = 0; i < pai_xu_zhi.Length; i++)
        {
            if (pai_xu == pai_xu_zhi[i])
            {
                // Each href comes from zhi_zuo_url, with the current state kept and pai_xu
                // replaced by this entry's value, behind a five-level relative prefix.
                shang_pin_pai_xu_biao_qian += "<div class=\"p_x_h_z_bei_dian\"><a title=\"浏览" + pai_xu_ming[i] + "\" href=\"../../../../../" + zhi_zuo_url("pai_xu", pai_xu_zhi[i]) + "\">" + pai_xu_ming[i] + "</a></div>";
            }
            else
            {


                shang_pin_pai_xu_biao_qian += "<div class=\"p_x_h_z_dai_dian\"><a title=\"点击浏览" + pai_xu_ming[i] + "\" href=\"../../../../../" + zhi_zuo_url("pai_xu", pai_xu_zhi[i]) + "\">" + pai_xu_ming[i] + "</a></div>";
            }
        }

        pageStr = pageStr.Replace("{$shang_pin_pai_xu_biao_qian}", shang_pin_pai_xu_biao_qian);

        #region 当前位置
        // The breadcrumb links to the product's da_lei and then to its da_lei plus zi_lei, and
        // ends with the product name as plain text.
        string dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >首页</a> →  <a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "\" >" + bq_da_lei_ming + "</a> → <a href=\"../../../../?da_lei=" + shang_pin_da_lei_id + "&zi_lei=" + shang_pin_zi_lei_id + "&zhan_kai_zi_lei=ok\" >" + bq_zi_lei_ming + "</a> → " + shang_pin_ming_cheng;
        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", dang_qian_wei_zhi);
        #endregion
        #region 上面广告
        string shang_mian_guang_gao = "";
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 1";
        OleDbDataReader shang_mian_guang_gao_dr = guang_gao.OleDbHelper13.GetDataReader(sql);
        // Only the first ad row with guang_gao_wei_zhi 1 is used; with none, the placeholder
        // becomes empty.
        if (shang_mian_guang_gao_dr.Read())
        {
            shang_mian_guang_gao += "<a href=\"" + shang_mian_guang_gao_dr["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + shang_mian_guang_gao_dr["guang_gao_link"].ToString() + "\"><img src=\"../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + shang_mian_guang_gao_dr["guang_gao_gif"].ToString() + "\" alt=\"" + shang_mian_guang_gao_dr["guang_gao_ming"].ToString() + "\" width=\"980\" height=\"100\" border=\"0\"></a>";
        }
        shang_mian_guang_gao_dr.Close();
        shang_mian_guang_gao_dr.Dispose();
        guang_gao.OleDbHelper13.Close();
        pageStr = pageStr.Replace("{$shang_mian_guang_gao}", shang_mian_guang_gao);
        #endregion
        #region 读取并生成顶部导航
        // Filled after the product and category placeholders, so any of those placeholders
        // appearing in this helper's output are no longer replaced.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
        #endregion
        #region 读取并生成网站名称
        // {$wang_zhan_ming} was already replaced from the settings row. This call only affects
        // occurrences brought in by text inserted since then, such as helper output.
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming_hq());
        #endregion

        #region 网页头部说明标题设置
        pageStr = pageStr.Replace("{$keywords}", keywords);
        // A null shuo_ming is mapped to an empty string, so the placeholder is always cleared.
        pageStr = pageStr.Replace("{$shuo_ming}", (shuo_ming == null ? "" : shuo_ming));
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
        #endregion
        #region 友情链接 
        // Text links are the first 30 rows of type 0. Only the very first link carries the leading
        // label text and the you_qing_link1 class.
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        OleDbDataReader wen_zi_link_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string wen_zi_link_hang = "<div class=\"di_nei_rong\">";
        string wen_zi_link_chang_du_ce = "";
        int wz_link_xu_hao = 0;

        while (wen_zi_link_dr.Read())
        {
            // A new di_nei_rong row starts before a link once the names already in the row exceed
            // 60 characters. With 25-character names a row holds three links (0, 25 and 50 before
            // each), and the fourth sees 75 and opens a new row.
            if (wen_zi_link_chang_du_ce.Length > 60)
            {
                wen_zi_link_hang += "</div><div class=\"di_nei_rong\">";
                wen_zi_link_chang_du_ce = "";
            }
            if (wz_link_xu_hao == 0)
            {
                wen_zi_link_hang += "<div class=\"you_qing_link1\">友情链接：";
            }
            else
            {
                wen_zi_link_hang += "<div class=\"you_qing_link\">";
            }
            wen_zi_link_chang_du_ce += wen_zi_link_dr["link_ming"].ToString();
            wen_zi_link_hang += "<a href=\"" + wen_zi_link_dr["link_url"].ToString() + "\" target=\"_blank\">" + wen_zi_link_dr["link_ming"].ToString() + "</a></div>";
            wz_link_xu_hao++;
        }
        wen_zi_link_dr.Close();
        wen_zi_link_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        // The final closing tag finishes the last row. With no rows the result is an empty
        // di_nei_rong div, which is removed further down.
        wen_zi_link_hang += "</div>";
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);
        #endregion

        #region 图片链接
        // Image links of type 1, in database order. The loop stops on reaching the tenth row, so
        // at most nine images are rendered.
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        OleDbDataReader tu_pian_link_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string tu_pian_link_hang = "<div class=\"di_nei_rong\">";

        int tp_link_xu_hao = 0;

        while (tu_pian_link_dr.Read())
        {
            if (tp_link_xu_hao == 0)
            {
                tu_pian_link_hang += "<div class=\"you_qing_link1\">";
            }
            else
            {
                tu_pian_link_hang += "<div class=\"you_qing_link\">";
            }
            if (tp_link_xu_hao == 9) { break; }

            tu_pian_link_hang += "<a href=\"" + tu_pian_link_dr["link_url"].ToString() + "\" target=\"_blank\"><img src=\"" + tu_pian_link_dr["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + tu_pian_link_dr["link_ming"].ToString() + "\"></a></div>";
            tp_link_xu_hao++;
        }
        tu_pian_link_dr.Close();
        tu_pian_link_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
       
        tu_pian_link_hang += "</div>";
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);
        // Removes every empty di_nei_rong div from the page, which clears both link sections when
        // their queries return nothing; an identical empty div already present in the templates is
        // removed too.
        pageStr = pageStr.Replace(("<div class=\"di_nei_rong\"></div>"), "");
        #endregion



        #region 使用帮助


        string shi_yong_bang_zu_biao_qian = "";

        // The four footer lists share one pattern: the first five rows by id, each a link to a
        // listing path plus "n" plus the id, with the title passed to ti_qu_zi_fu with a limit
        // argument of 10.
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        OleDbDataReader shi_yong_bang_zu_dr = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while (shi_yong_bang_zu_dr.Read())
        {
            shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
            shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_dr["biao_ti"].ToString(), 10) + "</a>";
            shi_yong_bang_zu_biao_qian += "</div>";
        }
        shi_yong_bang_zu_dr.Close();
        shi_yong_bang_zu_dr.Dispose();
        shi_yong_bang_zu.OleDbHelper10.Close();
        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);
        #endregion
        #region 售后服务
        string shou_hou_fu_wu_biao_qian = "";

        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader shou_hou_fu_wu_dr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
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
        #endregion
        #region 活动更新
        string huo_qu_geng_xin_biao_qian = "";

        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader huo_qu_geng_xin_dr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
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
        #endregion
        #region 关于我们
        string guan_yu_wo_men_biao_qian = "";

        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader guan_yu_wo_men_dr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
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
        #endregion




        // Appended after all replacements, so any {$...} text in fang_dao_ban's output is left as
        // it is.
        pageStr += fang_dao_ban("no", "yes");



        // Saved under sp plus the directory from shi_jian_mu_lu(fa_bu_shi_jian), named by the raw
        // shang_pin_id, matching the {$fang_yuan_url} pattern. The same string is then returned.
        // This runs only when the product exists.
        fo.writeOneFile(@"\sp" + shi_jian_mu_lu(shang_pin_fa_bu_shi_jian), shang_pin_id + ".html", pageStr);

        return pageStr;

    }
    /// <summary>
    /// 当前URL组装器
    /// </summary>
    /// <returns></returns>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a query string that keeps the stored filter state and sets one parameter to zhi.
        // The first pass copies every stored parameter except dang_qian_biao_qian and any equal to
        // "0"; the second appends the target key, so it always comes last. With pai_xu "2",
        // zhan_kai_zi_lei "ok" and all others "0", ("pai_xu", "4") gives
        // "?zhan_kai_zi_lei=ok&pai_xu=4".
        string url = "?";

        // fu_hao stays empty until the first parameter is written and is "&" afterwards, so no
        // separator precedes the first key. If no parameter qualifies, the result is just "?".
        string fu_hao = "";

        // The test is against the string "0". A property that was never assigned is null, which is
        // not "0", so its key is still written, with an empty value because
        // HttpUtility.UrlEncode(null) returns null.
        if (dang_qian_biao_qian != "da_lei" && da_lei != "0")
        {
            url += fu_hao + "da_lei=" + HttpUtility.UrlEncode(da_lei);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zi_lei" && zi_lei != "0")
        {
            url += fu_hao + "zi_lei=" + HttpUtility.UrlEncode(zi_lei);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "pin_pai" && pin_pai != "0")
        {
            url += fu_hao + "pin_pai=" + HttpUtility.UrlEncode(pin_pai);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "gong_xiao" && gong_xiao != "0")
        {
            url += fu_hao + "gong_xiao=" + HttpUtility.UrlEncode(gong_xiao);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zhan_kai_zi_lei" && zhan_kai_zi_lei != "0")
        {
            url += fu_hao + "zhan_kai_zi_lei=" + HttpUtility.UrlEncode(zhan_kai_zi_lei);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "zi_lei_geng_duo" && zi_lei_geng_duo != "0")
        {
            url += fu_hao + "zi_lei_geng_duo=" + HttpUtility.UrlEncode(zi_lei_geng_duo);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "pin_pai_geng_duo" && pin_pai_geng_duo != "0")
        {
            url += fu_hao + "pin_pai_geng_duo=" + HttpUtility.UrlEncode(pin_pai_geng_duo);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "gong_xiao_geng_duo" && gong_xiao_geng_duo != "0")
        {
            url += fu_hao + "gong_xiao_geng_duo=" + HttpUtility.UrlEncode(gong_xiao_geng_duo);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian != "pai_xu" && pai_xu != "0")
        {
            url += fu_hao + "pai_xu=" + HttpUtility.UrlEncode(pai_xu);
            fu_hao = "&";
        }




        // ye is never copied from the stored state; it appears only when it is the parameter being
        // set.
        if (dang_qian_biao_qian == "ye")
        {
            url += fu_hao + "ye=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "da_lei")
        {
            url += fu_hao + "da_lei=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zi_lei")
        {
            url += fu_hao + "zi_lei=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "pin_pai")
        {
            url += fu_hao + "pin_pai=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "gong_xiao")
        {
            url += fu_hao + "gong_xiao=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "gong_xiao")
        {
            url += fu_hao + "gong_xiao=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if (dang_qian_biao_qian == "pai_xu")
        {
            url += fu_hao + "pai_xu=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        return url;

    }

}
