/*
 * Builds the storefront home page as one HTML string. zhu_kong is the entry point: it either
 * returns a cached copy from the huan_cun folder or calls shou_ye to render a fresh page and
 * writes that back to the cache. shou_ye joins three template files, reads the da_lei, zi_lei,
 * pin_pai, gong_xiao, paging and sort values from the request into this class's fields, and then
 * fills each {$...} placeholder with HTML built from a series of OleDb queries.
 * xin_xi_lie_biao_fen_ye renders one page of the product grid and its pager. zhi_zuo_url rebuilds
 * query strings from the fields shou_ye set, so both helpers depend on shou_ye having assigned
 * those fields first.
 */
using System;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data;
using System.Data.OleDb;
using CBF.Common;
using da_lei;
using zi_lei;
using pin_pai;
using gong_xiao;
using shang_pin;
using sp_tu_pian;
using dian_ping;
using yong_hu;
using guang_gao;
using shi_yong_bang_zu;
using shou_hou_fu_wu;
using huo_qu_geng_xin;
using guan_yu_wo_men;
using guang_li_yuan;

/// <summary>
///默认首页?_Default 的摘要说明
/// </summary>
public class _Default : PublicClass, IRequiresSessionState
{
    #region Protected members
    /// <summary>
    /// Typed view of the request's profile; the cast throws InvalidCastException if Context.Profile
    /// is not a DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }

