/*
 * Builds an HTML page for the current visitor by reading three template files into one string and
 * replacing its {$...} placeholders one by one. The filled-in parts are the site settings row, the
 * user's record and newest [ding_dan] order, a category bar, three filter bars, the user's
 * [gou_wu_dai] rows with a pager, two link rows and four footer lists. shou_ye drives everything.
 * It first copies request parameters into the string properties, and zhi_zuo_url and the filter
 * bars read them back, so those properties must be set before either runs. xin_xi_lie_biao_fen_ye
 * renders one page of rows plus a pager, and shou_ye calls it with a condition limited to the
 * current user. Each query opens a reader through a table-specific helper, and both are closed
 * before the next query.
 */
using System;
using System.Data.OleDb;
using System.Data;

/// <summary>
/// Members used here but not declared, such as sql, shuo_ming, biao_ti, Request and
/// get_url_or_form_zhi, are inherited from PublicClass.
/// </summary>
public class cheng_gong_ti_jiao_Default:PublicClass
{
    /// <summary>
    /// These backing fields each hold one request parameter in URL-encoded form, assigned at the
    /// start of shou_ye. A value of "0" means the parameter is unset, and zhi_zuo_url leaves it
    /// out.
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

    /// <summary>
    /// Reads the template files: the page head, body, tail and the logged-in or logged-out
    /// fragment.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Accumulates the whole page. Each later step replaces placeholders in it, and shou_ye returns
    /// it.
    /// </summary>
    private string pageStr = string.Empty;

    /// <summary>
    /// Set in shou_ye but never read back by zhi_zuo_url, which writes ye only when ye is the
    /// parameter being replaced.
    /// </summary>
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

    /// <summary>
    /// When this is "ok", shou_ye emits an inline script that swaps the visibility of three
    /// elements. Every filter link built in shou_ye carries zhan_kai_zi_lei=ok.
    /// </summary>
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

    /// <summary>
    /// When this is "ok", the expanded brand row is shown and the collapsed one hidden.
    /// zi_lei_geng_duo and gong_xiao_geng_duo work the same way for their rows.
    /// </summary>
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

    //加载列表方法
    #region 信息列表分页
    /// <summary>
    /// 信息列表分页
    /// </summary>
    /// <param name="cha_xun_tiao_jian">查询条件，例如：where id=5 可为空：""</param>
    /// <param name="an_zhao_shen_me_pai_xu">根据什么进行排序，例如：suo_yin</param>
    /// <param name="pai_xu_fang_shi">排序方式，例如：asc或desc</param>
    /// <param name="fen_ye_url">zhi_zuo_url(“ye”，“{$di_ji_ye}”)</param>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        // Holds the page number converted straight from dang_qian_ye_ma's result, before "0" is
        // changed to "1". It is the number handed to fen_ye_lan.
        Int32 ye_ma; //当前页
        // The normalised page number used to compute the slice of rows to render.
        Int32 dang_qian_ye;  //为了重复使用，使用此变量来计算loop的开始与结束
        // Page size. The row slice and the decision to show a pager both depend on it.
        Int32 yao_xian_shi_ji_tiao = 10;  //每页要显示几条信息     
        Int32 qi_shi_wei;
        DataTable dt;
        Int32 geng_xin_cis;
        Int32 zong_shu;
        // Cloned so the returned array starts as two empty strings. Element 0 receives the table
        // HTML and element 1 the pager, which stays empty for a single page.
        string[] kong_jie_guo = { "", "" };
        string[] jie_guo = (string[])(kong_jie_guo.Clone());

        string s;  //查询语句用的
        String fa_bu_shi_jian = "";
        int z_id = 1;

        s = "";
        // The page comes from the raw query-string value "ye" through dang_qian_ye_ma, not from
        // the ye property.
        s = dang_qian_ye_ma(Request.QueryString["ye"]);
        ye_ma = Convert.ToInt32(s); //测试是否字符转换成数字exception
        // A value of "0" is shown as page 1, but ye_ma still holds 0, so fen_ye_lan receives 0 in
        // that case.
        if (s == "" || s == null || s == "0")
        {
            s = "1";
        }
        dang_qian_ye = Convert.ToInt32(s);


        // Zero-based index of the first row on the page. For example, page 3 with 10 rows per page
        // starts at index 20.
        qi_shi_wei = (dang_qian_ye - 1) * yao_xian_shi_ji_tiao;

        // Fetches at most 666 rows. The caller's condition must begin with "where" (or be empty),
        // and the order column and direction are inserted exactly as passed.
        s = "select top 666 id,sp_id,sp_ming_cheng,sp_tu_pian,xian_jia,yuan_jia,zong_shu,chi_ma_ming from [gou_wu_dai] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi;
        dt = gou_wu_dai.OleDbHelper19.GetDataSet(s).Tables[0];
        // Total number of fetched rows. This count, not the page slice, decides whether a pager is
        // drawn and is passed to fen_ye_lan.
        geng_xin_cis = dt.Rows.Count;
        // Exclusive end index, clamped to the row count. With 23 rows on page 3: 20 + 10 = 30 is
        // more than 23, so the loop covers indexes 20 to 22, which is three rows.
        if ((qi_shi_wei + yao_xian_shi_ji_tiao) > dt.Rows.Count) { zong_shu = (dt.Rows.Count); } else { zong_shu = (qi_shi_wei + yao_xian_shi_ji_tiao); }

