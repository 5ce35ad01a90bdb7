/*
 * Serves a page that lists buyer reviews, kept as a cached HTML file named after the request's
 * query string. zhu_kong turns the query part of the URL into a cache name and clears old cache
 * files. It then either reads the cached file or rebuilds the page through shou_ye and writes it
 * back. shou_ye joins three template files, loads the request values into the string properties,
 * and replaces each {$...} placeholder with markup built from database reads, including the paged
 * list from xin_xi_lie_biao_fen_ye. zhi_zuo_url rebuilds query strings from those properties, so
 * it depends on shou_ye having set them first; pageStr is shared by zhu_kong and shou_ye.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;

public partial class mjdp_Default : PublicClass
{
 #region 该页面中用到的字段
    /// <summary>
    /// Backing fields for the public string properties. shou_ye fills most of them from request
    /// values, each URL-encoded and defaulting to "0", and zhi_zuo_url reads them back to build
    /// filter and paging links.
    /// </summary>
    private string _ye;
    private string _keywords;
    /// <summary>
    /// Reused as the text of every query run in shou_ye; each block overwrites it just before
    /// opening its reader.
    /// </summary>
    private string _sql;
    private string _da_lei;
    private string _zi_lei;
    private string _pin_pai;
    private string _gong_xiao;
    private string _zhan_kai_zi_lei;
    private string _zi_lei_geng_duo;
    private string _pin_pai_geng_duo;
    private string _gong_xiao_geng_duo;
    /// <summary>
    /// Compared with the values "1" to "6" in shou_ye's sort-link loop; it is also carried into
    /// every URL zhi_zuo_url builds while it is not "0".
    /// </summary>
    private string _pai_xu;
    private string _xiang_xi_ci;

    /// <summary>
    /// Set in shou_ye to the encoded request value. xin_xi_lie_biao_fen_ye does not read this
    /// property: it declares its own local ye and reads the page number from Request.QueryString.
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

    #region 该页面中用到的对象
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    #endregion

    #region 该页面中用到的字符
    /// <summary>
    /// Accumulates the page HTML. shou_ye overwrites it from the templates when it starts, and
    /// zhu_kong then overwrites it with either shou_ye's result or the cached file text, so it only
    /// holds a whole page after one of those assignments.
    /// </summary>
    private string pageStr = string.Empty;
    #endregion

    /// <summary>
    /// Returns the finished page for one request. It reuses the cached HTML while that file is
    /// inside the age window and rebuilds it otherwise. The fang_dao_ban("no", "yes") output is
    /// appended after the cache step, so it is never stored in the cache file and is added fresh on
    /// every request.
    /// </summary>
    public string zhu_kong()
    {
        this.ping_dao_mu_lu_ming = "mjdp";
        ping_dao_ming = "买家点评";

            // The cache file name comes from the full absolute URL, so each distinct query string
            // gets its own cached page.
            string huan_cun_ming = Request.Url.AbsoluteUri;
            // Replacing ".aspx?" with "*" changes the string only when ".aspx?" occurs in it, so
            // this inequality tests for a query part. For example,
            // ".../Default.aspx?da_lei=5&ye=2" yields "da_lei=5&ye=2" at index 1 of the split, and
            // that text goes to liu_zi_mu_he_shu_zi to make the name. Only the text up to the next
            // '*' is kept if the query itself holds one.
            if (huan_cun_ming.Replace(".aspx?","*")!=huan_cun_ming)
            {
                huan_cun_ming = liu_zi_mu_he_shu_zi(huan_cun_ming.Replace(".aspx?", "*").Split('*')[1]);
            }
            else
            {
                // A request without a query string shares the single cache file Default.html.
                huan_cun_ming = "Default";
            }
        #region 页面静态化

        // gen_xin_txt must supply at least two numeric strings, because both are converted with
        // Convert.ToInt32 below, which throws on text that is not a number.
        string[] gen_xin_shi_jian = this.gen_xin_txt;

        int shi_chang = System.Convert.ToInt32(gen_xin_shi_jian[0]);//文件更新时间单位周数
        int dan_wei = System.Convert.ToInt32(gen_xin_shi_jian[1]);//文件更新时间单位周数内的数字

        // Old files in this channel's huan_cun folder are removed using the same two settings
        // before the age of the current file is measured.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, "\\" + this.ping_dao_mu_lu_ming + "\\huan_cun\\");

        string huan_cun_lu_jing = "\\" + this.ping_dao_mu_lu_ming + "\\huan_cun\\";
        string huan_cun_wen_jian_ming = huan_cun_ming + ".html";
        // yi_guo_shi_chang is the value xiu_gai_duo_jiu reports for the cache file's last change,
        // counted with dan_wei. The window built below decides whether that value is recent enough
        // to reuse the file.
        int yi_guo_shi_chang = xiu_gai_duo_jiu(dan_wei, huan_cun_lu_jing + huan_cun_wen_jian_ming);

        // The cache is reused only while yi_guo_shi_chang lies within [xia_xian, shang_xian]. For
        // example, shi_chang = 3 gives the window [-2, 2]: a value of 3 or -3 rebuilds the page
        // and 0 to 2 reads the file.
        int shang_xian = shi_chang - 1;
        int xia_xian = -(shi_chang - 1);
        // With shi_chang = 1 the general formula already gives 0 for both bounds. This branch pins
        // xia_xian at 0 explicitly, so only a value of exactly 0 reuses the file.
        if (shi_chang == 1)
        {

            xia_xian = 0;//shi_chang==1时表明是天，所以从天的0点开始进行比较
        }
        //wenjiangenxinshijiandanweineishu为0时，表示当前时间离上次修改时间还不是一个完整的时间段

        if (yi_guo_shi_chang > shang_xian || yi_guo_shi_chang < xia_xian) //要重新生成文件
        {
            // shou_ye also stores its result in pageStr, and this assignment keeps that value for
            // writing and returning.
            pageStr = shou_ye();
            try
            {

                // A failed write is swallowed, so the freshly built page is still returned; the
                // next request then measures the age again and may rebuild.
                fo.writeOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming, pageStr);
            }
            catch { }
        }
        else
        {

            // Reads the stored page for this query instead of querying the database; its content
            // reflects the request values at the time it was written.
            pageStr = fo.readOneFile(huan_cun_lu_jing, huan_cun_wen_jian_ming);
        }

        #endregion

        return (pageStr + fang_dao_ban("no", "yes"));
    }

    /// <summary>
    /// Builds the whole page. It loads the templates, reads the request values into the properties,
    /// and runs one reader per block, closing each before the next one opens. It sets
    /// wang_zhan_ming before calling xin_xi_lie_biao_fen_ye, which reads it, and replaces
    /// {$shuo_ming} only after that call has added review text to shuo_ming.
    /// </summary>
    public string shou_ye()
    {

        #region 初始页面的模块组装和内容更换新
        // The page is the head template, the buyer-review body template and the tail template
        // joined in that order. Every Replace below works on the joined text, so placeholders in
        // any of the three are filled.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\dian_ping\\", "Default.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
        #region 目标url链接中有传递值则进行捕获
        // Each value is URL-encoded before it is stored, so it can be concatenated straight into
        // the hrefs built below. Numeric ids pass through unchanged, so comparisons such as
        // this.da_lei == "5" still match database id strings.
        this.da_lei = HttpUtility.UrlEncode(get_url_or_form_zhi("da_lei", "0"));
        this.zi_lei = HttpUtility.UrlEncode(get_url_or_form_zhi("zi_lei", "0"));
        this.pin_pai = HttpUtility.UrlEncode(get_url_or_form_zhi("pin_pai", "0"));
        this.gong_xiao = HttpUtility.UrlEncode(get_url_or_form_zhi("gong_xiao", "0"));
        // The value stored here is not what pages the list: xin_xi_lie_biao_fen_ye reads the page
        // number from Request.QueryString on its own.
        ye = HttpUtility.UrlEncode(this.get_url_or_form_zhi("ye", "0"));
        this.zhan_kai_zi_lei = HttpUtility.UrlEncode(this.get_url_or_form_zhi("zhan_kai_zi_lei", "0"));
        this.zi_lei_geng_duo = HttpUtility.UrlEncode(this.get_url_or_form_zhi("zi_lei_geng_duo", "0"));
        this.pin_pai_geng_duo = HttpUtility.UrlEncode(this.get_url_or_form_zhi("pin_pai_geng_duo", "0"));
        this.gong_xiao_geng_duo = HttpUtility.UrlEncode(this.get_url_or_form_zhi("gong_xiao_geng_duo", "0"));
        this.pai_xu = HttpUtility.UrlEncode(this.get_url_or_form_zhi("pai_xu", "0"));
        #endregion
        //公司区域，联系人，地址，电话1，电话2，电话3，邮箱，别名，万站名，工作时间，运费 免运费，统计使用代码，服务范围
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // The settings row with id 1 must exist, because the result of Read is not checked and
        // every column access below needs a current row.
        OleDbDataReader dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        dr.Read();

        // Text settings pass through huan_yuan_te_shu_fu_hao before insertion; the yun_fei and
        // mian_yun_fei values further down are inserted as read.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", this.huan_yuan_te_shu_fu_hao(dr["gong_si_qu_yu"].ToString()));//公司区域
        pageStr = pageStr.Replace("{$lian_xi_ren}", this.huan_yuan_te_shu_fu_hao(dr["lian_xi_ren"].ToString()));//联系人
        pageStr = pageStr.Replace("{$di_zhi}", this.huan_yuan_te_shu_fu_hao(dr["di_zhi"].ToString()));//地址
        pageStr = pageStr.Replace("{$dian_hua1}", this.huan_yuan_te_shu_fu_hao(dr["dian_hua1"].ToString()));//电话1
        // The " - " separator is added even when dian_hua2 or dian_hua3 is empty, so a blank
        // number still leaves the dash in the page.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + this.huan_yuan_te_shu_fu_hao(dr["dian_hua2"].ToString()));//电话2
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + this.huan_yuan_te_shu_fu_hao(dr["dian_hua3"].ToString()));//电话3
        pageStr = pageStr.Replace("{$you_xiang}", this.huan_yuan_te_shu_fu_hao(dr["you_xiang"].ToString()));//邮箱
        pageStr = pageStr.Replace("{$bie_an}", this.huan_yuan_te_shu_fu_hao(dr["bie_an"].ToString()));//别名


        string zhan_ming = this.huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString());
        // wang_zhan_ming is stored on the instance because xin_xi_lie_biao_fen_ye uses it in each
        // review row; this assignment has to happen before that call.
        wang_zhan_ming = zhan_ming;
        pageStr = pageStr.Replace("{$wang_zhan_ming}", zhan_ming);//万站名


        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", this.huan_yuan_te_shu_fu_hao(dr["gong_zuo_shi_jian"].ToString()));//工作时间

        string yunFeiStr = dr["yun_fei"].ToString();
        string mianYunFeiStr = dr["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yunFeiStr);//运费
        pageStr = pageStr.Replace("{$mian_yun_fei}", mianYunFeiStr);//免运费
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", this.huan_yuan_te_shu_fu_hao(dr["tong_ji_dai_ma"].ToString()));//统计使用代码

        #region QQ显示
        // An empty column removes the placeholder. Otherwise the number is placed both in the chat
        // link and in the status image address, with the site name in the alt and title text. The
        // same pattern repeats for qq2 and qq3.
        if (dr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + zhan_ming + "发消息\" title=\"点击这里给" + zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + zhan_ming + "发消息\" title=\"点击这里给" + zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + zhan_ming + "发消息\" title=\"点击这里给" + zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        #endregion

        #region 服务范围
        string fu_wu_fan_wei_str = "";
        // The service-area line is emitted only when the column has text, so an empty value leaves
        // no wrapper div in the page.
        if (dr["fu_wu_fan_wei"].ToString() != "") { fu_wu_fan_wei_str = "<div class=\"di_nei_rong\">服务范围：" + dr["fu_wu_fan_wei"].ToString() + "</div>"; }

        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei_str);//服务范围
        #endregion
        // The settings reader and its helper connection are closed here because the same helper is
        // opened again later for the two link lists.
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        //把大类的分类全取出来----------------------------------da_lei

        #region da_lei
        string da_lei_str = "";
        // The counter is only used to emit the "全部特卖" entry ahead of the first row. An empty
        // da_lei table therefore produces no entries at all, not even that one.
        int da_lei_ji_shu = 0;
        sql = "select id,fen_lei_ming from [da_lei] order by id asc";


        OleDbDataReader da_lei_dr = global::da_lei.OleDbHelper4.GetDataReader(sql);
        while (da_lei_dr.Read())
        {
            if (da_lei_ji_shu == 0)
            {//添加全部子类的链接
                // The "全部特卖" entry is highlighted, using the nested y_s2 markup, when no da_lei
                // value was passed, since the default is "0".
                if (this.da_lei == "0")
                {
                    da_lei_str = da_lei_str + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                }
                else
                {
                    da_lei_str = da_lei_str + "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }
            // The row whose id matches the request is highlighted. For example, ?da_lei=5
            // highlights id 5 and draws every other row with the plain class.
            if (this.da_lei == da_lei_dr["id"].ToString())
            {
                //显示的时候加载颜色为红色的超级链接
                da_lei_str = da_lei_str + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div></div>";
            }
            else
            {
                da_lei_str = da_lei_str + "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }

            da_lei_ji_shu++;
        }
        da_lei_dr.Close();
        da_lei_dr.Dispose();
        global::da_lei.OleDbHelper4.Close();
        //向页面 替换大类的表情
        pageStr = pageStr.Replace("{$da_lei_biao_qian}", da_lei_str);


        #endregion

        //创建一个专门用于替换左侧的拼接  筛选条件 语句
        int da_lei_shu_zi;
        // A non-numeric da_lei leaves da_lei_shu_zi at 0, so the condition becomes " where
        // shang_ji_fen_lei_id = 0 ".
        int.TryParse(this.da_lei, out da_lei_shu_zi);
        // For da_lei "5" this gives " where shang_ji_fen_lei_id = 5 ". The brand, subcategory and
        // effect queries all append the same condition before "order by".
        string shai_xuan_tiao_jian = " where shang_ji_fen_lei_id = " + da_lei_shu_zi + " ";
        // The default "0" drops the condition entirely, so all three lists show every row.
        if (this.da_lei == "0")
        {
            shai_xuan_tiao_jian = " ";
        }


        //把品牌的分类全取出来----------------品牌  pin_pai

        #region 品牌 
        string pin_pai_str = "";
        // Two versions of the brand row are built: a short one (id pp_a1) and a full one (id
        // pp_b1). The one not in use is hidden with display:none, and pin_pai_geng_duo == "ok"
        // swaps which one is visible.
        string pin_pai_gengduo = "";
        string pin_pai_you_geng_duo = "";
        string pin_pai_gengduo_xianshi_2 = "style=\"display: none;\"";
        if (this.pin_pai_geng_duo == "ok")
        {
            pin_pai_gengduo = "style=\"display: none;\"";
            pin_pai_gengduo_xianshi_2 = "";
        }
        string pin_pai_gengduo_str = "";
        pin_pai_str = pin_pai_str + "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + pin_pai_gengduo + ">";
        pin_pai_str = pin_pai_str + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pin_pai_str = pin_pai_str + "<div class=\"c_d_z_l_h_zhong\">";

        pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + pin_pai_gengduo_xianshi_2 + ">";
        pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_h_zhong\">";
        string pin_pai_jiedian_pd = "";
        string pin_pai_jiekuan_he = "";
        int pin_pai_jiedian_pd_jishu = 0;
        // Example with da_lei 5: "select id,fen_lei_ming from [pin_pai] where shang_ji_fen_lei_id
        // = 5 order by id asc"; the single space left by the empty condition keeps the words apart
        // when there is no filter.
        sql = "select id,fen_lei_ming from [pin_pai]" + shai_xuan_tiao_jian + "order by id asc";


        OleDbDataReader pin_pai_dr = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        while (pin_pai_dr.Read())
        {
            //分类名字的长度超过了52个字符后就不显示
            if (pin_pai_jiedian_pd.Length < 52)
            {

                if (this.pin_pai == pin_pai_dr["id"].ToString())
                {
                    pin_pai_str = pin_pai_str + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";

                }
                else
                {
                    pin_pai_str = pin_pai_str + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }

            }
            else
            {
                pin_pai_you_geng_duo = "ok";

            }

            // The full version receives every row. Its links add pin_pai_geng_duo=ok, so the full
            // row stays open after a click, and each link also sets zhan_kai_zi_lei=ok.
            if (this.pin_pai == pin_pai_dr["id"].ToString())
            {
                pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }



            // The check runs after the current row is appended but before its name length is
            // added, so it measures earlier rows only. With names of 20 characters, row 4 sees 60,
            // is still placed in the first div, and the next rows go into a c_d_z_l_h_zhong2 div.
            // This first split happens only once, guarded by the counter.
            if (pin_pai_jiekuan_he.Length > 52 && pin_pai_jiedian_pd_jishu == 0)
            {
                pin_pai_jiedian_pd_jishu++;
                pin_pai_jiekuan_he = "";
                pin_pai_gengduo_str = pin_pai_gengduo_str + "</div>";
                pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            //显式中间的分割线
            //显式当截的艺术宽度达到这个值后进行换行
            if (pin_pai_jiekuan_he.Length > 62)
            {
                //改变值总的长度后面好重新计算
                pin_pai_jiekuan_he = "";
                pin_pai_gengduo_str = pin_pai_gengduo_str + "</div>";
                pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_h_zhong2\">";

            }


            pin_pai_jiedian_pd = pin_pai_jiedian_pd + pin_pai_dr["fen_lei_ming"].ToString();
            pin_pai_jiekuan_he = pin_pai_jiekuan_he + pin_pai_dr["fen_lei_ming"].ToString();
        }
        pin_pai_dr.Close();
        pin_pai_dr.Dispose();
        global::pin_pai.OleDbHelper6.Close();

        pin_pai_str = pin_pai_str + "</div>";
        // The "查看更多" link is emitted only when at least one brand was left out of the short
        // version. Both this link and "收起更多" below call the same script function with the argument
        // '1'.
        if (pin_pai_you_geng_duo == "ok")
        {
            pin_pai_str = pin_pai_str + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }

        pin_pai_str = pin_pai_str + "</div>";

        pin_pai_gengduo_str = pin_pai_gengduo_str + "</div>";
        pin_pai_gengduo_str = pin_pai_gengduo_str + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";

        pin_pai_gengduo_str = pin_pai_gengduo_str + "</div>";

        // Both versions go into the one placeholder; the style strings chosen above decide which
        // one shows.
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", pin_pai_str + pin_pai_gengduo_str);


        #endregion
        //-------------------子类 zi_lei
        #region 子类
        string zi_lei_you_geng_duo = "";
        string zi_lei_str = "";
        string zi_lei_gengduo = "";
        // Same two-version scheme as the brand block, with ids pp_a2 and pp_b2, the flag
        // zi_lei_geng_duo, and the script argument '2'.
        string zi_lei_gengduo_xianshi_2 = "style=\"display: none;\"";
        if (this.zi_lei_geng_duo == "ok")
        {
            zi_lei_gengduo = "style=\"display: none;\"";
            zi_lei_gengduo_xianshi_2 = "";
        }
        string zi_lei_gengduo_str = "";
        zi_lei_str = zi_lei_str + "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + zi_lei_gengduo + ">";
        zi_lei_str = zi_lei_str + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_str = zi_lei_str + "<div class=\"c_d_z_l_h_zhong\">";

        zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + zi_lei_gengduo_xianshi_2 + ">";
        zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_h_zhong\">";
        string zi_lei_jiedian_pd = "";
        string zi_lei_jiekuan_he = "";
        int zi_lei_jiedian_pd_jishu = 0;
        // The subcategory query uses the same shang_ji_fen_lei_id condition built from da_lei.
        sql = "select id,fen_lei_ming from [zi_lei]" + shai_xuan_tiao_jian + "order by id asc";


        OleDbDataReader zi_lei_dr = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        while (zi_lei_dr.Read())
        {
            //分类名字的长度超过了52个字符后就不显示
            if (zi_lei_jiedian_pd.Length < 52)
            {

                if (this.zi_lei == zi_lei_dr["id"].ToString())
                {
                    // Subcategory links keep only da_lei and the chosen zi_lei, plus
                    // zhan_kai_zi_lei=ok. Any brand or effect selection is not carried over.
                    zi_lei_str = zi_lei_str + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    zi_lei_str = zi_lei_str + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }

            }
            else
            {
                zi_lei_you_geng_duo = "ok";
            }
            if (this.zi_lei == zi_lei_dr["id"].ToString())
            {
                zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }


            // Same wrapping as the brand block: one split after more than 52 characters of earlier
            // names, then further splits every time the total passes 62.
            if (zi_lei_jiekuan_he.Length > 52 && zi_lei_jiedian_pd_jishu == 0)
            {
                zi_lei_jiedian_pd_jishu++;
                zi_lei_jiekuan_he = "";
                zi_lei_gengduo_str = zi_lei_gengduo_str + "</div>";
                zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            //显式中间的分割线
            //显式当截的艺术宽度达到这个值后进行换行
            if (zi_lei_jiekuan_he.Length > 62)
            {
                //改变值总的长度后面好重新计算
                zi_lei_jiekuan_he = "";
                zi_lei_gengduo_str = zi_lei_gengduo_str + "</div>";
                zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_h_zhong2\">";

            }

            zi_lei_jiedian_pd = zi_lei_jiedian_pd + zi_lei_dr["fen_lei_ming"].ToString();
            zi_lei_jiekuan_he = zi_lei_jiekuan_he + zi_lei_dr["fen_lei_ming"].ToString();
        }
        zi_lei_dr.Close();
        zi_lei_dr.Dispose();
        global::zi_lei.OleDbHelper5.Close();

        zi_lei_str = zi_lei_str + "</div>";
        // "查看更多" appears only when the 52-character cut-off left out at least one subcategory.
        if (zi_lei_you_geng_duo == "ok")
        {
            zi_lei_str = zi_lei_str + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }

        zi_lei_str = zi_lei_str + "</div>";

        zi_lei_gengduo_str = zi_lei_gengduo_str + "</div>";
        zi_lei_gengduo_str = zi_lei_gengduo_str + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";

        zi_lei_gengduo_str = zi_lei_gengduo_str + "</div>";

        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", zi_lei_str + zi_lei_gengduo_str);


        #endregion

        //----------------功效 gong_xiao 

        #region 功效
        string gong_xiao_you_geng_duo = "";
        string gong_xiao_str = "";
        string gong_xiao_gengduo = "";
        // Same scheme again for effects, with ids pp_a3 and pp_b3, the flag gong_xiao_geng_duo,
        // and the script argument '3'.
        string gong_xiao_gengduo_xianshi_2 = "style=\"display: none;\"";
        if (this.gong_xiao_geng_duo == "ok")
        {
            gong_xiao_gengduo = "style=\"display: none;\"";
            gong_xiao_gengduo_xianshi_2 = "";
        }
        string gong_xiao_gengduo_str = "";
        gong_xiao_str = gong_xiao_str + "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + gong_xiao_gengduo + ">";
        gong_xiao_str = gong_xiao_str + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_str = gong_xiao_str + "<div class=\"c_d_z_l_h_zhong\">";

        gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + gong_xiao_gengduo_xianshi_2 + ">";
        gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_h_zhong\">";
        string gong_xiao_jiedian_pd = "";
        string gong_xiao_jiekuan_he = "";
        int gong_xiao_jiedian_pd_jishu = 0;
        // The effect query uses the same shang_ji_fen_lei_id condition built from da_lei.
        sql = "select id,fen_lei_ming from [gong_xiao]" + shai_xuan_tiao_jian + "order by id asc";


        OleDbDataReader gong_xiao_dr = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        while (gong_xiao_dr.Read())
        {
            //分类名字的长度超过了52个字符后就不显示
            if (gong_xiao_jiedian_pd.Length < 52)
            {

                if (this.gong_xiao == gong_xiao_dr["id"].ToString())
                {
                    // Effect links keep da_lei and the chosen gong_xiao, plus zhan_kai_zi_lei=ok.
                    gong_xiao_str = gong_xiao_str + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    gong_xiao_str = gong_xiao_str + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                gong_xiao_you_geng_duo = "ok";
            }


            if (this.gong_xiao == gong_xiao_dr["id"].ToString())
            {
                gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }

            // Same wrapping rule as the other two blocks: one split past 52 characters, then a
            // split every time the total passes 62.
            if (gong_xiao_jiekuan_he.Length > 52 && gong_xiao_jiedian_pd_jishu == 0)
            {
                gong_xiao_jiedian_pd_jishu++;
                gong_xiao_jiekuan_he = "";
                gong_xiao_gengduo_str = gong_xiao_gengduo_str + "</div>";
                gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            //显式中间的分割线
            //显式当截的艺术宽度达到这个值后进行换行
            if (gong_xiao_jiekuan_he.Length > 62)
            {
                //改变值总的长度后面好重新计算
                gong_xiao_jiekuan_he = "";
                gong_xiao_gengduo_str = gong_xiao_gengduo_str + "</div>";
                gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_h_zhong2\">";

            }

            gong_xiao_jiedian_pd = gong_xiao_jiedian_pd + gong_xiao_dr["fen_lei_ming"].ToString();
            gong_xiao_jiekuan_he = gong_xiao_jiekuan_he + gong_xiao_dr["fen_lei_ming"].ToString();
        }
        gong_xiao_dr.Close();
        gong_xiao_dr.Dispose();
        global::gong_xiao.OleDbHelper7.Close();

        gong_xiao_str = gong_xiao_str + "</div>";
        // "查看更多" appears only when the cut-off left out at least one effect.
        if (gong_xiao_you_geng_duo == "ok")
        {
            gong_xiao_str = gong_xiao_str + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }

        gong_xiao_str = gong_xiao_str + "</div>";

        gong_xiao_gengduo_str = gong_xiao_gengduo_str + "</div>";
        gong_xiao_gengduo_str = gong_xiao_gengduo_str + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";

        gong_xiao_gengduo_str = gong_xiao_gengduo_str + "</div>";

        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", gong_xiao_str + gong_xiao_gengduo_str);
        #endregion

        #region 展开子类
        //展开子类
        string zhan_kai_zi_lei_str = "";
        // Every filter link above sets zhan_kai_zi_lei=ok, so after a filter click the page
        // carries this script. It flips the visibility of the elements with ids a1007, b1007 and
        // c1007: if the first one is shown, it is hidden and the other two are shown, and
        // otherwise the reverse.
        if (this.zhan_kai_zi_lei == "ok")
        {
            //展开子类
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "<script language=\"javascript\">";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "var obj1 = document.getElementById(\"a1007\");";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "var obj2 = document.getElementById(\"b1007\");";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "var obj3 = document.getElementById(\"c1007\");";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "if(obj1.style.display==\"\")";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "{";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "obj1.style.display = \"none\";";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "obj2.style.display = \"\";";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "obj3.style.display = \"\";";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "}";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "else{";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "obj1.style.display = \"\";";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "obj2.style.display = \"none\";";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "obj3.style.display = \"none\";";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "}";
            zhan_kai_zi_lei_str = zhan_kai_zi_lei_str + "</script>";

        }

        // With the flag off, the placeholder is replaced with an empty string, so no script is
        // emitted.
        pageStr = pageStr.Replace("{$zhan_kai_zi_lei_biao_qian}", zhan_kai_zi_lei_str);
        #endregion


        #endregion


        #region 商品排序
        // The default list condition keeps only dian_ping rows whose zhuang_tai equals 2.
        string shang_pin_pai_xu_biao_qian_str = "";

        //拼接默认的筛选条件
        string fen_ye_tiao_jian = " where zhuang_tai = 2 ";

        // pai_xu is read again with the same call and default as at the start of shou_ye, so its
        // value is unchanged.
        this.pai_xu = HttpUtility.UrlEncode(this.get_url_or_form_zhi("pai_xu", "0"));

        // The review list is always ordered by id descending. pai_xu only decides which sort link
        // is highlighted and what the sort URLs contain.
        string anZhaoShenMePaiXu = "id";
        string paiXuFangShi = "desc";

        //添加排序词语
        string[] pai_xu_ming = { "最新", "人气", "价格低到高", "价格高到低", "时间", "购买人数" };

        // pai_xu_ming and pai_xu_zhi are parallel arrays of equal length: index i pairs a label
        // with the pai_xu value its link sets.
        string[] pai_xu_zhi = { "1", "2", "3", "4", "5", "6" };

        for (int jishu = 0; jishu < pai_xu_zhi.Length; jishu++)
        {
            if (pai_xu == pai_xu_zhi[jishu])
            {
                // zhi_zuo_url keeps the other non-"0" properties and sets pai_xu. For example,
                // with da_lei "5" and every other property "0", the third link gets
                // "?da_lei=5&pai_xu=3". The current choice uses the bei_dian class; the rest use
                // dai_dian.
                shang_pin_pai_xu_biao_qian_str = shang_pin_pai_xu_biao_qian_str + "<div class=\"p_x_h_z_bei_dian\"><a title=\"浏览" + pai_xu_ming[jishu] + "\" href=\"" + zhi_zuo_url("pai_xu", pai_xu_zhi[jishu]) + "\">" + pai_xu_ming[jishu] + "</a></div>";
            }
            else
            {
                shang_pin_pai_xu_biao_qian_str = shang_pin_pai_xu_biao_qian_str + "<div class=\"p_x_h_z_dai_dian\"><a title=\"点击浏览" + pai_xu_ming[jishu] + "\" href=\"" + zhi_zuo_url("pai_xu", pai_xu_zhi[jishu]) + "\">" + pai_xu_ming[jishu] + "</a></div>";
            }
        }
        pageStr = pageStr.Replace("{$shang_pin_pai_xu_biao_qian}", shang_pin_pai_xu_biao_qian_str);
        //拼接完 商品的排序模块后结束



        //在这里写  信息列表模块获取     cha_xun_tiao_jian
        string[] xin_xi_lie_biao = this.xin_xi_lie_biao_fen_ye(fen_ye_tiao_jian, anZhaoShenMePaiXu, paiXuFangShi, this.zhi_zuo_url("ye", "{$di_ji_ye}"));

        // Index 0 holds the review table and index 1 the pager markup, which is empty when there
        // are 10 records or fewer.
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao[0]);//信息列表
        pageStr = pageStr.Replace("{$fen_ye_lan}", xin_xi_lie_biao[1]);//分页条

        // Fills the top navigation placeholder with ding_bu_dao_hang's output for the argument
        // "3".
        pageStr = pageStr.Replace("{$d_d_h_shang}", this.ding_bu_dao_hang("3"));

        //动态广告模块
        string you_bian_guan_gao = "";
        string guan_gao_tu_pian_lian_jie = "";
        string guan_gao_lian_jie = "";
        string guan_gao_ming = "";
        int guang_gao_jishu = 0;
        // At most 12 ads with guang_gao_wei_zhi = 2 are read, in whatever order the database
        // returns them.
        sql = "select top 12 guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        OleDbDataReader guang_gao_dr = guang_gao.OleDbHelper13.GetDataReader(sql);
        while (guang_gao_dr.Read())
        {
            you_bian_guan_gao += "<a href=\"" + guang_gao_dr["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + guang_gao_dr["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_dr["guang_gao_gif"].ToString() + "\" alt=\"" + guang_gao_dr["guang_gao_ming"].ToString() + "\" width=\"980\" height=\"100\" border=\"0\"></a>";

            // The three ad lists are '|'-joined, with the separator added from the second ad on.
            // For example, two ads give image paths "…/a.gif|…/b.gif", two links, and two names,
            // each name cut by ti_qu_zi_fu to 8.
            if (guang_gao_jishu == 0)
            {
                guan_gao_tu_pian_lian_jie = guan_gao_tu_pian_lian_jie + "../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_dr["guang_gao_gif"].ToString();
                guan_gao_lian_jie = guan_gao_lian_jie + guang_gao_dr["guang_gao_link"].ToString();
                guan_gao_ming = guan_gao_ming + ti_qu_zi_fu(guang_gao_dr["guang_gao_ming"].ToString(), 8);
            }
            else
            {
                guan_gao_tu_pian_lian_jie = guan_gao_tu_pian_lian_jie + "|../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_dr["guang_gao_gif"].ToString();
                guan_gao_lian_jie = guan_gao_lian_jie + "|" + guang_gao_dr["guang_gao_link"].ToString();
                guan_gao_ming = guan_gao_ming + "|" + ti_qu_zi_fu(guang_gao_dr["guang_gao_ming"].ToString(), 8);
            }
            guang_gao_jishu++;
        }
        guang_gao_dr.Close();
        guang_gao_dr.Dispose();
        guang_gao.OleDbHelper13.Close();

        pageStr = pageStr.Replace("{$guang_gao_gif}", guan_gao_tu_pian_lian_jie);
        pageStr = pageStr.Replace("{$guang_gao_link}", guan_gao_lian_jie);
        pageStr = pageStr.Replace("{$guang_gao_ming}", guan_gao_ming);


        //右侧最新买家评论
        string you_ce_tou_xiang_he_ming = "";
        string yong_hu_ming = "";
        string shang_pin_lian_jie = "";
        string shang_pin_ming = "";
        // The eight newest reviews by id. For each one, the product and the user are looked up
        // with separate readers, and each reader is closed before the next one opens.
        sql = "select top 8 id,shang_pin_id,nei_rong,hui_fu,Time,yong_hu_id from [dian_ping]  order by id desc";
        OleDbDataReader dian_ping_dr = dian_ping.OleDbHelper15.GetDataReader(sql);
        while (dian_ping_dr.Read())
        {

            sql = "select top 1 id,sp_ming_cheng,fa_bu_shi_jian from [shang_pin] where id = " + dian_ping_dr["shang_pin_id"].ToString();
            OleDbDataReader shang_pin_dr = shang_pin.OleDbHelper8.GetDataReader(sql);
            // If no product matches, shang_pin_lian_jie and shang_pin_ming keep the previous
            // review's values, because they are declared outside the loop.
            if (shang_pin_dr.Read())
            {
                shang_pin_lian_jie = shi_jian_mu_lu(shang_pin_dr["fa_bu_shi_jian"].ToString()) + shang_pin_dr["id"].ToString();
                shang_pin_ming = shang_pin_dr["sp_ming_cheng"].ToString();
            }
            shang_pin_dr.Close();
            shang_pin_dr.Dispose();
            shang_pin.OleDbHelper8.Close();

            sql = "select top 1 yong_hu_ming,xing_ming,ji_fen from [yong_hu] where id = " + dian_ping_dr["yong_hu_id"].ToString();
            OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper16.GetDataReader(sql);
            if (yong_hu_dr.Read())
            {
                // An empty xing_ming falls back to yong_hu_ming, and either name is cut with
                // ti_qu_zi_fu to 5. If no user row is found, the previous review's name is kept.
                if (yong_hu_dr["xing_ming"].ToString() == "")
                {
                    yong_hu_ming = ti_qu_zi_fu(yong_hu_dr["yong_hu_ming"].ToString(), 5);
                }
                else
                {
                    yong_hu_ming = ti_qu_zi_fu(yong_hu_dr["xing_ming"].ToString(), 5);
                }

            }
            yong_hu_dr.Close();
            yong_hu_dr.Dispose();
            yong_hu.OleDbHelper16.Close();

            you_ce_tou_xiang_he_ming = you_ce_tou_xiang_he_ming + "<div class=\"z_y_h_xia2\">";
            you_ce_tou_xiang_he_ming = you_ce_tou_xiang_he_ming + "<div STYLE=\"margin:20px 0 0 10px;font-size: 12px;font-weight: bold;color: #000000;\">" + yong_hu_ming + "评论了Ta在" + zhan_ming + "买到的</div>";
            // The product link is "sp" followed by the shi_jian_mu_lu text of the product's
            // fa_bu_shi_jian, then the product id and ".html".
            you_ce_tou_xiang_he_ming = you_ce_tou_xiang_he_ming + "<div class=\"z_y_h_x2_cp\"><a href=\"../../../../sp" + shang_pin_lian_jie + ".html\" >" + shang_pin_ming + "</a></div>";

            you_ce_tou_xiang_he_ming = you_ce_tou_xiang_he_ming + "<div STYLE=\"margin:5px 0 0 10px;font-size: 14px;font-weight: bold;color: #000000;\"><img src=\"../../../../tu_pian/rgwf.gif\" width=\"20\" height=\"30\" " +
             "border=\"0\">" + dian_ping_dr["nei_rong"].ToString() + "</div>";


            you_ce_tou_xiang_he_ming = you_ce_tou_xiang_he_ming + "</div>";

        }

        dian_ping_dr.Close();
        dian_ping_dr.Dispose();
        dian_ping.OleDbHelper15.Close();
        pageStr = pageStr.Replace("{$you_bian_zui_xin_mai_jia_ping_lun}", you_ce_tou_xiang_he_ming);


        //设置页面的关键词等，主要用于优化seo
        #region 设置页面的meta信息

        pageStr = pageStr.Replace("{$wang_zhan_ming}", zhan_ming);

        //替换关键词
        string gai_ye_guan_jian_ci_gai = "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼";
        // Keywords and title are fixed strings, the same for every filter and page.
        pageStr = pageStr.Replace("{$keywords}", gai_ye_guan_jian_ci_gai);
        //替换页面的描述
        pageStr = pageStr.Replace("{$shuo_ming}", (shuo_ming == null ? "" : shuo_ming));
        //替换页面的标题
        pageStr = pageStr.Replace("{$biao_ti}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");

        #endregion

        //获取友情链接  friend_link
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        // This reuses the helper that was closed after the settings read, and it is closed again
        // after each of the two link lists.
        OleDbDataReader friend_link_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string friend_link = "<div class=\"di_nei_rong\">";
        string friend_link_heji = "";
        int friend_link_jishu = 0;
        while (friend_link_dr.Read())
        {
            // The check runs before the current name is added, so a new di_nei_rong row starts
            // once the names already placed exceed 60 characters. With names of 25 characters,
            // links 1 to 3 fit (totals 0, 25, 50) and link 4 (total 75) starts a new row.
            if (friend_link_heji.Length > 60)
            {
                friend_link = friend_link + "</div><div class=\"di_nei_rong\">";
                friend_link_heji = "";
            }
            // Only the first link's div uses you_qing_link1 and carries the "友情链接：" label.
            if (friend_link_jishu == 0)
            {
                friend_link = friend_link + "<div class=\"you_qing_link1\">友情链接：";
            }
            else
            {
                friend_link = friend_link + "<div class=\"you_qing_link\">";
            }


            friend_link_heji = friend_link_heji + friend_link_dr["link_ming"].ToString();//求和
            friend_link = friend_link + "<a href=\"" + friend_link_dr["link_url"].ToString() + "\" target=\"_blank\">" + friend_link_dr["link_ming"].ToString() + "</a></div>";
            friend_link_jishu++;

        }
        friend_link_dr.Close();
        friend_link_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        // Closes the outermost di_nei_rong div opened before the loop.
        friend_link = friend_link + "</div>";
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", friend_link);

        //获取友情链接  friend_link
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        OleDbDataReader tu_pian_link_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string tu_pian_gun_link = "<div class=\"di_nei_rong\">";
        friend_link_jishu = 0;
        while (tu_pian_link_dr.Read())
        {
            if (friend_link_jishu == 0)
            {
                tu_pian_gun_link = tu_pian_gun_link + "<div class=\"you_qing_link1\">";
            }
            else
            {
                tu_pian_gun_link = tu_pian_gun_link + "<div class=\"you_qing_link\">";
            }

            // At most 9 image links are written; the loop stops when the tenth row is reached.
            if (friend_link_jishu == 9)//限制9条因为长度
            {
                break;
            }
            tu_pian_gun_link = tu_pian_gun_link + "<a href=\"" + tu_pian_link_dr["link_url"].ToString() + "\" target=\"_blank\"><img src=\"" + tu_pian_link_dr["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + tu_pian_link_dr["link_ming"].ToString() + "\"></a></div>";
            friend_link_jishu++;
        }
        tu_pian_link_dr.Close();
        tu_pian_link_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        tu_pian_gun_link = tu_pian_gun_link + "</div>";
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_gun_link);

        // Removes wrapper divs that stayed empty, for example the image-link wrapper when the
        // table has no rows with lian_jie_lei_xing = 1.
        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");


        //----------获取使用帮助
        string shi_yong_bang_zu = "";
        // The four footer lists follow one pattern: the first 5 rows by ascending id, each title
        // cut by ti_qu_zi_fu to 10, and each link made of a fixed folder plus "n" and the row id.
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        OleDbDataReader shi_yong_bang_zu_dr = global::shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while (shi_yong_bang_zu_dr.Read())
        {

            shi_yong_bang_zu = shi_yong_bang_zu + "<div class=\"di_h_y_l_hang\">";
            shi_yong_bang_zu = shi_yong_bang_zu + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_dr["biao_ti"].ToString(), 10) + "</a>";
            shi_yong_bang_zu = shi_yong_bang_zu + "</div>";
        }
        shi_yong_bang_zu_dr.Close();
        shi_yong_bang_zu_dr.Dispose();
        global::shi_yong_bang_zu.OleDbHelper10.Close();
        // Each footer list replaces its own placeholder. An empty table gives an empty string, so
        // the placeholder disappears without leaving a wrapper.
        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu);

        //----------获取售后服务
        string shou_hou_fu_wu = "";
        // Same pattern as the help list, using the shou_hou_fu_wu table and the shfw folder.
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader shou_hou_fu_wu_dr = global::shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while (shou_hou_fu_wu_dr.Read())
        {

            shou_hou_fu_wu = shou_hou_fu_wu + "<div class=\"di_h_y_l_hang\">";
            shou_hou_fu_wu = shou_hou_fu_wu + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_dr["biao_ti"].ToString(), 10) + "</a>";
            shou_hou_fu_wu = shou_hou_fu_wu + "</div>";
        }
        shou_hou_fu_wu_dr.Close();
        shou_hou_fu_wu_dr.Dispose();
        global::shou_hou_fu_wu.OleDbHelper11.Close();
        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu);
        //----------获取货期更新
        string huo_qu_geng_xin = "";
        // Same pattern, using the huo_qu_geng_xin table and the hqgx folder.
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader huo_qu_geng_xin_dr = global::huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while (huo_qu_geng_xin_dr.Read())
        {

            huo_qu_geng_xin = huo_qu_geng_xin + "<div class=\"di_h_y_l_hang\">";
            huo_qu_geng_xin = huo_qu_geng_xin + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_dr["biao_ti"].ToString(), 10) + "</a>";
            huo_qu_geng_xin = huo_qu_geng_xin + "</div>";
        }
        huo_qu_geng_xin_dr.Close();
        huo_qu_geng_xin_dr.Dispose();
        global::huo_qu_geng_xin.OleDbHelper12.Close();
        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin);
        //----------获取关于我们
        string guan_yu_wo_men = "";
        // Same pattern, using the guan_yu_wo_men table and the gywm folder.
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader guan_yu_wo_men_dr = global::guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while (guan_yu_wo_men_dr.Read())
        {

            guan_yu_wo_men = guan_yu_wo_men + "<div class=\"di_h_y_l_hang\">";
            guan_yu_wo_men = guan_yu_wo_men + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_dr["biao_ti"].ToString(), 10) + "</a>";
            guan_yu_wo_men = guan_yu_wo_men + "</div>";
        }
        guan_yu_wo_men_dr.Close();
        guan_yu_wo_men_dr.Dispose();
        global::guan_yu_wo_men.OleDbHelper14.Close();
        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men);

        // The returned string is also left in pageStr, which zhu_kong writes to the cache.
        return (pageStr);
        #endregion

    }



    /// <summary>
    /// Returns two strings: the review table for one page and the pager markup. It loads the
    /// filtered reviews into memory, slices 10 rows for the current page, and looks up the product,
    /// trade image and user for each row. It also appends the first three rows' texts to the
    /// shuo_ming field and reads wang_zhan_ming, which shou_ye must set beforehand.
    /// </summary>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {

        // Both entries start empty, so a caller always gets two strings; index 1 stays empty when
        // no pager is needed.
        string[] xin_xi_lie_fen_ye = { "", "" };

        string ye = "";
        // The page number is read from the query string directly, not from the ye property.
        ye = dang_qian_ye_ma(Request.QueryString["ye"]);//从url中取ye 分页名
        //曾经犯过错误在这里没有将string转换为int 导致截取的数值没有将页码称号对应起来
        int ye_int = System.Convert.ToInt32(ye);
        // A missing value or "0" is treated as page 1.
        if (ye == "" || ye == null || ye == "0")
        {
            ye = "1";
        }

        int dang_qian_ye = System.Convert.ToInt32(ye);//当前页码

        int fen_ye_de_shuo_liang = 10;//一个分页中含有的记录数量（biao_zhun）
        // Rows are indexed from 0, so page 3 with 10 per page starts at row 20.
        int shu_ju_ku_yin_ru_shu_ju_de_qi_shi_wei_zhi = (dang_qian_ye - 1) * fen_ye_de_shuo_liang;//因为从数据中截取记录是按照下标计数的

        // The local ye is reused as query text from here on. The query is capped at 666 rows, so
        // ji_lu_shu is at most 666 and the pager never counts more records than that.
        ye = "select top 666 id,shang_pin_id,nei_rong,hui_fu,Time,yong_hu_id from [dian_ping] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi + "";
        // The whole capped result is loaded into a DataTable, and paging is done by row index in
        // memory.
        DataTable dian_ping_biao = dian_ping.OleDbHelper15.GetDataSet(ye).Tables[0];
        int ji_lu_shu = dian_ping_biao.Rows.Count;//记录总数
        int jie_shu_wei_zhi = 0;
        // The end index is capped at the row count. For example, with 25 rows on page 3 the start
        // is 20, 20 + 10 = 30 exceeds 25, so the end is 25 and 5 rows are shown. A page past the
        // end gives a start at or beyond the count, so the loop below adds no rows.
        if (shu_ju_ku_yin_ru_shu_ju_de_qi_shi_wei_zhi + fen_ye_de_shuo_liang > dian_ping_biao.Rows.Count)
        {
            jie_shu_wei_zhi = dian_ping_biao.Rows.Count;
        }
        else
        {
            jie_shu_wei_zhi = shu_ju_ku_yin_ru_shu_ju_de_qi_shi_wei_zhi + fen_ye_de_shuo_liang;
        }

        xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<table>";

        // These values live outside the loop, so a row whose product, image or user lookup finds
        // nothing reuses the previous row's values.
        string jiao_yi_tu_pian = "";
        string sp_ming_cheng = "";
        string shang_pin_id = "";
        string fa_bu_shi_jian = "";
        string yong_hu_ming = "";
        string xing_ming = "";
        // The "0" default keeps Convert.ToInt32 working if the very first user lookup finds no
        // row.
        string ji_fen = "0";

        for (int jishu = shu_ju_ku_yin_ru_shu_ju_de_qi_shi_wei_zhi; jishu < jie_shu_wei_zhi; jishu++)
        {
            // Only the first three rows of the current page add their nei_rong and hui_fu to
            // shuo_ming, each pair preceded by a comma, so the description starts with ",".
            if (jishu < shu_ju_ku_yin_ru_shu_ju_de_qi_shi_wei_zhi + 3)
            {
                shuo_ming = shuo_ming + "," + dian_ping_biao.Rows[jishu]["nei_rong"].ToString() + "," + dian_ping_biao.Rows[jishu]["hui_fu"].ToString();
                if (shuo_ming.Length > 80)
                {
                    ti_qu_zi_fu(shuo_ming, 80);
                }
            }

            // Product lookup by the review's shang_pin_id, giving the id, name and fa_bu_shi_jian
            // used in the row's links.
            ye = "select top 1 id,sp_ming_cheng,fa_bu_shi_jian from [shang_pin] where id = " + dian_ping_biao.Rows[jishu]["shang_pin_id"].ToString();
            OleDbDataReader shang_pin_dr = shang_pin.OleDbHelper8.GetDataReader(ye);
            if (shang_pin_dr.Read())
            {
                shang_pin_id = shang_pin_dr["id"].ToString();
                sp_ming_cheng = shang_pin_dr["sp_ming_cheng"].ToString();
                fa_bu_shi_jian = shang_pin_dr["fa_bu_shi_jian"].ToString();
            }
            shang_pin_dr.Close();
            shang_pin_dr.Dispose();
            shang_pin.OleDbHelper8.Close();

            //jiao_yi_tu_pian 选择交易照片
            ye = "select top 1 wen_jian_ming,shi_jian from [sp_tu_pian] where tu_pian_lei_xing = 1 and shang_pin_id = " + dian_ping_biao.Rows[jishu]["shang_pin_id"].ToString();
            OleDbDataReader sp_tu_pian_dr = sp_tu_pian.OleDbHelper9.GetDataReader(ye);
            if (sp_tu_pian_dr.Read())
            {
                // The image path is the sp/tu_pian folder, followed by the shi_jian_mu_lu text of
                // the image's shi_jian and then its file name.
                jiao_yi_tu_pian = "../../../../sp/tu_pian" + shi_jian_mu_lu(sp_tu_pian_dr["shi_jian"].ToString()) + sp_tu_pian_dr["wen_jian_ming"].ToString();
            }
            else
            {
                jiao_yi_tu_pian = "../../../../tu_pian/wu_tu.gif";
            }
            sp_tu_pian_dr.Close();
            sp_tu_pian_dr.Dispose();
            sp_tu_pian.OleDbHelper9.Close();
            //获取用户信息

            ye = "select top 1 yong_hu_ming,xing_ming,ji_fen from [yong_hu] where id = " + dian_ping_biao.Rows[jishu]["yong_hu_id"].ToString();
            OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper16.GetDataReader(ye);
            if (yong_hu_dr.Read())
            {
                yong_hu_ming = yong_hu_dr["yong_hu_ming"].ToString();
                xing_ming = yong_hu_dr["xing_ming"].ToString();
                ji_fen = yong_hu_dr["ji_fen"].ToString();
            }
            yong_hu_dr.Close();
            yong_hu_dr.Dispose();
            yong_hu.OleDbHelper16.Close();
            // When xing_ming is empty, the account name yong_hu_ming is shown instead.
            if (xing_ming == "")
            {
                xing_ming = yong_hu_ming;
            }

            // Each review is wrapped in a table row whose class switches between A and V on mouse
            // over and out.
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";

            //开始拼接商品
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<div class=\"m_j_d_p_hang\">";
            // The product link has the same "sp" + shi_jian_mu_lu(fa_bu_shi_jian) + id + ".html"
            // form used in the recent-review block.
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<div class=\"m_j_d_p_h_zuo\"><a href=\"../../../../sp" + shi_jian_mu_lu(fa_bu_shi_jian) + shang_pin_id + ".html\" ><img src=\"" + jiao_yi_tu_pian + "\" width=\"152\" height=\"95\" border=\"0\" alt=\"" + sp_ming_cheng + "\"></a></div>";
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<div class=\"m_j_d_p_h_you\">";
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<div class=\"m_j_d_p_h_y_hang1\">" + xing_ming + " 评价了TA在" + wang_zhan_ming + "买到的 <a href=\"../../../../sp" + shi_jian_mu_lu(fa_bu_shi_jian) + shang_pin_id + ".html\" >" + ti_qu_zi_fu(sp_ming_cheng, 26) + "</a></div>";
            // ji_fen must be integer text, because it is converted once for the image name
            // dj_N.gif and again for the alt text.
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<div class=\"m_j_d_p_h_y_hang2\"><img src=\"../../tu_pian/dj_" + yong_hu_deng_ji(System.Convert.ToInt32(ji_fen)) + ".gif\" border='0' alt=\"会员等级" + yong_hu_deng_ji(System.Convert.ToInt32(ji_fen)) + "\"></a></div>";
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<div class=\"m_j_d_p_h_y_hang3\">" + dian_ping_biao.Rows[jishu]["nei_rong"].ToString() + "</div>";

            //拼接回复内容
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "<div class=\"m_j_d_p_h_y_hang3\"><font color=\"#CC00FF\">" + wang_zhan_ming + "：</font>" + dian_ping_biao.Rows[jishu]["hui_fu"].ToString() + "</div>";
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "</div>";
            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "</div>";


            xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "</td></tr>";

        }
        dian_ping_biao.Dispose();
        // Closes the helper used for the list query; the per-row lookups closed their own helpers
        // inside the loop.
        dian_ping.OleDbHelper15.Close();
        xin_xi_lie_fen_ye[0] = xin_xi_lie_fen_ye[0] + "</table>";

        //------------------分页   fenyeurl主要用于搜索中的分页
        //对全部记录数进行了解析判断并分页


        if (ji_lu_shu > fen_ye_de_shuo_liang)
        {
            xin_xi_lie_fen_ye[1] = xin_xi_lie_fen_ye[1] + "<div class=\"dian_pin_fen_ye\">";
            // fen_ye_lan gets the raw page value, the page size, the record count, the URL
            // template with {$di_ji_ye}, and the constant 8.
            xin_xi_lie_fen_ye[1] = xin_xi_lie_fen_ye[1] + fen_ye_lan(ye_int, fen_ye_de_shuo_liang, ji_lu_shu, fen_ye_url,8);        //.常用分页方法
            xin_xi_lie_fen_ye[1] = xin_xi_lie_fen_ye[1] + "</div>";
        }
        return xin_xi_lie_fen_ye;

    }

    /// <summary>
    /// Builds a "?"-prefixed query string from the current filter properties and replaces or adds
    /// the one named by dang_qian_biao_qian with zhi. Properties equal to "0" are left out, and
    /// '&amp;' is added only between pairs. The properties must already be set by shou_ye: a null
    /// value is not "0", so it would be written as an empty value.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {

        string zhi_zuo_url = "?";//最终返回的地址
        // The separator stays empty until the first pair is written, so the result never starts
        // with "?&".
        string lian_jie_biao_qian = "";//用于分开地址链接的标签隔开

        //大类链接地址
        if (dang_qian_biao_qian != "da_lei")
        {
            if (this.da_lei != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "da_lei=" + this.da_lei;
                lian_jie_biao_qian = "&";
            }
        }
        //子类链接地址
        if (dang_qian_biao_qian != "zi_lei")
        {
            if (this.zi_lei != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "zi_lei=" + this.zi_lei;
                lian_jie_biao_qian = "&";
            }
        }
        //品牌链接地址
        if (dang_qian_biao_qian != "pin_pai")
        {
            if (this.pin_pai != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "pin_pai=" + this.pin_pai;
                lian_jie_biao_qian = "&";
            }
        }
        //功效链接地址
        if (dang_qian_biao_qian != "gong_xiao")
        {
            if (this.gong_xiao != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "gong_xiao=" + this.gong_xiao;
                lian_jie_biao_qian = "&";
            }
        }
        //展开子类链接地址
        if (dang_qian_biao_qian != "zhan_kai_zi_lei")
        {
            if (this.zhan_kai_zi_lei != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "zhan_kai_zi_lei=" + this.zhan_kai_zi_lei;
                lian_jie_biao_qian = "&";
            }
        }

        //子类更多链接地址
        if (dang_qian_biao_qian != "zi_lei_geng_duo")
        {
            if (this.zi_lei_geng_duo != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "zi_lei_geng_duo=" + this.zi_lei_geng_duo;
                lian_jie_biao_qian = "&";
            }
        }
        //品牌点击收起链接地址
        if (dang_qian_biao_qian != "pin_pai_geng_duo")
        {
            if (this.pin_pai_geng_duo != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "pin_pai_geng_duo=" + this.pin_pai_geng_duo;
                lian_jie_biao_qian = "&";
            }
        }
        //功效更多链接地址
        if (dang_qian_biao_qian != "gong_xiao_geng_duo")
        {
            if (this.gong_xiao_geng_duo != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "gong_xiao_geng_duo=" + this.gong_xiao_geng_duo;
                lian_jie_biao_qian = "&";
            }
        }
        //排序链接地址
        if (dang_qian_biao_qian != "pai_xu")
        {
            if (this.pai_xu != "0")
            {
                zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "pai_xu=" + this.pai_xu;
                lian_jie_biao_qian = "&";
            }
        }
        //最终生成////----------------------------------------------


        //当前变化栏是分页
        if (dang_qian_biao_qian == "ye")
        {
            zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "ye=" + zhi;
            lian_jie_biao_qian = "&";

        }
        //大类链接地址
        if (dang_qian_biao_qian == "da_lei")
        {
            zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "da_lei=" + zhi;
            lian_jie_biao_qian = "&";
        }
        //子类链接地址
        if (dang_qian_biao_qian == "zi_lei")
        {
            zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "zi_lei=" + zhi;
            lian_jie_biao_qian = "&";
        }
        //品牌链接地址
        if (dang_qian_biao_qian == "pin_pai")
        {
            zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "pin_pai=" + zhi;
            lian_jie_biao_qian = "&";
        }
        //功效链接地址
        if (dang_qian_biao_qian == "gong_xiao")
        {
            zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "gong_xiao=" + zhi;
            lian_jie_biao_qian = "&";
        }
        //功效链接地址
        if (dang_qian_biao_qian == "gong_xiao")
        {
            zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "gong_xiao=" + zhi;
            lian_jie_biao_qian = "&";
        }
        //排序链接地址
        if (dang_qian_biao_qian == "pai_xu")
        {
            zhi_zuo_url = zhi_zuo_url + lian_jie_biao_qian + "pai_xu=" + zhi;
            lian_jie_biao_qian = "&";
        }
        return zhi_zuo_url;


    }




}