    /// <summary>
    /// Shortcut to the HttpApplication that is serving the current request.
    /// </summary>
    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }
    #endregion

    #region 成员变量
    /// <summary>
    /// File helper used for every template read and for the cache file read and write; paths are
    /// passed as a folder plus a file name.
    /// </summary>
    private FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Backing fields for the public properties below; shou_ye assigns all of them from the request
    /// before any HTML that depends on them is built.
    /// </summary>
    private string _ye;
    private string _keywords;
    /// <summary>
    /// The page being assembled. shou_ye overwrites it with the joined templates and then replaces
    /// placeholders in place; zhu_kong reuses it for the cached or freshly built result.
    /// </summary>
    private string pageStr = string.Empty;
    private string _sql;
    private string _da_lei;
    private string _zi_lei;
    private string _pin_pai;
    private string _gong_xiao;
    private string _da_lei_ming2;
    private string _zi_lei_ming2;
    private string _pin_pai_ming2;
    private string _gong_xiao_ming2;
    private string _zhan_kai_zi_lei;
    
    private string _zi_lei_geng_duo;
    private string _pin_pai_geng_duo;
    private string _gong_xiao_geng_duo;
    private string _pai_xu;
    private string _xiang_xi_ci;
    #endregion

    #region 属性
    /// <summary>
    /// Request state for a single render. shou_ye fills these, and zhi_zuo_url reads them back to
    /// carry the current filters into every link it builds.
    /// </summary>
    public string ye
    {
        get { return _ye; }
        set { _ye = value; }
    }
    public string keywords
    {
        get { return _keywords; }
        set { _keywords = value; }
    }
    public string sql
    {
        get { return _sql; }
        set { _sql = value; }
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
    public string da_lei_ming2
    {
        get { return _da_lei_ming2; }
        set { _da_lei_ming2 = value; }
    }
    public string zi_lei_ming2
    {
        get { return _zi_lei_ming2; }
        set { _zi_lei_ming2 = value; }
    }
    public string pin_pai_ming2
    {
        get { return _pin_pai_ming2; }
        set { _pin_pai_ming2 = value; }
    }
    public string gong_xiao_ming2
    {
        get { return _gong_xiao_ming2; }
        set { _gong_xiao_ming2 = value; }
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
    /// Entry point. It names a cache file after the query string, clears cache files past their
    /// lifetime, and then either serves the cached HTML or rebuilds it with shou_ye. In both
    /// branches the output of fang_dao_ban is appended after the cached part, so that tail is
    /// produced fresh on each request.
    /// </summary>
    public string zhu_kong()
    {
        // Sets the inherited channel fields. The empty folder name makes the cache path "\" + "" +
        // "\huan_cun\", so the cache sits in a huan_cun folder directly under the root passed to
        // fo.
        ping_dao_mu_lu_ming = "";
        ping_dao_ming = "今日推荐";
        // The cache key comes from the full request URL. With "…/Default.aspx?da_lei=3&ye=2",
        // ".aspx?" becomes "*", the split keeps "da_lei=3&ye=2", and liu_zi_mu_he_shu_zi turns
        // that into the file name. Without a query string the key is "Default". Each distinct
        // filter, sort and page combination therefore gets its own cache file.
        string wen_jian_ming = Request.Url.AbsoluteUri;
        if (wen_jian_ming.Replace(".aspx?", "*") != wen_jian_ming)
        {
            wen_jian_ming = liu_zi_mu_he_shu_zi(wen_jian_ming.Replace(".aspx?", "*").Split('*')[1]);
        }
        else
        {
            wen_jian_ming = "Default";
        }

        #region 生成首页静态html文件

        // gen_xin_txt yields at least two numeric strings: index 0 is the cache lifetime and index
        // 1 is the unit passed to the age and cleanup helpers. Convert.ToInt32 throws if either is
        // not an integer.
        string[] gen_xin_shi_jian = gen_xin_txt;       //获取混存时间,和频率


        int shi_chang = System.Convert.ToInt32(gen_xin_shi_jian[0]);  //混存时间，混存时间0表示永久
        int dan_wei = System.Convert.ToInt32(gen_xin_shi_jian[1]);  //混存修改频率

        //删除指定时间前的文件
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\");


        string huan_cun_lu_jing = "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\";
        string huan_cun_wen_jian_ming = wen_jian_ming + ".html";

        // Age of the existing cache file, measured in the dan_wei unit by xiu_gai_duo_jiu. The
        // window check below compares it to the lifetime.
        int yi_guo_shi_chang = xiu_gai_duo_jiu(dan_wei, huan_cun_lu_jing + huan_cun_wen_jian_ming);

        // Accepted window for a cached file is xia_xian..shang_xian. With shi_chang = 5 the window
        // is -4..4, so an age of 5 triggers a rebuild. With shi_chang = 0 the bounds are -1 and 1,
        // so every integer age fails one of the two tests and the page is rebuilt on each request.
        int shang_xian = shi_chang - 1;
        int xia_xian = -(shi_chang - 1);

        // For shi_chang = 1 the window is 0..0, so only an age of 0 reuses the file.
        if (shi_chang == 1)
        {
            xia_xian = 0;
        }

        // The cache is stale or out of range, so the page is rendered again from the database and
        // templates.
        if (yi_guo_shi_chang > shang_xian || yi_guo_shi_chang < xia_xian)
        {
            #region  不使用混存点  

            // 全页缓存 

            pageStr = shou_ye();

            //以下是生成静态html文件代码

            try
            {
                // A failed cache write is ignored; the freshly built page is still returned, and
                // the next request simply rebuilds again.
                fo.writeOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming, pageStr);
            }
            catch (Exception)
            {
            }
            #endregion 不使用混存点
            return pageStr + fang_dao_ban("no", "yes");
        }
        else
        {
            #region 使用混存点
            // Fresh enough, so the stored HTML is returned without touching the database; shou_ye
            // does not run, and none of the request fields are set in this branch.
            pageStr = fo.readOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming);

            return pageStr + fang_dao_ban("no", "yes");
            #endregion 使用混存点
        }

        #endregion

    }

    /// <summary>
    /// Normalises a request value to a whole number string so it can be put into SQL and compared
    /// with database ids. long.TryParse decides: "12" gives "12", "007" gives "7", "-5" gives "-5".
    /// "abc", an empty string, null or a value beyond the long range all give "0", which the rest
    /// of the code treats as no filter.
    /// </summary>
    private string zhi_bao_liu_shu_zi(string zhi)
    {
        long shu_zi;
        if (long.TryParse(zhi, out shu_zi))
        {
            return shu_zi.ToString();
        }
        return "0";
    }

    /// <summary>
    /// Renders the whole page. Section by section it reads rows, builds an HTML fragment and swaps
    /// it into pageStr. Later sections depend on fields and locals set earlier: wang_zhan_ming from
    /// the contact row, da_lei_sql from the da_lei filter, and shuo_ming filled by
    /// xin_xi_lie_biao_fen_ye before the {$shuo_ming} replacement.
    /// </summary>
    public string shou_ye()
    {
        // The page skeleton is the header, the home body and the footer templates joined in that
        // order; every placeholder handled below must appear in one of these three files to have
        // any effect.
        pageStr = this.fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr = pageStr + this.fo.readOneFile("\\mo_ban\\shou_ye\\", "Default.html");
        pageStr = pageStr + this.fo.readOneFile("\\mo_ban\\", "wei.html");

        // The four filter ids go through zhi_bao_liu_shu_zi, so each ends up as a digit string or
        // "0". These are the only request values that are concatenated directly into WHERE clauses
        // below.
        da_lei = zhi_bao_liu_shu_zi(get_url_or_form_zhi("da_lei", "0"));
        zi_lei = zhi_bao_liu_shu_zi(get_url_or_form_zhi("zi_lei", "0"));
        pin_pai = zhi_bao_liu_shu_zi(get_url_or_form_zhi("pin_pai", "0"));
        gong_xiao = zhi_bao_liu_shu_zi(get_url_or_form_zhi("gong_xiao", "0"));

        // Display names for the selected filters, computed once here and used later to build
        // biao_ti.
        this.da_lei_ming2 = da_lei_ming(da_lei);
        this.zi_lei_ming2 = zi_lei_ming(zi_lei);
        this.pin_pai_ming2 = pin_pai_ming(pin_pai);
        this.gong_xiao_ming2 = gong_xiao_ming(gong_xiao);

        // These values keep whatever text the request carries. They are compared with "0" or "ok"
        // and copied into links by zhi_zuo_url; pai_xu reaches SQL only through the fixed switch
        // further down.
        ye = get_url_or_form_zhi("ye", "0");
        this.zhan_kai_zi_lei = get_url_or_form_zhi("zhan_kai_zi_lei", "0");

        this.zi_lei_geng_duo = get_url_or_form_zhi("zi_lei_geng_duo", "0");
        this.pin_pai_geng_duo = get_url_or_form_zhi("pin_pai_geng_duo", "0");
        this.gong_xiao_geng_duo = get_url_or_form_zhi("gong_xiao_geng_duo", "0");

        pai_xu = get_url_or_form_zhi("pai_xu", "0");

        #region 联系代码切换

        #region 取数据
        // Site-wide contact and settings row; the query expects the record with id 1 to exist,
        // because the column reads below need a current row after Read.
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";

        OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);

        guang_li_yuan_dr.Read();

        // String.Replace swaps every occurrence, so a placeholder may appear several times in the
        // templates and all copies are filled.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString()));
        // The separator is added even when the second or third phone is empty, which leaves a bare
        // " - " in that case.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));

        // Kept in a local because it is also used in the chat link titles and the review headings
        // further down.
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString());

        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString()));

        // The two freight values are inserted exactly as stored, without passing through
        // huan_yuan_te_shu_fu_hao like the other text fields.
        string yun_fei = guang_li_yuan_dr["yun_fei"].ToString();
        string mian_yun_fei = guang_li_yuan_dr["mian_yun_fei"].ToString();

        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);

        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));

        // When the qq1 column is non-empty, the placeholder becomes a link plus image built from
        // that value and the site name; when it is empty, the placeholder is removed. qq2 and qq3
        // follow the same pattern.
        if (guang_li_yuan_dr["qq1"].ToString() != "")
        {
            pageStr = this.pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (guang_li_yuan_dr["qq2"].ToString() != "")
        {
            pageStr = this.pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (guang_li_yuan_dr["qq3"].ToString() != "")
        {
            pageStr = this.pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        // The fu_wu_fan_wei text is wrapped in a di_nei_rong div only when the column has text;
        // otherwise the placeholder becomes empty.
        string fu_wu_fan_wei = "";
        if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

        // The reader and the helper's connection are both closed before the next section opens its
        // own reader.
        guang_li_yuan_dr.Close();
        guang_li_yuan_dr.Dispose();

        guang_li_yuan.OleDbHelper2.Close();
        #endregion


        #endregion 联系代码切换

        #region 大类代码切换

        #region 取数据
        // Top-level category bar. The "全部特卖" link is emitted once, before the first row, and gets
        // the highlighted class when da_lei is "0". If the da_lei table has no rows, the bar stays
        // empty, and that link is omitted as well.
        string da_lei_biao_qian = "";

        // Row counter; it is used only to detect the first row.
        int shi_fou_an_xia = 0;

        sql = "select id,fen_lei_ming from [da_lei] order by id asc";

        OleDbDataReader da_lei_dr = global::da_lei.OleDbHelper4.GetDataReader(sql);

        while (da_lei_dr.Read())
        {
            if (shi_fou_an_xia == 0)
            {
                if (da_lei == "0")
                {
                    da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                }
                else
                {
                    da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }

            // The selected category gets the c_d_d_l_yuan_su2 class with an inner div; the others
            // get c_d_d_l_yuan_su. The links carry only da_lei, so choosing a category drops the
            // other filters.
            if (da_lei == da_lei_dr["id"].ToString())
            {
                da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div></div>";
            }
            else
            {
                da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            shi_fou_an_xia++;
        }

        da_lei_dr.Close();
        da_lei_dr.Dispose();

        global::da_lei.OleDbHelper4.Close();

        pageStr = pageStr.Replace("{$da_lei_biao_qian}", da_lei_biao_qian);
        #endregion 取数据
        #endregion 大类代码切换

        #region 推荐页面品牌,子类,功效切换

        // Limits the brand, sub-class and effect lists to children of the chosen category. With
        // da_lei = 3 this gives " where shang_ji_fen_lei_id = 3 ". With "0" it becomes a single
        // space, so the queries read "…[pin_pai] order by…" and list every row.
        string da_lei_sql = " where shang_ji_fen_lei_id = " + this.da_lei + " ";

        if (this.da_lei == "0")
        {
            da_lei_sql = " ";
        }


        #region 品牌
        // Each of the three filter groups is emitted twice: a collapsed row (pp_a1) and an
        // expanded block (pp_b1). Only one is visible. pin_pai_geng_duo == "ok" hides the
        // collapsed one and shows the expanded one, so the expanded state survives a reload.
        string pp_xian_shi_ke_xian1 = "";
        string pp_xian_shi_geng_duo_an_niu1 = "";

        string pp_xian_shi_ke_xian2 = "style=\"display: none;\"";
        if (pin_pai_geng_duo == "ok")
        {
            pp_xian_shi_ke_xian1 = "style=\"display: none;\"";
            pp_xian_shi_geng_duo_an_niu1 = "";

            pp_xian_shi_ke_xian2 = "";
        }

        // Opening markup of the collapsed row; its closing divs are appended after the loop.
        string pp_shang_mian_biao_ti_lan = "";
        pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + pp_xian_shi_ke_xian1 + ">";
        pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_zhong\">";

        // Opening markup of the expanded block; it gains extra c_d_z_l_h_zhong2 rows as names pile
        // up.
        string pp_shang_mian_biao_ti_lan_geng_duo = "";
        pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + pp_xian_shi_ke_xian2 + ">";
        pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong\">";

        // Running character counts of brand names already processed. The first decides what fits
        // in the collapsed row; the second decides where the expanded block breaks into rows.
        string da_lei_zi_lei_biao_qian_qu_buguo = "";

        string da_lei_zi_lei_biao_qian_qu_buguo2 = "";

        // Counts row breaks in the expanded block so the first break can use a lower threshold
        // than the rest.
        int huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [pin_pai]" + da_lei_sql + "order by id asc";

        OleDbDataReader pin_pai_dr = global::pin_pai.OleDbHelper6.GetDataReader(sql);

        while (pin_pai_dr.Read())
        {
            // The test uses the length before the current name is added, so the first name always
            // fits. With ten-character names the totals are 0, 10, 20, 30, 40 and 50, so six names
            // are shown. The seventh, at 60, is left out and sets the flag for the "查看更多" link.
            // Because the total only grows, every later name is left out as well.
            if (da_lei_zi_lei_biao_qian_qu_buguo.Length < 52)
            {
                // The brand matching the current filter gets the c_d_z_l_h_bei_dian class. The
                // links carry only da_lei and pin_pai plus zhan_kai_zi_lei=ok, so picking a brand
                // drops zi_lei and gong_xiao.
                if (this.pin_pai == pin_pai_dr["id"].ToString())//红色
                {
                    pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                pp_xian_shi_geng_duo_an_niu1 = "ok";
            }

            // Every brand goes into the expanded block. Its links add pin_pai_geng_duo=ok so the
            // block stays open after navigation.
            if (this.pin_pai == pin_pai_dr["id"].ToString())//红色
            {
                pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }

            // The row break is checked after the current item is written but before its name is
            // counted. With ten-character names the total reaches 60 before the seventh item, so
            // the first row closes after that seventh item. The count then restarts with that
            // item's 10 characters.
            if ((da_lei_zi_lei_biao_qian_qu_buguo2.Length > 52) && (huan_hang_shu == 0))
            {
                huan_hang_shu++;
                da_lei_zi_lei_biao_qian_qu_buguo2 = "";
                pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "</div>";
                pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            // Later breaks need more than 62 characters. Continuing the example, the total goes
            // 10, 20 … 60, 70, so the second row also holds seven items. Because the first test
            // resets the count, both tests never fire on the same item.
            if (da_lei_zi_lei_biao_qian_qu_buguo2.Length > 62)
            {
                da_lei_zi_lei_biao_qian_qu_buguo2 = "";
                pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "</div>";
                pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            // Lengths are counted in .NET characters, so a four-character Chinese name adds 4.
            da_lei_zi_lei_biao_qian_qu_buguo += pin_pai_dr["fen_lei_ming"].ToString();

            da_lei_zi_lei_biao_qian_qu_buguo2 = da_lei_zi_lei_biao_qian_qu_buguo2 + pin_pai_dr["fen_lei_ming"].ToString();
        }

        pin_pai_dr.Close();
        pin_pai_dr.Dispose();

        global::pin_pai.OleDbHelper6.Close();

        // Closes the name container. The "查看更多" link is added only if some names were cut from the
        // collapsed row, and then the row itself is closed.
        pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "</div>";
        if (pp_xian_shi_geng_duo_an_niu1 == "ok")
        {
            pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }
        pp_shang_mian_biao_ti_lan = pp_shang_mian_biao_ti_lan + "</div>";

        pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "</div>";

        // The expanded block always gets the "收起更多" link. Its script argument '1' is the same
        // digit as the pp_a1 and pp_b1 ids, and the sub-class and effect groups use '2' and '3'.
        pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";
        pp_shang_mian_biao_ti_lan_geng_duo = pp_shang_mian_biao_ti_lan_geng_duo + "</div>";

        // Both versions are inserted together, and the client-side toggle switches between them.
        string pin_pai_biao_qian = pp_shang_mian_biao_ti_lan + pp_shang_mian_biao_ti_lan_geng_duo;

        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", pin_pai_biao_qian);
        #endregion 品牌

        #region 子类
        // Same two-version layout as the brand group, for the zi_lei table, with ids pp_a2 and
        // pp_b2. zi_lei_geng_duo == "ok" selects the expanded block.
        string pp_xian_shi_ke_xian3 = "";
        string pp_xian_shi_geng_duo_an_niu3 = "";

        string pp_xian_shi_ke_xian4 = "style=\"display: none;\"";
        if (zi_lei_geng_duo == "ok")
        {
            pp_xian_shi_ke_xian3 = "style=\"display: none;\"";
            pp_xian_shi_geng_duo_an_niu3 = "";

            pp_xian_shi_ke_xian4 = "";
        }

        string zi_lei_shang_mian_biao_ti_lan = "";
        zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + pp_xian_shi_ke_xian3 + ">";
        zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_zhong\">";

        string zi_lei_shang_mian_biao_ti_lan_geng_duo = "";
        zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + pp_xian_shi_ke_xian4 + ">";
        zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong\">";

        string zi_lei_da_lei_zi_lei_biao_qian_qu_buguo = "";

        string zi_lei_da_lei_zi_lei_biao_qian_qu_buguo2 = "";

        // The row-break counter is shared with the brand section, so it must be reset before this
        // loop can apply the lower first-row threshold again.
        huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [zi_lei]" + da_lei_sql + "order by id asc";

        OleDbDataReader zi_lei_da_lei_dr = global::zi_lei.OleDbHelper5.GetDataReader(sql);

        while (zi_lei_da_lei_dr.Read())
        {
            if (zi_lei_da_lei_zi_lei_biao_qian_qu_buguo.Length < 52)
            {
                // The links here carry da_lei and zi_lei only, so choosing a sub-class clears any
                // brand or effect filter.
                if (zi_lei == zi_lei_da_lei_dr["id"].ToString())//红色
                {
                    zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_da_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_da_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                pp_xian_shi_geng_duo_an_niu3 = "ok";
            }


            if (this.zi_lei == zi_lei_da_lei_dr["id"].ToString())//红色
            {
                // Expanded-block links add zi_lei_geng_duo=ok so this group reopens expanded after
                // the click.
                zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_da_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_da_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }


            if ((zi_lei_da_lei_zi_lei_biao_qian_qu_buguo2.Length > 52) && (huan_hang_shu == 0))
            {
                huan_hang_shu++;
                zi_lei_da_lei_zi_lei_biao_qian_qu_buguo2 = "";
                zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "</div>";
                zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            if (zi_lei_da_lei_zi_lei_biao_qian_qu_buguo2.Length > 62)
            {
                zi_lei_da_lei_zi_lei_biao_qian_qu_buguo2 = "";
                zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "</div>";
                zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }


            zi_lei_da_lei_zi_lei_biao_qian_qu_buguo += zi_lei_da_lei_dr["fen_lei_ming"].ToString();

            zi_lei_da_lei_zi_lei_biao_qian_qu_buguo2 = zi_lei_da_lei_zi_lei_biao_qian_qu_buguo2 + zi_lei_da_lei_dr["fen_lei_ming"].ToString();
        }

        zi_lei_da_lei_dr.Close();
        zi_lei_da_lei_dr.Dispose();

        global::zi_lei.OleDbHelper5.Close();

        zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "</div>";
        if (pp_xian_shi_geng_duo_an_niu3 == "ok")
        {
            zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }
        zi_lei_shang_mian_biao_ti_lan = zi_lei_shang_mian_biao_ti_lan + "</div>";

        zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "</div>";

        zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";
        zi_lei_shang_mian_biao_ti_lan_geng_duo = zi_lei_shang_mian_biao_ti_lan_geng_duo + "</div>";

        string zi_lei_shang_mian_qu_buguo3 = zi_lei_shang_mian_biao_ti_lan + zi_lei_shang_mian_biao_ti_lan_geng_duo;

        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", zi_lei_shang_mian_qu_buguo3);
        #endregion 子类

        #region 功效
        // Same layout again for the gong_xiao table, with ids pp_a3 and pp_b3 and the flag
        // gong_xiao_geng_duo.
        string pp_xian_shi_ke_xian5 = "";
        string pp_xian_shi_geng_duo_an_niu5 = "";

        string pp_xian_shi_ke_xian6 = "style=\"display: none;\"";
        if (gong_xiao_geng_duo == "ok")
        {
            pp_xian_shi_ke_xian5 = "style=\"display: none;\"";
            pp_xian_shi_geng_duo_an_niu5 = "";

            pp_xian_shi_ke_xian6 = "";
        }

        string gong_xiao_shang_mian_biao_ti_lan = "";
        gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + pp_xian_shi_ke_xian5 + ">";
        gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_zhong\">";

        string gong_xiao_shang_mian_biao_ti_lan_geng_duo = "";
        gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + pp_xian_shi_ke_xian6 + ">";
        gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong\">";

        string gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo = "";

        string gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo2 = "";

        // Reset for the same reason as before the sub-class loop.
        huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [gong_xiao]" + da_lei_sql + "order by id asc";

        OleDbDataReader gong_xiao_da_lei_dr = global::gong_xiao.OleDbHelper7.GetDataReader(sql);

        while (gong_xiao_da_lei_dr.Read())
        {
            if (gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo.Length < 52)
            {
                if (this.gong_xiao == gong_xiao_da_lei_dr["id"].ToString())//红色
                {
                    gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_da_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_da_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                pp_xian_shi_geng_duo_an_niu5 = "ok";
            }

            if (this.gong_xiao == gong_xiao_da_lei_dr["id"].ToString())//红色
            {
                gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_da_lei_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_da_lei_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }

            if (gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo2.Length > 52 && (huan_hang_shu == 0))
            {
                huan_hang_shu++;
                gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo2 = "";
                gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "</div>";
                gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            if (gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo2.Length > 62)
            {
                gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo2 = "";
                gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "</div>";
                gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo += gong_xiao_da_lei_dr["fen_lei_ming"].ToString();
            gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo2 = gong_xiao_da_lei_zi_lei_biao_qian_qu_buguo2 + gong_xiao_da_lei_dr["fen_lei_ming"].ToString();
        }

        gong_xiao_da_lei_dr.Close();
        gong_xiao_da_lei_dr.Dispose();

        global::gong_xiao.OleDbHelper7.Close();

        gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "</div>";
        if (pp_xian_shi_geng_duo_an_niu5 == "ok")
        {
            gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }
        gong_xiao_shang_mian_biao_ti_lan = gong_xiao_shang_mian_biao_ti_lan + "</div>";

        gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "</div>";

        gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";
        gong_xiao_shang_mian_biao_ti_lan_geng_duo = gong_xiao_shang_mian_biao_ti_lan_geng_duo + "</div>";

        string gong_xiao_shang_mian_qu_buguo3 = gong_xiao_shang_mian_biao_ti_lan + gong_xiao_shang_mian_biao_ti_lan_geng_duo;

        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", gong_xiao_shang_mian_qu_buguo3);
        #endregion 功效

        // When zhan_kai_zi_lei is "ok", which every filter link above sets, an inline script flips
        // the elements with ids a1007, b1007 and c1007. If the first is shown, it is hidden and
        // the other two are shown; otherwise the reverse. The template must contain all three ids
        // for the script to run without errors.
        string zhan_kai_zi_lei_biao_qian = "";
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

        #endregion 首页默认商品显示

        #region 首页排序标签

        // Builds the WHERE clause for the product list. The " where zhuang_tai = 0 " prefix is
        // attached to the first non-zero filter and then cleared, so later filters add only " and
        // …".
        string shang_pin_cha_xun_tiao_jian = "";

        string da_jing_pin_pai_and = " where zhuang_tai = 0 ";

        #region 试一下and=商品查询条件
        // Example: da_lei = 3 and pin_pai = 8 give " where zhuang_tai = 0  and da_lei = 3 and
        // pin_pai = 8". The values are digit strings from zhi_bao_liu_shu_zi.
        if (da_lei != "0")
        {
            shang_pin_cha_xun_tiao_jian = shang_pin_cha_xun_tiao_jian + da_jing_pin_pai_and + " and da_lei = " + da_lei;

            da_jing_pin_pai_and = "";

            // xiang_xi_ci is overwritten by each non-zero filter, so it ends up holding the name
            // of the last one in the order da_lei, zi_lei, pin_pai, gong_xiao.
            xiang_xi_ci = da_lei_ming(da_lei);
        }

        if (zi_lei != "0")
        {
            shang_pin_cha_xun_tiao_jian = shang_pin_cha_xun_tiao_jian + da_jing_pin_pai_and + " and zi_lei = " + zi_lei;

            da_jing_pin_pai_and = "";

            xiang_xi_ci = zi_lei_ming(zi_lei);
        }

        if (pin_pai != "0")
        {
            shang_pin_cha_xun_tiao_jian = shang_pin_cha_xun_tiao_jian + da_jing_pin_pai_and + " and pin_pai = " + pin_pai;

            da_jing_pin_pai_and = "";

            xiang_xi_ci = pin_pai_ming(pin_pai);
        }

        if (gong_xiao != "0")
        {
            shang_pin_cha_xun_tiao_jian = shang_pin_cha_xun_tiao_jian + da_jing_pin_pai_and + " and gong_xiao = " + gong_xiao;

            da_jing_pin_pai_and = "";

            xiang_xi_ci = gong_xiao_ming(gong_xiao);
        }


        #endregion 试一下and=商品查询条件

        // Reads the same value already stored at the start of shou_ye.
        pai_xu = get_url_or_form_zhi("pai_xu", "0");

        // With no filters the clause is just the zhuang_tai condition. Either way the clause
        // begins with that condition, so the list shows only rows with zhuang_tai = 0.
        if (shang_pin_cha_xun_tiao_jian == "")
        {
            shang_pin_cha_xun_tiao_jian = da_jing_pin_pai_and;
        }

        #region
        // Maps pai_xu to an ORDER BY column and direction. "3" gives xian_jia ascending; any value
        // outside "1"–"6", including "0", falls back to tui_jia_shi_jian descending. Only these
        // fixed column names reach the query.
        string zhu_pai_xu = "tui_jia_shi_jian";
        string fu_pai_xu = "desc";

        switch (pai_xu)
        {
            case "1": zhu_pai_xu = "id"; fu_pai_xu = "desc"; break;
            case "2": zhu_pai_xu = "liu_lan_ci_shu"; fu_pai_xu = "desc"; break;
            case "3": zhu_pai_xu = "xian_jia"; fu_pai_xu = "asc"; break;
            case "4": zhu_pai_xu = "xian_jia"; fu_pai_xu = "desc"; break;
            case "5": zhu_pai_xu = "fa_bu_shi_jian"; fu_pai_xu = "desc"; break;
            case "6": zhu_pai_xu = "gou_mai_ren_shu"; fu_pai_xu = "desc"; break;
            default: zhu_pai_xu = "tui_jia_shi_jian"; fu_pai_xu = "desc"; break;
        }
        #endregion 主排序,附排序

        // Sort tabs built from two parallel arrays: label j belongs to value pai_xu_zhi[j]. With
        // pai_xu "0" no tab is highlighted, although the default order is in use.
        string biao_qian = "";

        string[] shang_pin_pai_xu_shu_zu = { "最新", "人气", "价格低到高", "价格高到低", "时间", "购买人数" };

        string[] pai_xu_zhi = { "1", "2", "3", "4", "5", "6" };
        for (int j = 0; j <= pai_xu_zhi.Length - 1; j++)
        {
            string pai_xu_hao = pai_xu_zhi[j];
            if (pai_xu == pai_xu_hao)
            {
                // Each tab links through zhi_zuo_url, which keeps the current filters and replaces
                // pai_xu. Since ye is never carried over, changing the sort goes back to the first
                // page.
                biao_qian = biao_qian + "<div class=\"p_x_h_z_bei_dian\"><a title=\"浏览" + shang_pin_pai_xu_shu_zu[j] + "\" href=\"" + zhi_zuo_url("pai_xu", pai_xu_zhi[j]) + "\">" + shang_pin_pai_xu_shu_zu[j] + "</a></div>";
            }
            else
            {
                biao_qian = biao_qian + "<div class=\"p_x_h_z_dai_dian\"><a title=\"点击浏览" + shang_pin_pai_xu_shu_zu[j] + "\" href=\"" + zhi_zuo_url("pai_xu", pai_xu_zhi[j]) + "\">" + shang_pin_pai_xu_shu_zu[j] + "</a></div>";
            }
        }

        pageStr = pageStr.Replace("{$shang_pin_pai_xu_biao_qian}", biao_qian);
        #endregion 首页排序标签

        #region 首页

        // The literal "{$di_ji_ye}" is placed where the page number goes in the pager URL, e.g.
        // "?da_lei=3&ye={$di_ji_ye}". Element 0 of the result is the grid and element 1 the pager.
        // This call also fills shuo_ming, which is used below.
        string[] xin_xi_lie_biao = xin_xi_lie_biao_fen_ye(shang_pin_cha_xun_tiao_jian, zhu_pai_xu, fu_pai_xu, zhi_zuo_url("ye", "{$di_ji_ye}"));

        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao[0]);
        pageStr = pageStr.Replace("{$fen_ye_lan}", xin_xi_lie_biao[1]);
        #endregion 首页
        #region 首页上方广告
        string shou_ye_shang_fang_guang_gao_biao_qian = "";

        // Top banner: only the first row with guang_gao_wei_zhi = 1 is used; with no such row the
        // placeholder becomes empty.
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 1";

        OleDbDataReader shang_fang_guan_gao_dr = guang_gao.OleDbHelper13.GetDataReader(sql);

        if (shang_fang_guan_gao_dr.Read())
        {
            shou_ye_shang_fang_guang_gao_biao_qian = shou_ye_shang_fang_guang_gao_biao_qian +
                                                     "<a href=\"" + shang_fang_guan_gao_dr["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" +
                                                     shang_fang_guan_gao_dr["guang_gao_link"].ToString() +
                                                     "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" +
                                                     shang_fang_guan_gao_dr["guang_gao_gif"].ToString() + "\" alt=\"" +
                                                     shang_fang_guan_gao_dr["guang_gao_ming"].ToString() +
                                                     "\" width=\"980\" height=\"100\" border=\"0\"></a>";
        }

        shang_fang_guan_gao_dr.Close();
        shang_fang_guan_gao_dr.Dispose();

        guang_gao.OleDbHelper13.Close();

        pageStr = pageStr.Replace("{$shang_mian_guang_gao}", shou_ye_shang_fang_guang_gao_biao_qian);

        #endregion 首页上方广告

        #region 频道当前页标签
        // ding_bu_dao_hang with an empty argument supplies the top navigation for this page.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
        #endregion 频道当前页标签
        #region 右边

        #region 右边广告
        // Side banner data: up to 12 rows with guang_gao_wei_zhi = 2, emitted as three pipe-joined
        // lists (image paths, links, names) for the template to split. With two rows the image
        // list reads "…/a.gif|…/b.gif".
        string you_bian_guang_gao_ming = "";
        string you_bian_guang_gao_gif = "";
        string you_bian_guang_gao_link = "";
        string you_bian_guang_gao_biao_qian = "";
        int guang_gao_ji_shu = 0;
        sql = "select top 12 guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";

        OleDbDataReader you_bian_guang_gao_dr = guang_gao.OleDbHelper13.GetDataReader(sql);

        while (you_bian_guang_gao_dr.Read())
        {

            you_bian_guang_gao_biao_qian = you_bian_guang_gao_biao_qian +
                                           "<a href=\"" + you_bian_guang_gao_dr["guang_gao_link"].ToString() +
                                           "\" target=\"_blank\"><a target=\"_blank\" href=\"" +
                                           you_bian_guang_gao_dr["guang_gao_link"].ToString() +
                                           "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" +
                                           you_bian_guang_gao_dr["guang_gao_gif"].ToString() + "\" alt=\"" +
                                           you_bian_guang_gao_dr["guang_gao_ming"].ToString() +
                                           "\" width=\"980\" height=\"100\" border=\"0\"></a>";

            // No pipe before the first entry, so the three lists keep the same number of items in
            // the same order.
            if (guang_gao_ji_shu == 0)
            {
                you_bian_guang_gao_gif = you_bian_guang_gao_gif + "../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + you_bian_guang_gao_dr["guang_gao_gif"].ToString();
                you_bian_guang_gao_link = you_bian_guang_gao_link + you_bian_guang_gao_dr["guang_gao_link"].ToString();
                you_bian_guang_gao_ming = you_bian_guang_gao_ming + ti_qu_zi_fu(you_bian_guang_gao_dr["guang_gao_ming"].ToString(),8);
            }
            else
            {
                you_bian_guang_gao_gif = you_bian_guang_gao_gif + "|../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + you_bian_guang_gao_dr["guang_gao_gif"].ToString();
                you_bian_guang_gao_link = you_bian_guang_gao_link + "|" + you_bian_guang_gao_dr["guang_gao_link"].ToString();
                you_bian_guang_gao_ming = you_bian_guang_gao_ming + "|" + ti_qu_zi_fu(you_bian_guang_gao_dr["guang_gao_ming"].ToString(),8);
            }
            guang_gao_ji_shu++;
        }

        you_bian_guang_gao_dr.Close();
        you_bian_guang_gao_dr.Dispose();

        guang_gao.OleDbHelper13.Close();
        #endregion 右边广告

        #region 核心设置 - 3
        pageStr = pageStr.Replace("{$guang_gao_gif}", you_bian_guang_gao_gif);
        pageStr = pageStr.Replace("{$guang_gao_link}", you_bian_guang_gao_link);
        pageStr = pageStr.Replace("{$guang_gao_ming}", you_bian_guang_gao_ming);
        #endregion 核心设置

        #region 首页最新买家评论
        // Latest eight reviews. For each one the product and the reviewer are fetched with
        // separate queries while the outer reader is still open.
        string you_bian_zui_xin_mai_jia_ping_lun = "";
        string you_bian_shang_pin_ming = "";
        string you_bian_shang_pin_tiao_zhuan = "";
        string you_bian_hui_fu_ren = "";
        sql = "select top 8 id,shang_pin_id,nei_rong,hui_fu,Time,yong_hu_id from [dian_ping]  order by id desc";

        OleDbDataReader you_bian_dian_ping_dr = dian_ping.OleDbHelper15.GetDataReader(sql);

        while (you_bian_dian_ping_dr.Read())
        {
            // Clears the per-review values so a missing product or user leaves those parts blank
            // instead of repeating the previous review's data.
            you_bian_shang_pin_tiao_zhuan = ""; you_bian_shang_pin_ming = ""; you_bian_hui_fu_ren = "";
            #region 取商品名称
            // shang_pin_id comes from the review row and is put straight into the query text.
            sql = "select top 1 id,sp_ming_cheng,fa_bu_shi_jian from [shang_pin] where id = " + you_bian_dian_ping_dr["shang_pin_id"].ToString();

            OleDbDataReader shang_pin_ming_cheng_dr = shang_pin.OleDbHelper8.GetDataReader(sql);
            
            if (shang_pin_ming_cheng_dr.Read())
            {
                // The product page path is "sp" + shi_jian_mu_lu(publish time) + id + ".html", the
                // same scheme the product grid uses.
                you_bian_shang_pin_tiao_zhuan = shi_jian_mu_lu(shang_pin_ming_cheng_dr["fa_bu_shi_jian"].ToString()) + shang_pin_ming_cheng_dr["id"].ToString();
                you_bian_shang_pin_ming = shang_pin_ming_cheng_dr["sp_ming_cheng"].ToString();
            }

            shang_pin_ming_cheng_dr.Close();
            shang_pin_ming_cheng_dr.Dispose();

            shang_pin.OleDbHelper8.Close();
            #endregion 取商品名称
           
            #region 取评论人
            sql = "select top 1 yong_hu_ming,xing_ming,ji_fen from [yong_hu] where id = " + you_bian_dian_ping_dr["yong_hu_id"].ToString();

            OleDbDataReader you_bian_dian_ping_xing_ming_dr = yong_hu.OleDbHelper16.GetDataReader(sql);

            if (you_bian_dian_ping_xing_ming_dr.Read())
            {
                // Shows xing_ming when it is set and falls back to yong_hu_ming when it is empty,
                // both passed through ti_qu_zi_fu with 5.
                if (you_bian_dian_ping_xing_ming_dr["xing_ming"].ToString() == "")
                {
                    you_bian_hui_fu_ren = ti_qu_zi_fu(you_bian_dian_ping_xing_ming_dr["yong_hu_ming"].ToString(), 5);
                }
                else
                {
                    you_bian_hui_fu_ren = ti_qu_zi_fu(you_bian_dian_ping_xing_ming_dr["xing_ming"].ToString(), 5);
                }
            }

            you_bian_dian_ping_xing_ming_dr.Close();
            you_bian_dian_ping_xing_ming_dr.Dispose();

            yong_hu.OleDbHelper16.Close();
            #endregion 取评论人

            you_bian_zui_xin_mai_jia_ping_lun = you_bian_zui_xin_mai_jia_ping_lun + "<div class=\"z_y_h_xia2\">";

            you_bian_zui_xin_mai_jia_ping_lun = you_bian_zui_xin_mai_jia_ping_lun + "<div STYLE=\"margin:20px 0 0 10px;font-size: 12px;font-weight: bold;color: #000000;\">" + you_bian_hui_fu_ren + "评论了Ta在" + wang_zhan_ming + "买到的</div>";

            you_bian_zui_xin_mai_jia_ping_lun = you_bian_zui_xin_mai_jia_ping_lun + "<div class=\"z_y_h_x2_cp\"><a href=\"../../../../sp" + you_bian_shang_pin_tiao_zhuan + ".html\" >" + you_bian_shang_pin_ming + "</a></div>";

            // The review text is HTML-encoded before insertion; the product name and reviewer name
            // are inserted as they are.
            you_bian_zui_xin_mai_jia_ping_lun = you_bian_zui_xin_mai_jia_ping_lun + "<div STYLE=\"margin:5px 0 0 10px;font-size: 14px;font-weight: bold;color: #000000;\"><img src=\"../../../../tu_pian/rgwf.gif\" width=\"20\" height=\"30\" " +"border=\"0\">" + HttpUtility.HtmlEncode(you_bian_dian_ping_dr["nei_rong"].ToString()) + "</div>";

            you_bian_zui_xin_mai_jia_ping_lun = you_bian_zui_xin_mai_jia_ping_lun + "</div>";
        }

        you_bian_dian_ping_dr.Close();
        you_bian_dian_ping_dr.Dispose();

        dian_ping.OleDbHelper15.Close();

        pageStr = pageStr.Replace("{$you_bian_zui_xin_mai_jia_ping_lun}", you_bian_zui_xin_mai_jia_ping_lun);

        #endregion 首页最新买家评论

        #endregion 右边

        #region 左边底部循环项目
        // Every {$wang_zhan_ming} placeholder was replaced earlier from the contact row, so this
        // call affects only placeholders still present at this point.
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming_hq());

        // Joins the selected filter names with commas. If da_lei has no name but zi_lei does, the
        // result starts with a comma, e.g. ",X".
        biao_ti = "";

        if (da_lei_ming2 != "")
        {
            biao_ti = biao_ti + da_lei_ming2;
        }
        if (zi_lei_ming2 != "")
        {
            biao_ti = biao_ti + "," + zi_lei_ming2;
        }
        if (pin_pai_ming2 != "")
        {
            biao_ti = biao_ti + "," + pin_pai_ming2;
        }
        if (gong_xiao_ming2 != "")
        {
            biao_ti = biao_ti + "," + gong_xiao_ming2;
        }

        // {$keywords} and {$biao_ti} both receive the same fixed text; the biao_ti value built
        // above is not used in either replacement.
        pageStr = pageStr.Replace("{$keywords}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");
        // shuo_ming was filled by xin_xi_lie_biao_fen_ye; null becomes an empty string here.
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming!=null?shuo_ming: "");
        pageStr = pageStr.Replace("{$biao_ti}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");

        #region 友情链接,取30条
        // Text links: up to 30 rows of type 0, laid out in di_nei_rong rows. The first link
        // carries the "友情链接：" label.
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";

        OleDbDataReader you_qing_wen_zi_lian_jie_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);

        string wen_zi_lian_jie_hang = "<div class=\"di_nei_rong\">";

        string tiao_chu_fei_kong_chuan_biao_qian = "";

        int lian_jie_ji_shu = 0;
        while (you_qing_wen_zi_lian_jie_dr.Read())
        {
            // A new row starts once the names already placed in the current row exceed 60
            // characters. The check runs before the current name is added, so a row can end up
            // holding more than 60.
            if (tiao_chu_fei_kong_chuan_biao_qian.Length > 60)
            {
                wen_zi_lian_jie_hang = wen_zi_lian_jie_hang + "</div><div class=\"di_nei_rong\">";
                tiao_chu_fei_kong_chuan_biao_qian = "";
            }

            if (lian_jie_ji_shu == 0)
            {
                wen_zi_lian_jie_hang = wen_zi_lian_jie_hang +
                                       "<div class=\"you_qing_link1\">友情链接：";
            }
            else
            {
                wen_zi_lian_jie_hang = wen_zi_lian_jie_hang +
                                       "<div class=\"you_qing_link\">";
            }

            tiao_chu_fei_kong_chuan_biao_qian = tiao_chu_fei_kong_chuan_biao_qian + you_qing_wen_zi_lian_jie_dr["link_ming"].ToString();

            wen_zi_lian_jie_hang = wen_zi_lian_jie_hang +
                "<a href=\"" + you_qing_wen_zi_lian_jie_dr["link_url"].ToString() +
                "\" target=\"_blank\">" + you_qing_wen_zi_lian_jie_dr["link_ming"].ToString() +
                "</a></div>";

            lian_jie_ji_shu++;
        }

        you_qing_wen_zi_lian_jie_dr.Close();
        you_qing_wen_zi_lian_jie_dr.Dispose();

        guang_li_yuan.OleDbHelper2.Close();

        wen_zi_lian_jie_hang = wen_zi_lian_jie_hang + "</div>";

        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_lian_jie_hang);

        #endregion 友情链接，取30条

        #region 友情链接 - 图片
        // Image links of type 1, each an 88×31 image inside a link.
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";

        OleDbDataReader you_qing_tu_pian_lian_jie_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);

        string tu_pian_link_hang = "<div class=\"di_nei_rong\">";


        lian_jie_ji_shu = 0;
        while (you_qing_tu_pian_lian_jie_dr.Read())
        {
            if (lian_jie_ji_shu == 0)
            {
                tu_pian_link_hang = tu_pian_link_hang +
                                       "<div class=\"you_qing_link1\">";
            }
            else
            {
                tu_pian_link_hang = tu_pian_link_hang +
                                       "<div class=\"you_qing_link\">";
            }

            // When the counter reaches 9, the loop exits after opening the wrapper for the tenth
            // row, so at most nine image links are written.
            if (lian_jie_ji_shu == 9)
            {
                break;
            }

            tu_pian_link_hang = tu_pian_link_hang +
                "<a href=\"" + you_qing_tu_pian_lian_jie_dr["link_url"].ToString() +
                "\" target=\"_blank\">" +
                "<img src=\"" + you_qing_tu_pian_lian_jie_dr["tu_pian_url"].ToString() +
                "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + you_qing_tu_pian_lian_jie_dr["link_ming"].ToString() +
                "\"></a></div>";

            lian_jie_ji_shu++;
        }

        you_qing_tu_pian_lian_jie_dr.Close();
        you_qing_tu_pian_lian_jie_dr.Dispose();

        guang_li_yuan.OleDbHelper2.Close();

        tu_pian_link_hang = tu_pian_link_hang + "</div>";

        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);

        // With no text or image links, the wrapper is just an empty di_nei_rong div; this removes
        // every such empty pair from the page.
        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");

        #endregion 友情链接 - 图片

        #region 底部第一列
        // Footer columns: each of the next four sections takes the first five rows by id from its
        // table. It links to "n" + id under a fixed folder and shortens the title with ti_qu_zi_fu
        // with 10.
        string shi_yong_bang_zu_biao_qian = "";
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";

        OleDbDataReader shi_yong_bang_zu_dr = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);

        while (shi_yong_bang_zu_dr.Read())
        {
            shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "<div class=\"di_h_y_l_hang\">";

            shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_dr["biao_ti"].ToString(), 10) + "</a>";

            shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "</div>";
        }

        shi_yong_bang_zu_dr.Close();
        shi_yong_bang_zu_dr.Dispose();

        shi_yong_bang_zu.OleDbHelper10.Close();

        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);
        #endregion 底部第一列

        #region 底部第二列

        // Second footer column, same pattern, linking under shfw.
        string shou_hou_fu_wu_biao_qian = "";

        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";

        OleDbDataReader shou_hou_fu_wu_dr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);

        while (shou_hou_fu_wu_dr.Read())
        {
            shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<div class=\"di_h_y_l_hang\">";

            shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_dr["biao_ti"].ToString(),10) + "</a>";

            shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "</div>";
        }

        shou_hou_fu_wu_dr.Close();
        shou_hou_fu_wu_dr.Dispose();

        shou_hou_fu_wu.OleDbHelper11.Close();

        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);

        #endregion 底部第二列

        #region 底部第三列

        // Third footer column, same pattern, linking under hqgx.
        string huo_qu_geng_xin_biao_qian = "";

        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";

        OleDbDataReader huo_qu_geng_xin_dr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);

        while (huo_qu_geng_xin_dr.Read())
        {
            huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<div class=\"di_h_y_l_hang\">";

            huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_dr["biao_ti"].ToString(),10) + "</a>";

            huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "</div>";
        }

        huo_qu_geng_xin_dr.Close();
        huo_qu_geng_xin_dr.Dispose();

        huo_qu_geng_xin.OleDbHelper12.Close();

        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);

        #endregion 底部第三列

        #region 底部第四列

        // Fourth footer column, same pattern, linking under gywm.
        string guan_yu_wo_men_biao_qian = "";

        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";

        OleDbDataReader guan_yu_wo_men_dr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);

        while (guan_yu_wo_men_dr.Read())
        {
            guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<div class=\"di_h_y_l_hang\">";

            guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_dr["biao_ti"].ToString(),10) + "</a>";

            guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "</div>";
        }

        guan_yu_wo_men_dr.Close();
        guan_yu_wo_men_dr.Dispose();

        guan_yu_wo_men.OleDbHelper14.Close();

        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);

        #endregion 底部第四列


        #endregion 左边底部循环项目


        #region 右边循环项目

        #endregion 右边循环项目

        // All placeholders handled above are now filled; zhu_kong writes this string to the cache.
        return pageStr;
    }

    /// <summary>
    /// Renders one page of products as a two-column grid plus a pager. It loads up to 666 matching
    /// rows into a DataTable, takes the ten rows for the current page, and looks up each product's
    /// image with a separate query. Element 0 of the result holds the grid HTML and element 1 the
    /// pager HTML, which stays empty when everything fits on one page.
    /// </summary>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        string[] str_xin_xi_lie_biao = new string[] { "","" };

        string _ye = "";
        
        // The page number is read from the query string only, not from a posted form value, and
        // normalised by dang_qian_ye_ma.
        _ye = dang_qian_ye_ma(Request.QueryString["ye"]);

        Convert.ToInt32(_ye);

        // Empty, null or "0" means the first page.
        if (_ye == "" || _ye == null || _ye == "0")
        {
            _ye = "1";
        }

        int dang_qian_ye = Convert.ToInt32(_ye);

        int mei_ye_xian_shi_shu_liang = 10;

        // Zero-based index of the first row on the page: page 3 starts at row 20.
        int kai_shi_shu_ju = (dang_qian_ye - 1) * mei_ye_xian_shi_shu_liang;

        #region 执行的SQL语句（
        // The local _ye is reused here to hold SQL text. The WHERE clause and ORDER BY come from
        // the caller. The TOP 666 cap limits the list to 67 pages of ten.
        _ye = "select top 666 id,xian_jia,yuan_jia,sp_ming_cheng,shuo_ming,gou_mai_ren_shu,fa_bu_shi_jian,zhuang_tai from [shang_pin] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi;

        DataTable shang_pin_biao = shang_pin.OleDbHelper8.GetDataSet(_ye).Tables[0];

        int shu_liang = shang_pin_biao.Rows.Count;

        int jie_shu;

        // End index, clamped to the row count. Page 3 with 25 rows gives rows 20–24. Page 5 with
        // 25 rows starts at 40, so the loop never runs and the grid is empty.
        if ((kai_shi_shu_ju + mei_ye_xian_shi_shu_liang) > shang_pin_biao.Rows.Count)
        {
            jie_shu = shang_pin_biao.Rows.Count;
        }
        else
        {
            jie_shu = kai_shi_shu_ju + mei_ye_xian_shi_shu_liang;
        }

        #endregion 执行的SQL语句（Daogridtable)

        #region 切换面板中的数据

        bool shi_fou_jiang_xu = false;

        if (pai_xu_fang_shi == "desc")
        {
            shi_fou_jiang_xu = true;
        }

        // Position within the current grid row (1 = left, 2 = right).
        int lie_xu_hao = 1;

        string tu_pian_url = "";

        string zhuang_tai = "0";

        for (int j = kai_shi_shu_ju; j < jie_shu; j++) //从开始数据，到结束数据（相当指定页）
        {
            // The names of the first six products on the page are appended to the inherited
            // shuo_ming with a leading comma each, giving ",A,B,C…". A null start counts as empty
            // in C# concatenation.
            if (j < kai_shi_shu_ju + 6)
            {
                shuo_ming = shuo_ming + "," + shang_pin_biao.Rows[j]["sp_ming_cheng"].ToString();
            }

            // First image of type 1 for the product; when there is none, a placeholder image is
            // shown.
            _ye = "select top 1 wen_jian_ming,shi_jian from [sp_tu_pian] where tu_pian_lei_xing = 1 and shang_pin_id = " + shang_pin_biao.Rows[j]["id"].ToString();

            OleDbDataReader tu_pian_dr = sp_tu_pian.OleDbHelper9.GetDataReader(_ye);

            if (tu_pian_dr.Read())
            {
                tu_pian_url = "../../../../sp/tu_pian" + shi_jian_mu_lu(tu_pian_dr["shi_jian"].ToString()) + tu_pian_dr["wen_jian_ming"].ToString();
            }
            else
            {
                tu_pian_url = "../../../../tu_pian/wu_tu.gif";
            }

            tu_pian_dr.Close();
            tu_pian_dr.Dispose();

            sp_tu_pian.OleDbHelper9.Close();

            // zhuang_tai is appended to several class names and to the button image name. With the
            // WHERE clauses shou_ye builds it is 0 for every row.
            zhuang_tai = shang_pin_biao.Rows[j]["zhuang_tai"].ToString();

            #region 组合标签
            // The first item opens the z_z_hang3_1 row; rows opened later use z_z_hang3_2.
            if (j == kai_shi_shu_ju)
            {
                str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_hang3_1\">";
            }

                // Trace: the first item has position 1 and is placed on the left, the second has
                // position 2 and is placed on the right. When the third arrives, the position is
                // 3, so the row is closed, a new one opened, and the item placed on the left as
                // position 1. The grid therefore has two items per row.
                if (lie_xu_hao == 3)
                {
                    str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div><div class=\"z_z_hang3_2\">";
                    lie_xu_hao = 1;
                }

            if (lie_xu_hao == 1)
            {
                str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_zuo" + zhuang_tai + "\">";
            }
            else
            {
                str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_you" + zhuang_tai + "\">";
            }

            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_tu_pian\">";
            // The image, the button and the title all link to the same product page, built from
            // shi_jian_mu_lu of the publish time plus the id.
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<a href=\"../../../../sp" + shi_jian_mu_lu(shang_pin_biao.Rows[j]["fa_bu_shi_jian"].ToString()) + shang_pin_biao.Rows[j]["id"].ToString() + ".html\" ><img src=\"" + tu_pian_url + "\" width=\"317\" height=\"215\" border=\"0\" alt=\"" + shang_pin_biao.Rows[j]["sp_ming_cheng"].ToString() + "\"></a>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";

            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_biao_jia\">";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_b_j_2\">";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<br>￥" + shang_pin_biao.Rows[j]["xian_jia"].ToString();
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_b_j_zhong\">";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "原价:" + shang_pin_biao.Rows[j]["yuan_jia"].ToString();
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_b_j_you\">";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<a href=\"../../../../sp" + shi_jian_mu_lu(shang_pin_biao.Rows[j]["fa_bu_shi_jian"].ToString()) + shang_pin_biao.Rows[j]["id"].ToString() + ".html\" ><img src=\"../../../tu_pian/dddw" + zhuang_tai + ".gif\" width=\"94\" height=\"34\" border=\"0\" alt=\"查看详情\"></a>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";


            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_biao_ti" + zhuang_tai + "\">";
            // The caption joins the price, the name and the description into one string and passes
            // it to ti_qu_zi_fu with 36.
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<a href=\"../../../../sp" + shi_jian_mu_lu(shang_pin_biao.Rows[j]["fa_bu_shi_jian"].ToString()) + shang_pin_biao.Rows[j]["id"].ToString() + ".html\" >" +
                                     ti_qu_zi_fu("仅售" + shang_pin_biao.Rows[j]["xian_jia"].ToString() + "元，" +
                                                 shang_pin_biao.Rows[j]["sp_ming_cheng"].ToString() + "，" +
                                                 shang_pin_biao.Rows[j]["shuo_ming"].ToString(), 36) + "</a>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";

            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_tong_ji" + zhuang_tai + "\">";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_t_j_zuo\"><font color=\"#666666\" STYLE=\"font-size: 12px;\">折扣：</font>";
            string str_zhe_kou = (Convert.ToDouble(shang_pin_biao.Rows[j]["xian_jia"].ToString()) / Convert.ToDouble(shang_pin_biao.Rows[j]["yuan_jia"].ToString()) * 10).ToString("0.0");

                
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + str_zhe_kou;
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_t_j_zhong\"><font color=\"#666666\" STYLE=\"font-size: 12px;\">节省：</font>";
            // Amount saved, printed with the default double formatting: 130 − 39 prints "91".
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + (Convert.ToDouble(shang_pin_biao.Rows[j]["yuan_jia"].ToString()) - Convert.ToDouble(shang_pin_biao.Rows[j]["xian_jia"].ToString())).ToString();
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "<div class=\"z_z_h3_t_j_you\"><font color=\"#666666\" STYLE=\"font-size: 12px;\">团购人数：</font>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + shang_pin_biao.Rows[j]["gou_mai_ren_shu"].ToString();
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";
            #endregion 组合标签
            
            lie_xu_hao++;

            // The last item on the page closes the open row div.
            if (j == (jie_shu - 1))
            {
                str_xin_xi_lie_biao[0] = str_xin_xi_lie_biao[0] + "</div>";

            }
        }

        shang_pin_biao.Dispose();

        shang_pin.OleDbHelper8.Close();

        // The pager appears only when more than ten rows matched. fen_ye_lan gets the page, the
        // page size, the total, the URL with the {$di_ji_ye} token and 8.
        if (shu_liang > mei_ye_xian_shi_shu_liang)
        {
            str_xin_xi_lie_biao[1] = "<div class=\"fen_ye\">" + fen_ye_lan(dang_qian_ye, mei_ye_xian_shi_shu_liang, shu_liang, fen_ye_url, 8) + "</div>";
        }
        #endregion 切换面板中的数据

        return str_xin_xi_lie_biao;
    }

    /// <summary>
    /// Builds a query string that keeps every current non-zero setting except dang_qian_biao_qian,
    /// then appends dang_qian_biao_qian=zhi. It reads the fields shou_ye assigns, so it must run
    /// after them. ye is never carried over and is written only when it is the key being set.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string biao_qian = "?";
        string da_yu_hao = "";

        // The four filter ids are digit strings, so they are written without encoding. The text
        // flags below are URL-encoded because they come from the request as given.
        if ((dang_qian_biao_qian != "da_lei") && (this.da_lei != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "da_lei=" + this.da_lei;
            da_yu_hao = "&";
        }

        if ((dang_qian_biao_qian != "zi_lei") && (zi_lei != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "zi_lei=" + this.zi_lei;
            da_yu_hao = "&";
        }

        if ((dang_qian_biao_qian != "pin_pai") && (pin_pai != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "pin_pai=" + this.pin_pai;
            da_yu_hao = "&";
        }

        if ((dang_qian_biao_qian != "gong_xiao") && (gong_xiao != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "gong_xiao=" + this.gong_xiao;
            da_yu_hao = "&";
        }

        if ((dang_qian_biao_qian != "zhan_kai_zi_lei") && (zhan_kai_zi_lei != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "zhan_kai_zi_lei=" + HttpUtility.UrlEncode(zhan_kai_zi_lei);
            da_yu_hao = "&";
        }
        
        if ((dang_qian_biao_qian != "zi_lei_geng_duo") && (zi_lei_geng_duo != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "zi_lei_geng_duo=" + HttpUtility.UrlEncode(zi_lei_geng_duo);
            da_yu_hao = "&";
        }

        if ((dang_qian_biao_qian != "pin_pai_geng_duo") && (pin_pai_geng_duo != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "pin_pai_geng_duo=" + HttpUtility.UrlEncode(pin_pai_geng_duo);
            da_yu_hao = "&";
        }

        if ((dang_qian_biao_qian != "gong_xiao_geng_duo") && (gong_xiao_geng_duo != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "gong_xiao_geng_duo=" + HttpUtility.UrlEncode(gong_xiao_geng_duo);
            da_yu_hao = "&";
        }

        if ((dang_qian_biao_qian != "pai_xu") && (pai_xu != "0"))
        {
            biao_qian = biao_qian + da_yu_hao + "pai_xu=" + HttpUtility.UrlEncode(pai_xu);
            da_yu_hao = "&";
        }

        // For paging, zhi is the {$di_ji_ye} token and is written unencoded so the braces survive
        // for the pager to use.
        if (dang_qian_biao_qian == "ye")
        {
            biao_qian = biao_qian + da_yu_hao + "ye=" + zhi;
            da_yu_hao = "&";
        }

        // The new value is added last in each case, so it never clashes with the carried copy,
        // which was skipped above.
        if (dang_qian_biao_qian == "da_lei")
        {
            biao_qian = biao_qian + da_yu_hao + "da_lei=" + zhi;
            da_yu_hao = "&";
        }

        if (dang_qian_biao_qian == "zi_lei")
        {
            biao_qian = biao_qian + da_yu_hao + "zi_lei=" + zhi;
            da_yu_hao = "&";
        }

        if (dang_qian_biao_qian == "pin_pai")
        {
            biao_qian = biao_qian + da_yu_hao + "pin_pai=" + zhi;
            da_yu_hao = "&";
        }

        if (dang_qian_biao_qian == "gong_xiao")
        {
            biao_qian = biao_qian + da_yu_hao + "gong_xiao=" + zhi;
            da_yu_hao = "&";
        }


        if (dang_qian_biao_qian == "gong_xiao")
        {
            biao_qian = biao_qian + da_yu_hao + "gong_xiao=" + zhi;
            da_yu_hao = "&";
        }

        if (dang_qian_biao_qian == "pai_xu")
        {
            biao_qian = biao_qian + da_yu_hao + "pai_xu=" + zhi;
            da_yu_hao = "&";
        }

        // Example: with da_lei = 3, pin_pai = 8 and pai_xu = "2", ("pai_xu", "4") gives
        // "?da_lei=3&pin_pai=8&pai_xu=4" and ("ye", "{$di_ji_ye}") gives
        // "?da_lei=3&pin_pai=8&pai_xu=2&ye={$di_ji_ye}". With nothing set, ("pai_xu", "1") gives
        // "?pai_xu=1".
        return biao_qian;
    }
}
