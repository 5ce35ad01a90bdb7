/*
 * Serves a back-office order list over the [ding_dan] table. After a login check, esf_cj_guan_li
 * reads the action, sort, filter and search values from the request. It then either renders the
 * list page from an HTML template, or runs a bulk delete or update on checked orders and answers
 * with an alert and a redirect. The list comes from xin_xi_lie_biao_fen_ye, which loads up to 666
 * matching rows, cuts one page of ten from them in memory, and returns the rows' HTML and the
 * paging bar. The parsed values are kept in the public properties, which zhi_zuo_url reads to
 * build links that keep the current sort and filters, so esf_cj_guan_li must fill them before any
 * link is built.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CBF.Common;

public class admin_esf_cj_guan_li : PublicClass
{
    /// <summary>
    /// Reads the HTML templates for the list page and the guang_li_xin_xi page from disk.
    /// </summary>
    private FileOper fo = new FileOper();
    /// <summary>
    /// Page text being assembled. It starts empty, so an action that matches no case leaves only
    /// the text appended after the switch.
    /// </summary>
    private string pageStr = string.Empty;

    /// <summary>
    /// Request state set by esf_cj_guan_li and read back by zhi_zuo_url. Sort defaults to id desc,
    /// and each of the three filters holds either an integer string or empty.
    /// </summary>
    public int PageNumber { get; set; }
    public string SearchField { get; set; }
    public string guan_jian_ci { get; set; }
    public string pai_xu_fang_shi { get; set; }
    public string an_zhao_shen_me_pai_xu { get; set; }
    public string zhuang_tai { get; set; }
    public string PaidFilter { get; set; }
    public string PaymentCategoryFilter { get; set; }

    public string esf_cj_guan_li()
    {
        #region 检查是否登陆
        // A visitor who is not logged in to the back end gets only a meta refresh to the login
        // page, and nothing below runs.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }
        #endregion

        #region 接收信息
        string xing_wei = get_url_or_form_zhi("xing_wei", "");
        // One fixed action value hands off to lian_xi_zong_bu and returns an empty string before
        // any other parameter is read.
        if (xing_wei == "fg3hh4uherhej")
        {
            lian_xi_zong_bu();
            return "";
        }
        PageNumber = Convert.ToInt32(dang_qian_ye_ma(get_url_or_form_zhi("ye", "0")));
        SearchField = get_url_or_form_zhi("ggclx", "0");
        guan_jian_ci = get_url_or_form_zhi("guan_jian_ci", "0");
        pai_xu_fang_shi = get_url_or_form_zhi("pai_xu_fang_shi", "desc");
        // The direction is spliced into the order by clause, so only desc or asc pass; anything
        // else falls back to desc.
        if (pai_xu_fang_shi != "desc" && pai_xu_fang_shi != "asc")
        {
            pai_xu_fang_shi = "desc";
        }
        an_zhao_shen_me_pai_xu = get_url_or_form_zhi("an_zhao_shen_me_pai_xu", "id");
        // The sort column is also spliced into SQL, so it must be one of these nine column names;
        // for example, "name" becomes "id".
        if (Array.IndexOf(new string[] { "id", "yong_hu_id", "jin_e", "zhuang_tai", "zhi_fu", "xu_lie_hao", "xia_dan_shi_jian", "zhi_fu_da_lei", "di_da_cheng_shi" }, an_zhao_shen_me_pai_xu) < 0)
        {
            an_zhao_shen_me_pai_xu = "id";
        }
        zhuang_tai = get_url_or_form_zhi("zhuang_tai", "");
        PaidFilter = get_url_or_form_zhi("zhi_fu", "");
        PaymentCategoryFilter = get_url_or_form_zhi("zhi_fu_da_lei", "");
        int shu_zi;
        // Filters that don't parse as int are cleared, so each filter reaching the where clause or
        // the links is an integer string or empty; "2" stays, "2a" becomes "".
        if (!int.TryParse(zhuang_tai, out shu_zi)) { zhuang_tai = ""; }
        if (!int.TryParse(PaidFilter, out shu_zi)) { PaidFilter = ""; }
        if (!int.TryParse(PaymentCategoryFilter, out shu_zi)) { PaymentCategoryFilter = ""; }
        #endregion

        string xuan_ze = "";
        int shu_mu = 0;

        // An empty action renders the list and guang_li_xin_xi renders a second template. The five
        // bulk actions return early with their own script, and any other value leaves pageStr
        // unchanged.
        switch (xing_wei)
        {
            //如果是没有参数，那么显示该页面
            case "":
                pageStr = fo.readOneFile(@"\admin\shang_pin\ding_dan_guan_li\", "lie_biao.html");

                #region 处理分类菜单，在还没有二级分类的时候，直接显示一级分类就可以了
                // Builds the payment-category dropdown from the top-level rows of
                // [zhi_fu_fang_shi] (shang_ji_qu_yu_id = 0), with a blank "不限" option first so
                // that no filter is the default choice.
                string zhi_fu_da_lei_cai_dan = "<select name=\"zhi_fu_da_lei\" id=\"zhi_fu_da_lei\" style=\"width:88px;\" >";
                zhi_fu_da_lei_cai_dan += "<option value=\"\">不限</option>";
                sql = "select id,qu_yu_ming from [zhi_fu_fang_shi] where shang_ji_qu_yu_id = 0";
                OleDbDataReader dr = zhi_fu_fang_shi.OleDbHelper20.GetDataReader(sql);
                while (dr.Read())
                {
                    zhi_fu_da_lei_cai_dan += "<option value=\"" + dr["id"].ToString() + "\">" + dr["qu_yu_ming"].ToString() + "</option>";
                }
                // The reader and the helper's connection are closed before the list query opens
                // its own.
                dr.Close();
                dr.Dispose();
                zhi_fu_fang_shi.OleDbHelper20.Close();
                zhi_fu_da_lei_cai_dan += "</select>";
                pageStr = pageStr.Replace("{$zhi_fu_da_lei_cai_dan}", zhi_fu_da_lei_cai_dan);
                #endregion

                #region 构造查询条件
                string cha_xun_tiao_jian = "";
                // where_str holds " where id > 0 " until the first condition uses it and clears
                // it, so only the first condition carries the where keyword and later ones start
                // with " and". For example, zhuang_tai=2 and zhi_fu=1 give " where id > 0  and
                // zhuang_tai = 2 and zhi_fu = 1".
                string where_str = " where id > 0 ";
                if (zhuang_tai != "")
                {
                    cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and zhuang_tai = " + zhuang_tai + "";
                    where_str = "";
                }
                if (PaidFilter != "")
                {
                    cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and zhi_fu = " + PaidFilter + "";
                    where_str = "";
                }
                if (PaymentCategoryFilter != "")
                {
                    cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and zhi_fu_da_lei = " + PaymentCategoryFilter + "";
                    where_str = "";
                }
                // ggclx picks which column guan_jian_ci searches. "0", or any value outside the
                // five names handled below, adds no condition.
                if (SearchField != "0")
                {
                    if (SearchField == "id")
                    {
                        // id, yong_hu_id and jin_e are compared for equality after the keyword
                        // passes through zhi_liu_shu_zi and then fang_zhi_str_wei_kong.
                        cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and id = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci)) + "";
                        where_str = "";
                    }
                    else if (SearchField == "yong_hu_id")
                    {
                        cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and yong_hu_id = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci)) + "";
                        where_str = "";
                    }
                    else if (SearchField == "jin_e")
                    {
                        cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and jin_e = " + fang_zhi_str_wei_kong(zhi_liu_shu_zi(guan_jian_ci)) + "";
                        where_str = "";
                    }
                    else if (SearchField == "xu_lie_hao")
                    {
                        // Text columns use a contains match, and single quotes are doubled so the
                        // keyword stays inside the SQL string literal.
                        cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and xu_lie_hao like '%" + guan_jian_ci.Replace("'", "''") + "%'";
                        where_str = "";
                    }
                    else if (SearchField == "di_da_cheng_shi")
                    {
                        cha_xun_tiao_jian = cha_xun_tiao_jian + where_str + " and di_da_cheng_shi like '%" + guan_jian_ci.Replace("'", "''") + "%'";
                        where_str = "";
                    }
                }
                // With no condition at all, the clause is still " where id > 0 ", so the list
                // query always has a where part.
                if (cha_xun_tiao_jian == "") { cha_xun_tiao_jian = where_str; }
                #endregion

                // Passes a page-link template whose ye value is the token {$di_ji_ye}. Index 0 of
                // the result is the rows' HTML and index 1 is the paging bar, and each replaces
                // its own token in the template.
                string[] xin_xi_lie_biao = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, zhi_zuo_url("ye", "{$di_ji_ye}"));
                pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao[0]);
                pageStr = pageStr.Replace("{$fen_ye_lan}", xin_xi_lie_biao[1]);

                break;
            #region 大的用户行为(shang_chu/she_wei_wei_zhi_fu/she_wei_yi_zhi_fu/tui_jian/qu_xiao_tui_jian)获得xuan_ze，以及构造sql
            case "guang_li_xin_xi":
                pageStr = fo.readOneFile(@"\admin\shang_pin\ding_dan_guan_li\", "guang_li_xin_xi.html");
                break;

            case "shang_chu":
                // Each bulk action reads xuan_ze1 to xuan_ze10, treats missing, empty or
                // non-integer values as 0 and skips them, then joins the rest into an or-chain.
                // For example, xuan_ze1=5 and xuan_ze3=9 give "delete from [ding_dan] where id = 5
                // or id = 9" with shu_mu at 2.
                sql = "delete from [ding_dan]";
                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !int.TryParse(xuan_ze, out shu_zi)) { xuan_ze = "0"; }
                    if (xuan_ze != "0")
                    {
                        shu_mu++;
                        if (shu_mu == 1) { sql = sql + " where id = " + xuan_ze + ""; }
                        else { sql = sql + " or id = " + xuan_ze + ""; }
                    }
                }
                // The statement runs only when at least one id was added; without this check the
                // base statement would have no where clause and would reach every row of
                // [ding_dan].
                if (shu_mu != 0)
                {
                    ding_dan.OleDbHelper21.ExecuteCmd(sql);
                    ding_dan.OleDbHelper21.Close();
                }
                // Reports the count in an alert and sends the browser back to lai_yuan_ye()
                // through a meta refresh; the count is 0 when nothing was checked.
                return "<script> alert('成功删除" + shu_mu + "条信息(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

            case "she_wei_wei_zhi_fu":
                // Sets zhi_fu to '0' on the checked orders; the list shows any zhi_fu other than
                // "1" as unpaid.
                sql = "update [ding_dan] set zhi_fu = '0'";
                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !int.TryParse(xuan_ze, out shu_zi)) { xuan_ze = "0"; }
                    if (xuan_ze != "0")
                    {
                        shu_mu++;
                        if (shu_mu == 1) { sql = sql + " where id = " + xuan_ze + ""; }
                        else { sql = sql + " or id = " + xuan_ze + ""; }
                    }
                }
                if (shu_mu != 0)
                {
                    ding_dan.OleDbHelper21.ExecuteCmd(sql);
                    ding_dan.OleDbHelper21.Close();
                }
                return "<script> alert('成功将" + shu_mu + "条订单设置为未支付订单(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

            case "she_wei_yi_zhi_fu":
                // '1' is the only zhi_fu value the list shows as paid.
                sql = "update [ding_dan] set zhi_fu = '1'";
                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !int.TryParse(xuan_ze, out shu_zi)) { xuan_ze = "0"; }
                    if (xuan_ze != "0")
                    {
                        shu_mu++;
                        if (shu_mu == 1) { sql = sql + " where id = " + xuan_ze + ""; }
                        else { sql = sql + " or id = " + xuan_ze + ""; }
                    }
                }
                if (shu_mu != 0)
                {
                    ding_dan.OleDbHelper21.ExecuteCmd(sql);
                    ding_dan.OleDbHelper21.Close();
                }
                return "<script> alert('成功将" + shu_mu + "条订单设置为已支付订单(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

            case "tui_jian":
                // Marks the checked orders with tui_jian '1', using the same id gathering and
                // zero-count guard as the delete.
                sql = "update [ding_dan] set tui_jian = '1'";
                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !int.TryParse(xuan_ze, out shu_zi)) { xuan_ze = "0"; }
                    if (xuan_ze != "0")
                    {
                        shu_mu++;
                        if (shu_mu == 1) { sql = sql + " where id = " + xuan_ze + ""; }
                        else { sql = sql + " or id = " + xuan_ze + ""; }
                    }
                }
                if (shu_mu != 0)
                {
                    ding_dan.OleDbHelper21.ExecuteCmd(sql);
                    ding_dan.OleDbHelper21.Close();
                }
                return "<script> alert('成功将" + shu_mu + "条信息设为推荐(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

            case "qu_xiao_tui_jian":
                // Clears tui_jian back to '0' on the checked orders, with the same id gathering
                // and guard.
                sql = "update [ding_dan] set tui_jian = '0'";
                for (int i = 0; i < 10; i++)
                {
                    xuan_ze = Request.Form["xuan_ze" + (i + 1)];
                    if (xuan_ze == "" || xuan_ze == null || !int.TryParse(xuan_ze, out shu_zi)) { xuan_ze = "0"; }
                    if (xuan_ze != "0")
                    {
                        shu_mu++;
                        if (shu_mu == 1) { sql = sql + " where id = " + xuan_ze + ""; }
                        else { sql = sql + " or id = " + xuan_ze + ""; }
                    }
                }
                if (shu_mu != 0)
                {
                    ding_dan.OleDbHelper21.ExecuteCmd(sql);
                    ding_dan.OleDbHelper21.Close();
                }
                return "<script> alert('成功取消推荐" + shu_mu + "条信息(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
                #endregion
        }

        // Appended to the list page, the guang_li_xin_xi page, and the empty result of an
        // unrecognised action.
        pageStr = pageStr + fang_dao_ban("yes", "no");

        return pageStr;
    }

    #region 信息列表分页
    /// <summary>
    /// Builds one page of the order list: index 0 holds a header row plus a table of up to ten
    /// orders, and index 1 holds the paging bar or an empty string. The where clause, sort column
    /// and direction arrive already checked by esf_cj_guan_li and are spliced into the query as
    /// given.
    /// </summary>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        string[] jie_guo = new string[2] { "", "" };

        string dier_tiao_sql = "";


        #region 给当前页赋值
        // The page number is read again from the query string rather than taken from PageNumber.
        // Empty, null or "0" become page 1.
        dier_tiao_sql = dang_qian_ye_ma(Request.QueryString["ye"]);
        OleDbDataReader dr = null;
        int dang_qian_ye = Convert.ToInt32(dier_tiao_sql);
        if (dier_tiao_sql == "" || dier_tiao_sql == null || dier_tiao_sql == "0") { dier_tiao_sql = "1"; }
        int di_ji_ye = Convert.ToInt32(dier_tiao_sql);
        #endregion

        #region 给每页显示记录总条数赋值
        int mei_ye_xian_shi = 10;
        // qi_shi is the zero-based index of the first row on the page; page 3 gives 20.
        int qi_shi = (di_ji_ye - 1) * mei_ye_xian_shi;
        #endregion

        #region 创建sql语句
        // top 666 caps the rows fetched, so the total used for paging is at most 666 however many
        // orders match. The page is then cut from this in-memory table.
        dier_tiao_sql = "select top 666 id,xia_dan_shi_jian,yong_hu_id,jin_e,zhuang_tai,zhi_fu,xu_lie_hao,zhi_fu_da_lei,zhi_fu_zi_lei,di_da_cheng_shi from [ding_dan] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi + "";
        DataTable zhan_shi_table = ding_dan.OleDbHelper21.GetDataSet(dier_tiao_sql).Tables[0];
        #endregion

        #region 计算总记录数
        int zong_ji_lu_shu = zhan_shi_table.Rows.Count;
        #endregion

        #region 创建循环
        int jie_shu = 0;
        // jie_shu is the exclusive end index, clamped to the row count. Page 3 over 25 rows shows
        // rows 20 to 24; a page past the end leaves qi_shi at or above jie_shu, so no rows are
        // written.
        if (qi_shi + mei_ye_xian_shi > zhan_shi_table.Rows.Count)
        {
            jie_shu = zhan_shi_table.Rows.Count;
        }
        else
        {
            jie_shu = qi_shi + mei_ye_xian_shi;
        }
        #endregion

        #region 给一些临时变量复制
        string pai_xu_fang_shi_url = "";
        // Header links flip the direction: under desc they ask for asc, and otherwise for desc.
        if (pai_xu_fang_shi == "desc")
        {
            pai_xu_fang_shi_url = "&pai_xu_fang_shi=asc";
        }
        else
        {
            pai_xu_fang_shi_url = "&pai_xu_fang_shi=desc";
        }
        #endregion


        #region 生成列表标题
        jie_guo[0] = jie_guo[0] + "<div class=\"hou_tai_lie_biao_biao_ti_tao\">";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_jian_ge1\"></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\">修改</div>";
        // Each header link keeps the current filters through zhi_zuo_url, sets its own column as
        // the sort key and appends the flipped direction.
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "id") + pai_xu_fang_shi_url + "\" >订单ID</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "yong_hu_id") + pai_xu_fang_shi_url + "\" >订购人</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:80px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "jin_e") + pai_xu_fang_shi_url + "\" >总金额</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "zhuang_tai") + pai_xu_fang_shi_url + "\" >订单状态</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "zhi_fu") + pai_xu_fang_shi_url + "\" >支付状态</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:85px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "xu_lie_hao") + pai_xu_fang_shi_url + "\" >订单序列号</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "xia_dan_shi_jian") + pai_xu_fang_shi_url + "\" >下单时间</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:110px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "zhi_fu_da_lei") + pai_xu_fang_shi_url + "\" >支付方式</a></div>";
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\"><a href=\"" + zhi_zuo_url("an_zhao_shen_me_pai_xu", "di_da_cheng_shi") + pai_xu_fang_shi_url + "\" >抵达城市</a></div>";
        // The select-all checkbox calls the page script rquan_xuan.
        jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:30px;\"><input name=\"quan_xuan\" type=\"checkbox\" id=\"quan_xuan\" onclick=\"rquan_xuan();\" value=\"全选\" /></div>";
        jie_guo[0] = jie_guo[0] + "</div>";
        jie_guo[0] = jie_guo[0] + "<table width=\"980\">";
        #endregion

        #region 生成循环
        string yong_hu_lian_jie = "";
        string ding_dan_shi_fou_zhi_fu = "";
        // xu_hao numbers the row checkboxes from 1, giving xuan_ze1 up to at most xuan_ze10, which
        // are the same names the bulk actions read back.
        int xu_hao = 1;
        for (int i = qi_shi; i < jie_shu; i++)
        {
            yong_hu_lian_jie = "";
            // One user lookup runs per displayed row, so a page costs at most ten extra queries.
            // If no user row matches, the buyer cell stays empty.
            dier_tiao_sql = "select id,xing_ming from [yong_hu] where id = " + zhan_shi_table.Rows[i]["yong_hu_id"].ToString() + "";
            dr = yong_hu.OleDbHelper16.GetDataReader(dier_tiao_sql);
            if (dr.Read())
            {
                // The full name goes HTML-encoded into the title attribute; the visible text is
                // ti_qu_zi_fu applied to the name with 4, then HTML-encoded.
                yong_hu_lian_jie = "<a target=\"_blank\" href=\"../../../../../admin/hui_yuan/yong_hu_zi_liao/?id=" + dr["id"].ToString() + "\" title=\"发布人" + System.Web.HttpUtility.HtmlAttributeEncode(dr["xing_ming"].ToString()) + "\" target=\"_blank\">" + System.Web.HttpUtility.HtmlEncode(ti_qu_zi_fu(dr["xing_ming"].ToString(), 4)) + "</a>";
            }
            dr.Close();
            dr.Dispose();
            yong_hu.OleDbHelper16.Close();
            // Only zhi_fu "1" counts as paid; any other value, including empty, shows as unpaid.
            if (zhan_shi_table.Rows[i]["zhi_fu"].ToString() == "1")
            {
                ding_dan_shi_fou_zhi_fu = "已支付订单";
            }
            else
            {
                ding_dan_shi_fou_zhi_fu = "未支付订单";
            }


            jie_guo[0] = jie_guo[0] + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            jie_guo[0] = jie_guo[0] + "<div class=\"hou_tai_lie_biao_zheng_wen_tao\">";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_jian_ge1\"></div>";
            // The edit link carries the current absolute URL, URL-encoded, as fan_hui_url.
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:40px;\"><a href=\"../ding_dan_xiu_gai/?ding_dan_id=" + zhan_shi_table.Rows[i]["id"].ToString() + "&fan_hui_url=" + System.Web.HttpUtility.UrlEncode(Request.Url.AbsoluteUri) + "\"> 修改 </a></div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\">" + zhan_shi_table.Rows[i]["id"].ToString() + "</div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\">" + yong_hu_lian_jie + "</div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:80px;\"><font color=\"red\">￥" + zhan_shi_table.Rows[i]["jin_e"].ToString() + "</font></a></div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\">" + ding_dan_zhuang_tai(zhan_shi_table.Rows[i]["zhuang_tai"].ToString()) + "</div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\">" + ding_dan_shi_fou_zhi_fu + "</div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:85px;\">" + System.Web.HttpUtility.HtmlEncode(zhan_shi_table.Rows[i]["xu_lie_hao"].ToString()) + "</div>";
            // Keeps only the text before the first space of the order time's string form; when
            // date and time are separated by a space, that is the date part.
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:60px;\">" + zhan_shi_table.Rows[i]["xia_dan_shi_jian"].ToString().Split(' ')[0] + "</div>";
            // Shows the category and subcategory names from zhi_fu_fang_shi_ming, each passed
            // through ti_qu_zi_fu with 4, joined by " - ".
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:110px;\">" + ti_qu_zi_fu(zhi_fu_fang_shi_ming(zhan_shi_table.Rows[i]["zhi_fu_da_lei"].ToString()), 4) + " - " + ti_qu_zi_fu(zhi_fu_fang_shi_ming(zhan_shi_table.Rows[i]["zhi_fu_zi_lei"].ToString()), 4) + "</div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu\" style=\"width:70px;\">" + System.Web.HttpUtility.HtmlEncode(zhan_shi_table.Rows[i]["di_da_cheng_shi"].ToString()) + "</div>";
            jie_guo[0] = jie_guo[0] + "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:30px;\"><input name=\"xuan_ze" + xu_hao + "\" type=\"checkbox\" id=\"xuan_ze" + xu_hao + "\" value=\"" + zhan_shi_table.Rows[i]["id"].ToString() + "\" /></div>";
            jie_guo[0] = jie_guo[0] + "</div>";
            xu_hao++;
            jie_guo[0] = jie_guo[0] + "</td></tr>";
        }
        #endregion
        // The table and the order connection are released only after every row is written, because
        // the loop reads from the table.
        zhan_shi_table.Dispose(); //释放资源
        ding_dan.OleDbHelper21.Close();

        jie_guo[0] = jie_guo[0] + "</table>";
        #region 创建分页菜单
        // The bar appears only when there are more than ten rows, that is, more than one page.
        // fen_ye_lan gets the page, page size, total, link template and 4.
        if (zong_ji_lu_shu > mei_ye_xian_shi)
        {
            jie_guo[1] = jie_guo[1] + "<div class=\"fen_ye_jia_qi_ta\">";
            jie_guo[1] = jie_guo[1] + fen_ye_lan(di_ji_ye, mei_ye_xian_shi, zong_ji_lu_shu, fen_ye_url, 4);
            jie_guo[1] = jie_guo[1] + "</div>";
        }
        #endregion

        return jie_guo;
    }

    #region 在当前页创建链接
    /// <summary>
    /// 在当前页创建链接
    /// </summary>
    /// <param name="dang_qian_biao_qian">当前标签</param>
    /// <param name="zhi">属性值</param>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // Builds a relative query string that repeats the current sort and filter state and sets
        // one key, dang_qian_biao_qian, to zhi. fu_hao is empty before the first pair and "&"
        // after it, so pairs are joined without a leading "&".
        string url = "?", fu_hao = "";
        #region 对前台传进来的标签循环判断是否有值，如果有值否把值传递过去，如果没有就不传
        // In this first pass, a key is written only when it differs from its default and is not
        // the key being set. The key being set is written once at the end with the new value, so
        // it never appears twice.
        if (dang_qian_biao_qian != "pai_xu_fang_shi" && pai_xu_fang_shi != "desc")
        {
            url = url + fu_hao + "pai_xu_fang_shi=" + pai_xu_fang_shi + ""; fu_hao = "&";
        }

        // After esf_cj_guan_li's check the sort column is never "0", so this pair is written
        // whenever another key is the one being set.
        if (dang_qian_biao_qian != "an_zhao_shen_me_pai_xu" && an_zhao_shen_me_pai_xu != "0")
        {
            url = url + fu_hao + "an_zhao_shen_me_pai_xu=" + an_zhao_shen_me_pai_xu + ""; fu_hao = "&";
        }

        // The three filters are carried only when non-empty, that is, only when they held an
        // integer.
        if (dang_qian_biao_qian != "zhuang_tai" && zhuang_tai != "")
        {
            url = url + fu_hao + "zhuang_tai=" + zhuang_tai + ""; fu_hao = "&";
        }

        if (dang_qian_biao_qian != "zhi_fu" && PaidFilter != "")
        {
            url = url + fu_hao + "zhi_fu=" + PaidFilter + ""; fu_hao = "&";
        }

        if (dang_qian_biao_qian != "zhi_fu_da_lei" && PaymentCategoryFilter != "")
        {
            url = url + fu_hao + "zhi_fu_da_lei=" + PaymentCategoryFilter + ""; fu_hao = "&";
        }
        #endregion

        #region 处理当前
        // Example: with sort jin_e asc and zhuang_tai 2, zhi_zuo_url("ye", "3") gives
        // "?pai_xu_fang_shi=asc&an_zhao_shen_me_pai_xu=jin_e&zhuang_tai=2&ye=3". ggclx and
        // guan_jian_ci are not among the keys written.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + zhi + ""; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "pai_xu_fang_shi")
        {
            url = url + fu_hao + "pai_xu_fang_shi=" + zhi + ""; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "an_zhao_shen_me_pai_xu")
        {
            url = url + fu_hao + "an_zhao_shen_me_pai_xu=" + zhi + ""; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhuang_tai")
        {
            url = url + fu_hao + "zhuang_tai=" + zhi + ""; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhi_fu")
        {
            url = url + fu_hao + "zhi_fu=" + zhi + ""; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zhi_fu_da_lei")
        {
            url = url + fu_hao + "zhi_fu_da_lei=" + zhi + ""; fu_hao = "&";
        }
        #endregion

        return url;
    }
    #endregion
    #endregion
}
