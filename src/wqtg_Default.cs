/*
 * Builds the wqtg listing page as one HTML string and caches it as a file under the channel's
 * huan_cun folder. zhu_kong is the entry point: it names the cache file after the query string,
 * then either serves the stored copy or calls shou_ye to rebuild the page and write it back.
 * shou_ye joins three template files and fills their {$...} tokens section by section, using many
 * OleDb queries. It first copies the request parameters into the class properties, which
 * zhi_zuo_url and the list builder read later, so that copying must happen first.
 * xin_xi_lie_biao_fen_ye returns the product grid and the pager, and also appends product names to
 * the inherited shuo_ming that shou_ye inserts afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CBF.Common;

public partial class wqtg_Default : PublicClass
{
	/// <summary>
	/// Shared file helper. shou_ye uses it to read the template pieces, and zhu_kong uses it to
	/// read or write the cached page. Each call takes a backslash-rooted directory and a file name
	/// as separate arguments.
	/// </summary>
	FileOper fo = new FileOper();



    #region 属性

    /// <summary>
    /// Backing fields for the request state exposed below. Each is a string, and "0" is the value
    /// shou_ye and zhi_zuo_url treat as a filter or flag that is not set.
    /// </summary>
    private string _ye;
    private string _keywords;
    private string _sql;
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
    private string _guan_jian_ci;

    /// <summary>
    /// shou_ye fills these from the request before it builds any section, and zhi_zuo_url reads
    /// them to rebuild links. zhi_zuo_url therefore only returns the current state after shou_ye
    /// has set these properties.
    /// </summary>
    public string ye { get { return _ye; } set { _ye = value; } }
    public string keywords { get { return _keywords; } set { _keywords = value; } }
    public string sql { get { return _sql; } set { _sql = value; } }  //sql指令
    public string da_lei { get { return _da_lei; } set { _da_lei = value; } }
    public string zi_lei { get { return _zi_lei; } set { _zi_lei = value; } }
    public string pin_pai { get { return _pin_pai; } set { _pin_pai = value; } }
    public string gong_xiao { get { return _gong_xiao; } set { _gong_xiao = value; } }
    public string zhan_kai_zi_lei { get { return _zhan_kai_zi_lei; } set { _zhan_kai_zi_lei = value; } }
    public string zi_lei_geng_duo { get { return _zi_lei_geng_duo; } set { _zi_lei_geng_duo = value; } }
    public string pin_pai_geng_duo { get { return _pin_pai_geng_duo; } set { _pin_pai_geng_duo = value; } }
    public string gong_xiao_geng_duo { get { return _gong_xiao_geng_duo; } set { _gong_xiao_geng_duo = value; } }
    public string pai_xu { get { return _pai_xu; } set { _pai_xu = value; } }
    public string xiang_xi_ci { get { return _xiang_xi_ci; } set { _xiang_xi_ci = value; } }
    public string guan_jian_ci { get { return _guan_jian_ci; } set { _guan_jian_ci = value; } }

    #endregion

    #region 控制台
    /// <summary>
    /// Returns the finished page for the current request. The cache file is named after the query
    /// string, so each distinct set of parameters gets its own file in the channel's huan_cun
    /// folder, and a request with no query string shares the file Default.html.
    /// </summary>
    public string zhu_kong()
    {


        #region 页面静态化公共设置段
        //平道目录名
        ping_dao_mu_lu_ming = "wqtg";
        //平道名
        ping_dao_ming = "往期折扣";
        //从地址栏获取当前页面名并保存成静态文件名
        string huan_cun_wen_jian_ming = Request.Url.AbsoluteUri;
        // Replacing ".aspx?" with a star and comparing the result detects a query string, and the
        // split then keeps the text after it. For example, ".../Default.aspx?da_lei=3&ye=2" yields
        // "da_lei=3&ye=2", which liu_zi_mu_he_shu_zi turns into the file name. A star that is
        // already in the query cuts the kept text short at that point.
        if (huan_cun_wen_jian_ming.Replace(".aspx?", "*") != huan_cun_wen_jian_ming)
        {
            //如果有参数数id参数
            huan_cun_wen_jian_ming = liu_zi_mu_he_shu_zi(huan_cun_wen_jian_ming.Replace(".aspx?", "*").Split('*')[1]);
        }
        else
        {
            //网站不可修改的十个参数需要静态化的页面
            huan_cun_wen_jian_ming = "Default";
        }

        //获取信迅txt配置的变量
        string[] gen_xin_shi_jian = gen_xin_txt;
        //静态化文件保存的超时分钟数
        int shi_chang = System.Convert.ToInt32(gen_xin_shi_jian[0]);
        //静态化文件保存的超时天数
        int dan_wei = System.Convert.ToInt32(gen_xin_shi_jian[1]);

        //删除指定时间前的静态化文件
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(shi_chang, dan_wei, "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\");


        //静态化文件保存路径
        string wen_jian_lu_jing = "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\";
        //静态化文件保存文件名
        string wen_jian_ming = huan_cun_wen_jian_ming + ".html";
        //查看文件已保存有多少时间了
        int yi_guo_shi_chang = xiu_gai_duo_jiu(dan_wei, wen_jian_lu_jing + wen_jian_ming);
        // gen_xin_txt must supply at least two integer strings, or the conversions above throw.
        // The first is the age limit, and the second is the unit passed both to the cleanup and to
        // xiu_gai_duo_jiu. The freshness window is symmetric around zero: with shi_chang 5 it runs
        // from -4 to 4, so an elapsed value of 5 or -5 triggers a rebuild.
        int shang_xian = shi_chang - 1;
        int xia_xian = -(shi_chang - 1);
        // With shi_chang 1 both bounds are 0, so the cached copy is served only when
        // xiu_gai_duo_jiu reports exactly 0, and any other value rebuilds the page.
        if (shi_chang == 1) { xia_xian = 0; }

        //查看文件已保存有多少时间了
        if ((yi_guo_shi_chang > shang_xian) || (yi_guo_shi_chang < xia_xian))
        {
            //文件修改时间超过设定时间，就显示数据库对应信息，并同时重新静态化。
            //读取要保存的页面信息
            pageStr = shou_ye();
            // A failed write is ignored. The page is still returned from the freshly built
            // pageStr, and the old or missing file simply goes through the same age check on the
            // next request.
            try
            {
                //保存显示页面内容到静态化文件
                fo.writeOneFile(wen_jian_lu_jing, wen_jian_ming, pageStr);
            }
            catch (Exception)
            {
            }
        }
        else
        {
            //文件修改时间未超过设定时间，显示静态化文件。
            //读静态化文件内容，再显示。。。
            pageStr = fo.readOneFile(wen_jian_lu_jing, wen_jian_ming);
        }



        //防盗链
        pageStr = pageStr + fang_dao_ban("no", "yes");
        #endregion
       






        // The fang_dao_ban output is appended after the cache step. It is therefore never written
        // into the cached file, and it is added again on every request, whether the body came from
        // the cache or from shou_ye.
        return pageStr;
    }
    #endregion

    #region 首页
    ///<Summary>
    ///首页
    ///</Summary>
    public string shou_ye()
    {
        //读头部
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        //读首页内容
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\shou_ye\\", "Default.html");
        //读尾部
        pageStr = pageStr + fo.readOneFile("\\mo_ban\\", "wei.html");
         
        //获取跳转过来时，带的参数
        this.da_lei = zheng_shu_can_shu(get_url_or_form_zhi("da_lei", "0"));
        // da_lei above and these three filter ids pass through zheng_shu_can_shu, so non-numeric
        // or out-of-range input becomes "0" and numbers are normalised ("007" becomes "7"). These
        // normalised strings are what later gets concatenated into the SQL filters and link URLs.
        // Each read passes "0" as its second argument, matching the "0" that means not set
        // throughout the class.
        this.zi_lei = zheng_shu_can_shu(get_url_or_form_zhi("zi_lei", "0"));
        this.pin_pai = zheng_shu_can_shu(get_url_or_form_zhi("pin_pai", "0"));
        this.gong_xiao = zheng_shu_can_shu(get_url_or_form_zhi("gong_xiao", "0"));
        // ye is stored here, but the list builder reads Request.QueryString["ye"] directly, and
        // zhi_zuo_url only writes a page number when it is given one as an argument.
        this.ye = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("ye", "0"));
        this.zhan_kai_zi_lei = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zhan_kai_zi_lei", "0"));
        this.zi_lei_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zi_lei_geng_duo", "0"));
        this.pin_pai_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pin_pai_geng_duo", "0"));
        this.gong_xiao_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("gong_xiao_geng_duo", "0"));
        this.pai_xu = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pai_xu", "0"));
        // guan_jian_ci stays raw here because each place that uses it encodes it differently. The
        // search doubles its single quotes, the title HTML-encodes it, and zhi_zuo_url URL-encodes
        // it.
        this.guan_jian_ci = get_url_or_form_zhi("guan_jian_ci", "0");




        #region  文字，图片链接
        //获取公司名称
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Reads the settings row with id 1 from guang_li_yuan. The Read result is not checked, so
        // that row must exist for the column reads that follow.
        OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        guang_li_yuan_dr.Read();

        // Each settings value passes through huan_yuan_te_shu_fu_hao before replacing its token,
        // except yun_fei and mian_yun_fei, which are inserted as stored.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString()));
        // dian_hua2 and dian_hua3 always get a " - " prefix, so an empty phone column still leaves
        // the separator in the page.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));
        // Kept in a local because the chat badges and the buyer comment lines below reuse the site
        // name after its token has been replaced.
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString())); ;
        string yun_fei = guang_li_yuan_dr["yun_fei"].ToString();
        string mian_yun_fei = guang_li_yuan_dr["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));



        //QQ
        if (guang_li_yuan_dr["qq1"].ToString() != "")
        {
            // When qq1 has text, that value is placed twice in the output: once in an external
            // link and once in its badge image, with the site name as alt and title. An empty
            // column removes the token entirely, and qq2 and qq3 follow the same rule.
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

        //服务范围
        string tiao_jian = "";
        // The service-range block is only built when the column has text. Otherwise the token
        // becomes empty text rather than an empty div.
        if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
        {
            tiao_jian = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        //替换
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", tiao_jian);


        //关本guang_li_yuan_dr
        guang_li_yuan_dr.Close();
        // Each query section ends by closing its reader, disposing it, and then calling Close on
        // the table's helper. guang_li_yuan.OleDbHelper2 is used again later for both friend-link
        // rows.
        guang_li_yuan_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        //------------------------------------------------------

        #endregion

        #region 商品大类  大类筛选  begin
        string da_lei_biao_qian = "";
        int da_lei_ji_shu;

        sql = "select id,fen_lei_ming from [da_lei] order by id asc";
        OleDbDataReader da_lei_dr = global::da_lei.OleDbHelper4.GetDataReader(sql);

        // da_lei_ji_shu only marks the first row, so the link for all items is written once, just
        // before the first da_lei row. When the da_lei table returns no rows, nothing at all is
        // written for this token.
        da_lei_ji_shu = 0;
        while (da_lei_dr.Read())
        {
            if (da_lei_ji_shu == 0)
            {
                // The all-items link gets the same highlighted markup, with the nested
                // c_d_d_l_y_s2_nei div, as a selected row, and it gets it only when no da_lei is
                // selected.
                if (this.da_lei == "0")
                {
                    da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                }
                else
                {
                    da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }

            // The selected da_lei is compared as text with each row id, so the normalised value
            // from zheng_shu_can_shu is what matches. These links carry only da_lei, so choosing
            // one drops every other filter and flag.
            if (this.da_lei == da_lei_dr["id"].ToString())
            {
                da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div></div>";
            }
            else
            {
                da_lei_biao_qian = da_lei_biao_qian + "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            da_lei_ji_shu++;
        }
        da_lei_dr.Close();
        da_lei_dr.Dispose();
        global::da_lei.OleDbHelper4.Close();

        //------------------------------------------------------
        //构造模板标签内容
        pageStr = pageStr.Replace("{$da_lei_biao_qian}", da_lei_biao_qian);

        #endregion

        #region 品牌筛选 begin

        string shai_xuan_tiao_jian;

        string pp_you_geng_duo = "";

        shai_xuan_tiao_jian = " ";
        // shai_xuan_tiao_jian limits pin_pai, zi_lei and gong_xiao to rows whose
        // shang_ji_fen_lei_id equals the selected da_lei. Its surrounding spaces matter: each
        // query places it directly between the table name and "order by", so the default single
        // space keeps "[pin_pai] order by" valid.
        if (this.da_lei != "0")
        {
            shai_xuan_tiao_jian = " where shang_ji_fen_lei_id = " + this.da_lei + " ";
        }


        string pp_biao_qian1 = "";
        string pp_biao_qian_geng_duo = "";
        // Two copies of the pin_pai row are built: a short one with id pp_a1 and a full one with
        // id pp_b1, and these inline styles decide which starts hidden. Only the exact value "ok"
        // in pin_pai_geng_duo makes the full copy visible; any other value keeps it hidden.
        string pp_geng_duo_yang_shi = "style=\"display: none;\"";//防止了输入网址能查看更多
        string pp_shou_qi_yang_shi = "";
        if (pin_pai_geng_duo == "ok")
        {
            pp_shou_qi_yang_shi = "style=\"display: none;\"";
            pp_geng_duo_yang_shi = "";
        }

        //----------------先手动构造表头-------------------------
        //手工构造一行
        //构造标题
        string pp_biao_tou1 = "";
        //用一个自定义标签做标记，使两块同时显示，显示更多和收缩能同到使用
        pp_biao_tou1 = pp_biao_tou1 + "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + pp_shou_qi_yang_shi + ">";
        //类型名
        pp_biao_tou1 = pp_biao_tou1 + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        //放分类名的层
        //浮动类
        pp_biao_tou1 = pp_biao_tou1 + "<div class=\"c_d_z_l_h_zhong\">";


        //----------------实现可以弹出查看更多效果-------------------------
        //用于装载查看更多部份的内容
        string pp_biao_tou1_geng_duo = "";
        //用一个自定义标签做标记，使两块同时显示，显示更多和收缩能同到使用
        pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + pp_geng_duo_yang_shi + ">";
        //类型名
        pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        //放分类名的层
        //浮动类
        pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong\">";


        // pp_ming_lei_ji concatenates every name seen so far, so its Length is the running
        // character count that limits the short copy. pp_ming_ben_hang counts the names in the
        // current line of the full copy, and pp_huan_hang_shu records whether the first line break
        // has already happened.
        string pp_ming_lei_ji = "";
        string pp_ming_ben_hang = "";
        int pp_huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [pin_pai]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader pin_pai_dr = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        // A row enters the short copy only while the names before it total fewer than 52
        // characters, checked before its own name is added. With four names of 20 characters, the
        // first three enter (at totals 0, 20 and 40), and the fourth sees 60, so it is left out
        // and pp_you_geng_duo becomes "ok". The full copy takes every row.
        while (pin_pai_dr.Read())
        {

            //52
            if (pp_ming_lei_ji.Length < 52)
            {
                if (this.pin_pai == pin_pai_dr["id"].ToString())
                {
                    // Short-copy links add zhan_kai_zi_lei=ok but not pin_pai_geng_duo, so the
                    // reloaded page shows the short copy again.
                    pp_biao_tou1 = pp_biao_tou1 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    pp_biao_tou1 = pp_biao_tou1 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                //实现可以弹出查看更多效果
                pp_you_geng_duo = "ok";
            }
            if (this.pin_pai == pin_pai_dr["id"].ToString())
            {
                // Full-copy links also add pin_pai_geng_duo=ok, so after the reload the full copy
                // is the one left visible, with the chosen brand highlighted.
                pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }

            //--------------把原来的一行变为二行显示------begin---------
            if ((pp_ming_ben_hang.Length > 52) && (pp_huan_hang_shu == 0))
            {
                // The full copy is split into lines. The first break comes once the names before
                // the current one exceed 52 characters, and later breaks come at 62. Each break
                // closes the open div and opens a c_d_z_l_h_zhong2 div. With three names of 30
                // characters, the third row sees 60, so the break follows its markup, and its 30
                // characters start the next line's count.
                pp_huan_hang_shu = pp_huan_hang_shu + 1;
                pp_ming_ben_hang = "";
                pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "</div>";
                pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            // After the first break resets the counter, this test cannot also pass in the same
            // pass through the loop, so at most one break is added per row.
            if (pp_ming_ben_hang.Length > 62)
            {
                pp_ming_ben_hang = "";
                pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "</div>";
                pp_biao_tou1_geng_duo = pp_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            //--------------把原来的一行变为二行显示------end---------
            pp_ming_lei_ji = pp_ming_lei_ji + pin_pai_dr["fen_lei_ming"].ToString();
            pp_ming_ben_hang = pp_ming_ben_hang + pin_pai_dr["fen_lei_ming"].ToString();
        }
        pin_pai_dr.Close();
        pin_pai_dr.Dispose();
        global::pin_pai.OleDbHelper6.Close();

        //====做为缓冲
        pp_biao_qian1 = pp_biao_tou1 + "</div>";

        // The more link appears only when some row was left out of the short copy. Its argument
        // '1' matches the digit in pp_a1 and pp_b1, and the zi_lei and gong_xiao sections pass '2'
        // and '3' in the same way.
        if (pp_you_geng_duo == "ok")
        {
            pp_biao_qian1 = pp_biao_qian1 + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }
        pp_biao_qian1 = pp_biao_qian1 + "</div>";


        // The full copy always ends with the collapse link, even when every row already fits in
        // the short copy.
        pp_biao_qian_geng_duo = pp_biao_tou1_geng_duo + "</div>";
        pp_biao_qian_geng_duo = pp_biao_qian_geng_duo + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";
        pp_biao_qian_geng_duo = pp_biao_qian_geng_duo + "</div>";


        //构造模板标签内容
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", pp_biao_qian1 + pp_biao_qian_geng_duo);

        #endregion

        #region 子类筛选 begin
        // The zi_lei row repeats the pin_pai construction with ids pp_a2 and pp_b2,
        // zi_lei_geng_duo as the expand flag and '2' in the script calls. It also uses
        // shai_xuan_tiao_jian, so zi_lei rows are filtered by the same shang_ji_fen_lei_id.
        string zl_you_geng_duo = "";

        string zl_biao_qian1 = "";
        string zl_biao_qian_geng_duo = "";
        string zl_geng_duo_yang_shi = "style=\"display: none;\"";//防止了输入网址能查看更多
        string zl_shou_qi_yang_shi = "";
        if (zi_lei_geng_duo == "ok")
        {
            zl_shou_qi_yang_shi = "style=\"display: none;\"";
            zl_geng_duo_yang_shi = "";
        }

        //----------------先手动构造表头-------------------------
        //手工构造一行
        //构造标题
        string zl_biao_tou1 = "";
        //用一个自定义标签做标记，使两块同时显示，显示更多和收缩能同到使用
        zl_biao_tou1 = zl_biao_tou1 + "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + zl_shou_qi_yang_shi + ">";
        //类型名
        zl_biao_tou1 = zl_biao_tou1 + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        //放分类名的层
        //浮动类
        zl_biao_tou1 = zl_biao_tou1 + "<div class=\"c_d_z_l_h_zhong\">";

        //----------------实现可以弹出查看更多效果-------------------------
        //用于装载查看更多部份的内容
        string zl_biao_tou1_geng_duo = "";
        //用一个自定义标签做标记，使两块同时显示，显示更多和收缩能同到使用
        zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + zl_geng_duo_yang_shi + ">";
        //类型名
        zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        //放分类名的层
        //浮动类
        zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong\">";

        string zl_ming_lei_ji = "";
        string zl_ming_ben_hang = "";
        int zl_huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [zi_lei]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader zi_lei_dr = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        // Same rules as pin_pai: the short copy takes rows while the earlier names total under 52
        // characters, and the full copy takes every row, breaking first after 52 characters and
        // then after 62.
        while (zi_lei_dr.Read())
        {
            //52
            if (zl_ming_lei_ji.Length < 52)
            {
                if (this.zi_lei == zi_lei_dr["id"].ToString())
                {
                    zl_biao_tou1 = zl_biao_tou1 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    zl_biao_tou1 = zl_biao_tou1 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                //实现可以弹出查看更多效果
                zl_you_geng_duo = "ok";
            }
            if (this.zi_lei == zi_lei_dr["id"].ToString())
            {
                // Full-copy links add zi_lei_geng_duo=ok so that the expanded block stays visible
                // after the reload. Like every filter link here, they keep only da_lei from the
                // other filters.
                zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }


            //--------------把原来的一行变为二行显示------begin---------
            if ((zl_ming_ben_hang.Length > 52) && (zl_huan_hang_shu == 0))
            {
                zl_huan_hang_shu = zl_huan_hang_shu + 1;
                zl_ming_ben_hang = "";
                zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "</div>";
                zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            if (zl_ming_ben_hang.Length > 62)
            {
                zl_ming_ben_hang = "";
                zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "</div>";
                zl_biao_tou1_geng_duo = zl_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            //--------------把原来的一行变为二行显示------end---------
            zl_ming_lei_ji = zl_ming_lei_ji + zi_lei_dr["fen_lei_ming"].ToString();
            zl_ming_ben_hang = zl_ming_ben_hang + zi_lei_dr["fen_lei_ming"].ToString();
        }
        zi_lei_dr.Close();
        zi_lei_dr.Dispose();
        global::zi_lei.OleDbHelper5.Close();

        //====做为缓冲
        zl_biao_qian1 = zl_biao_tou1 + "</div>";

        if (zl_you_geng_duo == "ok")
        {
            zl_biao_qian1 = zl_biao_qian1 + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }
        zl_biao_qian1 = zl_biao_qian1 + "</div>";


        zl_biao_qian_geng_duo = zl_biao_tou1_geng_duo + "</div>";
        zl_biao_qian_geng_duo = zl_biao_qian_geng_duo + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";
        zl_biao_qian_geng_duo = zl_biao_qian_geng_duo + "</div>";


        //构造模板标签内容
        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", zl_biao_qian1 + zl_biao_qian_geng_duo);

        #endregion

        #region 功效筛选 begin

        // The gong_xiao row is the third copy of the same construction, with ids pp_a3 and pp_b3,
        // gong_xiao_geng_duo as the expand flag and '3' in the script calls.
        string gx_you_geng_duo = "";

        string gx_biao_qian1 = "";
        string gx_biao_qian_geng_duo = "";
        string gx_geng_duo_yang_shi = "style=\"display: none;\"";//防止了输入网址能查看更多
        string gx_shou_qi_yang_shi = "";
        if (gong_xiao_geng_duo == "ok")
        {
            gx_shou_qi_yang_shi = "style=\"display: none;\"";
            gx_geng_duo_yang_shi = "";
        }

        //----------------先手动构造表头-------------------------
        //手工构造一行
        //构造标题
        string gx_biao_tou1 = "";
        //用一个自定义标签做标记，使两块同时显示，显示更多和收缩能同到使用
        gx_biao_tou1 = gx_biao_tou1 + "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + gx_shou_qi_yang_shi + ">";
        //类型名
        gx_biao_tou1 = gx_biao_tou1 + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        //放分类名的层
        //浮动类
        gx_biao_tou1 = gx_biao_tou1 + "<div class=\"c_d_z_l_h_zhong\">";

        //----------------实现可以弹出查看更多效果-------------------------
        //用于装载查看更多部份的内容
        string gx_biao_tou1_geng_duo = "";
        //用一个自定义标签做标记，使两块同时显示，显示更多和收缩能同到使用
        gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + gx_geng_duo_yang_shi + ">";
        //类型名
        gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        //放分类名的层
        //浮动类
        gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong\">";


        string gx_ming_lei_ji = "";
        string gx_ming_ben_hang = "";
        int gx_huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [gong_xiao]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader gong_xiao_dr = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        // The length counters and line-break thresholds are the same as in the pin_pai and zi_lei
        // rows, with names from gong_xiao filtered by the selected da_lei.
        while (gong_xiao_dr.Read())
        {
            //52
            if (gx_ming_lei_ji.Length < 52)
            {
                if (this.gong_xiao == gong_xiao_dr["id"].ToString())
                {
                    gx_biao_tou1 = gx_biao_tou1 + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    gx_biao_tou1 = gx_biao_tou1 + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                //实现可以弹出查看更多效果
                gx_you_geng_duo = "ok";
            }
            if (this.gong_xiao == gong_xiao_dr["id"].ToString())
            {
                // Full-copy links add gong_xiao_geng_duo=ok so that the expanded gong_xiao block
                // is the one shown after the reload.
                gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }


            //--------------把原来的一行变为二行显示------begin---------
            if ((gx_ming_ben_hang.Length > 52) && (gx_huan_hang_shu == 0))
            {
                gx_huan_hang_shu = gx_huan_hang_shu + 1;
                gx_ming_ben_hang = "";
                gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "</div>";
                gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }

            if (gx_ming_ben_hang.Length > 62)
            {
                gx_ming_ben_hang = "";
                gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "</div>";
                gx_biao_tou1_geng_duo = gx_biao_tou1_geng_duo + "<div class=\"c_d_z_l_h_zhong2\">";
            }
            //--------------把原来的一行变为二行显示------end---------
            gx_ming_lei_ji = gx_ming_lei_ji + gong_xiao_dr["fen_lei_ming"].ToString();
            gx_ming_ben_hang = gx_ming_ben_hang + gong_xiao_dr["fen_lei_ming"].ToString();
        }
        gong_xiao_dr.Close();
        gong_xiao_dr.Dispose();
        global::gong_xiao.OleDbHelper7.Close();

        //====做为缓冲
        gx_biao_qian1 = gx_biao_tou1 + "</div>";



        if (gx_you_geng_duo == "ok")
        {
            gx_biao_qian1 = gx_biao_qian1 + "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }
        gx_biao_qian1 = gx_biao_qian1 + "</div>";


        gx_biao_qian_geng_duo = gx_biao_tou1_geng_duo + "</div>";
        gx_biao_qian_geng_duo = gx_biao_qian_geng_duo + "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";
        gx_biao_qian_geng_duo = gx_biao_qian_geng_duo + "</div>";


        //构造模板标签内容
        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", gx_biao_qian1 + gx_biao_qian_geng_duo);

        #endregion

        #region 按分类 收起更多
        string zhan_kai_zi_lei_biao_qian = "";
        // Every filter link above sets zhan_kai_zi_lei=ok, and when it is "ok" an inline script is
        // placed at this token. The script flips the display of elements a1007, b1007 and c1007:
        // if the first is visible, it is hidden and the other two are shown; otherwise the reverse
        // happens. Without the flag, the token becomes empty.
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


        #endregion

        #region 商品排序开始
        //查询条件
        string cha_xun = "";
        //查询起始工作
        string mo_ren_tiao_jian = " where zhuang_tai = 0 ";



        //如果不等于0,就是用户不点
        if (this.da_lei != "0")
        {
            //给查询条件设置值
            cha_xun = cha_xun + mo_ren_tiao_jian + " and da_lei = " + this.da_lei;
            //下次不为零时，再种街
            mo_ren_tiao_jian = "";
            //构造词组
            xiang_xi_ci = da_lei_ming(this.da_lei);

        }

        //如果不等于0,就是用户不点
        if (this.zi_lei != "0")
        {
            //给查询条件设置值
            cha_xun = cha_xun + mo_ren_tiao_jian + " and zi_lei = " + this.zi_lei;
            //下次不为零时，再种街
            mo_ren_tiao_jian = "";
            //构造词组
            xiang_xi_ci = zi_lei_ming(this.zi_lei);
        }

        //如果不等于0,就是用户不点
        if (this.pin_pai != "0")
        {
            //给查询条件设置值
            cha_xun = cha_xun + mo_ren_tiao_jian + " and pin_pai = " + this.pin_pai;
            //下次不为零时，再种街
            mo_ren_tiao_jian = "";

            //构造词组
            xiang_xi_ci = pin_pai_ming(this.pin_pai);
        }

        //如果不等于0,就是用户不点
        if (this.gong_xiao != "0")
        {
            //给查询条件设置值
            cha_xun = cha_xun + mo_ren_tiao_jian + " and gong_xiao = " + this.gong_xiao;

            //下次不为零时，再种街
            mo_ren_tiao_jian = "";

            //构造词组
            xiang_xi_ci = gong_xiao_ming(this.gong_xiao);
        }


        //如果不等于0,就是用户点过了
        if (guan_jian_ci != "0")
        {
            // Doubling single quotes is how a quote is written inside an SQL string literal, so an
            // input of O'Neil becomes O''Neil inside each LIKE pattern. The keyword is matched
            // anywhere in cai_zhi, chan_di, sp_ming_cheng or shuo_ming. Because each active filter
            // before this overwrote xiang_xi_ci, the keyword wins when it is present.
            string guan_jian_ci_sql = guan_jian_ci.Replace("'", "''");
            //给查询条件设置值
            cha_xun = cha_xun + mo_ren_tiao_jian + " and (cai_zhi like '%" + guan_jian_ci_sql + "%' or chan_di like '%" + guan_jian_ci_sql + "%' or sp_ming_cheng like '%" + guan_jian_ci_sql + "%' or shuo_ming like '%" + guan_jian_ci_sql + "%')";

            //下次不为零时，再种街
            mo_ren_tiao_jian = "";

            //构造词组
            xiang_xi_ci = System.Web.HttpUtility.HtmlEncode(guan_jian_ci);
        }


        //获取传过来的排序参数
        this.pai_xu = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pai_xu", "0"));
        //定义分页排序默认为时间。
        if (cha_xun == "")
        {
            // mo_ren_tiao_jian is written only with the first active condition and then cleared,
            // so the clause always starts with where zhuang_tai = 0. For da_lei 3 and pin_pai 7
            // the result is " where zhuang_tai = 0  and da_lei = 3 and pin_pai = 7". With no
            // conditions, the default clause is used alone here.
            cha_xun = mo_ren_tiao_jian;
        }

        // Sorting defaults to fa_bu_shi_jian descending. pai_xu values "1" to "6" choose a column
        // and direction from fixed literals, and any other value, including "0", keeps the
        // default, so "5" and the default produce the same order.
        string an_zhao_shen_me_pai_xu = "fa_bu_shi_jian";
        string pai_xu_fang_shi = "desc";


        switch (this.pai_xu)
        {
            //最新
            case "1":
                an_zhao_shen_me_pai_xu = "id";
                pai_xu_fang_shi = "desc";
                break;
            //人气
            case "2":
                an_zhao_shen_me_pai_xu = "liu_lan_ci_shu";
                pai_xu_fang_shi = "desc";
                break;
            //价格低到高
            case "3":
                an_zhao_shen_me_pai_xu = "xian_jia";
                pai_xu_fang_shi = "asc";
                break;
            //价格高到低
            case "4":
                an_zhao_shen_me_pai_xu = "xian_jia";
                pai_xu_fang_shi = "desc";
                break;
            //时间
            case "5":
                an_zhao_shen_me_pai_xu = "fa_bu_shi_jian";
                pai_xu_fang_shi = "desc";
                break;
            //购买人数
            case "6":
                an_zhao_shen_me_pai_xu = "gou_mai_ren_shu";
                pai_xu_fang_shi = "desc";
                break;
        }


        //------------------
        //构造一个选择排序方法
        string shang_pin_pai_xu_biao_qian = "";

        // The display names and values are paired by index, and value n selects case n of the
        // switch above. The entry equal to the current pai_xu gets the highlighted class.
        string[] pai_xu_ming = { "最新", "人气", "价格低到高", "价格高到低", "时间", "购买人数" };
        string[] pai_xu_zhi = { "1", "2", "3", "4", "5", "6" };

        //循环构造一个选择排序方法
        for (int xu_hao = 0; xu_hao < pai_xu_zhi.Length; xu_hao++)
        {
            if (pai_xu == pai_xu_zhi[xu_hao])
            {
                // zhi_zuo_url keeps every other active parameter but writes no page number for a
                // pai_xu link, so changing the sort always returns to the first page.
                shang_pin_pai_xu_biao_qian = shang_pin_pai_xu_biao_qian + "<div class=\"p_x_h_z_bei_dian\"><a title=\"浏览" + pai_xu_ming[xu_hao] + "\" href=\"" + zhi_zuo_url("pai_xu", pai_xu_zhi[xu_hao]) + "\">" + pai_xu_ming[xu_hao] + "</a></div>";
            }
            else
            {
                shang_pin_pai_xu_biao_qian = shang_pin_pai_xu_biao_qian + "<div class=\"p_x_h_z_dai_dian\"><a title=\"点击浏览" + pai_xu_ming[xu_hao] + "\" href=\"" + zhi_zuo_url("pai_xu", pai_xu_zhi[xu_hao]) + "\">" + pai_xu_ming[xu_hao] + "</a></div>";
            }
        }





        //构造模板标签内容
        pageStr = pageStr.Replace("{$shang_pin_pai_xu_biao_qian}", shang_pin_pai_xu_biao_qian);
        #endregion

        #region 商品列表分页
        //构造信息列表
        string[] xin_xi_lie_biao = xin_xi_lie_biao_fen_ye(cha_xun, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, zhi_zuo_url("ye", "{$di_ji_ye}"));
        //构造模板标签内容
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao[0]);
        // The list call above passes zhi_zuo_url("ye", "{$di_ji_ye}"), for example
        // "?da_lei=3&ye={$di_ji_ye}", as the pager's link pattern. The second element is empty
        // when at most 10 rows matched, so the pager token is then removed.
        pageStr = pageStr.Replace("{$fen_ye_lan}", xin_xi_lie_biao[1]);
        #endregion

        #region 上面广告
        string shang_mian_guang_gao = "";
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 1";
        OleDbDataReader shang_mian_guang_gao_dr = guang_gao.OleDbHelper13.GetDataReader(sql);
        // Only the first row with guang_gao_wei_zhi 1 is used. When there is none, the banner
        // token becomes empty.
        if (shang_mian_guang_gao_dr.Read())
        {
            // The banner image is drawn at a fixed 980 by 100 from the admin upload folder by file
            // name, with guang_gao_ming as its alt text.
            shang_mian_guang_gao = shang_mian_guang_gao + "<a href=\"" + shang_mian_guang_gao_dr["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + shang_mian_guang_gao_dr["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + shang_mian_guang_gao_dr["guang_gao_gif"].ToString() + "\" alt=\"" + shang_mian_guang_gao_dr["guang_gao_ming"].ToString() + "\" width=\"980\" height=\"100\" border=\"0\"></a>";
        }
        shang_mian_guang_gao_dr.Close();
        shang_mian_guang_gao_dr.Dispose();
        guang_gao.OleDbHelper13.Close();

        //构造模板标签内容
        pageStr = pageStr.Replace("{$shang_mian_guang_gao}", shang_mian_guang_gao);

        #endregion

        #region 左上角导航
        // The top bar receives the fixed value "1" whatever filters are active, so every variant
        // of this page renders the same navigation state.
        string d_d_hang = "1";//1为首页
        //顶部导航条代码传值，并构造顶部导航条
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(d_d_hang));
        #endregion

        #region 首页flash图片
        string shou_ye_zhong_fu_gif = "";
        string shou_ye_zhong_fu_link = "";
        string ti_shi_zi_fu = "";

        //执行查询字符串
        sql = "select top 12 guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        OleDbDataReader gun_dong_guang_gao_dr = guang_gao.OleDbHelper13.GetDataReader(sql);
        // Up to 12 rows with guang_gao_wei_zhi 2 become three pipe-separated lists kept in the
        // same order, so the nth image, link and name belong together. For two rows, the image
        // list reads as two paths joined by a single pipe, with no pipe at either end.
        int guang_gao_ji_shu = 0;
        //读取记录，直到末尾
        while (gun_dong_guang_gao_dr.Read())
        {
            if (guang_gao_ji_shu == 0)
            {
                // Columns are read by position, so the select list's order (name, image, link)
                // must stay as it is for indexes 0, 1 and 2 to keep their meaning.
                shou_ye_zhong_fu_gif = shou_ye_zhong_fu_gif + "../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + gun_dong_guang_gao_dr[1].ToString();
                shou_ye_zhong_fu_link = shou_ye_zhong_fu_link + gun_dong_guang_gao_dr[2].ToString();
                ti_shi_zi_fu = ti_shi_zi_fu + ti_qu_zi_fu(gun_dong_guang_gao_dr[0].ToString(), 8);
            }
            else
            {
                shou_ye_zhong_fu_gif = shou_ye_zhong_fu_gif + "|../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + gun_dong_guang_gao_dr[1].ToString();
                shou_ye_zhong_fu_link = shou_ye_zhong_fu_link + "|" + gun_dong_guang_gao_dr[2].ToString();
                ti_shi_zi_fu = ti_shi_zi_fu + "|" + ti_qu_zi_fu(gun_dong_guang_gao_dr[0].ToString(), 8);
            }

            guang_gao_ji_shu = guang_gao_ji_shu + 1;
        }
        //关本菜单读点对象
        gun_dong_guang_gao_dr.Close();
        gun_dong_guang_gao_dr.Dispose();
        guang_gao.OleDbHelper13.Close();

        //构造模板标签内容
        pageStr = pageStr.Replace("{$guang_gao_gif}", shou_ye_zhong_fu_gif);
        pageStr = pageStr.Replace("{$guang_gao_link}", shou_ye_zhong_fu_link);
        pageStr = pageStr.Replace("{$guang_gao_ming}", ti_shi_zi_fu);
        #endregion

        #region 右边买家评论
        string mai_jia_ping_lun = "";
        string mai_jia_ming_cheng = "";
        string shang_pin_di_zhi = "";
        string shang_pin_ming_cheng = "";

        sql = "select top 8 id,shang_pin_id,nei_rong,hui_fu,Time,yong_hu_id from [dian_ping]  order by id desc";
        OleDbDataReader dian_ping_dr = dian_ping.OleDbHelper15.GetDataReader(sql);
        // The eight newest dian_ping rows are read. For each one, two further queries fetch its
        // product and its user by id while this outer reader stays open.
        while (dian_ping_dr.Read())
        {
            //查询评论商品
            sql = "select top 1 id,sp_ming_cheng,fa_bu_shi_jian from [shang_pin] where id = " + dian_ping_dr["shang_pin_id"].ToString() + "";
            OleDbDataReader shang_pin_dr = shang_pin.OleDbHelper8.GetDataReader(sql);
            if (shang_pin_dr.Read())
            {
                // The product path is shi_jian_mu_lu of the publish time followed by the id, and
                // it is later wrapped as sp{path}.html. The display variables live outside the
                // loop and are only set when a row is found, so a missing product or user repeats
                // the previous comment's values, or empty text for the first comment.
                shang_pin_di_zhi = shi_jian_mu_lu(shang_pin_dr["fa_bu_shi_jian"].ToString()) + shang_pin_dr["id"].ToString();
                shang_pin_ming_cheng = shang_pin_dr["sp_ming_cheng"].ToString();
            }
            shang_pin_dr.Close();
            shang_pin_dr.Dispose();
            shang_pin.OleDbHelper8.Close();

            //查询评论会员用户
            sql = "select top 1 yong_hu_ming,xing_ming,ji_fen from [yong_hu] where id = " + dian_ping_dr["yong_hu_id"].ToString() + "";
            OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper16.GetDataReader(sql);
            if (yong_hu_dr.Read())
            {
                //如果为姓名为空，则用用户名，否则用姓名
                if (yong_hu_dr["xing_ming"].ToString() == "")
                {
                    mai_jia_ming_cheng = ti_qu_zi_fu(yong_hu_dr["yong_hu_ming"].ToString(), 5);
                }
                else
                {
                    mai_jia_ming_cheng = ti_qu_zi_fu(yong_hu_dr["xing_ming"].ToString(), 5);
                }
            }
            yong_hu_dr.Close();
            yong_hu_dr.Dispose();
            yong_hu.OleDbHelper16.Close();


            //=  kc  表格内容前部-----第二个的
            mai_jia_ping_lun = mai_jia_ping_lun + "<div class=\"z_y_h_xia2\">";
            // Each entry shows the shortened buyer name, the site name from the settings row, the
            // product link and the nei_rong text inserted as stored.
            mai_jia_ping_lun = mai_jia_ping_lun + "<div STYLE=\"margin:20px 0 0 10px;font-size: 12px;font-weight: bold;color: #000000;\">" + mai_jia_ming_cheng + "评论了Ta在" + wang_zhan_ming + "买到的</div>";
            mai_jia_ping_lun = mai_jia_ping_lun + "<div class=\"z_y_h_x2_cp\"><a href=\"../../../../sp" + shang_pin_di_zhi + ".html\" >" + shang_pin_ming_cheng + "</a></div>";
            mai_jia_ping_lun = mai_jia_ping_lun + "<div STYLE=\"margin:5px 0 0 10px;font-size: 14px;font-weight: bold;color: #000000;\"><img src=\"../../../../tu_pian/rgwf.gif\" width=\"20\" height=\"30\" ";
            mai_jia_ping_lun = mai_jia_ping_lun + "border=\"0\">" + dian_ping_dr["nei_rong"].ToString() + "</div>";
            mai_jia_ping_lun = mai_jia_ping_lun + "</div>";
        }
        dian_ping_dr.Close();
        dian_ping_dr.Dispose();
        dian_ping.OleDbHelper15.Close();

        //构造模板标签内容
        pageStr = pageStr.Replace("{$you_bian_zui_xin_mai_jia_ping_lun}", mai_jia_ping_lun);

        #endregion

        #region 关键句自动替换keywords
        // The template's own {$wang_zhan_ming} tokens were filled from the settings row earlier,
        // so this second pass only reaches tokens that arrived inside text inserted after that
        // point.
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming_hq());
        // xiang_xi_ci fills both keywords and title. It stays null when no filter or keyword is
        // active, and string.Replace with a null value removes the token.
        pageStr = pageStr.Replace("{$keywords}", xiang_xi_ci);
        // shuo_ming already holds the names appended by xin_xi_lie_biao_fen_ye, which is why the
        // product list is built before this replacement.
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming);
        pageStr = pageStr.Replace("{$biao_ti}", xiang_xi_ci);
        #endregion

        #region 底部滚动友情链接----文字
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        OleDbDataReader wen_zi_lian_jie_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);

        string wen_zi_lian_jie = "<div class=\"di_nei_rong\">";
        string wen_zi_lian_jie_ji_shu_qi = "";
        int wen_zi_lian_jie_ji_shu = 0;
        while (wen_zi_lian_jie_dr.Read())
        {

            // Text links wrap into a new di_nei_rong div once the names already in the current div
            // exceed 60 characters; the check runs before the current name is added. The first
            // link carries the label and the class you_qing_link1. With no rows, the result is
            // exactly an empty di_nei_rong div.
            if (wen_zi_lian_jie_ji_shu_qi.Length > 60)
            {
                wen_zi_lian_jie = wen_zi_lian_jie + "</div><div class=\"di_nei_rong\">";
                wen_zi_lian_jie_ji_shu_qi = "";
            }


            if (wen_zi_lian_jie_ji_shu == 0)
            {
                wen_zi_lian_jie = wen_zi_lian_jie + "<div class=\"you_qing_link1\">友情链接：";
            }
            else
            {
                wen_zi_lian_jie = wen_zi_lian_jie + "<div class=\"you_qing_link\">";
            }

            wen_zi_lian_jie_ji_shu_qi = wen_zi_lian_jie_ji_shu_qi + wen_zi_lian_jie_dr["link_ming"].ToString();
            //====
            wen_zi_lian_jie = wen_zi_lian_jie + "<a href=\"" + wen_zi_lian_jie_dr["link_url"].ToString() + "\" target=\"_blank\">" + wen_zi_lian_jie_dr["link_ming"].ToString() + "</a></div>";


            wen_zi_lian_jie_ji_shu = wen_zi_lian_jie_ji_shu + 1;
        }
        wen_zi_lian_jie = wen_zi_lian_jie + "</div>";
        wen_zi_lian_jie_dr.Close();
        wen_zi_lian_jie_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_lian_jie);
        #endregion

        #region 底部滚动友情链接----图片
        // Image links have no row limit in the query; the counter below limits them instead.
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        OleDbDataReader tu_pian_lian_jie_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);

        string tu_pian_lian_jie = "<div class=\"di_nei_rong\">";
        int tu_pian_lian_jie_ji_shu = 0;
        while (tu_pian_lian_jie_dr.Read())
        {
            if (tu_pian_lian_jie_ji_shu == 0)
            {
                tu_pian_lian_jie = tu_pian_lian_jie + "<div class=\"you_qing_link1\">";
            }
            else
            {
                tu_pian_lian_jie = tu_pian_lian_jie + "<div class=\"you_qing_link\">";
            }

            // At most nine image links are written. The count is checked after the wrapper div for
            // the current row has been opened, so on a tenth row the loop stops with that opening
            // tag already written.
            if (tu_pian_lian_jie_ji_shu == 9)
            {
                break;
            }

            //====
            tu_pian_lian_jie = tu_pian_lian_jie + "<a href=\"" + tu_pian_lian_jie_dr["link_url"].ToString() + "\" target=\"_blank\"><img src=\"" + tu_pian_lian_jie_dr["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + tu_pian_lian_jie_dr["link_ming"].ToString() + "\"></a></div>";


            tu_pian_lian_jie_ji_shu = tu_pian_lian_jie_ji_shu + 1;
        }
        tu_pian_lian_jie = tu_pian_lian_jie + "</div>";
        tu_pian_lian_jie_dr.Close();
        tu_pian_lian_jie_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        // The step after this drops every exactly empty di_nei_rong div, such as a text or image
        // link row whose query returned nothing. A service-range block is never empty, because it
        // is only built when the column has text.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_lian_jie);
        #endregion

        //去掉空的内容层
        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");

        //----------------------构造公共部份示例----------------------------begin-------------
        //页面左侧使用帮助标签
        string shi_yong_bang_zu_biao_qian = "";

        // Four left-hand lists follow. Each takes the first five rows by id from its own table,
        // cuts titles by ti_qu_zi_fu with 10, and links to n{id} under sybz, shfw, hqgx or gywm in
        // turn.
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
        //页面左侧售后服务标签
        string shou_hou_fu_wu_biao_qian = "";

        // Same construction as the list above, for shou_hou_fu_wu under shfw.
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader shou_hou_fu_wu_dr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while (shou_hou_fu_wu_dr.Read())
        {

            shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<div class=\"di_h_y_l_hang\">";
            shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_dr["biao_ti"].ToString(), 10) + "</a>";
            shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "</div>";

        }
        shou_hou_fu_wu_dr.Close();
        shou_hou_fu_wu_dr.Dispose();
        shou_hou_fu_wu.OleDbHelper11.Close();
        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);
        //页面左侧购物指南标签
        string huo_qu_geng_xin_biao_qian = "";

        // Same construction for huo_qu_geng_xin under hqgx.
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader huo_qu_geng_xin_dr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while (huo_qu_geng_xin_dr.Read())
        {

            huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<div class=\"di_h_y_l_hang\">";
            huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_dr["biao_ti"].ToString(), 10) + "</a>";
            huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "</div>";

        }
        huo_qu_geng_xin_dr.Close();
        huo_qu_geng_xin_dr.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();
        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);
        //页面左侧关于我们标签
        string guan_yu_wo_men_biao_qian = "";

        // Same construction for guan_yu_wo_men under gywm; its replacement is the last token
        // filled before shou_ye returns.
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader guan_yu_wo_men_dr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while (guan_yu_wo_men_dr.Read())
        {

            guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<div class=\"di_h_y_l_hang\">";
            guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_dr["biao_ti"].ToString(), 10) + "</a>";
            guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "</div>";

        }
        guan_yu_wo_men_dr.Close();
        guan_yu_wo_men_dr.Dispose();
        guan_yu_wo_men.OleDbHelper14.Close();
        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);
        //----------------------构造公共部份示例---------------------------end-------------
        return pageStr;
    }
    #endregion

    #region 整数参数
    /// <summary>
    /// 参数不是整数时返回"0"
    /// </summary>
    private string zheng_shu_can_shu(string zhi)
    {
        // int.TryParse with default styles accepts surrounding spaces and a sign, so " 12 "
        // becomes "12" and "-3" stays "-3", which counts as an active filter because only "0"
        // means unset. Letters, null and values outside the int range, such as "99999999999", all
        // give "0".
        int shu;
        if (int.TryParse(zhi, out shu))
        {
            return shu.ToString();
        }
        return "0";
    }
    #endregion

    #region 数据列表分页
    /// <summary>
    /// 数据列表分页
    /// </summary>
    /// <param name="cha_xun_tiao_jian">查询条件</param>
    /// <param name="an_zhao_shen_me_pai_xu">按照数据库中什么字段排序</param>
    /// <param name="pai_xu_fang_shi">排序方式<descasc></param>
    /// <param name="fen_ye_url">分页中每页码购链接地址</param>
    /// <returns></returns>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        //返回数组
        string[] fan_hui_lie = new string[2] { "", "" };

        //保存第几页
        string dqy = "";
        //格式化读取的值，从表单提交或地址中得到页数
        dqy = dang_qian_ye_ma(Request.QueryString["ye"]);
        //首页
        int shou_ye = System.Convert.ToInt32(dqy);

        //判断当前页面的值是否为空，及为空的时候赋值
        if (dqy == "" || dqy == null || dqy == "0")
        {
            // The conversion to shou_ye runs before this default, so dang_qian_ye_ma must return
            // digits or null here; Convert.ToInt32 of a null string gives 0. shou_ye therefore
            // holds 0 when no page was requested, while dang_qian_ye below treats empty or "0" as
            // page 1.
            dqy = "1";
        }
        // With 10 rows per page, page 3 starts at row 20 and stops before row 30.
        int dang_qian_ye = System.Convert.ToInt32(dqy);

        //指定每页记录数，即条数
        int page_size = 10;
        //设置开始的位置
        int start_rows = (dang_qian_ye - 1) * page_size;
        //-------------------------------------
        //执行数据库查询指令，这里执行查询的条数至少要大于等于page_size与dang_qian_ye的和。
        dqy = "select top 666 id,xian_jia,yuan_jia,sp_ming_cheng,shuo_ming,gou_mai_ren_shu,fa_bu_shi_jian,zhuang_tai from [shang_pin] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi + "";
        // One query loads up to 666 matching rows into a table, and the page is cut from that
        // table in memory. zong_tiao_shu therefore never exceeds 666, which allows at most 67
        // pages of 10 rows. The where text, sort column and direction are concatenated into the
        // query as given.
        DataTable myDataTable = shang_pin.OleDbHelper8.GetDataSet(dqy).Tables[0];



        //获得数据表的总行数
        int zong_tiao_shu = myDataTable.Rows.Count;
        int end_rows;

        //---for循环中：-----------
        //当当前页数+条数大于总行数，及最后一页时，主要是设置最后一页显示的条数。
        if (start_rows + page_size > myDataTable.Rows.Count)
        {
            // end_rows is clamped to the row count, so 25 rows on page 3 gives rows 20 to 24. A
            // page past the end leaves start_rows at or above end_rows, the loop writes nothing,
            // and the list is empty.
            end_rows = myDataTable.Rows.Count;
        }
        else
        {
            end_rows = start_rows + page_size;
        }
        //---for循环中：+++++++++++

        //新建储备与商品图片的变量
        string sp_tu_pian_lu_jing = "";
        //每行中的第几个商品
        int shiyoudejilu1 = 1;
        //结束循环时，如果循环的发生篥改时，保留其值，保留在panduan表示针对这次循环来说的。每次循环都不一样的。
        string zhongi_panduan_html = "0";

        //循环体，读所查出的行，只读第page_size行
        for (int shu = start_rows; shu < end_rows; shu++)
        {
            //只读取6个字做为关键字
            if (shu < start_rows + 6)
            {
                //取出关键字并变为说明
                shuo_ming = shuo_ming + "," + myDataTable.Rows[shu]["sp_ming_cheng"].ToString();
            }

            //读图片
            dqy = "select top 1 wen_jian_ming,shi_jian from [sp_tu_pian] where tu_pian_lei_xing = 1 and shang_pin_id = " + myDataTable.Rows[shu]["id"].ToString() + "";
            // Each product costs one more query for its first image with tu_pian_lei_xing 1;
            // without one, wu_tu.gif is used. The first six rows of the page also append ", name"
            // to the inherited shuo_ming.
            OleDbDataReader dr40 = sp_tu_pian.OleDbHelper9.GetDataReader(dqy);
            if (dr40.Read())
            {
                //带图片
                sp_tu_pian_lu_jing = "../../../../sp/tu_pian" + shi_jian_mu_lu(dr40["shi_jian"].ToString()) + dr40["wen_jian_ming"].ToString();
            }
            else
            {
                //不带图片
                sp_tu_pian_lu_jing = "../../../../tu_pian/wu_tu.gif";
            }
            dr40.Close();
            dr40.Dispose();
            sp_tu_pian.OleDbHelper9.Close();

            // zhuang_tai is appended to several class names and to the dddw image name. With the
            // conditions shou_ye builds, which always require zhuang_tai = 0, the suffix is "0".
            zhongi_panduan_html = myDataTable.Rows[shu]["zhuang_tai"].ToString();

            // shiyoudejilu1 lays the cards out two per line. The first card opens a z_z_hang3_1
            // line; when the counter reaches 3, the line is closed, a z_z_hang3_2 line is opened,
            // and the counter resets. For five cards: 1 zuo, 2 you, 3 new line zuo, 4 you, 5 new
            // line zuo.
            if (shu == start_rows) { fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_hang3_1\">"; }
            if (shiyoudejilu1 == 3) { fan_hui_lie[0] = fan_hui_lie[0] + "</div><div class=\"z_z_hang3_2\">"; shiyoudejilu1 = 1; }
            if (shiyoudejilu1 == 1) { fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_zuo" + zhongi_panduan_html + "\">"; }
            else { fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_you" + zhongi_panduan_html + "\">"; }

            //预留商品头标签
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_tu_pian\">";
            //预留商品头标签
            fan_hui_lie[0] = fan_hui_lie[0] + "<a href=\"../../../../sp" + shi_jian_mu_lu(myDataTable.Rows[shu]["fa_bu_shi_jian"].ToString()) + "" + myDataTable.Rows[shu]["id"].ToString() + ".html\" ><img src=\"" + sp_tu_pian_lu_jing + "\" width=\"310\" height=\"215\" border=\"0\" alt=\"" + myDataTable.Rows[shu]["sp_ming_cheng"].ToString() + "\"></a>";
            //预留商品结尾标签
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";

            //预留商品标价标签   = kc    折扣实例
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_biao_jia\">";
            // The price box shows xian_jia, the yuan_jia label and a detail link, and its image
            // name takes the zhuang_tai suffix.
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_b_j_2\">";
            fan_hui_lie[0] = fan_hui_lie[0] + "<br>￥" + myDataTable.Rows[shu]["xian_jia"].ToString() + "";
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_b_j_zhong\">";
            fan_hui_lie[0] = fan_hui_lie[0] + "原价:" + myDataTable.Rows[shu]["yuan_jia"].ToString() + "";
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_b_j_you\">";
            fan_hui_lie[0] = fan_hui_lie[0] + "<a href=\"../../../../sp" + shi_jian_mu_lu(myDataTable.Rows[shu]["fa_bu_shi_jian"].ToString()) + "" + myDataTable.Rows[shu]["id"].ToString() + ".html\" ><img src=\"../../../tu_pian/dddw" + zhongi_panduan_html + ".gif\" width=\"94\" height=\"34\" border=\"0\" alt=\"查看详情\"></a>";
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";

            //处理标题-----------------------------------------------标题begin----------
            //预留商品标题标签
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_biao_ti" + zhongi_panduan_html + "\">";

            // The title text combines the price, sp_ming_cheng and the shuo_ming column, and is
            // cut by ti_qu_zi_fu with 36 before being wrapped in the product link.
            fan_hui_lie[0] = fan_hui_lie[0] + "<a href=\"../../../../sp" + shi_jian_mu_lu(myDataTable.Rows[shu]["fa_bu_shi_jian"].ToString()) + "" + myDataTable.Rows[shu]["id"].ToString() + ".html\" >" + ti_qu_zi_fu("仅售" + myDataTable.Rows[shu]["xian_jia"].ToString() + "元，" + myDataTable.Rows[shu]["sp_ming_cheng"].ToString() + "，" + myDataTable.Rows[shu]["shuo_ming"].ToString() + "", 36) + "</a>";

            //预留商品标题标签
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            //处理标题-----------------------------------------------标题end----------

            //处理统计-----------------------------------------------统计begin----------
            //预留商品统计标签
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_tong_ji" + zhongi_panduan_html + "\">";
            //预留商品统计标签
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_t_j_zuo\"><font color=\"#666666\" STYLE=\"font-size: 12px;\">折扣：</font>";
            //预留商品统计标签

            string guo_du;
            guo_du = ((System.Convert.ToDouble(myDataTable.Rows[shu]["xian_jia"].ToString())) / (System.Convert.ToDouble(myDataTable.Rows[shu]["yuan_jia"].ToString())) * 10).ToString("0.0");

            fan_hui_lie[0] = fan_hui_lie[0] + "" + guo_du + "";
            //预留商品统计标签
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            //预留商品统计标签
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_t_j_zhong\"><font color=\"#666666\" STYLE=\"font-size: 12px;\">节省：</font>";
            // The saving is yuan_jia minus xian_jia with the default double formatting, so 100 and
            // 68 give 32.
            fan_hui_lie[0] = fan_hui_lie[0] + "" + (System.Convert.ToDouble(myDataTable.Rows[shu]["yuan_jia"].ToString()) - System.Convert.ToDouble(myDataTable.Rows[shu]["xian_jia"].ToString())) + "";
            //预留商品结尾标签
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            //预留商品结尾标签
            fan_hui_lie[0] = fan_hui_lie[0] + "<div class=\"z_z_h3_t_j_you\"><font color=\"#666666\" STYLE=\"font-size: 12px;\">团购人数：</font>";
            fan_hui_lie[0] = fan_hui_lie[0] + "" + myDataTable.Rows[shu]["gou_mai_ren_shu"].ToString() + "";
            //预留商品结尾标签
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            //处理统计-----------------------------------------------统计end----------

            //预留商品结尾标签
            fan_hui_lie[0] = fan_hui_lie[0] + "</div>";
            // The counter is advanced after the card is closed, so the test for the next card sees
            // the current card's position on its line.
            shiyoudejilu1 = shiyoudejilu1 + 1;
            // The last card of the page also closes the line div that is still open.
            if (shu == end_rows - 1) { fan_hui_lie[0] = fan_hui_lie[0] + "</div>"; }

        }
        myDataTable.Dispose();
        shang_pin.OleDbHelper8.Close();

        //指定要返回包含两个元素的数组，第一个是列表部分，第二个为分页部分
        //返回信息列表，和分页链接，但求显示分页回先要看总共有几页，能显示就继续，如果不能显示分页部分就返回注空

        if (zong_tiao_shu > page_size)
        {
            //需要分页
            //构造数据显示部分
            fan_hui_lie[1] = fan_hui_lie[1] + "<div class=\"fen_ye\">";

            // The pager is built only when more than 10 rows matched. It receives shou_ye, the raw
            // page number that is 0 when none was given, rather than dang_qian_ye, together with
            // the page size, the row total, the link pattern and 8.
            fan_hui_lie[1] = fan_hui_lie[1] + fen_ye_lan(shou_ye, page_size, zong_tiao_shu, fen_ye_url, 8);

            fan_hui_lie[1] = fan_hui_lie[1] + "</div>";


        }
        // Element 0 holds the product cards and element 1 holds the pager markup, or empty text
        // when one page is enough.
        return fan_hui_lie;

    }
    #endregion

    #region 可以保持上次搜索出的条件
    /// <summary>
    /// 用于构造页面跳转时地址栏传值，实现记忆功能
    /// 参数1：当前正在作的一个动作的标签。
    /// 参数2：跳转后的值
    /// </summary>
    /// <param name="dang_qian_biao_qian">当前正在作的一个动作的标签</param>
    /// <param name="zhi">跳转后的值</param>
    /// <returns>将生成的地址栏参数返回</returns>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a query string that repeats every active setting except the one named by
        // dang_qian_biao_qian, then appends that one with the value zhi. Settings are written in a
        // fixed order: da_lei, zi_lei, pin_pai, gong_xiao, zhan_kai_zi_lei, the three geng_duo
        // flags, pai_xu, guan_jian_ci, and finally the target. lian_jie_fu becomes & after the
        // first setting, so only later ones get a separator.
        string fan_hui_zhi = "?";
        string lian_jie_fu = "";

        if (dang_qian_biao_qian != "da_lei")
        {

            //构造传参数的变量
            //判断并构造URL地址
            if (this.da_lei != "0")
            {
                // da_lei is the normalised string from zheng_shu_can_shu, so it can be written
                // without further encoding, and the same holds for zi_lei, pin_pai and gong_xiao
                // below.
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "da_lei=" + this.da_lei + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "zi_lei")
        {

            //构造传参数的变量
            //判断并构造URL地址
            if (this.zi_lei != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "zi_lei=" + this.zi_lei + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "pin_pai")
        {

            //构造传参数的变量
            //判断并构造URL地址
            if (this.pin_pai != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "pin_pai=" + this.pin_pai + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }
        if (dang_qian_biao_qian != "gong_xiao")
        {

            //构造传参数的变量
            //判断并构造URL地址
            if (this.gong_xiao != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "gong_xiao=" + this.gong_xiao + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }

        if (dang_qian_biao_qian != "zhan_kai_zi_lei")
        {
            // zhan_kai_zi_lei, the geng_duo flags and pai_xu are carried as stored, and shou_ye
            // already URL-encoded them.
            if (zhan_kai_zi_lei != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "zhan_kai_zi_lei=" + zhan_kai_zi_lei + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }

        if (dang_qian_biao_qian != "zi_lei_geng_duo")
        {
            if (zi_lei_geng_duo != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "zi_lei_geng_duo=" + zi_lei_geng_duo + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }

        if (dang_qian_biao_qian != "pin_pai_geng_duo")
        {
            if (pin_pai_geng_duo != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "pin_pai_geng_duo=" + pin_pai_geng_duo + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }

        if (dang_qian_biao_qian != "gong_xiao_geng_duo")
        {
            if (gong_xiao_geng_duo != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "gong_xiao_geng_duo=" + gong_xiao_geng_duo + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }


        if (dang_qian_biao_qian != "pai_xu")
        {
            if (pai_xu != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "pai_xu=" + pai_xu + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }



        if (dang_qian_biao_qian != "guan_jian_ci")
        {
            // The stored guan_jian_ci is raw, so it is URL-encoded here. A new keyword passed as
            // zhi for this label is appended as given.
            if (guan_jian_ci != "0")
            {
                fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "guan_jian_ci=" + System.Web.HttpUtility.UrlEncode(guan_jian_ci) + "";

                //下次不为零时，再种街
                lian_jie_fu = "&";
            }
        }

        //构造当前连接对应的安妙,set
        if (dang_qian_biao_qian == "ye")
        {
            // The page number is only ever written from zhi; the stored ye is never carried, so
            // every link built for another label starts again at the first page.
            fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "ye=" + zhi + "";

            //下次不为零时，再种街
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "da_lei")
        {
            fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "da_lei=" + zhi + "";

            //下次不为零时，再种街
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "zi_lei")
        {
            fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "zi_lei=" + zhi + "";

            //下次不为零时，再种街
            lian_jie_fu = "&";
        }

        if (dang_qian_biao_qian == "pin_pai")
        {
            fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "pin_pai=" + zhi + "";

            //下次不为零时，再种街
            lian_jie_fu = "&";
        }
        if (dang_qian_biao_qian == "gong_xiao")
        {
            fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "gong_xiao=" + zhi + "";

            //下次不为零时，再种街
            lian_jie_fu = "&";
        }

        if (dang_qian_biao_qian == "pai_xu")
        {
            fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "pai_xu=" + zhi + "";

            //下次不为零时，再种街
            lian_jie_fu = "&";
        }

        if (dang_qian_biao_qian == "guan_jian_ci")
        {
            fan_hui_zhi = fan_hui_zhi + lian_jie_fu + "guan_jian_ci=" + zhi + "";

            //下次不为零时，再种街
            lian_jie_fu = "&";
        }


        // With da_lei 3 and pai_xu 2 active, zhi_zuo_url("pai_xu", "4") returns
        // ?da_lei=3&pai_xu=4, and with nothing active, zhi_zuo_url("ye", "9") returns ?ye=9. A
        // label that matches no branch returns only the active settings, or a bare ? when none are
        // set.
        return fan_hui_zhi;
    }
    #endregion
}
