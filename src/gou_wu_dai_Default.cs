/*
 * Renders the shopping-bag page for the current member. shou_ye joins three HTML templates read
 * from disk, then fills each {$...} placeholder by string replacement, using request values, one
 * site-settings row, the category tables, the member's bag rows and the footer link tables.
 * Logged-in requests that carry xing_wei=shang_chu or xing_wei=xiu_gai_shu_liang delete or update
 * one bag row and return a short alert-and-redirect snippet instead of the page.
 * xin_xi_lie_biao_fen_ye pages the bag rows into a table whose numbered inputs are the ones the
 * quantity update reads back, and zhi_zuo_url rebuilds a query string from the filter properties
 * that shou_ye sets. Implementing IRequiresSessionState gives the handler session access, and
 * shou_ye must run first because it is what fills the properties the other two methods read.
 */
using System;
using System.Data;

/// <summary>
/// default 的摘要说明
/// </summary>
public class gou_wu_dai_Default : PublicClass, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Backing fields for the public properties below. shou_ye fills each one from the request,
    /// defaulting to "0" and URL-encoding it. The category links and zhi_zuo_url read them back,
    /// and "0" means the filter is not set.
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
    
    /// <summary>
    /// Read twice in shou_ye from the same request key, so both reads give the same value. Only
    /// zhi_zuo_url uses it, carrying it into links when it is not "0".
    /// </summary>
    private string _pai_xu;
    
    private string _xiang_xi_ci;
    
    /// <summary>
    /// Reads a template file by folder and file name. shou_ye uses it for the head, body and tail
    /// parts and for the logged-in or guest fragment.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    
    /// <summary>
    /// Holds the page being built. shou_ye overwrites it at its start instead of appending, so
    /// calling shou_ye again on the same instance does not stack output.
    /// </summary>
    private string pageStr = string.Empty;
    
    /// <summary>
    /// Typed view of the request's profile. The cast throws InvalidCastException if Context.Profile
    /// is not a DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }

    public string ye {
        get {
            return this._ye;
        }
        set {
            this._ye = value;
        }
    }
    
    public string da_lei {
        get {
            return this._da_lei;
        }
        set {
            this._da_lei = value;
        }
    }
    
    public string zi_lei {
        get {
            return this._zi_lei;
        }
        set {
            this._zi_lei = value;
        }
    }
    
    public string pin_pai {
        get {
            return this._pin_pai;
        }
        set {
            this._pin_pai = value;
        }
    }
    
    public string gong_xiao {
        get {
            return this._gong_xiao;
        }
        set {
            this._gong_xiao = value;
        }
    }
    
    public string zhan_kai_zi_lei {
        get {
            return this._zhan_kai_zi_lei;
        }
        set {
            this._zhan_kai_zi_lei = value;
        }
    }
    
    public string zi_lei_geng_duo {
        get {
            return this._zi_lei_geng_duo;
        }
        set {
            this._zi_lei_geng_duo = value;
        }
    }
    
    public string pin_pai_geng_duo {
        get {
            return this._pin_pai_geng_duo;
        }
        set {
            this._pin_pai_geng_duo = value;
        }
    }
    
    public string gong_xiao_geng_duo {
        get {
            return this._gong_xiao_geng_duo;
        }
        set {
            this._gong_xiao_geng_duo = value;
        }
    }
    
    public string pai_xu {
        get {
            return this._pai_xu;
        }
        set {
            this._pai_xu = value;
        }
    }
    
    public string xiang_xi_ci {
        get {
            return this._xiang_xi_ci;
        }
        set {
            this._xiang_xi_ci = value;
        }
    }
    
    /// <summary>
    /// No setup is done here. The filter properties stay null until shou_ye assigns them, so
    /// calling zhi_zuo_url earlier would treat every null as a set value, because null != "0".
    /// </summary>
    public gou_wu_dai_Default() {
    }
    
    /// <summary>
    /// 首页
    /// </summary>
    /// <returns></returns>
    public string shou_ye() {
        // 前台
        pageStr = fo.readOneFile(@"\mo_ban\", "tou.html");
        // 购物带
        pageStr += fo.readOneFile(@"\mo_ban\yong_hu\gou_wu_dai\", "Default.html");
        // 尾部
        pageStr += fo.readOneFile(@"\mo_ban\", "wei.html");
        // Every filter value falls back to "0" when absent and is URL-encoded. That lets it be
        // pasted straight into the hrefs and query strings built below without further encoding.
        da_lei = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("da_lei", "0"));
        zi_lei = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("zi_lei", "0"));
        pin_pai = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("pin_pai", "0"));
        gong_xiao = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("gong_xiao", "0"));
        // ye is stored here, but xin_xi_lie_biao_fen_ye reads the page number from
        // Request.QueryString["ye"] itself and does not use this property.
        ye = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("ye", "0"));
        zhan_kai_zi_lei = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("zhan_kai_zi_lei", "0")); // 是否展开子类
        zi_lei_geng_duo = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("zi_lei_geng_duo", "0")); // 展开显示子类更多
        pin_pai_geng_duo = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("pin_pai_geng_duo", "0")); // 品牌更多
        gong_xiao_geng_duo = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("gong_xiao_geng_duo", "0")); // 功效更多
        pai_xu = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("pai_xu", "0")); // 排序方式
        // These inherited fields are set before the login branch, so they hold these values even
        // when an action returns early.
        ping_dao_mu_lu_ming = @"yong_hu\gou_wu_dai";
        ping_dao_ming = "我的购物袋";
        // Member id for every bag query below. Anything that does not parse as an int becomes "0"
        // (for example "" gives "0" and "42" stays "42"), so the value can be placed unquoted in
        // the SQL text.
        String hui_yuan_id = set_or_get_ip_admin("", "get");
        int hui_yuan_id_shu;
        int.TryParse(hui_yuan_id, out hui_yuan_id_shu);
        hui_yuan_id = hui_yuan_id_shu.ToString();
        // Called before the login check and before every bag query on this request, including the
        // delete and update actions.
        shang_chu_gou_wu_dai_zhong_guo_qi_shang_pin();
        // Only a logged-in member gets the logged-in fragment and the two actions. Guests get the
        // other fragment and fall through to the full page, where the bag list and totals still
        // use the member id derived above.
        if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
        {
            pageStr = pageStr.Replace("{$xian_shi_gou_wu_dai}", fo.readOneFile(@"\mo_ban\yong_hu\gou_wu_dai\", "yi_deng_lu.html"));
            String xing_wei = this.get_url_or_form_zhi("xing_wei", "");
            // Delete action: removes the bag row only when both its id and its yong_hu_id match,
            // and a non-numeric gou_wu_dai_id parses to 0. It returns an alert plus a zero-delay
            // refresh to lai_yuan_ye() immediately, so none of the page below is built.
            if(xing_wei == "shang_chu") // 删除
            {
                String gou_wu_dai_id = this.get_url_or_form_zhi("gou_wu_dai_id", "0");
                Int64 gou_wu_dai_id_shu;
                Int64.TryParse(gou_wu_dai_id, out gou_wu_dai_id_shu);
                sql = "delete from [gou_wu_dai] where id = " + gou_wu_dai_id_shu + " and yong_hu_id = " + hui_yuan_id + "";
                gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
                gou_wu_dai.OleDbHelper19.Close();
                return "<script> alert('成功将一件商品放回购物架'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
            }
            else if(xing_wei == "xiu_gai_shu_liang") // 修改数量
            {
                // Quantity update: the row number n selects the inputs shu_liang{n} and sp_id{n}
                // that xin_xi_lie_biao_fen_ye writes for each displayed row. For example, n=2
                // reads shu_liang2 and sp_id2. The sp_id inputs carry the bag row id, which is why
                // the value is matched against [gou_wu_dai].id.
                String yi_ye_zhong_di_ji_tiao = this.get_url_or_form_zhi("yi_ye_zhong_di_ji_tiao", "1"); // 第几条
                // The quantity is stored through a quoted SQL literal. A null value becomes empty,
                // and doubling single quotes keeps the value inside the literal, so a'b is sent as
                // a''b.
                String shu_liang = (this.get_url_or_form_zhi("shu_liang" + yi_ye_zhong_di_ji_tiao, "0") ?? "").Replace("'", "''");
                Int64 sp_id_shu;
                Int64.TryParse(this.get_url_or_form_zhi("sp_id" + yi_ye_zhong_di_ji_tiao, "0"), out sp_id_shu);
                sql = "update [gou_wu_dai] set zong_shu = '" + shu_liang + "' where id = " + sp_id_shu + " and yong_hu_id = " + hui_yuan_id + "";
                gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
                gou_wu_dai.OleDbHelper19.Close();
                return "<script> alert('修改成功'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
            }
        }
        else
        {
            // Guests see the guest fragment, and the xing_wei actions are not handled for them.
            pageStr = pageStr.Replace("{$xian_shi_gou_wu_dai}", fo.readOneFile(@"\mo_ban\yong_hu\gou_wu_dai\", "wei_deng_lu.html"));
        }
        
        // Site settings come from the single [guang_li_yuan] row with id 1. Read() is called once,
        // so that row must exist for the column reads below to succeed.
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        System.Data.OleDb.OleDbDataReader guang_li_yuan_odr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        guang_li_yuan_odr.Read();
        // Most setting values pass through huan_yuan_te_shu_fu_hao before insertion. yun_fei,
        // mian_yun_fei, the QQ numbers and fu_wu_fan_wei are inserted as stored.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["dian_hua1"].ToString()));
        // The second and third phones are prefixed with " - " whether or not they are empty, so
        // the separator is always shown.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["bie_an"].ToString()));
        String wan_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wan_zhan_ming);
        // Template occurrences of {$biao_ti} get the inherited biao_ti here. The later replacement
        // with the fixed keyword text only reaches {$biao_ti} placeholders that are still present
        // at that point.
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["gong_zuo_shi_jian"].ToString()));
        String yun_fei_str = guang_li_yuan_odr["yun_fei"].ToString(); // 运费
        String mian_yun_fei_str = guang_li_yuan_odr["mian_yun_fei"].ToString(); // 免运费
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei_str);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei_str);
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_odr["tong_ji_dai_ma"].ToString()));
        // A non-empty QQ number becomes a chat link with a badge image; &#038; is the numeric
        // character reference for & inside the href. An empty number just removes its placeholder.
        if(guang_li_yuan_odr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_odr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_odr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }
        if(guang_li_yuan_odr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_odr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_odr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }
        if(guang_li_yuan_odr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_odr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_odr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wan_zhan_ming + "发消息\" title=\"点击这里给" + wan_zhan_ming + "发消息\"></a>");
        }else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }
        String fu_wu_fan_wei = ""; // 服务范围栏
        // The service-range bar is wrapped in a di_nei_rong div only when the setting is
        // non-empty, so an empty setting adds no markup.
        if(guang_li_yuan_odr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei += "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_odr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
        // {$shuo_ming} receives the raw fu_wu_fan_wei text here. The shuo_ming replacement near
        // the end therefore only reaches placeholders inserted after this point.
        pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_odr["fu_wu_fan_wei"].ToString());
        // Each reader is closed and its helper connection closed before the next query, and the
        // same order is repeated for every table below.
        guang_li_yuan_odr.Close();
        guang_li_yuan_odr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        // 大类
        String da_lei_biao_qian = "";
        // Counts rows so the "全部特卖" entry (da_lei=0) is emitted once, just before the first
        // category. If [da_lei] has no rows, neither that entry nor any category appears.
        Int32 di_ji_tiao = 0;
        sql = "select id,fen_lei_ming from [da_lei] order by id asc";
        System.Data.OleDb.OleDbDataReader da_lei_odr = global::da_lei.OleDbHelper4.GetDataReader(sql);
        while(da_lei_odr.Read())
        {
            if(di_ji_tiao == 0)
            {
                // The "all" entry uses the selected style (c_d_d_l_yuan_su2 with an inner div)
                // only when no category filter is set.
                if(this.da_lei == "0")
                {
                    da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>"; //被选择时显示不同的颜色
                }
                else
                {
                    da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }
            // The selected category is found by exact string comparison of the request value with
            // the id text. For example, da_lei=5 matches the row with id 5, but 05 would match
            // nothing.
            if(this.da_lei == da_lei_odr["id"].ToString())
            {
                da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=" + da_lei_odr["id"].ToString() + "\">" + da_lei_odr["fen_lei_ming"].ToString() + "</a></div></div>"; //被选择时显示不同的颜色
            }
            else
            {
                da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=" + da_lei_odr["id"].ToString() + "\">" + da_lei_odr["fen_lei_ming"].ToString() + "</a></div>";
            }
            di_ji_tiao ++;
        }
        da_lei_odr.Close();
        da_lei_odr.Dispose();
        global::da_lei.OleDbHelper4.Close();
        pageStr = pageStr.Replace("{$da_lei_biao_qian}", da_lei_biao_qian);
        // 品牌
        String pin_pai_biao_qian = "";
        Int64 da_lei_id;
        // A non-numeric da_lei parses to 0, which gives "where shang_ji_fen_lei_id = 0". Only the
        // literal "0" removes the condition. Both forms end in a space so "order by" can follow
        // directly.
        Int64.TryParse(this.da_lei, out da_lei_id);
        String shai_xuan_tiao_jian = " where shang_ji_fen_lei_id = " + da_lei_id + " "; // 搜索条件 如果选择了大类 则筛选条件就是 父类ID=大类ID
        if(this.da_lei == "0")
        {
            shai_xuan_tiao_jian = " "; 
        }
        // wu starts as the style attribute of the collapsed block and wu_xiao_shi as that of the
        // full block. pin_pai_geng_duo=ok swaps which block is hidden. The loop later reuses wu as
        // an overflow flag, which is harmless because the collapsed block's opening tag has
        // already been written.
        String wu = ""; // 是否对显示的品牌进行不足定量处理的依据 "ok"表示需要
        String wu_xiao_shi = "style=\"display: none;\""; // 是否隐藏
        if(pin_pai_geng_duo == "ok")
        {
            wu = "style=\"display: none;\"";
            wu_xiao_shi = "";
        }
        // Collapsed block: it shows the first brands until their combined name length reaches the
        // cutoff below.
        String pin_pai_shou_qi_html = "";
        pin_pai_shou_qi_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + wu + ">";
        pin_pai_shou_qi_html += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pin_pai_shou_qi_html += "<div class=\"c_d_z_l_h_zhong\">";
        
        // Full block: it lists every brand, split into rows by name length.
        String pin_pai_quan_bu_html = ""; // 原循环生成区里的
        pin_pai_quan_bu_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + wu_xiao_shi + ">";
        pin_pai_quan_bu_html += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        pin_pai_quan_bu_html += "<div class=\"c_d_z_l_h_zhong\">";
        
        // lei_ji sums all names so far and drives the collapsed cutoff. ben_hang sums only the
        // names on the current full-list row and drives the row breaks.
        String pin_pai_ming_lei_ji = "";
        String pin_pai_ming_ben_hang = "";
        Int32 di_ji_ye = 0;
        sql = "select id,fen_lei_ming from [pin_pai]" + shai_xuan_tiao_jian + "order by id asc";
        System.Data.OleDb.OleDbDataReader pin_pai_odr = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        while(pin_pai_odr.Read())
        {
            // The check uses the names before the current one, so the brand that crosses the limit
            // is still shown. With names of 20 characters each, the totals seen are 0, 20 and 40,
            // so three brands are shown; the fourth sees 60 and sets the overflow flag.
            if(pin_pai_ming_lei_ji.Length < 52)
            {
                if(this.pin_pai == pin_pai_odr["id"].ToString())
                {
                    // Collapsed links carry da_lei, the brand id and zhan_kai_zi_lei=ok, but not
                    // pin_pai_geng_duo, so the page opens with the collapsed block.
                    pin_pai_shou_qi_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_odr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_odr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    pin_pai_shou_qi_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_odr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + pin_pai_odr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                wu = "ok";
            }

            if(this.pin_pai == pin_pai_odr["id"].ToString())
            {
                // Full-list links add pin_pai_geng_duo=ok, so the expanded block stays visible
                // after the click.
                pin_pai_quan_bu_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_odr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_odr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                pin_pai_quan_bu_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_odr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + pin_pai_odr["fen_lei_ming"].ToString() + "</a></div>";
            }
            // Row break in the full list: the check runs after the current brand's link is
            // appended but before its name is counted. The break therefore lands after that brand,
            // and its length counts toward the next row. With three 30-character names, the third
            // brand sees 60 > 52 and closes the first row. The first row's limit is 52; later rows
            // use 62.
            if((pin_pai_ming_ben_hang.Length > 52) && (di_ji_ye == 0))
            {
                di_ji_ye ++;
                pin_pai_ming_ben_hang = "";
                pin_pai_quan_bu_html += "</div>";
                pin_pai_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if(pin_pai_ming_ben_hang.Length > 62)
            {
                pin_pai_ming_ben_hang = "";
                pin_pai_quan_bu_html += "</div>";
                pin_pai_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            pin_pai_ming_lei_ji += pin_pai_odr["fen_lei_ming"].ToString();
            pin_pai_ming_ben_hang += pin_pai_odr["fen_lei_ming"].ToString();
        }
        pin_pai_odr.Close();
        pin_pai_odr.Dispose();
        global::pin_pai.OleDbHelper6.Close();
        pin_pai_shou_qi_html += "</div>";
        // "查看更多" is added only when some brand did not fit the collapsed block. If
        // pin_pai_geng_duo=ok and nothing overflowed, wu still holds the style text and the link
        // is left out.
        if(wu == "ok") // 为真就输出
        {
            pin_pai_shou_qi_html += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }
        pin_pai_shou_qi_html += "</div>";
        pin_pai_quan_bu_html += "</div>";
        // The full block always ends with "收起更多". The argument '1' matches the numeric suffix of
        // the ids pp_a1 and pp_b1.
        pin_pai_quan_bu_html += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";
        pin_pai_quan_bu_html += "</div>";
        // Both blocks are always emitted, and their style attributes decide which one is visible.
        pin_pai_biao_qian = pin_pai_shou_qi_html + pin_pai_quan_bu_html;
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", pin_pai_biao_qian);
        
        // 子类
        String zi_lei_biao_qian = "";
        // Sub-category panel: the same collapsed/full pattern and length limits as the brand
        // panel, using ids pp_a2 and pp_b2 and the argument '2'.
        String wu_2 = ""; // 是否对显示的品牌进行不足定量处理的依据 "ok"表示需要
        String wu_xiao_shi_2 = "style=\"display: none;\""; // 是否隐藏
        if(zi_lei_geng_duo == "ok")
        {
            wu_2 = "style=\"display: none;\"";
            wu_xiao_shi_2 = "";
        }
        String zi_lei_shou_qi_html = "";
        zi_lei_shou_qi_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + wu_2 + ">";
        zi_lei_shou_qi_html += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_shou_qi_html += "<div class=\"c_d_z_l_h_zhong\">";
        
        String zi_lei_quan_bu_html = ""; // 原循环生成区里的
        zi_lei_quan_bu_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + wu_xiao_shi_2 + ">";
        zi_lei_quan_bu_html += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zi_lei_quan_bu_html += "<div class=\"c_d_z_l_h_zhong\">";
        
        String zi_lei_ming_lei_ji = "";
        String zi_lei_ming_ben_hang = "";
        Int32 di_ji_ye_2 = 0;
        // [zi_lei] is filtered by the same shang_ji_fen_lei_id condition built from da_lei.
        sql = "select id,fen_lei_ming from [zi_lei]" + shai_xuan_tiao_jian + "order by id asc";
        System.Data.OleDb.OleDbDataReader zi_lei_odr = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        while(zi_lei_odr.Read())
        {
            if(zi_lei_ming_lei_ji.Length < 52)
            {
                if(this.zi_lei == zi_lei_odr["id"].ToString())
                {
                    // Sub-category links carry only da_lei, the sub-category id and the expand
                    // flags, so a brand or effect filter set before is not kept.
                    zi_lei_shou_qi_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_odr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_odr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    zi_lei_shou_qi_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_odr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + zi_lei_odr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                wu_2 = "ok";
            }

            if(this.zi_lei == zi_lei_odr["id"].ToString())
            {
                zi_lei_quan_bu_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_odr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_odr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zi_lei_quan_bu_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_odr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + zi_lei_odr["fen_lei_ming"].ToString() + "</a></div>";
            }
            // Row breaks work as in the brand panel: the first row breaks past 52 characters,
            // later rows past 62, and the break falls after the current item.
            if((zi_lei_ming_ben_hang.Length > 52) && (di_ji_ye_2 == 0))
            {
                di_ji_ye_2 ++;
                zi_lei_ming_ben_hang = "";
                zi_lei_quan_bu_html += "</div>";
                zi_lei_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if(zi_lei_ming_ben_hang.Length > 62)
            {
                zi_lei_ming_ben_hang = "";
                zi_lei_quan_bu_html += "</div>";
                zi_lei_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            zi_lei_ming_lei_ji += zi_lei_odr["fen_lei_ming"].ToString();
            zi_lei_ming_ben_hang += zi_lei_odr["fen_lei_ming"].ToString();
        }
        zi_lei_odr.Close();
        zi_lei_odr.Dispose();
        global::zi_lei.OleDbHelper5.Close();
        zi_lei_shou_qi_html += "</div>";
        if(wu_2 == "ok") // 为真就输出
        {
            zi_lei_shou_qi_html += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }
        zi_lei_shou_qi_html += "</div>";
        zi_lei_quan_bu_html += "</div>";
        zi_lei_quan_bu_html += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";
        zi_lei_quan_bu_html += "</div>";
        zi_lei_biao_qian = zi_lei_shou_qi_html + zi_lei_quan_bu_html;
        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", zi_lei_biao_qian);
        
        // 功效
        String gong_xiao_biao_qian = "";
        // Effect panel: the same pattern again, using ids pp_a3 and pp_b3, the argument '3' and
        // the gong_xiao_geng_duo flag.
        String wu_3 = ""; // 是否对显示的品牌进行不足定量处理的依据 "ok"表示需要
        String wu_xiao_shi_3 = "style=\"display: none;\""; // 是否隐藏
        if(gong_xiao_geng_duo == "ok")
        {
            wu_3 = "style=\"display: none;\"";
            wu_xiao_shi_3 = "";
        }
        String gong_xiao_shou_qi_html = "";
        gong_xiao_shou_qi_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + wu_3 + ">";
        gong_xiao_shou_qi_html += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_shou_qi_html += "<div class=\"c_d_z_l_h_zhong\">";
        
        String gong_xiao_quan_bu_html = ""; // 原循环生成区里的
        gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + wu_xiao_shi_3 + ">";
        gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_h_zhong\">";
        
        String gong_xiao_ming_lei_ji = "";
        String gong_xiao_ming_ben_hang = "";
        Int32 di_ji_ye_3 = 0;
        // [gong_xiao] is filtered by the same shang_ji_fen_lei_id condition as the other two
        // panels.
        sql = "select id,fen_lei_ming from [gong_xiao]" + shai_xuan_tiao_jian + "order by id asc";
        System.Data.OleDb.OleDbDataReader gong_xiao_odr = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        while(gong_xiao_odr.Read())
        {
            if(gong_xiao_ming_lei_ji.Length < 52)
            {
                if(this.gong_xiao == gong_xiao_odr["id"].ToString())
                {
                    gong_xiao_shou_qi_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_odr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_odr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    gong_xiao_shou_qi_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_odr["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + gong_xiao_odr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                wu_3 = "ok";
            }
            if(this.gong_xiao == gong_xiao_odr["id"].ToString())
            {
                gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_odr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_odr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_odr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + gong_xiao_odr["fen_lei_ming"].ToString() + "</a></div>";
            }
            if((gong_xiao_ming_ben_hang.Length > 52) && (di_ji_ye_3 == 0))
            {
                di_ji_ye_3 ++;
                gong_xiao_ming_ben_hang = "";
                gong_xiao_quan_bu_html += "</div>";
                gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if(gong_xiao_ming_ben_hang.Length > 62)
            {
                gong_xiao_ming_ben_hang = "";
                gong_xiao_quan_bu_html += "</div>";
                gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            gong_xiao_ming_lei_ji += gong_xiao_odr["fen_lei_ming"].ToString();
            gong_xiao_ming_ben_hang += gong_xiao_odr["fen_lei_ming"].ToString();
        }
        gong_xiao_odr.Close();
        gong_xiao_odr.Dispose();
        global::gong_xiao.OleDbHelper7.Close();
        gong_xiao_shou_qi_html += "</div>";
        if(wu_3 == "ok") // 为真就输出
        {
            gong_xiao_shou_qi_html += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }
        gong_xiao_shou_qi_html += "</div>";
        gong_xiao_quan_bu_html += "</div>";
        gong_xiao_quan_bu_html += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";
        gong_xiao_quan_bu_html += "</div>";
        gong_xiao_biao_qian = gong_xiao_shou_qi_html + gong_xiao_quan_bu_html;
        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", gong_xiao_biao_qian);
        
        // 展开子类按钮处理
        String zhan_kai_zi_lei_biao_qian = "";
        // With zhan_kai_zi_lei=ok, an inline script flips the elements with ids a1007, b1007 and
        // c1007. If a1007 is shown, it is hidden and the other two are shown; otherwise the
        // reverse happens. getElementById only finds elements that come before the script in the
        // page.
        if(zhan_kai_zi_lei == "ok")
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
        
        // 信息列表分页
        String cha_xun_tiao_jian = "";
        // The bag list covers rows with zhuang_tai = 0 that belong to the member id derived above.
        // A guest or unparsable id queries yong_hu_id = 0.
        String cha_xun_tiao_jian_hou = " where zhuang_tai = " + 0 + " and yong_hu_id = " + hui_yuan_id + " "; // 对搜索条件赋初值
        pai_xu = System.Web.HttpUtility.UrlEncode(this.get_url_or_form_zhi("pai_xu", "0")); // 排序方式
        // cha_xun_tiao_jian is always empty at this point, so the member condition is always the
        // one used.
        if(cha_xun_tiao_jian == "")
        {
            cha_xun_tiao_jian = cha_xun_tiao_jian_hou;
        }
        string an_zhao_shen_me_pai_xu = "id";
        string pai_xu_fang_shi = "desc";
        // Rows are listed newest id first. The pager URL keeps the current non-"0" filters and
        // ends with ye={$di_ji_ye}; for example, with only da_lei=3 set it is
        // ?da_lei=3&ye={$di_ji_ye}.
        string[] xin_xi_lie_biao = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, zhi_zuo_url("ye", "{$di_ji_ye}"));
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao[0]);
        pageStr = pageStr.Replace("{$fen_ye_lan}", xin_xi_lie_biao[1]);
        // 总金额
        String jin_e_str = ji_suan_gou_wu_dai_zong_jin_e(hui_yuan_id);
        // ji_suan_gou_wu_dai_zong_jin_e must return at least three comma-separated parts. They
        // fill the total, jie_sheng and item-count placeholders in that order; fewer parts throw
        // IndexOutOfRangeException.
        pageStr = pageStr.Replace("{$zong_jin_e}", jin_e_str.Split(',')[0]);
        pageStr = pageStr.Replace("{$jie_sheng}", jin_e_str.Split(',')[1]);
        pageStr = pageStr.Replace("{$shang_pin_zong_shu}", jin_e_str.Split(',')[2]);
        
        // 顶部导航
        String d_d_h_shang = "00";
        // "00" is the value passed to ding_bu_dao_hang for this page's top navigation.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(d_d_h_shang));
        // This second {$wang_zhan_ming} pass only reaches placeholders that are still present,
        // such as ones inserted by replacements after the first pass.
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wan_zhan_ming);
        pageStr = pageStr.Replace("{$keywords}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");
        // shuo_ming holds whatever xin_xi_lie_biao_fen_ye appended from the first product names on
        // the page. A null value is replaced with an empty string.
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming ?? "" );
        pageStr = pageStr.Replace("{$biao_ti}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");

        // 文字链接栏
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        // Up to 30 text links of type 0 are read through the guang_li_yuan helper.
        System.Data.OleDb.OleDbDataReader wen_zi_link_odr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        String wen_zi_link_hang = "<div class=\"di_nei_rong\">";
        String wen_zi_link_heng_xiang_changdu = "";
        Int32 zi_fu = 0;
        while(wen_zi_link_odr.Read())
        {
            // A new row starts when the names already placed on the current row exceed 60
            // characters. The check runs before the current link is added, so that link opens the
            // new row.
            if(wen_zi_link_heng_xiang_changdu.Length > 60)
            {
                wen_zi_link_hang += "</div><div class=\"di_nei_rong\">";
                wen_zi_link_heng_xiang_changdu = "";
            }
            // Only the very first text link gets the you_qing_link1 class and the "友情链接：" label.
            if(zi_fu == 0)
            {
                wen_zi_link_hang += "<div class=\"you_qing_link1\">友情链接：";
            }else
            {
                wen_zi_link_hang += "<div class=\"you_qing_link\">";
            }
            wen_zi_link_heng_xiang_changdu += wen_zi_link_odr["link_ming"].ToString();
            wen_zi_link_hang += "<a href=\"" + wen_zi_link_odr["link_url"].ToString() + "\" target=\"_blank\">" + wen_zi_link_odr["link_ming"].ToString() + "</a></div>";
            zi_fu ++;
        }
        wen_zi_link_odr.Close();
        wen_zi_link_odr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        wen_zi_link_hang += "</div>";
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);
        
        // 图片链接栏
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        // Image links of type 1 are read through the same helper.
        System.Data.OleDb.OleDbDataReader tu_pian_link_odr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        String tu_pian_link_hang = "<div class=\"di_nei_rong\">";
        Int32 tu_pian_link_heng_xiang_changdu = 0;
        while(tu_pian_link_odr.Read())
        {
            if(tu_pian_link_heng_xiang_changdu == 0)
            {
                tu_pian_link_hang += "<div class=\"you_qing_link1\">";
            }else
            {
                tu_pian_link_hang += "<div class=\"you_qing_link\">";
            }
            // The loop stops on the tenth row, so at most nine 88×31 images are rendered.
            if(tu_pian_link_heng_xiang_changdu == 9)
            {
                break;
            }
            tu_pian_link_hang += "<a href=\"" + tu_pian_link_odr["link_url"].ToString() + "\" target=\"_blank\"><img src=\"" + tu_pian_link_odr["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + tu_pian_link_odr["link_ming"].ToString() + "\"></a></div>";
            tu_pian_link_heng_xiang_changdu ++;
        }
        tu_pian_link_odr.Close();
        tu_pian_link_odr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        tu_pian_link_hang += "</div>";
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);
        // Removes every empty di_nei_rong wrapper anywhere in the page, for example the text-link
        // row when there are no type-0 links.
        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");
        
        // 实用标志
        String shi_yong_bang_zu_biao_qian = "";
        // Each footer column lists the first five titles by id, shortened by ti_qu_zi_fu with 10.
        // Each title links to its section folder with an n{id} page name, here sybz.
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        System.Data.OleDb.OleDbDataReader shi_yong_bang_zu_odr = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while(shi_yong_bang_zu_odr.Read())
        {
            shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
            shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_odr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_odr["biao_ti"].ToString(), 10) + "</a>";
            shi_yong_bang_zu_biao_qian += "</div>";
        }
        shi_yong_bang_zu_odr.Close();
        shi_yong_bang_zu_odr.Dispose();
        shi_yong_bang_zu.OleDbHelper10.Close();
        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);
        
        // 售后服务
        String shou_hou_fu_wu_biao_qian = "";
        // The same five-title column, for [shou_hou_fu_wu] under shfw.
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        System.Data.OleDb.OleDbDataReader shou_hou_fu_wu_odr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while(shou_hou_fu_wu_odr.Read())
        {
            shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
            shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_odr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_odr["biao_ti"].ToString(), 10) + "</a>";
            shou_hou_fu_wu_biao_qian += "</div>";
        }
        shou_hou_fu_wu_odr.Close();
        shou_hou_fu_wu_odr.Dispose();
        shou_hou_fu_wu.OleDbHelper11.Close();
        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);
        
        // 获取更新
        String huo_qu_geng_xin_biao_qian = "";
        // The same five-title column, for [huo_qu_geng_xin] under hqgx.
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        System.Data.OleDb.OleDbDataReader huo_qu_geng_xin_odr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while(huo_qu_geng_xin_odr.Read())
        {
            huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
            huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_odr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_odr["biao_ti"].ToString(), 10) + "</a>";
            huo_qu_geng_xin_biao_qian += "</div>";
        }
        huo_qu_geng_xin_odr.Close();
        huo_qu_geng_xin_odr.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();
        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);
        
        // 关于我们
        String guan_yu_wo_men_biao_qian = "";
        // The same five-title column, for [guan_yu_wo_men] under gywm.
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        System.Data.OleDb.OleDbDataReader guan_yu_wo_men_odr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while(guan_yu_wo_men_odr.Read())
        {
            guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
            guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_odr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_odr["biao_ti"].ToString(), 10) + "</a>";
            guan_yu_wo_men_biao_qian += "</div>";
        }
        guan_yu_wo_men_odr.Close();
        guan_yu_wo_men_odr.Dispose();
        guan_yu_wo_men.OleDbHelper14.Close();
        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);
        
        // Placeholders that no step above replaced stay in the returned text as they are.
        return pageStr;
    }

    /// <summary>
    /// 信息列表分页
    /// </summary>
    public String[] xin_xi_lie_biao_fen_ye(String cha_xun_tiao_jian, String an_zhao_shen_me_pai_xu, String pai_xu_fang_shi, String fen_ye_url)
    {
        // Element 0 receives the row table and element 1 the pager. Both start empty, so a bag
        // with no more than one page returns an empty pager.
        String[] jie_guo = new String[2]{"",""};
        int zhi = 0;
        string zhi_str = "";
        // zhi keeps the raw page number, and Convert.ToInt32 gives 0 for a null string. zhi is
        // what fen_ye_lan receives; the normalized value below is used only for the row offsets.
        zhi_str = dang_qian_ye_ma(Request.QueryString["ye"]);
        zhi = Convert.ToInt32(zhi_str);
        // A missing or "0" page number is treated as page 1.
        if(zhi_str == null || zhi_str == "" || zhi_str == "0")
        {
            zhi_str = "1";
        }
        int dang_qian_ye_shu = Convert.ToInt32(zhi_str); // 当前页数
        int mei_ye_xian_shi_ji_lu = 10; // 每页显示录数
        // Ten rows per page, so page 3 starts at offset (3 - 1) * 10 = 20.
        int kai_shi_hang = (dang_qian_ye_shu - 1) * mei_ye_xian_shi_ji_lu; // 开始行
        // At most 666 matching rows are loaded, so no more than 67 pages can be reached. The whole
        // result is held in a DataTable and sliced in memory.
        zhi_str = "select top 666 id,sp_id,sp_ming_cheng,sp_tu_pian,xian_jia,yuan_jia,zong_shu,chi_ma_ming from [gou_wu_dai] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi + "";
        DataTable gou_wu_dai_biao = gou_wu_dai.OleDbHelper19.GetDataSet(zhi_str).Tables[0];
        int ji_lu_zong_shu = gou_wu_dai_biao.Rows.Count; // 记录总数
        int jie_shu_hang; // 结束行
        // 判断结束行
        if((kai_shi_hang + mei_ye_xian_shi_ji_lu) > gou_wu_dai_biao.Rows.Count)
        {
            jie_shu_hang = gou_wu_dai_biao.Rows.Count;
        }else
        {
            jie_shu_hang = kai_shi_hang + mei_ye_xian_shi_ji_lu;
        }
        jie_guo[0] += "<table>";
        // Numbers the rows of this page from 1. The numbers name the shu_liang{n} and sp_id{n}
        // inputs that shou_ye's quantity update reads back.
        Int32 zi_ce_lue_shu = 1;
        String shi_jian = "";
        for(int i = kai_shi_hang; i < jie_shu_hang; i++)
        {
            // The names of the first three rows of the page are appended to shuo_ming, each after
            // a comma. Once the text passes 80 characters it is cut with ti_qu_zi_fu.
            if(i < kai_shi_hang + 3)
            {
                this.shuo_ming = this.shuo_ming + "," + gou_wu_dai_biao.Rows[i]["sp_ming_cheng"].ToString();
                if(this.shuo_ming.Length > 80)
                {
                    this.shuo_ming = this.ti_qu_zi_fu(this.shuo_ming, 80);
                }
            }
            // 发布时间
            zhi_str = "select top 1 id,fa_bu_shi_jian from [shang_pin] where id = " + gou_wu_dai_biao.Rows[i]["sp_id"].ToString() + "";
            // Each row looks up its product's publish time, which is one query per row. When the
            // product is missing, shi_jian keeps the previous row's value, or "" for the first
            // row.
            System.Data.OleDb.OleDbDataReader sp_odr = shang_pin.OleDbHelper8.GetDataReader(zhi_str);
            if(sp_odr.Read())
            {
                shi_jian = sp_odr["fa_bu_shi_jian"].ToString();
            }
            sp_odr.Close();
            sp_odr.Dispose();
            shang_pin.OleDbHelper8.Close();
            // 表-中心
            jie_guo[0] += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            jie_guo[0] += "<div class=\"gwd_lie_biao2\">";
            jie_guo[0] += "<div class=\"gwd_l_b_ming_cheng2\">";
            jie_guo[0] += "<div class=\"gwd_l_b_m_c2_zuo\">";
            // The product page path joins "sp", the folder that shi_jian_mu_lu derives from the
            // publish time, the product id and ".html".
            jie_guo[0] += "<a href=\"../../../../sp" + this.shi_jian_mu_lu(shi_jian) + gou_wu_dai_biao.Rows[i]["sp_id"].ToString() + ".html\" target=\"_blank\"><img src=\"" + gou_wu_dai_biao.Rows[i]["sp_tu_pian"].ToString() + "\" width=\"50\" height=\"62\" border=\"0\" alt=\"" + gou_wu_dai_biao.Rows[i]["sp_ming_cheng"].ToString() + "\"></a>";
            jie_guo[0] += "</div>";
            jie_guo[0] += "<div class=\"gwd_l_b_m_c2_you\">" + ti_qu_zi_fu(gou_wu_dai_biao.Rows[i]["sp_ming_cheng"].ToString(), 20) + " - " + ti_qu_zi_fu(gou_wu_dai_biao.Rows[i]["chi_ma_ming"].ToString(), 5) + "</div>";
            jie_guo[0] += "</div>";
            // The hidden sp_id{n} input holds the bag row id, not the product id, and the button
            // passes n to the client-side xiu_gai_shu_liang.
            jie_guo[0] += "<div class=\"gwd_l_b_shu_liang2\"><input name=\"shu_liang" + zi_ce_lue_shu + "\" value=\"" + gou_wu_dai_biao.Rows[i]["zong_shu"].ToString() + "\" style=\"width:53px;\" type=\"text\" maxlength=5 onKeyUp=\"javascript:liu_1(this,event)\"><input name=\"sp_id" + zi_ce_lue_shu + "\" id=\"sp_id" + zi_ce_lue_shu + "\" type=hidden  value=\"" + gou_wu_dai_biao.Rows[i]["id"].ToString() + "\"><input type=\"button\" name=\"button\" value=\"修改数量\" onClick=\"return xiu_gai_shu_liang(" + zi_ce_lue_shu + ");\" class=sub></div>";
            jie_guo[0] += "<div class=\"gwd_l_b_shu_liang2\">￥" + gou_wu_dai_biao.Rows[i]["xian_jia"].ToString() + "</div>";
            jie_guo[0] += "<div class=\"gwd_l_b_shu_liang2\">￥" + (Convert.ToDouble(gou_wu_dai_biao.Rows[i]["xian_jia"].ToString()) * Convert.ToDouble(gou_wu_dai_biao.Rows[i]["zong_shu"].ToString())) + "</div>";
            // The delete link is relative to the current page and carries only the action and the
            // row id, so the current filters and page number are dropped.
            jie_guo[0] += "<div class=\"gwd_l_b_cao_zuo2\"><a href=\"?xing_wei=shang_chu&gou_wu_dai_id=" + gou_wu_dai_biao.Rows[i]["id"].ToString() + "\">删除</a></div>";
            jie_guo[0] += "</div>";
            jie_guo[0] += "</td></tr>";
            zi_ce_lue_shu ++;
        }
        gou_wu_dai_biao.Dispose();
        gou_wu_dai.OleDbHelper19.Close();
        jie_guo[0] += "</table>";
        // 分页区
        if(ji_lu_zong_shu > mei_ye_xian_shi_ji_lu)
        {
            // The pager appears only when there are more than ten rows. Ten rows give none; eleven
            // give one.
            jie_guo[1] += "<div class=\"gou_wu_dai_fen_ye\">";
            jie_guo[1] += this.fen_ye_lan(zhi, mei_ye_xian_shi_ji_lu, ji_lu_zong_shu, fen_ye_url, 2);
            jie_guo[1] += "</div>";
        }
        return jie_guo;
    }

    /// <summary>
    /// 制作url
    /// </summary>
    /// <param name="dang_qian_biao_qian"></param>
    /// <param name="zhi"></param>
    public String zhi_zuo_url(String dang_qian_biao_qian, String zhi)
    {
        // Starts from "?". It first carries over every non-"0" filter except the one named by
        // dang_qian_biao_qian, then appends that one with zhi. fu_hao stays empty until the first
        // pair is written, so pairs join as ?a=1&b=2. For example, with zi_lei="7" and
        // pin_pai="2", zhi_zuo_url("pin_pai", "9") gives ?zi_lei=7&pin_pai=9.
        String url = "?";
        String fu_hao = ""; // 判断符
        // The named parameter is skipped here so it is written only once, with the new value, in
        // the second half.
        if(dang_qian_biao_qian != "da_lei")
        {
            if(this.da_lei != "0")
            {
                url = url + fu_hao + "da_lei=" + this.da_lei;
                fu_hao = "&";
            }
        }
        if(dang_qian_biao_qian != "zi_lei")
        {
            if(this.zi_lei != "0")
            {
                url = url + fu_hao + "zi_lei=" + this.zi_lei;
                fu_hao = "&";
            }
        }
        if(dang_qian_biao_qian != "pin_pai")
        {
            if(this.pin_pai != "0")
            {
                url = url + fu_hao + "pin_pai=" + this.pin_pai;
                fu_hao = "&";
            }
        }
        if(dang_qian_biao_qian != "gong_xiao")
        {
            if(this.gong_xiao != "0")
            {
                url = url + fu_hao + "gong_xiao=" + this.gong_xiao;
                fu_hao = "&";
            }
        }
        // zhan_kai_zi_lei and the three geng_duo flags have no override branch below. Naming one
        // of them drops it and appends nothing in its place.
        if(dang_qian_biao_qian != "zhan_kai_zi_lei")
        {
            if(zhan_kai_zi_lei != "0")
            {
                url = url + fu_hao + "zhan_kai_zi_lei=" + zhan_kai_zi_lei;
                fu_hao = "&";
            }
        }
        if(dang_qian_biao_qian != "zi_lei_geng_duo")
        {
            if(zi_lei_geng_duo != "0")
            {
                url = url + fu_hao + "zi_lei_geng_duo=" + zi_lei_geng_duo;
                fu_hao = "&";
            }
        }
        if(dang_qian_biao_qian != "pin_pai_geng_duo")
        {
            if(pin_pai_geng_duo != "0")
            {
                url = url + fu_hao + "pin_pai_geng_duo=" + pin_pai_geng_duo;
                fu_hao = "&";
            }
        }
        if(dang_qian_biao_qian != "gong_xiao_geng_duo")
        {
            if(gong_xiao_geng_duo != "0")
            {
                url = url + fu_hao + "gong_xiao_geng_duo=" + gong_xiao_geng_duo;
                fu_hao = "&";
            }
        }
        // pai_xu is carried over here and can be replaced through its own branch below.
        if(dang_qian_biao_qian != "pai_xu")
        {
            if(pai_xu != "0")
            {
                url = url + fu_hao + "pai_xu=" + pai_xu;
                fu_hao = "&";
            }
        }
        // ye is never carried over, so any link built here other than a "ye" link returns to page
        // 1. With every filter at "0", the "ye" link is just ?ye= followed by zhi.
        if(dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "da_lei")
        {
            url = url + fu_hao + "da_lei=" + zhi;
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "zi_lei")
        {
            url = url + fu_hao + "zi_lei=" + zhi;
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "pin_pai")
        {
            url = url + fu_hao + "pin_pai=" + zhi;
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "gong_xiao")
        {
            url = url + fu_hao + "gong_xiao=" + zhi;
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "gong_xiao")
        {
            url = url + fu_hao + "gong_xiao=" + zhi;
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "pai_xu")
        {
            url = url + fu_hao + "pai_xu=" + zhi;
            fu_hao = "&";
        }
        // The result is a query string only, with no path, so it resolves against the current
        // page.
        return url;
    }
}