        jie_guo[0] += "<table>";
        for (int i = qi_shi_wei; i < zong_shu; i++)
        { 
            // The first three rows of the current page append ",name" to the inherited shuo_ming
            // text.
            if (i < qi_shi_wei + 3)
            { 
                shuo_ming += "," + dt.Rows[i]["sp_ming_cheng"].ToString();
                if (shuo_ming.Length > 80) { ti_qu_zi_fu(shuo_ming, 80); }

            }//if (i < qi_shi_wei + 3)


            // One extra lookup per row reads the product's fa_bu_shi_jian. shi_jian_mu_lu turns it
            // into part of the product page path.
            s = "select top 1 id,fa_bu_shi_jian from [shang_pin] where id = " + dt.Rows[i]["sp_id"].ToString();
            OleDbDataReader sp_dr = shang_pin.OleDbHelper8.GetDataReader(s);
            if (sp_dr.Read())
            {
                fa_bu_shi_jian = sp_dr["fa_bu_shi_jian"].ToString();
            }
            // The reader and helper are closed inside the loop so the next row's lookup starts
            // fresh.
            sp_dr.Close();
            sp_dr.Dispose();
            shang_pin.OleDbHelper8.Close();

            jie_guo[0] += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";//列表中的每一条
            jie_guo[0] += "<div class=\"gwd_lie_biao2\">";

            jie_guo[0] += "<div class=\"gwd_l_b_ming_cheng2\">";
            jie_guo[0] += "<div class=\"gwd_l_b_m_c2_zuo\">"; 
            // The product thumbnail links to "sp" + the shi_jian_mu_lu result + sp_id + ".html"
            // and opens in a new window.
            jie_guo[0] += "<a href=\"../../../../sp" + shi_jian_mu_lu(fa_bu_shi_jian) + dt.Rows[i]["sp_id"].ToString() + ".html\" target=\"_blank\"><img src=\"" + dt.Rows[i]["sp_tu_pian"].ToString() + "\" width=\"50\" height=\"62\" border=\"0\" alt=\"" + dt.Rows[i]["sp_ming_cheng"].ToString() + "\"></a>";
            jie_guo[0] += "</div>";

            // The product name is shortened through ti_qu_zi_fu with a limit of 25.
            jie_guo[0] += "<div class=\"gwd_l_b_m_c2_you\">" + ti_qu_zi_fu(dt.Rows[i]["sp_ming_cheng"].ToString(), 25) + "</div>";
            jie_guo[0] += "</div>";

            jie_guo[0] += "<div class=\"gwd_l_b_shu_liang2\">";
            // z_id numbers the rows of this page from 1, so the quantity box shu_liangN and the
            // hidden field sp_idN share a suffix that xiu_gai_shu_liang(N) can use to find both.
            jie_guo[0] += "<input name=\"shu_liang" + z_id + "\" value=\"" + dt.Rows[i]["zong_shu"].ToString() + "\" style=\"width:53px;\" type=\"text\" maxlength=5 onKeyUp=\"javascript:liu_1(this,event)\">";
            // The hidden field carries the [gou_wu_dai] row id, not the sp_id column.
            jie_guo[0] += "<input name=\"sp_id" + z_id + "\" id=\"sp_id" + z_id + "\" type=hidden  value=\"" + dt.Rows[i]["id"].ToString() + "\">";
            jie_guo[0] += "<input type=\"button\" name=\"button\" value=\"修改数量\" onClick=\"return xiu_gai_shu_liang(" + z_id + ");\" class=sub>";

            jie_guo[0] += "</div>";

            jie_guo[0] += "<div class=\"gwd_l_b_shu_liang2\">￥" + dt.Rows[i]["xian_jia"].ToString() + "</div>";
            jie_guo[0] += "<div class=\"gwd_l_b_shu_liang2\">￥" + dt.Rows[i]["yuan_jia"].ToString() + "</div>"; 
            // The delete link reloads the same page with xing_wei=shang_chu and the row id.
            jie_guo[0] += "<div class=\"gwd_l_b_cao_zuo2\"><a href=\"?xing_wei=shang_chu&gou_wu_dai_id=" + dt.Rows[i]["id"].ToString() + "\">删除</a></div>";

			jie_guo[0] += "</div>";

            // Incremented once per rendered row, so suffixes run 1 to 10 on a full page.
            z_id++;
            jie_guo[0] += "</td></tr>";

        }//for
        // Released only after the loop, because every row reads from dt.
        dt.Dispose();
        gou_wu_dai.OleDbHelper19.Close();

