/*
 * Renders the logged-in member's order management page and carries out two order actions.
 * guang_li_chu_shou checks the login state and loads the member row. If xing_wei names an action,
 * it deletes an order or moves its items back to the shopping bag, then returns a redirect script.
 * Otherwise it joins header, body and footer templates, fills {$...} placeholders from the site
 * settings row, lists the member's orders ten per page under query-string filters, and fills the
 * footer link blocks. The filters are kept in the public properties so that zhi_zuo_url, called
 * while the pager is built, can rebuild a query string that keeps them.
 */
using System;
using CBF.Common;
using System.Data.OleDb;
using System.Data;
using System.Web;

public partial class guang_li_chu_shou_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    #region 定义

    /// <summary>
    /// Reads the template files that are joined into pageStr and the left and right panel
    /// fragments.
    /// </summary>
    FileOper fo = new FileOper();

    /// <summary>
    /// Backing fields for the properties below; guang_li_chu_shou assigns them while it builds the
    /// page.
    /// </summary>
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    /// <summary>
    /// These five hold the list filters after guang_li_chu_shou has replaced a missing or empty
    /// query value with its default ("0", or "1" for fen_lei); zhi_zuo_url reads them.
    /// </summary>
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;

    /// <summary>
    /// Accumulates the page HTML. A fresh instance starts empty, and guang_li_chu_shou only fills
    /// it after the action switch.
    /// </summary>
    string pageStr = string.Empty;

    #endregion


    #region 属性

    /// <summary>
    /// 网站名称
    /// </summary>
    public string wang_zhan_ming
    {
        get
        {
            return _wang_zhan_ming;
        }
        set
        {
            _wang_zhan_ming = value;
        }
    }

    /// <summary>
    /// 频道名称
    /// </summary>
    public string ping_dao_ming
    {
        get
        {
            return _ping_dao_ming;
        }
        set
        {
            _ping_dao_ming = value;
        }
    }

    /// <summary>
    /// Member id as returned by set_or_get_ip_admin; each SQL statement that uses it passes it
    /// through shu_zi first.
    /// </summary>
    public string yong_hu_id
    {
        get
        {
            return _yong_hu_id;
        }
        set
        {
            _yong_hu_id = value;
        }
    }

    public string biao_ti
    {
        get
        {
            return _biao_ti;
        }
        set
        {
            _biao_ti = value;
        }
    }

    public string shuo_ming
    {
        get
        {
            return _shuo_ming;
        }
        set
        {
            _shuo_ming = value;
        }
    }

    /// <summary>
    /// Filter values in the form they arrived in the query string, for example "1000-2000" for a
    /// range; "0" means the filter is off.
    /// </summary>
    public string zu_jin
    {
        get
        {
            return _zu_jin;
        }
        set
        {
            _zu_jin = value;
        }
    }
    public string fang_xing
    {
        get
        {
            return _fang_xing;
        }
        set
        {
            _fang_xing = value;
        }
    }

    public string shou_jia
    {
        get
        {
            return _shou_jia;
        }
        set
        {
            _shou_jia = value;
        }
    }

    public string guan_jian_ci
    {
        get
        {
            return _guan_jian_ci;
        }
        set
        {
            _guan_jian_ci = value;
        }
    }

    public string fen_lei
    {
        get
        {
            return _fen_lei;
        }
        set
        {
            _fen_lei = value;
        }
    }

    #endregion


    /// <summary>
    /// Steps run in this order: login check, member lookup, optional order action with an early
    /// return, template assembly, placeholder filling, order list with pager, footer blocks. Every
    /// path returns an HTML string: a script-plus-refresh redirect or the full page.
    /// </summary>
    public string guang_li_chu_shou()
    {
        // xing_wei selects the action. Empty means just render the page; "shang_chu" and
        // "fang_ru_gou_wu_che" are actions that end with a redirect.
        string xing_wei = this.get_url_or_form_zhi("xing_wei", "");

        // Any state other than "已登陆" ends the request with an alert and a refresh to the login
        // page before any database work is done.
        if (this.deng_lu_zhuang_tai("qian_tai") != "已登陆")
        {
            return "<script> alert('你还没有登录呢 ！'); </script><meta http-equiv=refresh content='0;URL=../../../../deng_lu/'>";
        }
        #region SQL语句定义
        string sql = "";
        DateTime dt = DateTime.Now;
        #endregion

        // Defaults to "0"; it is only used by the two actions, where shu_zi also turns a
        // non-numeric value into 0.
        string ding_dan_id = this.get_url_or_form_zhi("ding_dan_id","0");
        // The same call is made twice and the second result overwrites the first; later code uses
        // whatever the last call returned.
        yong_hu_id = this.set_or_get_ip_admin("", "get");

        yong_hu_id = this.set_or_get_ip_admin("", "get");

        string xing_ming = "";
        #region 取出当前用户信息
        // Selects the whole member row, but of these columns only xing_ming is used after the
        // reader closes; it is shown in every order row.
        sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + shu_zi(yong_hu_id);

        OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper16.GetDataReader(sql);

        // With no matching row the reader and helper are closed before returning, because the
        // early return skips the close calls below.
        if (yong_hu_dr.Read())
        {

            string yong_hu_ming = yong_hu_dr["yong_hu_ming"].ToString();
            string mi_ma = yong_hu_dr["mi_ma"].ToString();
            string yong_hu_zhuang_tai = yong_hu_dr["zhuang_tai"].ToString();
            string yong_hu_lei_xing = yong_hu_dr["yong_hu_lei_xing"].ToString();
            string wen_ti = yong_hu_dr["wen_ti"].ToString();
            string da_an = yong_hu_dr["da_an"].ToString();
            xing_ming = yong_hu_dr["xing_ming"].ToString();
            string qq = yong_hu_dr["qq"].ToString();
            string Email = yong_hu_dr["Email"].ToString();
            string shou_ji = yong_hu_dr["shou_ji"].ToString();
            string gu_ding_dian_hua = yong_hu_dr["gu_ding_dian_hua"].ToString();
            string sheng_ri = yong_hu_dr["sheng_ri"].ToString();
            string tou_xiang = yong_hu_dr["tou_xiang"].ToString();
            string xing_bie = yong_hu_dr["xing_bie"].ToString();

            string sheng_fen_id = yong_hu_dr["sheng_fen_id"].ToString();
            string di_qu_id = yong_hu_dr["di_qu_id"].ToString();
            string xian_id = yong_hu_dr["xian_id"].ToString();

            string shou_huo_di_zhi = yong_hu_dr["shou_huo_di_zhi"].ToString();
            string you_bian = yong_hu_dr["you_bian"].ToString();
            string cheng_shi = yong_hu_dr["cheng_shi"].ToString();
            string ji_fen = yong_hu_dr["ji_fen"].ToString();
            string shou_huo_shi_jian = yong_hu_dr["shou_huo_shi_jian"].ToString();
            string zhu_ce_shi_jian = yong_hu_dr["zhu_ce_shi_jian"].ToString();
            string yu_e = yong_hu_dr["yu_e"].ToString();
            string zhi_fu_mi_ma = yong_hu_dr["zhi_fu_mi_ma"].ToString();
            string ti_xian_mi_ma = yong_hu_dr["ti_xian_mi_ma"].ToString();

            string te_shu_shuo_ming = yong_hu_dr["te_shu_shuo_ming"].ToString();

            string zhi_fu_da_lei = yong_hu_dr["zhi_fu_da_lei"].ToString();
            string zhi_fu_zi_lei = yong_hu_dr["zhi_fu_zi_lei"].ToString();
            string yu_e_you_xian_ma = yong_hu_dr["yu_e_you_xian_ma"].ToString();
        }
        else
        {
            yong_hu_dr.Close();
            yong_hu.OleDbHelper16.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        yong_hu_dr.Close();
        yong_hu_dr.Dispose();
        yong_hu.OleDbHelper16.Close();
        #endregion

        #region 删除此订单  开始
        // Only an empty xing_wei falls through to rendering. Both actions return, and any unknown
        // value returns pageStr, which is still empty on a fresh instance.
        switch (xing_wei)
        {
            case "":
                break;
            // Deletes the order, then its bag rows, each statement filtered by both the order id
            // and the member id so that only the caller's own rows are affected. It then redirects
            // to the address from lai_yuan_ye.
            case "shang_chu":

                sql = "delete from [ding_dan] where id = " + shu_zi(ding_dan_id) + " and yong_hu_id = " + shu_zi(yong_hu_id);
                ding_dan.OleDbHelper21.ExecuteCmd(sql);
                ding_dan.OleDbHelper21.Close();

                sql = "delete from [gou_wu_dai] where ding_dan_id = " + shu_zi(ding_dan_id) + " and yong_hu_id = " + shu_zi(yong_hu_id);
                gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
                gou_wu_dai.OleDbHelper19.Close();

                return "<script> alert('删除成功(*^__^*)'); </script><meta http-equiv=refresh content='0;URL="+lai_yuan_ye()+"'>";
            // Deletes the order row but keeps its items: the bag rows are reset to zhuang_tai '0'
            // and ding_dan_id '0' and given the current time, and the redirect goes to the
            // shopping-bag page.
            case "fang_ru_gou_wu_che":

                sql = "delete from [ding_dan] where id = " + shu_zi(ding_dan_id) + " and yong_hu_id = " + shu_zi(yong_hu_id);
                ding_dan.OleDbHelper21.ExecuteCmd(sql);
                ding_dan.OleDbHelper21.Close();

                // Resetting ding_dan_id to '0' detaches the items from the deleted order; the
                // match still uses the old order id together with the member id.
                sql = "update [gou_wu_dai] set zhuang_tai = '0',ding_dan_id = '0',shi_jian  = '" + dt.ToString() + "' where ding_dan_id = " + shu_zi(ding_dan_id) + " and yong_hu_id = " + shu_zi(yong_hu_id);
                gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
                gou_wu_dai.OleDbHelper19.Close();

                return "<script> alert('商品成功放回购物袋  你可以进入购物袋完成付款(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../yong_hu/gou_wu_dai/'>";

            default:
                return pageStr;
        }
        #endregion 删除此订单  开始

        #region 取出定义全局数据
        // The page is the header, the member-area body and the footer joined in that order, so
        // every placeholder below can sit in any of the three parts.
        pageStr = fo.readOneFile("\\mo_ban\\","tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
        pageStr += fo.readOneFile("\\mo_ban\\","wei.html");

        #region 取出查询字串并赋值给变量
        // Each filter is read straight from the query string. A missing or empty value becomes "0"
        // ("off") and is copied to its property, which zhi_zuo_url depends on.
        string zu_jin = Request.QueryString["zu_jin"];
        if (zu_jin == "" || zu_jin == null)
        {
            zu_jin = "0";
        }
        this.zu_jin = zu_jin;

        string fang_xing = Request.QueryString["fang_xing"];
        if (fang_xing == "" || fang_xing == null)
        {
            fang_xing = "0";
        }
        this.fang_xing = fang_xing;

        string shou_jia = Request.QueryString["shou_jia"];
        if (shou_jia == "" || shou_jia == null)
        {
            shou_jia = "0";
        }
        this.shou_jia = shou_jia;

        // The keyword comes from guan_jian_ci2. The search box's placeholder text "输入搜索关键词" counts
        // as no keyword.
        string guan_jian_ci = Request.QueryString["guan_jian_ci2"];
        if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
        {
            guan_jian_ci = "0";
        }
        this.guan_jian_ci = guan_jian_ci;

        // fen_lei defaults to "1", not "0". As a result zhi_zuo_url carries fen_lei in every link
        // it builds.
        string fen_lei = Request.QueryString["fen_lei"];
        if (fen_lei == "" || fen_lei == null)
        {
            fen_lei = "1";
        }
        this.fen_lei = fen_lei;
        #endregion 取出查询字串并赋值给变量


        ping_dao_ming = "会员后台管理";

        #region 广告语
        // The site settings live in the single row with id 1. Read() is called without checking
        // its result, so that row has to exist for the column reads to work.
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        guang_li_yuan_dr.Read();
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString()));
        // The " - " separator is added in front of the second and third phone numbers even when
        // they are empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - "+huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - "+huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));

        wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        // biao_ti is not assigned in this method, so the title placeholder gets whatever value the
        // property already holds.
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString()));

        string yun_fei = guang_li_yuan_dr["yun_fei"].ToString();
        string mian_yun_fei = guang_li_yuan_dr["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);

        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));

        // A non-empty QQ number is turned into a QQ chat link with a status image. An empty one
        // clears the placeholder so no raw {$qq1} text reaches the page. qq2 and qq3 follow the
        // same rule.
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

        string fu_wu_fan_wei = "";
        // The service-area block is only produced when the column has text; {$shuo_ming} below
        // gets the raw column value without the wrapper.
        if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
        }

        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
        pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_dr["fu_wu_fan_wei"].ToString());

        guang_li_yuan_dr.Close();
        guang_li_yuan_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        #endregion
        #region 列表内容
        // where2 holds the " where yong_hu_id = N" prefix. The first active filter appends it and
        // clears it, so later filters only add " and ..."; with no filters it becomes the whole
        // clause.
        string where = "";

        string where2 = "";

        // Every fen_lei value takes the default branch, so the list is always limited to the
        // current member.
        switch (fen_lei)
        {
            default:
                where2 = " where yong_hu_id = " + shu_zi(yong_hu_id) ;
                break;
        }

        // A range has the form "low-high" and both bounds are exclusive. For example, zu_jin
        // "1000-2000" and member 5 give " where yong_hu_id = 5 and zu_jin > 1000 and zu_jin <
        // 2000".
        if (zu_jin != "0")
        {
            where += where2 + " and zu_jin > " + shu_zi(zu_jin.Split('-')[0]) + " and zu_jin < " + shu_zi(zu_jin.Split('-')[1]);
            where2 = "";
        }
        // Value "6" matches shi >= 6; any other value other than "0" must match exactly.
        if (fang_xing != "0")
        {
            if (fang_xing == "6")
            {
                where += where2 + " and shi >= " + shu_zi(fang_xing);
            }
            else
            {
                where += where2 + " and shi = " + shu_zi(fang_xing);
            }
            where2 = "";
        }
        // Same "low-high" exclusive range form as zu_jin, applied to the shou_jia column.
        if (shou_jia != "0")
        {
            where += where2 + " and shou_jia > " + shu_zi(shou_jia.Split('-')[0]) + " and shou_jia < " + shu_zi(shou_jia.Split('-')[1]);
            where2 = "";
        }
        // Doubling single quotes keeps the keyword inside the SQL string literal. It is matched as
        // a substring of either the title or the content.
        if (guan_jian_ci != "0")
        {
            where += where2 + " and (biao_ti like '%" + guan_jian_ci.Replace("'", "''") + "%' or nei_rong like '%" + guan_jian_ci.Replace("'", "''") + "%')";
            where2 = "";
        }
        // No filter was active, so only the member prefix from where2 is used.
        if (where == "")
        {
            where = where2;
        }

        #region 拼页面
        string zuo = "";

        zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");

        #region 替换

        pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", zuo);

        string you = fo.readOneFile("\\yong_hu\\wo_de_din_dan\\din_dan_guan_li\\", "Default1.html");
        pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", you);
        pageStr = pageStr.Replace(">定单管理</a>", "><strong>定单管理</strong></a>");


        string xin_xi_list = "";
        #region 分页 开始

        #region 参数

        //当前页数
        string ye = dang_qian_ye_ma(Request.QueryString["ye"]);
        // dang_qian_ye is converted before the empty or "0" default below is applied, and it is
        // what the pager receives. di_ji_ye, taken after the default, drives the row slice.
        int dang_qian_ye = System.Convert.ToInt32(ye);
        if (ye == "" || ye == null || ye == "0")
        {
            ye = "1";
        }
        int di_ji_ye = System.Convert.ToInt32(ye);

        int mei_fen_ye_shu_liang = 10;

        // Zero-based index of the first row on the page. Page 3 gives (3 - 1) * 10 = 20, so rows
        // 20 to 29 are shown.
        int kai_shi = (di_ji_ye - 1) * mei_fen_ye_shu_liang;
        #endregion

        // Newest orders come first. At most 666 rows are fetched and paging happens in memory over
        // that table.
        sql = "select top 666 id,xia_dan_shi_jian,jin_e,zhuang_tai,zhi_fu,xu_lie_hao,yong_hu_id,zhi_fu_da_lei,zhi_fu_zi_lei from [ding_dan]"+where+" order by id desc";

        DataTable ding_dan_biao = ding_dan.OleDbHelper21.GetDataSet(sql).Tables[0];

        // The total is the fetched row count, so it never goes above the 666 cap and the pager
        // counts only those rows.
        int zong_shu_liang = ding_dan_biao.Rows.Count;

        int jie_shu;
        // jie_shu is capped at the row count. With 25 rows, page 3 shows rows 20 to 24. A page
        // past the end makes kai_shi >= jie_shu, so the loop runs zero times.
        if (kai_shi + mei_fen_ye_shu_liang > ding_dan_biao.Rows.Count)
        {
            jie_shu = ding_dan_biao.Rows.Count;
        }
        else
        {
            jie_shu = kai_shi + mei_fen_ye_shu_liang;
        }

        xin_xi_list += "<table>";
        int ji_shu = 1;
        int i;
        string zhuang_tai = "";
        string chang_cao_zuo = "";

        for (i = kai_shi; i < jie_shu; i++)
        {
            chang_cao_zuo = "";
            // Orders whose zhi_fu_da_lei is "70" offer deletion only while zhuang_tai is neither
            // "1" nor "3". Other orders get actions only while unpaid.
            if (ding_dan_biao.Rows[i]["zhi_fu_da_lei"].ToString() == "70")//工程  
            {
                if (ding_dan_biao.Rows[i]["zhuang_tai"].ToString() != "1" && ding_dan_biao.Rows[i]["zhuang_tai"].ToString() != "3")
                {
                    chang_cao_zuo = "&nbsp;&nbsp;";
                    chang_cao_zuo += "<a href=\"javascript:shang_chu(" + ding_dan_biao.Rows[i]["id"].ToString() + ");\">删除</a>";
                }
            }
            else
            {
                // Unpaid orders can be moved back to the shopping bag through the
                // fang_ru_gou_wu_che action, or deleted through the page script shang_chu, which
                // receives the order id.
                if (ding_dan_biao.Rows[i]["zhi_fu"].ToString() == "0")
                {
                    chang_cao_zuo = "<a href=\"?xing_wei=fang_ru_gou_wu_che&ding_dan_id=" + ding_dan_biao.Rows[i]["id"].ToString() + "\">放入购物袋</a>";
                    chang_cao_zuo += "&nbsp;&nbsp;";
                    chang_cao_zuo += "<a href=\"javascript:shang_chu(" + ding_dan_biao.Rows[i]["id"].ToString() + ");\">删除</a>";
                }
            }

            // The status text follows the same split: category "70" always uses
            // ding_dan_zhuang_tai, and other orders show a fixed unpaid label until zhi_fu is no
            // longer "0".
            if (ding_dan_biao.Rows[i]["zhi_fu_da_lei"].ToString() == "70") //工程
            {
                zhuang_tai = ding_dan_zhuang_tai(ding_dan_biao.Rows[i]["zhuang_tai"].ToString());
            }
            else
            {
                if (ding_dan_biao.Rows[i]["zhi_fu"].ToString() == "0")
                {
                    zhuang_tai = "未支付定单";
                }
                else
                {
                    zhuang_tai = ding_dan_zhuang_tai(ding_dan_biao.Rows[i]["zhuang_tai"].ToString());
                }
            }
            

            xin_xi_list += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
            xin_xi_list += "<div class=\"fygl_xin_xi_hang2\">";
            xin_xi_list += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:120px;\">" +
                "<a href=\"../../../../../yong_hu/wo_de_din_dan/din_dan_xiang_qing/?ding_dan_id=" + 
                ding_dan_biao.Rows[i]["id"].ToString() + "\" >" + ding_dan_biao.Rows[i]["xu_lie_hao"].ToString() + "</a></div>";
            xin_xi_list += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:70px;\">" + xing_ming + "</div>";
            xin_xi_list += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:120px;\">" + ding_dan_biao.Rows[i]["jin_e"].ToString() + "</div>";
            xin_xi_list += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:130px;\">" + zhuang_tai + "</div>";
            xin_xi_list += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:160px;\">" + ding_dan_biao.Rows[i]["xia_dan_shi_jian"].ToString() + "</div>";
            xin_xi_list += "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:132px;\">";
            xin_xi_list += chang_cao_zuo;
            xin_xi_list += "</div>";
            ji_shu++;
            xin_xi_list += "</td></tr>";
        }
        ding_dan_biao.Dispose();
        ding_dan.OleDbHelper21.Close();

        xin_xi_list += "</table>";

        // The pager is only added when there are more than 10 orders. Its links come from
        // zhi_zuo_url with the page number left as the {$di_ji_ye} placeholder, so the current
        // filters stay in the query string.
        if (zong_shu_liang > mei_fen_ye_shu_liang)
        {
            xin_xi_list += "<div class=\"ding_dan_fen_ye\">";
            xin_xi_list += fen_ye_lan(dang_qian_ye, mei_fen_ye_shu_liang, zong_shu_liang, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
            xin_xi_list += "</div>";
        }
        #endregion
        #region 替换分页

        pageStr = pageStr.Replace("{$xin_xi_fen_ye}", xin_xi_list);

        #endregion 替换

        #endregion
        #endregion

        
        #region 使用帮助
        string shi_yong_bang_zu_biao_qian = "";
        // Each footer column lists the first five rows by ascending id, with titles cut by
        // ti_qu_zi_fu to 10. The three blocks that follow repeat this pattern with their own table
        // and link folder.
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
        #endregion 使用帮助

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
        #endregion 售后服务

        #region 获取更新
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
        #endregion 获取更新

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
        #endregion 关于我们


        // The two link-row placeholders are always cleared on this page.
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

        // The top navigation comes from ding_bu_dao_hang with an empty argument, and
        // {$dang_qian_yu_ming} takes the host of the current request.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);

        #endregion
        #endregion


        return pageStr;
    }

    /// <summary>
    /// Builds a relative query string that keeps every active filter except the one named by
    /// dang_qian_biao_qian, then appends that parameter with value zhi. It reads the filter
    /// properties, so it has to run after guang_li_chu_shou has assigned them.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // fu_hao is empty before the first parameter and "&" after it. For example, zu_jin
        // "1000-2000" and fen_lei "1" with ("ye", "{$di_ji_ye}") give
        // "?zu_jin=1000-2000&fen_lei=1&ye={$di_ji_ye}".
        string url = "?";
        string fu_hao = "";
        // The named parameter is skipped here so that it appears only once, with its new value
        // appended further down.
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url = url + fu_hao + "zu_jin=" + zu_jin; fu_hao = "&";
        }
        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            url = url + fu_hao + "fang_xing=" + fang_xing; fu_hao = "&";
        }
        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            url = url + fu_hao + "shou_jia=" + shou_jia; fu_hao = "&";
        }
        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            url = url + fu_hao + "guan_jian_ci2=" + guan_jian_ci; fu_hao = "&";
        }
        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            url = url + fu_hao + "fen_lei=" + fen_lei; fu_hao = "&";
        }
        // These branches add the chosen parameter last. "ye" is never among the kept filters, so a
        // page link always ends with its own ye value.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + zhi; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "zu_jin")
        {
            url = url + fu_hao + "zu_jin=" + zhi; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "fang_xing")
        {
            url = url + fu_hao + "fang_xing=" + zhi; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "shou_jia")
        {
            url = url + fu_hao + "shou_jia=" + zhi; fu_hao = "&";
        }
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + fu_hao + "guan_jian_ci2=" + zhi; fu_hao = "&";
        }

        return url;
    }

    /// <summary>
    /// 只允许数字进入SQL语句，不是数字时返回 0
    /// </summary>
    private static string shu_zi(string zhi)
    {
        // NumberStyles.Number allows surrounding spaces, a sign, a decimal point and thousands
        // separators under the invariant culture. So " 1,000 " becomes "1000", and "12.50" keeps
        // its scale as "12.50".
        decimal shu;
        if (decimal.TryParse(zhi, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out shu))
        {
            return shu.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        // null, empty text, or text with anything that is not part of a number, such as "5 or
        // 1=1", yields "0". The SQL then matches no row that has id 0.
        return "0";
    }
}