        jie_guo[0] += "</table>";
        // The pager appears only when there are more rows than fit on one page. With 10 rows there
        // is no pager. With 11 rows fen_ye_lan is called with 11 as the total and fen_ye_url as
        // the link pattern.
        if (geng_xin_cis > yao_xian_shi_ji_tiao)
        {
            jie_guo[1] += "<div class=\"dian_pin_fen_ye\">";
            jie_guo[1] += fen_ye_lan(ye_ma, yao_xian_shi_ji_tiao, geng_xin_cis, fen_ye_url, 8);
            jie_guo[1] += "</div>";
        }
        return jie_guo;   

    }//方法    
    #endregion


    /// <summary>
    /// 筛选做url,因为页面上筛选大类、品牌、子类、功效、展开子类、品牌更多、子类更多、功效更多、排序都需要用到
    /// 所以需要此方法
    /// </summary>

    #region 筛选做url
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // The URL starts as "?". fu_hao is empty until the first parameter is added and "&"
        // afterwards, so no separator comes before the first pair.
        String url = "?";
        String fu_hao = "";
        // Each non-"0" filter is copied from its property, except the one named by
        // dang_qian_biao_qian. That one is written later with the new value zhi, so it never
        // appears twice.
        if ((dang_qian_biao_qian != "da_lei") && da_lei != "0") { url = url + fu_hao + "da_lei=" + da_lei; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "zi_lei") && zi_lei != "0") { url = url + fu_hao + "zi_lei=" + zi_lei; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "pin_pai") && pin_pai != "0") { url = url + fu_hao + "pin_pai=" + pin_pai; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "gong_xiao") && gong_xiao != "0") { url = url + fu_hao + "gong_xiao=" + gong_xiao; fu_hao = "&"; }
        // zhan_kai_zi_lei and the three geng_duo values are only ever copied here. None of them
        // has a branch below, so naming one of them leaves it out of the URL entirely.
        if ((dang_qian_biao_qian != "zhan_kai_zi_lei") && zhan_kai_zi_lei != "0") { url = url + fu_hao + "zhan_kai_zi_lei=" + zhan_kai_zi_lei; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "zi_lei_geng_duo") && zi_lei_geng_duo != "0") { url = url + fu_hao + "zi_lei_geng_duo=" + zi_lei_geng_duo; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "pin_pai_geng_duo") && pin_pai_geng_duo != "0") { url = url + fu_hao + "pin_pai_geng_duo=" + pin_pai_geng_duo; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "gong_xiao_geng_duo") && gong_xiao_geng_duo != "0") { url = url + fu_hao + "gong_xiao_geng_duo=" + gong_xiao_geng_duo; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "pai_xu") && pai_xu != "0") { url = url + fu_hao + "pai_xu=" + pai_xu; fu_hao = "&"; }
        // Only ye and the filter parameters have an appending branch. For example, with da_lei
        // "5", pin_pai "12" and the rest "0", zhi_zuo_url("ye","{$di_ji_ye}") gives
        // "?da_lei=5&pin_pai=12&ye={$di_ji_ye}", and zhi_zuo_url("pin_pai","7") gives
        // "?da_lei=5&pin_pai=7".
        if ((dang_qian_biao_qian == "ye")) { url = url + fu_hao + "ye=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "da_lei")) { url = url + fu_hao + "da_lei=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "zi_lei")) { url = url + fu_hao + "zi_lei=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "pin_pai")) { url = url + fu_hao + "pin_pai=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "gong_xiao")) { url = url + fu_hao + "gong_xiao=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "gong_xiao")) { url = url + fu_hao + "gong_xiao=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "pai_xu")) { url = url + fu_hao + "pai_xu=" + zhi; fu_hao = "&"; }
        // A URL with every filter set to "0" and an unknown name comes back as just "?".
        return url;
    }
    #endregion



    /// <summary>
    /// 首要生成
    /// </summary>
    #region 首要生成
    public string shou_ye()
    {
        // Head, body and tail templates are joined first, so every later Replace runs over all
        // three at once.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao\\", "Default.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

        //取传过来的值
        da_lei = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("da_lei", "0"));
        // Like da_lei above, every parameter defaults to "0" when absent and is URL-encoded before
        // being stored. The encoded form is what later goes into hrefs, comparisons and the
        // category filter.
        zi_lei = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zi_lei", "0"));
        pin_pai = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pin_pai", "0"));
        gong_xiao = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("gong_xiao", "0"));
        ye = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("ye", "0"));
        zhan_kai_zi_lei = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zhan_kai_zi_lei", "0"));
        zi_lei_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zi_lei_geng_duo", "0"));
        pin_pai_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pin_pai_geng_duo", "0"));
        gong_xiao_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("gong_xiao_geng_duo", "0"));
        pai_xu = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pai_xu", "0"));

        ping_dao_mu_lu_ming = "yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao";
        ping_dao_ming = "成功提交";


        // The user id returned by set_or_get_ip_admin with "get" is used directly in this query
        // and in the order and cart queries.
        String yong_hu_id = set_or_get_ip_admin("", "get");
        yong_hu_id=set_or_get_ip_admin("", "get");




        String yong_hu_ming;
        String mi_ma;
        String zhuang_tai;
        String wen_ti;
        String da_an;
        String xing_ming;
        String qq;
        String Email;
        String shou_ji;
        String gu_ding_dian_hua;
        String sheng_ri;
        String tou_xiang;
        String xing_bie;
        String shou_huo_di_zhi;
        String you_bian;
        String cheng_shi;
        String ji_fen;
        String shou_huo_shi_jian;
        String zhu_ce_shi_jian;
        String yong_hu_lei_xing;
        String yu_e;
        String zhi_fu_mi_ma;
        String ti_xian_mi_ma;
        String sheng_fen_id;
        String di_qu_id;
        String xian_id;
        String te_shu_shuo_ming;
 
		String zhi_fu_da_lei="";
		String zhi_fu_zi_lei="";
        String yu_e_you_xian_ma;
		
	
		



        // Reads a single [yong_hu] row by id. zhi_fu_da_lei and zhi_fu_zi_lei are needed later for
        // the payment placeholders and prompt.
        sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + yong_hu_id;
        OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper16.GetDataReader(sql);
        if (yong_hu_dr.Read())
        {
            yong_hu_ming = yong_hu_dr["yong_hu_ming"].ToString();
            mi_ma = yong_hu_dr["mi_ma"].ToString();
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
            // When no row matches, the reader and helper are closed and the method returns only an
            // alert script with an immediate refresh to the login directory, instead of the page.
            yong_hu_dr.Close();
            yong_hu.OleDbHelper16.Close();
            return "<script> alert('没有此用户名 ！'); </script>" +
                  "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        yong_hu_dr.Close();
        yong_hu_dr.Dispose();
        yong_hu.OleDbHelper16.Close();


        /************************分界线贴公司信息****************/
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Site settings come from the [guang_li_yuan] row with id 1.
        OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        guang_li_yuan_dr.Read();

        // Text settings pass through huan_yuan_te_shu_fu_hao before insertion. yun_fei and
        // mian_yun_fei below are inserted as stored.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString()));
        // The second and third phone numbers get a " - " prefix, which is added even when the
        // column is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));

        String wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming );
        // String.Replace swaps every occurrence at once, so this fills all {$biao_ti} slots
        // present now. The same is true for {$wang_zhan_ming} and {$shuo_ming} here. The later
        // replacements of these near the end only reach copies brought in by fragments inserted in
        // between.
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString()));
        String yun_fei = guang_li_yuan_dr["yun_fei"].ToString();
        String mian_yun_fei = guang_li_yuan_dr["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);  
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);  
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));


        /*********QQ开始**************/
        String fu_wu_fan_wei;
        // A non-empty QQ number becomes a chat link and status image whose text includes the site
        // name. An empty one simply removes its placeholder. qq2 and qq3 follow the same rule.
        if (guang_li_yuan_dr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        { pageStr = pageStr.Replace("{$qq1}", ""); }
        if (guang_li_yuan_dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        { pageStr = pageStr.Replace("{$qq2}", ""); }
        if (guang_li_yuan_dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        { pageStr = pageStr.Replace("{$qq3}", ""); }
        /**********QQ结束**************/
        //参数
        // 注：开始 可以用层 
        fu_wu_fan_wei = "";
        // The service-range line is wrapped in a di_nei_rong div only when it has text, so an
        // empty column leaves {$fu_wu_fan_wei} blank.
        if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
        }// 注：结束


        pageStr = pageStr.Replace("{$fu_wu_fan_wei}",fu_wu_fan_wei);
        // {$shuo_ming} receives the raw fu_wu_fan_wei text here, before the cart list appends to
        // shuo_ming.
        pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_dr["fu_wu_fan_wei"].ToString());


        // The settings reader stays open until every settings column has been read, then it and
        // its helper are closed.
        guang_li_yuan_dr.Close();
        guang_li_yuan_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();




        /************************分界线贴公司信息****************/

        if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
        {
            // The logged-in fragment is inserted before the order placeholders are replaced, so
            // any of them inside the fragment get filled.
            pageStr = pageStr.Replace("{$cheng_gong_ti_jiao}", fo.readOneFile("\\mo_ban\\yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao\\", "yi_deng_lu.html"));
			
			
			
		
       	
            String xing_wei;

            // Only an empty xing_wei shows the order block. Any other value skips it and leaves
            // those placeholders as they are.
            xing_wei = get_url_or_form_zhi("xing_wei", "");
			if (xing_wei=="")
			{
				  // Ordering by id descending with top 1 picks the user's newest order.
				  sql = "select top 1 id,xia_dan_shi_jian,jin_e,zhi_fu,xu_lie_hao from [ding_dan] " +
                        " where yong_hu_id = " + yong_hu_id + " order by id desc";
                OleDbDataReader ding_dan_dr = ding_dan.OleDbHelper21.GetDataReader(sql);
                // A user with no order gets an alert script and a refresh to the parent directory
                // instead of the page. The reader and helper are closed first.
                if (!ding_dan_dr.Read()) { ding_dan_dr.Close(); ding_dan.OleDbHelper21.Close(); return "<script> alert('您还没有提交订单'); </script><meta http-equiv=refresh content='0;URL=../'>"; }

                String dingdan_id = ding_dan_dr["id"].ToString();
                String xiadan_shijian = ding_dan_dr["xia_dan_shi_jian"].ToString();
                String jin_e = ding_dan_dr["jin_e"].ToString();
                String xu_lie_hao = ding_dan_dr["xu_lie_hao"].ToString();
                ding_dan_dr.Close();
                ding_dan_dr.Dispose();
                ding_dan.OleDbHelper21.Close();
				pageStr = pageStr.Replace("{$xu_lie_hao}", xu_lie_hao);
				// Payment category names come from the user's record through zhi_fu_fang_shi_ming,
				// not from the order.
				pageStr = pageStr.Replace("{$zhi_fu_da_lei}", zhi_fu_fang_shi_ming(zhi_fu_da_lei) );
				pageStr = pageStr.Replace("{$zhi_fu_zi_lei}", zhi_fu_fang_shi_ming(zhi_fu_zi_lei) );
				 
				 
                 
				 
				// By default the prompt includes the order amount jin_e.
				String ti_shi = "您本次购物 合计：￥" + jin_e;
				
				// An empty or "0" payment category switches to a different prompt, which also ends
				// with the amount.
				if (zhi_fu_da_lei == "" || zhi_fu_da_lei == "0")
				{
		    	    ti_shi = "请在收到商品并验收后，向送货人员交纳货款（现金形式）合计：￥" + jin_e;
				}
				
				 pageStr = pageStr.Replace("{$ti_shi}", ti_shi);
 
 
			}
             

			
 
        }
        else
        {
            // Visitors who are not logged in get the other fragment, and no order or payment
            // placeholders are touched.
            pageStr = pageStr.Replace("{$cheng_gong_ti_jiao}", fo.readOneFile("\\mo_ban\\yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao\\", "wei_deng_lu.html"));
        }


        

        String shai_xuan_lan;
        int i;
        String 大类导航条 = "";
        sql = "select id,fen_lei_ming from [da_lei] order by id asc";
        // Builds the category bar from [da_lei] in id order.
        OleDbDataReader da_lei_dr = global::da_lei.OleDbHelper4.GetDataReader(sql);
        i = 0;
        while (da_lei_dr.Read())
        {
            // The "all" entry is added only while handling the first row, so an empty [da_lei]
            // table produces no "all" link. The entry uses the highlighted markup when da_lei is
            // "0".
            if (i == 0)
            {
                if (this.da_lei == "0")
                {
                    大类导航条 += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                }
                else
                {
                    大类导航条 += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }
            // The row whose id equals the current da_lei gets the nested highlighted markup, and
            // every other row gets the plain class.
            if (this.da_lei == da_lei_dr["id"].ToString())
            {
                大类导航条 = 大类导航条 + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\">"
                     + "<a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div></div>";
            }
            else
            {
                大类导航条 = 大类导航条 + "<div class=\"c_d_d_l_yuan_su\">"
                     + "<a href=\"../../../../?da_lei=" + da_lei_dr["id"].ToString() + "\">" + da_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            i++;
        }// while
        da_lei_dr.Close();
        da_lei_dr.Dispose();
        global::da_lei.OleDbHelper4.Close();
        pageStr = pageStr.Replace("{$da_lei_biao_qian}", 大类导航条);



        String shai_xuan_tiao_jian;
        int da_lei_id;
        // A da_lei that does not parse as a number gives 0, which produces " where
        // shang_ji_fen_lei_id = 0 ".
        int.TryParse(this.da_lei, out da_lei_id);
        // The leading and trailing spaces matter, because the brand, subclass and effect queries
        // glue "order by" directly after this text.
        shai_xuan_tiao_jian = " where shang_ji_fen_lei_id = " + da_lei_id + " ";
        // When da_lei is "0" the condition becomes a single space, so all rows are listed.
        if (this.da_lei == "0")
        {
            shai_xuan_tiao_jian = " ";
        }
        String zhan_kai_pin_pai = "";
        String zhan_kai_pin_pai_more = "";
        String style1 = "";
        String style2 = "style=\"display: none;\"";
        // Two copies of the brand bar are built: a collapsed one (pp_a1) and an expanded one
        // (pp_b1). pin_pai_geng_duo "ok" decides which starts visible.
        if (pin_pai_geng_duo == "ok") { style1 = "style=\"display: none;\""; style2 = ""; }
        shai_xuan_lan = "";
        shai_xuan_lan += "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + style1 + ">";
        shai_xuan_lan += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        shai_xuan_lan += "<div class=\"c_d_z_l_h_zhong\">";

        zhan_kai_pin_pai += "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + style2 + ">";
        zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zhong\">";

        String zi_fu_chuan = "";
        String zi_fu_chuan1 = "";
        int geng_duo_zhao_biao = 0;
        sql = "select id,fen_lei_ming from [pin_pai]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader pin_pai_dr = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        while (pin_pai_dr.Read())
        {
            // The collapsed row adds a brand while the names already added total fewer than 52
            // characters. With 20-character names, the first three fit (0, 20, 40), and the fourth
            // sees 60, so it sets the "more" flag instead.
            if (zi_fu_chuan.Length < 52)
            {
                if (this.pin_pai == pin_pai_dr["id"].ToString())
                {
                    shai_xuan_lan = shai_xuan_lan + "<div class=\"c_d_z_l_h_bei_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    shai_xuan_lan = shai_xuan_lan + "<div class=\"c_d_z_l_h_dai_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }// if
            else
            {
                zhan_kai_pin_pai_more = "ok";
            }

            // The expanded row lists every brand. Its links also carry pin_pai_geng_duo=ok so the
            // expanded view stays open after a click.
            if (this.pin_pai == pin_pai_dr["id"].ToString())
            {
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_bei_dian\">"
                     + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                     + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_dai_dian\">"
                   + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + pin_pai_dr["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                   + pin_pai_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            // Row breaks in the expanded block are checked after the current brand is added. The
            // first break comes after more than 52 characters and later breaks after more than 62.
            // With 20-character names the first row holds four names (break at 60) and later rows
            // hold four as well (break at 80).
            if ((zi_fu_chuan1.Length > 52) && (geng_duo_zhao_biao == 0))
            {
                geng_duo_zhao_biao++;
                zi_fu_chuan1 = "";
                zhan_kai_pin_pai += "</div>";
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zi_fu_chuan1.Length > 62)
            {
                zi_fu_chuan1 = "";
                zhan_kai_pin_pai += "</div>";
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            // Lengths are updated after the checks, so each name is not counted in its own check.
            zi_fu_chuan = zi_fu_chuan + pin_pai_dr["fen_lei_ming"].ToString();
            zi_fu_chuan1 = zi_fu_chuan1 + pin_pai_dr["fen_lei_ming"].ToString();
        }// while
        pin_pai_dr.Close();
        pin_pai_dr.Dispose();
        global::pin_pai.OleDbHelper6.Close();
        shai_xuan_lan += "</div>";
        // The "show more" link appears only when at least one brand was left out of the collapsed
        // row.
        if (zhan_kai_pin_pai_more == "ok")
        {
            shai_xuan_lan += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }
        shai_xuan_lan += "</div>";
        zhan_kai_pin_pai += "</div>";
        zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";
        zhan_kai_pin_pai += "</div>";
        // Both versions go into the page together. dian_ji_pin_pai('1') in the page script
        // switches between pp_a1 and pp_b1.
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", shai_xuan_lan + zhan_kai_pin_pai);

        //---------------------------------
        String zhan_kai_zi_lei1 = "";
        String zhan_kai_zi_lei_more = "";
        String style3 = "";
        String style4 = "style=\"display: none;\"";
        // The subclass bar follows the brand bar's rules, using ids pp_a2 and pp_b2,
        // zi_lei_geng_duo and dian_ji_pin_pai('2').
        if (zi_lei_geng_duo == "ok") { style3 = "style=\"display: none;\""; style4 = ""; }
        shai_xuan_lan = "";
        shai_xuan_lan += "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + style3 + ">";
        shai_xuan_lan += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        shai_xuan_lan += "<div class=\"c_d_z_l_h_zhong\">";

        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + style4 + ">";
        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zhong\">";

        zi_fu_chuan = "";
        zi_fu_chuan1 = "";
        geng_duo_zhao_biao = 0;
        // Uses the same category condition as the brand query.
        sql = "select id,fen_lei_ming from [zi_lei]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader zi_lei_dr = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        while (zi_lei_dr.Read())
        {
            if (zi_fu_chuan.Length < 52)
            {
                if (this.zi_lei == zi_lei_dr["id"].ToString())
                {
                    shai_xuan_lan = shai_xuan_lan + "<div class=\"c_d_z_l_h_bei_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    shai_xuan_lan = shai_xuan_lan + "<div class=\"c_d_z_l_h_dai_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }// if
            else
            {
                zhan_kai_zi_lei_more = "ok";
            }

            if (this.zi_lei == zi_lei_dr["id"].ToString())
            {
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_bei_dian\">"
                     + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                     + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_dai_dian\">"
                   + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + zi_lei_dr["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                   + zi_lei_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            if ((zi_fu_chuan1.Length > 52) && (geng_duo_zhao_biao == 0))
            {
                geng_duo_zhao_biao++;
                zi_fu_chuan1 = "";
                zhan_kai_zi_lei1 += "</div>";
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zi_fu_chuan1.Length > 62)
            {
                zi_fu_chuan1 = "";
                zhan_kai_zi_lei1 += "</div>";
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            zi_fu_chuan = zi_fu_chuan + zi_lei_dr["fen_lei_ming"].ToString();
            zi_fu_chuan1 = zi_fu_chuan1 + zi_lei_dr["fen_lei_ming"].ToString();
        }// while
        zi_lei_dr.Close();
        zi_lei_dr.Dispose();
        global::zi_lei.OleDbHelper5.Close();
        shai_xuan_lan += "</div>";
        if (zhan_kai_zi_lei_more == "ok")
        {
            shai_xuan_lan += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }
        shai_xuan_lan += "</div>";
        zhan_kai_zi_lei1 += "</div>";
        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";
        zhan_kai_zi_lei1 += "</div>";
        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", shai_xuan_lan + zhan_kai_zi_lei1);

        //-------------------------------
        String zhan_kai_gong_xiao1 = "";
        String zhan_kai_gong_xiao_more = "";
        String style5 = "";
        String style6 = "style=\"display: none;\"";
        // The effect bar is a third copy of the same logic, using pp_a3 and pp_b3,
        // gong_xiao_geng_duo and dian_ji_pin_pai('3').
        if (gong_xiao_geng_duo == "ok") { style5 = "style=\"display: none;\""; style6 = ""; }
        shai_xuan_lan = "";
        shai_xuan_lan += "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + style5 + ">";
        shai_xuan_lan += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        shai_xuan_lan += "<div class=\"c_d_z_l_h_zhong\">";

        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + style6 + ">";
        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zhong\">";

        zi_fu_chuan = "";
        zi_fu_chuan1 = "";
        geng_duo_zhao_biao = 0;
        sql = "select id,fen_lei_ming from [gong_xiao]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader gong_xiao_dr = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        while (gong_xiao_dr.Read())
        {
            if (zi_fu_chuan.Length < 52)
            {
                if (this.gong_xiao == gong_xiao_dr["id"].ToString())
                {
                    shai_xuan_lan = shai_xuan_lan + "<div class=\"c_d_z_l_h_bei_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    shai_xuan_lan = shai_xuan_lan + "<div class=\"c_d_z_l_h_dai_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
                }
            }// if
            else
            {
                zhan_kai_gong_xiao_more = "ok";
            }

            if (this.gong_xiao == gong_xiao_dr["id"].ToString())
            {
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_bei_dian\">"
                     + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                     + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_dai_dian\">"
                   + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + gong_xiao_dr["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                   + gong_xiao_dr["fen_lei_ming"].ToString() + "</a></div>";
            }
            if ((zi_fu_chuan1.Length > 52) && (geng_duo_zhao_biao == 0))
            {
                geng_duo_zhao_biao++;
                zi_fu_chuan1 = "";
                zhan_kai_gong_xiao1 += "</div>";
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zi_fu_chuan1.Length > 62)
            {
                zi_fu_chuan1 = "";
                zhan_kai_gong_xiao1 += "</div>";
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            zi_fu_chuan = zi_fu_chuan + gong_xiao_dr["fen_lei_ming"].ToString();
            zi_fu_chuan1 = zi_fu_chuan1 + gong_xiao_dr["fen_lei_ming"].ToString();
        }// while
        gong_xiao_dr.Close();
        gong_xiao_dr.Dispose();
        global::gong_xiao.OleDbHelper7.Close();
        shai_xuan_lan += "</div>";
        if (zhan_kai_gong_xiao_more == "ok")
        {
            shai_xuan_lan += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }
        shai_xuan_lan += "</div>";
        zhan_kai_gong_xiao1 += "</div>";
        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";
        zhan_kai_gong_xiao1 += "</div>";
        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", shai_xuan_lan + zhan_kai_gong_xiao1);



        String zhan_kai_zi_lei_biao_qian;
        zhan_kai_zi_lei_biao_qian = "";
        // The script flips a1007, b1007 and c1007 between shown and hidden when it runs. It looks
        // them up immediately, so those elements have to appear earlier in the page than this
        // placeholder.
        if (zhan_kai_zi_lei == "ok")//这个是刷新网页用的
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
        // Without zhan_kai_zi_lei=ok the placeholder is simply removed.
        pageStr = pageStr.Replace("{$zhan_kai_zi_lei_biao_qian}", zhan_kai_zi_lei_biao_qian);





        


        /*****给分页做链接*********/
       
        string cha_xun_tiao_jian;
        // The cart list is limited to the current user's [gou_wu_dai] rows with zhuang_tai 0,
        // newest id first, as set below.
        cha_xun_tiao_jian = " where zhuang_tai = 0 and yong_hu_id = " + yong_hu_id + " ";
        pai_xu = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pai_xu", "0"));
      
        if (cha_xun_tiao_jian == "")
        {
            cha_xun_tiao_jian = shai_xuan_tiao_jian;
        }
        
        String an_zhao_shen_me_pai_xu = "id";
        String pai_xu_fang_shi = "desc";

        // The pager link pattern is the current filters plus ye={$di_ji_ye}. Element 0 of the
        // result fills the list placeholder and element 1 the pager.
        string[] xin_xi_lie_biao = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, zhi_zuo_url("ye", "{$di_ji_ye}"));
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao[0]);
        pageStr = pageStr.Replace("{$fen_ye_lan}", xin_xi_lie_biao[1]);



        //生成当前位置
        //-----------------
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("00"));
        //-----------------

        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        // Keywords are a fixed string rather than taken from settings.
        pageStr = pageStr.Replace("{$keywords}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");
        // By this point shuo_ming includes the names appended by the cart list. It only reaches
        // {$shuo_ming} slots still present after the earlier replacement.
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming);
        pageStr = pageStr.Replace("{$biao_ti}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼" );


        //友情链接生成 start
        //--------------------
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        // Reads up to 30 text links (lian_jie_lei_xing 0) through the settings helper, which was
        // closed earlier and is used again here.
        OleDbDataReader wen_zi_link_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        if (true)
        {
            String wen_zi_link_hang = "<div class=\"di_nei_rong\">";
            String xian_shi = "";
            int ji_shu = 0;
            while (wen_zi_link_dr.Read())
            {
                // A new di_nei_rong row starts once the link names already placed exceed 60
                // characters. The check runs before the current name is added.
                if (xian_shi.Length > 60)
                {
                    wen_zi_link_hang += "</div><div class=\"di_nei_rong\">";
                    xian_shi = "";
                }
                // Only the first link gets the you_qing_link1 class and the label text.
                if (ji_shu == 0)
                {
                    wen_zi_link_hang += "<div class=\"you_qing_link1\">友情链接：";
                }
                else
                {
                    wen_zi_link_hang += "<div class=\"you_qing_link\">";
                }
                xian_shi += wen_zi_link_dr["link_ming"].ToString();
                wen_zi_link_hang = wen_zi_link_hang + "<a href=\"" + wen_zi_link_dr["link_url"].ToString()
                 + "\" target=\"_blank\">" + wen_zi_link_dr["link_ming"].ToString() + "</a></div>";

                ji_shu++;
            }//while
            wen_zi_link_hang += "</div>";
            pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);
        }
        wen_zi_link_dr.Close();
        wen_zi_link_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        //--------------------
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        // Image links are those with lian_jie_lei_xing 1, with no row limit in the query.
        OleDbDataReader tu_pian_link_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        if (true)
        {
            String tu_pian_link_hang = "<div class=\"di_nei_rong\">";
            int ji_shu = 0;
            while (tu_pian_link_dr.Read())
            {
                if (ji_shu == 0)
                {
                    tu_pian_link_hang += "<div class=\"you_qing_link1\">";
                }
                else
                {
                    tu_pian_link_hang += "<div class=\"you_qing_link\">";
                }
                // ji_shu counts the links already written, so the loop ends on the tenth row and
                // at most nine image links are rendered.
                if (ji_shu == 9) { break; }

                tu_pian_link_hang = tu_pian_link_hang + "<a href=\"" + tu_pian_link_dr["link_url"].ToString()
                 + "\" target=\"_blank\"><img src=\"" + tu_pian_link_dr["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + tu_pian_link_dr["link_ming"].ToString()
                 + "\"></a></div>";


                ji_shu++;
            }//while
            tu_pian_link_hang += "</div>";
            pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);
        }
        tu_pian_link_dr.Close();
        tu_pian_link_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        //友情链接生成 end

        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");


        //底部帮助栏目生成 start
        //--------------------
        String biao_qian;

        biao_qian = "";
        // Each of the four footer lists shows the first five titles by id, shortened through
        // ti_qu_zi_fu with a limit of 10, and links to its own directory with "n" plus the id.
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        OleDbDataReader shi_yong_bang_zu_dr = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while (shi_yong_bang_zu_dr.Read())
        {
            biao_qian += "<div class=\"di_h_y_l_hang\">";
            biao_qian = biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_dr["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_dr["biao_ti"].ToString(), 10) + "</a>";
            biao_qian += "</div>";
        }//while yong_hu_dr  
        shi_yong_bang_zu_dr.Close();
        shi_yong_bang_zu_dr.Dispose();
        shi_yong_bang_zu.OleDbHelper10.Close();
        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", biao_qian);

        //--------------------

        biao_qian = "";
        // Same pattern for [shou_hou_fu_wu], linking under shfw.
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader shou_hou_fu_wu_dr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while (shou_hou_fu_wu_dr.Read())
        {
            biao_qian += "<div class=\"di_h_y_l_hang\">";
            biao_qian = biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_dr["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_dr["biao_ti"].ToString(), 10) + "</a>";
            biao_qian += "</div>";
        }//while yong_hu_dr    
        shou_hou_fu_wu_dr.Close();
        shou_hou_fu_wu_dr.Dispose();
        shou_hou_fu_wu.OleDbHelper11.Close();
        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", biao_qian);

        //--------------------

        biao_qian = "";
        // Same pattern for [huo_qu_geng_xin], linking under hqgx.
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader huo_qu_geng_xin_dr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while (huo_qu_geng_xin_dr.Read())
        {
            biao_qian += "<div class=\"di_h_y_l_hang\">";
            biao_qian = biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_dr["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_dr["biao_ti"].ToString(), 10) + "</a>";
            biao_qian += "</div>";
        }//while yong_hu_dr    
        huo_qu_geng_xin_dr.Close();
        huo_qu_geng_xin_dr.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();
        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", biao_qian);

        //--------------------

        biao_qian = "";
        // Same pattern for [guan_yu_wo_men], linking under gywm. This is the last replacement
        // before the page is returned.
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader guan_yu_wo_men_dr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while (guan_yu_wo_men_dr.Read())
        {
            biao_qian += "<div class=\"di_h_y_l_hang\">";
            biao_qian = biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_dr["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_dr["biao_ti"].ToString(), 10) + "</a>";
            biao_qian += "</div>";
        }//while yong_hu_dr    
        guan_yu_wo_men_dr.Close();
        guan_yu_wo_men_dr.Dispose();
        guan_yu_wo_men.OleDbHelper14.Close();
        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", biao_qian);
        //底部帮助栏目生成 end

        return pageStr;
    }
    #endregion




}
