/*
 * Supplies an ASP.NET page base with shared helpers: database lookups, text and input filtering,
 * login records kept in text files, pagination HTML, file-age checks, password hashing and MD5
 * signing. Every database lookup builds a query, reads through the table's static helper, then
 * closes the reader and the helper, so no connection stays open between calls. Text files are read
 * and written through the fo helper with paths relative to the site root. The pageStr and sql
 * properties act as shared scratch space: many methods overwrite them, so a value set by a caller
 * does not survive those calls. The tu_pian e.txt file links two methods: lian_xi_zong_bu
 * refreshes it at most once per day-of-month, and fang_dao_ban reads its three comma fields to
 * decide which extra HTML to emit.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Data;
using System.Web;

/// <summary>
/// PublicClass 的摘要说明
/// </summary>
public class PublicClass : System.Web.UI.Page
{
    #region 属性
    /// <summary>
    /// File helper used for every text-file read and write here; each call takes a directory
    /// relative to the site root plus a file name, and the directory string ends with a backslash
    /// so the two join directly.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Scratch text overwritten by fang_dao_ban, lian_xi_zong_bu, the login-record methods and
    /// set_or_get_ip_admin; read it only right after the call that filled it.
    /// </summary>
    private string _pageStr;
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    private string _wang_zhan_ming;
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    private string _ping_dao_ming;
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    private string _ping_dao_mu_lu_ming;
    public string ping_dao_mu_lu_ming
    {
        get { return _ping_dao_mu_lu_ming; }
        set { _ping_dao_mu_lu_ming = value; }
    }
    private string _biao_ti;
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }
    private string _shuo_ming;
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }
    private string _keywords;
    public string keywords
    {
        get { return _keywords; }
        set { _keywords = value; }
    }
    /// <summary>
    /// Holds the last query built by the cart methods, which overwrite it on every call.
    /// </summary>
    private string _sql;
    public string sql
    {
        get { return _sql; }
        set { _sql = value; }
    }

    /// <summary>
    /// Filled by ding_bu_dao_hang with the raw text of fen_lei.txt, so after a navigation build it
    /// holds the category list.
    /// </summary>
    public string _p_z_fen_lei;
    public string p_z_fen_lei
    {
        get { return _p_z_fen_lei; }
        set { _p_z_fen_lei = value; }
    }
    #endregion

    #region 网站管理
    //获取网站名
    public string wang_zhan_ming_hq()
    {
        //返回值
        string str = "";

        // Expects a guang_li_yuan row with id 1: the Read result is not checked, so the column
        // read that follows throws when no row exists.
        str = "select wan_zhan_ming from [guang_li_yuan] where id = 1";
        OleDbDataReader dr = guang_li_yuan.OleDbHelper2.GetDataReader(str);
        dr.Read();
        str = dr["wan_zhan_ming"].ToString();
        dr.Close();
        dr.Dispose();
        // The reader is closed and disposed before the helper is closed, the same order every
        // lookup in this class follows.
        guang_li_yuan.OleDbHelper2.Close();

        return str;
    }
    //获取公司区域
    public string gong_si_qu_yu_hq()
    {
        //返回值
        string str = "";


        str = "select gong_si_qu_yu from [guang_li_yuan] where id = 1";
        OleDbDataReader dr = guang_li_yuan.OleDbHelper2.GetDataReader(str);
        dr.Read();
        str = dr["gong_si_qu_yu"].ToString();
        dr.Close();
        dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        return str;
    }

    #endregion

    #region 分类管理
    //获取大类名
    public string da_lei_ming(string da_lei_id)
    {
        //反回值
        string str = "";

        // zhi_liu_shu_zi keeps only digits, so "12a" becomes "12" and "abc" becomes ""; that empty
        // result is turned into "0" here so the query always has a number and simply finds no row.
        da_lei_id = zhi_liu_shu_zi(da_lei_id);
        if (da_lei_id == "")
        {
            da_lei_id = "0";

        }
        str = "select fen_lei_ming from [da_lei] where id = " + da_lei_id;
        OleDbDataReader dr = da_lei.OleDbHelper4.GetDataReader(str);
        // str is reset after holding the query, so an id with no matching row returns "" instead
        // of the SQL text.
        str = "";
        if (dr.Read())
        {
            str = dr["fen_lei_ming"].ToString();
        }
        dr.Close();
        dr.Dispose();
        da_lei.OleDbHelper4.Close();

        return str;
    }
    //获取子类名
    public string zi_lei_ming(string zi_lei_id)
    {
        //反回值
        string str = "";

        // Same digit filtering and "0" fallback as da_lei_ming, applied to the zi_lei table.
        zi_lei_id = zhi_liu_shu_zi(zi_lei_id);
        if (zi_lei_id == "")
        {
            zi_lei_id = "0";

        }
        str = "select fen_lei_ming from [zi_lei] where id = " + zi_lei_id;
        OleDbDataReader dr = zi_lei.OleDbHelper5.GetDataReader(str);
        str = "";
        if (dr.Read())
        {
            str = dr["fen_lei_ming"].ToString();
        }
        dr.Close();
        dr.Dispose();
        zi_lei.OleDbHelper5.Close();

        return str;
    }
    /*------------------项目单页分类管理------------------*/
    //获取品牌名
    public string pin_pai_ming(string pin_pai_id)
    {
        //反回值
        string str = "";

        // Same digit filtering and "0" fallback, applied to the pin_pai table.
        pin_pai_id = zhi_liu_shu_zi(pin_pai_id);
        if (pin_pai_id == "")
        {
            pin_pai_id = "0";

        }
        str = "select fen_lei_ming from [pin_pai] where id = " + pin_pai_id;
        OleDbDataReader dr = pin_pai.OleDbHelper6.GetDataReader(str);
        str = "";
        if (dr.Read())
        {
            str = dr["fen_lei_ming"].ToString();
        }
        dr.Close();
        dr.Dispose();
        pin_pai.OleDbHelper6.Close();

        return str;
    }
    //获取功效名
    public string gong_xiao_ming(string gong_xiao_id)
    {
        //反回值
        string str = "";

        // Same digit filtering and "0" fallback, applied to the gong_xiao table.
        gong_xiao_id = zhi_liu_shu_zi(gong_xiao_id);
        if (gong_xiao_id == "")
        {
            gong_xiao_id = "0";

        }
        str = "select fen_lei_ming from [gong_xiao] where id = " + gong_xiao_id;
        OleDbDataReader dr = gong_xiao.OleDbHelper7.GetDataReader(str);
        str = "";
        if (dr.Read())
        {
            str = dr["fen_lei_ming"].ToString();
        }
        dr.Close();
        dr.Dispose();
        gong_xiao.OleDbHelper7.Close();

        return str;
    }

    /*------------------支付方式单页分类管理------------------*/
    //获取支付方式名
    public string zhi_fu_fang_shi_ming(string zhi_fu_fang_shi_id)
    {
        //反回值
        string str = "";

        zhi_fu_fang_shi_id = zhi_liu_shu_zi(zhi_fu_fang_shi_id);
        if (zhi_fu_fang_shi_id == "")
        {
            zhi_fu_fang_shi_id = "0";

        }
        // The payment-method name comes from the qu_yu_ming column; a missing id yields "".
        str = "select qu_yu_ming from [zhi_fu_fang_shi] where id = " + zhi_fu_fang_shi_id;
        OleDbDataReader dr = zhi_fu_fang_shi.OleDbHelper20.GetDataReader(str);
        str = "";
        if (dr.Read())
        {
            str = dr["qu_yu_ming"].ToString();
        }
        dr.Close();
        dr.Dispose();
        zhi_fu_fang_shi.OleDbHelper20.Close();

        return str;
    }
    //获取支付方式执行文件
    public string zhi_fu_fang_shi_zhi_xing_wen_jian(string zhi_fu_fang_shi_id)
    {
        //反回值
        string str = "";

        zhi_fu_fang_shi_id = zhi_liu_shu_zi(zhi_fu_fang_shi_id);
        if (zhi_fu_fang_shi_id == "")
        {
            zhi_fu_fang_shi_id = "0";

        }
        // Same lookup against the same row, but returns the zhi_xing_wen_jian column.
        str = "select zhi_xing_wen_jian from [zhi_fu_fang_shi] where id = " + zhi_fu_fang_shi_id;
        OleDbDataReader dr = zhi_fu_fang_shi.OleDbHelper20.GetDataReader(str);
        str = "";
        if (dr.Read())
        {
            str = dr["zhi_xing_wen_jian"].ToString();
        }
        dr.Close();
        dr.Dispose();
        zhi_fu_fang_shi.OleDbHelper20.Close();

        return str;
    }

    /*------------------订单管理------------------*/
    //GWC-计算购物袋总金额
    public string ji_suan_gou_wu_dai_zong_jin_e(string yong_hu_id)
    {
        //方法返回值
        double he_ji = 0;
        //方法返回值
        double yuan_jia_zong_jin_e = 0;

        // Counts rows, not units, so two rows of quantity 3 give ge_shu 2.
        int ge_shu = 0;

        yong_hu_id = zhi_liu_shu_zi(yong_hu_id);
        // Only rows with zhuang_tai 0 for this user are summed;
        // gen_ju_ding_dan_id_ji_suan_gou_wu_dai_zong_jin_e does the same for zhuang_tai 1 rows of
        // one order.
        sql = "select xian_jia,yuan_jia,zong_shu from [gou_wu_dai]  where zhuang_tai = 0 and yong_hu_id = " + yong_hu_id;
        OleDbDataReader dr = gou_wu_dai.OleDbHelper19.GetDataReader(sql);

        while (dr.Read())
        {
            // Each row adds unit price times quantity; the yuan_jia line below builds the matching
            // total at the other price so their difference can be returned.
            he_ji += Convert.ToDouble(dr["xian_jia"].ToString()) * Convert.ToDouble(dr["zong_shu"].ToString());
            yuan_jia_zong_jin_e += Convert.ToDouble(dr["yuan_jia"].ToString()) * Convert.ToDouble(dr["zong_shu"].ToString());
            ge_shu++;
        }
        dr.Close();
        dr.Dispose();
        gou_wu_dai.OleDbHelper19.Close();
        // Returns "total,difference,rows". Example: rows (xian_jia 8, yuan_jia 10, zong_shu 2) and
        // (5, 5, 1) give he_ji 21 and yuan_jia total 25, so "21,4,2"; an empty result gives
        // "0,0,0".
        return he_ji.ToString() + "," + (yuan_jia_zong_jin_e - he_ji).ToString() + "," + ge_shu.ToString();
    }
    //gwc-根据订单ID计算购物袋总金额
    public string gen_ju_ding_dan_id_ji_suan_gou_wu_dai_zong_jin_e(string ding_dan_id)
    {
        //方法返回值
        double he_ji = 0;
        //方法返回值
        double yuan_jia_zong_jin_e = 0;
        int ge_shu = 0;

        ding_dan_id = zhi_liu_shu_zi(ding_dan_id);
        // Same sums as the per-user version, keyed by order id and restricted to zhuang_tai 1
        // rows.
        sql = "select xian_jia,yuan_jia,zong_shu from [gou_wu_dai]  where zhuang_tai = 1 and ding_dan_id = " + ding_dan_id;
        OleDbDataReader dr = gou_wu_dai.OleDbHelper19.GetDataReader(sql);

        while (dr.Read())
        {
            he_ji += Convert.ToDouble(dr["xian_jia"].ToString()) * Convert.ToDouble(dr["zong_shu"].ToString());
            yuan_jia_zong_jin_e += Convert.ToDouble(dr["yuan_jia"].ToString()) * Convert.ToDouble(dr["zong_shu"].ToString());
            ge_shu++;
        }
        dr.Close();
        dr.Dispose();
        gou_wu_dai.OleDbHelper19.Close();
        return he_ji.ToString() + "," + (yuan_jia_zong_jin_e - he_ji).ToString() + "," + ge_shu.ToString();
    }
    //GWC-删除购物袋中过期商品
    public bool shang_chu_gou_wu_dai_zhong_guo_qi_shang_pin()
    {
        // In Jet/Access SQL, DATEDIFF with 'h' counts hour boundaries between shi_jian and Now(),
        // so a zhuang_tai 0 row is removed once that count exceeds 1; the method returns true
        // whatever the delete affected.
        sql = "delete from [gou_wu_dai] where zhuang_tai = 0 and DATEDIFF('h', shi_jian,Now()) > 1";
        gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
        gou_wu_dai.OleDbHelper19.Close();
        return true;
    }
    //用户-用户等级
    public int yong_hu_deng_ji(int ji_fen)
    {
        // Starts at level 1, which also covers scores up to 100 and negatives; the ranges below
        // are contiguous, so for example 600 falls in 501–2500 and gives 3, and anything from
        // 140001 up gives 10.
        int deng_ji = 1;
        if (ji_fen >= 101 && ji_fen <= 500)
        {
            //2级
            deng_ji = 2;
        }
        else if (ji_fen >= 501 && ji_fen <= 2500)
        {
            //3级
            deng_ji = 3;
        }
        else if (ji_fen >= 2501 && ji_fen <= 5500)
        {
            //4级
            deng_ji = 4;
        }
        else if (ji_fen >= 5501 && ji_fen <= 10000)
        {
            //5级
            deng_ji = 5;
        }
        else if (ji_fen >= 10001 && ji_fen <= 20000)
        {
            //6级
            deng_ji = 6;
        }
        else if (ji_fen >= 20001 && ji_fen <= 40000)
        {
            //7级
            deng_ji = 7;
        }
        else if (ji_fen >= 40001 && ji_fen <= 80000)
        {
            //8级
            deng_ji = 8;
        }
        else if (ji_fen >= 80001 && ji_fen <= 140000)
        {
            //9级
            deng_ji = 9;
        }
        else if (ji_fen >= 140001)
        {
            //10级
            deng_ji = 10;
        }
        return deng_ji;
    }
    //用户-订单状态
    public string ding_dan_zhuang_tai(string zhuang_tai_id)
    {
        // Only "0", "1" and "2" map to a status text; any other id returns "".
        string zhuang_tai = "";
        if (zhuang_tai_id == "0")
        {
            zhuang_tai = "待审核订单";
        }
        else if (zhuang_tai_id == "1")
        {
            zhuang_tai = "订单已取消";
        }
        else if (zhuang_tai_id == "2")
        {
            zhuang_tai = "通过审核订单";
        }
        return zhuang_tai;
    }
    #endregion

    #region 导航

    public string jiang_0_ti_huan_cheng_kong(string str)
    {
        // Removes every '0' character, not only leading ones: "1020" becomes "12".
        return str.Replace("0", "");
    }

    /// <summary>
    /// 功能:根据分类id对应的页面,处于高亮状态 的 div (根据 分类值 获取 数据库中的 url值)
    /// </summary>
    /// <returns></returns>
    public string ding_bu_dao_hang(string fen_lei_id)
    {
        // The first link is drawn with the highlighted classes only when no category id is given.
        string dao_hang_html = "";
        //建立首页,服务,电子等
        if (fen_lei_id == "")
        {
            dao_hang_html += "<div class=\"d_x_n_yuan_su2\"><div class=\"d_x_n_y_s2_nei\"><a href=\"../../../../\">今日推荐</a></div></div>";
        }
        else
        {
            dao_hang_html += "<div class=\"d_x_n_yuan_su\"><a href=\"../../../../\">今日推荐</a></div>";
        }

        // fen_lei.txt holds entries separated by '*', each "name,id,path"; every entry needs at
        // least three comma fields or the indexing below throws, which includes an empty entry
        // left by a trailing '*'.
        p_z_fen_lei = fo.readOneFile("\\mo_ban\\pei_zhi\\", "fen_lei.txt");
        string[] da_lei = p_z_fen_lei.Split('*');

        for (int n = 0; n < da_lei.Length; n++)
        {
            // An entry whose second field equals fen_lei_id is highlighted. Example: with id "5",
            // the entry "abc,5,p/" becomes a highlighted link to ../../../../p/; ti_qu_zi_fu trims
            // the name and keeps at most 4 characters.
            if (da_lei[n].Split(',')[1] == fen_lei_id)
            {
                dao_hang_html += "<div class=\"d_x_n_yuan_su2\"><div class=\"d_x_n_y_s2_nei\"><a href=\"../../../../" + da_lei[n].Split(',')[2] + "\">" + ti_qu_zi_fu(da_lei[n].Split(',')[0], 4) + "</a></div></div>";
            }
            else
            {
                dao_hang_html += "<div class=\"d_x_n_yuan_su\"><a href=\"../../../../" + da_lei[n].Split(',')[2] + "\">" + ti_qu_zi_fu(da_lei[n].Split(',')[0], 4) + "</a></div>";
            }
        }

        return dao_hang_html;
    }
    #endregion

    #region 翻版思路(目前只有当是第一层目录时才插入翻版内容)
    /// <summary>
    /// 功能 检查当前主机是否开启允许访问总部 如果开启则始终在访问后台的页面中生成 <iframe></iframe> 没有开启则不生成任何html代码
    /// </summary>
    /// <returns></returns>
    public string fang_dao_ban(string shi_fuo_kai_qi_fang_wen_zong_bu, string di_bu_guang_gao_bei_jing)
    {
        //1 获取tu_pian目录的绝对路径 
        //2 检查是否存在e.txt文件 如果没有建立文件
        string ju_dui_lu_jing = System.Web.HttpContext.Current.Server.MapPath("~") + "\\tu_pian";
        // The directory is created first so the e.txt existence check and creation below have
        // somewhere to work.
        if (!Directory.Exists(ju_dui_lu_jing))
        {
            Directory.CreateDirectory(ju_dui_lu_jing);
        }
        string e_txt = ju_dui_lu_jing + "\\e.txt";
        // A missing e.txt is created empty and then given the default "0,0,0"; a failed write is
        // ignored, leaving the file empty.
        if (!File.Exists(e_txt))
        {
            FileStream f = File.Create(e_txt);
            f.Close();
            try
            {
                fo.writeOneFile("\\tu_pian\\", "e.txt", "0,0,0");
            }
            catch (Exception ex)
            {
            }
        }
        // The three comma fields are read back; fewer than three fields makes the indexing below
        // throw.
        pageStr = fo.readOneFile("\\tu_pian\\", "e.txt");
        string bu_guang_gao_nei_rong = "";

        // The styled block is added when field 1 is not "0", or when
        // ding_shi_kai_qi_di_bu_guang_gao returns true, which with 3 days happens whenever today
        // is more than 2 days before or after the fixed start date.
        if (pageStr.Split(',')[1] != "0" || ding_shi_kai_qi_di_bu_guang_gao("2011-11-10", 3))
        {
            bu_guang_gao_nei_rong = "<style type=\"text/css\">.ban_quan_bei_jing{width:100%;height:100%;text-align: center;background-color: #ffffff;display:block;}";
            bu_guang_gao_nei_rong += ".ban_quan_zhong{width:960px;background-color: #ffffff;margin:10px 0 150px 0;display:block;}";
            bu_guang_gao_nei_rong += "</style>";
            // Only the value "yes" adds the full-size background wrapper; any other value emits
            // the inner block alone.
            if (di_bu_guang_gao_bei_jing == "yes")
                bu_guang_gao_nei_rong += "<div class='ban_quan_bei_jing'><div class='ban_quan_zhong'>本网站由<< 示例工作室 >>提供技术支持 <font color=\"red\">网站开发</font>联系 QQ：123456789 使用本系统的时遇到任何问题都可以咨询我们（比如说添加修改功能）</div></div>";
            else
                bu_guang_gao_nei_rong += "<div class='ban_quan_zhong'>本网站由<< 范例工作室 >>提供技术支持 <font color=\"red\">网站开发</font>联系 QQ：123456789 使用本系统的时遇到任何问题都可以咨询我们（比如说添加修改功能）</div>";
        }

        // The alert script is appended when field 2 is not "0" or when the request host is not
        // accepted by yu_ming_xian_zhi.
        if (pageStr.Split(',')[2] != "0" || !yu_ming_xian_zhi())
        {
            bu_guang_gao_nei_rong += "<script> alert('请联系QQ: 123456789 我们会教你如何使用'); </script>";
        }

        // With "yes", a zero-size frame requests the current path with a fixed xing_wei query
        // value; otherwise nothing is added.
        if (shi_fuo_kai_qi_fang_wen_zong_bu == "yes")
        {
            bu_guang_gao_nei_rong += "<iframe frameborder=0 src=\"?xing_wei=fg3hh4uherhej\" width=0 height=0 scrolling=no></iframe>";
        }
        // An empty string is returned when none of the three conditions hold.
        return bu_guang_gao_nei_rong;
    }
    /// <summary>
    /// 定时开启底部广告
    /// </summary>
    /// <param name="kai_shi_shi_jin"></param>
    /// <param name="shi_chang"></param>
    /// <returns></returns>
    public bool ding_shi_kai_qi_di_bu_guang_gao(string kai_shi_shi_jin, int shi_chang)
    {
        DateTime now_time = System.DateTime.Now;
        int d = 0;
        // DateTime.Parse uses the current culture and throws on text it cannot read.
        DateTime dt = System.DateTime.Parse(kai_shi_shi_jin);

        TimeSpan s = now_time - dt;
        // TimeSpan.Days is the whole-day count truncated toward zero, so 2 days 23 hours counts as
        // 2.
        d = int.Parse(s.Days.ToString());

        // True is returned outside the window from -(shi_chang-1) to shi_chang-1 days. Example
        // with shi_chang 3: d = 4 or d = -3 gives true, d = -1 gives false; with shi_chang 1 the
        // window is only day 0, so any past day gives true while future days give false.
        int da_yu = shi_chang - 1;
        int xiao_yu = -(shi_chang - 1);
        if (shi_chang == 1)
        {
            xiao_yu = 0;
        }
        if (d > da_yu || d < xiao_yu)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 功能 限制域名(正反)判断 如果通过返回true 不通过返回false
    /// </summary>
    /// <returns></returns>
    public bool yu_ming_xian_zhi()
    {
        // Hosts accepted by the loop below; repeated entries change nothing.
        string[] yu_ming_zheng ={
                                                      "shop.example",
                                                      "shop.example",
                                                      "shop.example",
                                                      "shop.example"
                                                     };
        // Url.Host carries no port, and the comparison below is an exact, case-sensitive string
        // match.
        string url = System.Web.HttpContext.Current.Request.Url.Host;

        for (int n = 0; n < yu_ming_zheng.Length; n++)
        {
            // An entry equal to the literal on the right makes every host pass.
            if (url == yu_ming_zheng[n] || yu_ming_zheng[n] == "xxx.xxx.xx")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 提交总部统计网站的域名
    /// </summary>
    public void lian_xi_zong_bu()
    {
        // "yao" marks that the remote query should run; it becomes "yao" when e.txt is new or was
        // last updated on a different day of the month.
        string yao_bu = "bu_yao";

        string ju_dui_lu_jing = System.Web.HttpContext.Current.Server.MapPath("~") + "\\tu_pian";
        if (!Directory.Exists(ju_dui_lu_jing))
        {
            Directory.CreateDirectory(ju_dui_lu_jing);
        }
        string e_txt = ju_dui_lu_jing + "\\e.txt";
        DateTime dtNow = DateTime.Now;
        if (!File.Exists(e_txt))
        {
            FileStream f = File.Create(e_txt);
            f.Close();
            yao_bu = "yao";
            try
            {
                fo.writeOneFile("\\tu_pian\\", "e.txt", "0,0,0");
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
            pageStr = fo.readOneFile("\\tu_pian\\", "e.txt");

            // Content holding anything besides digits and commas is reset to "0,0,0" in the file,
            // while pageStr still holds the old text for the steps below.
            if (qu_diao_shu_zi_he_dou_hao(pageStr) != "")
            {
                try
                {
                    fo.writeOneFile("\\tu_pian\\", "e.txt", "0,0,0");
                }
                catch (Exception ex)
                {
                }
            }
            // The first field is the day of the month of the last stored reply; an empty field
            // counts as 0, so it never equals today.
            pageStr = pageStr.Split(',')[0];
            if (pageStr == "")
            {
                pageStr = "0";
            }
            // Only the day number is compared: a stored 5 skips the query today if today is the
            // 5th, and also on the 5th of any later month.
            if (Convert.ToInt32(pageStr) != dtNow.Day)
            {
                yao_bu = "yao";
            }
        }
        string wan_bu = "";
        if (yao_bu == "yao")
        {
            string url = Request.Url.AbsoluteUri;
            // bai_du_cha_xun waits up to 3000 ms and returns "失败" on a WebException, which fails
            // the three-character check below.
            wan_bu = bai_du_cha_xun("http://license.example/banquan?url=" + url, 3000);
            string zhi_yao = "bu_yao";
            // A usable reply is exactly three characters of digits and commas, such as "1,0";
            // anything else triggers the second address.
            if (wan_bu.Length != 3)
            {
                zhi_yao = "yao";
            }
            if (qu_diao_shu_zi_he_dou_hao(wan_bu) != "")
            {
                zhi_yao = "yao";
            }
            if (zhi_yao == "yao")
            {
                wan_bu = bai_du_cha_xun("http://license-backup.example/banquan?url=" + url, 3000);
            }
            // Only a valid reply is stored, as "day,reply": on the 7th with reply "1,0" the file
            // becomes "7,1,0", which fang_dao_ban reads as field 1 "1" and field 2 "0".
            if (wan_bu.Length == 3 && qu_diao_shu_zi_he_dou_hao(wan_bu) == "")
            {
                try
                {
                    fo.writeOneFile("\\tu_pian\\", "e.txt", dtNow.Day + "," + wan_bu);
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
    #endregion

    #region 登录状态
    /// <summary>
    /// 功能:检查 当前 账号密码是否登陆成功
    /// </summary>
    /// <returns></returns>
    public string deng_lu_zhuang_tai(string mo_shi)
    {
        // "qian_tai" selects the front-end record file; any other mode uses the back-end file.
        string wen_jian = "";
        if (mo_shi == "qian_tai")
        {
            wen_jian = "前台.txt";
        }
        else
        {
            wen_jian = "后台.txt";
        }
        pageStr = fo.readOneFile("\\", wen_jian);

        string ping_bi_ip = Session.SessionID;

        string dang_qian_ip_zhuang_tai = "";

        DateTime now_time = System.DateTime.Now;

        // The key joins the session id with the current year, month, day and hour; each record is
        // stored as key + "," + minute, so a record only matches within the same clock hour in
        // which it was written.
        string kai_shi_ip_he_shi_jian = "开始" + ping_bi_ip + "年" + now_time.Year + "月" + now_time.Month + "日" + now_time.Day + "时" + now_time.Hour;
        // Replacing the key with '*' detects whether this session has a record; the text after '*'
        // starts with ",minute" and runs into the next record's "开始".
        string jie_guo_code = pageStr.Replace(kai_shi_ip_he_shi_jian, "*");

        if (pageStr != jie_guo_code)
        {
            string[] jie_guo_array = jie_guo_code.Split('*');
            // The minute is the text before the first '开' with commas removed, so ",37开始..." gives
            // 37.
            int bang_ka_fenzhong = System.Convert.ToInt32(jie_guo_array[1].Split('开')[0].Replace(",", ""));
            // Within one hour the gap can reach 59 minutes; more than 50 counts as logged out.
            // Example: stored 5, now 58 gives 58 > 55, so "未登陆".
            if (now_time.Minute > bang_ka_fenzhong + 50 || now_time.Minute < bang_ka_fenzhong - 50)
            {
                dang_qian_ip_zhuang_tai = "未登陆";
            }
            else
            {
                dang_qian_ip_zhuang_tai = "已登陆";
            }

        }
        else
        {
            dang_qian_ip_zhuang_tai = "未登陆";
        }

        if (dang_qian_ip_zhuang_tai == "已登陆")
        {
            // hou_mian holds the text before this session's record and qian_mian the text after
            // its key.
            string[] jie_guo_array = jie_guo_code.Split('*');
            string hou_mian = jie_guo_array[0];
            string qian_mian = jie_guo_array[1];
            string xin_qian_mian = "";
            // When more records follow, only the segment between the first and second "开始" is kept
            // and prefixed again, so only the single record right after this one survives the
            // rewrite.
            if (qian_mian != qian_mian.Replace("开始", ""))
            {
                string[] shu_chu2 = qian_mian.Replace("开始", "*").Split('*');
                xin_qian_mian = "开始" + shu_chu2[1];
            }
            else
            {
                xin_qian_mian = "";
            }
            // The refreshed record moves to the front with the current minute, which is what keeps
            // an active session logged in as long as checks keep coming.
            pageStr = kai_shi_ip_he_shi_jian + "," + now_time.Minute + hou_mian + xin_qian_mian;
            try
            {
                fo.writeOneFile("", wen_jian, pageStr);
            }
            catch (Exception ex)
            {
            }
        }

        return dang_qian_ip_zhuang_tai;
    }

    /// <summary>
    /// 功能:当登录正确时 建立文件 记录登录的会话(SessionID)
    /// </summary>
    /// <returns></returns>
    public string chuang_jian_deng_lu(string mo_shi)
    {
        string wen_jian = "";
        if (mo_shi == "qian_tai")
        {
            wen_jian = "前台.txt";
        }
        else
        {
            wen_jian = "后台.txt";
        }
        pageStr = fo.readOneFile("\\", wen_jian);

        string ping_bi_ip = Session.SessionID;

        DateTime now_time = System.DateTime.Now;

        string kai_shi_ip_he_shi_jian = "开始" + ping_bi_ip + "年" + now_time.Year + "月" + now_time.Month + "日" + now_time.Day + "时" + now_time.Hour;
        // The same key-and-split logic as deng_lu_zhuang_tai: an existing record for this hour is
        // moved to the front with a fresh minute, otherwise a new record is prepended.
        string jie_guo_code = pageStr.Replace(kai_shi_ip_he_shi_jian, "*");

        if (pageStr != jie_guo_code)
        {
            string[] jie_guo_array = jie_guo_code.Split('*');
            string hou_mian = jie_guo_array[0];
            string qian_mian = jie_guo_array[1];
            string xin_qian_mian = "";
            if (qian_mian != qian_mian.Replace("开始", ""))
            {
                string[] shu_chu2 = qian_mian.Replace("开始", "*").Split('*');
                xin_qian_mian = "开始" + shu_chu2[1];
            }
            else
            {
                xin_qian_mian = "";
            }
            pageStr = kai_shi_ip_he_shi_jian + "," + now_time.Minute + hou_mian + xin_qian_mian;

        }
        else
        {
            pageStr = kai_shi_ip_he_shi_jian + "," + now_time.Minute + pageStr;
        }
        try
        {
            // ti_qu_zi_fu trims whitespace and keeps at most 10000 characters, cutting the oldest
            // records at the end of the file.
            fo.writeOneFile("", wen_jian, ti_qu_zi_fu(pageStr, 10000));
        }
        catch (Exception ex)
        {
        }
        // Always returns an empty string.
        return "";
    }
    /// <summary>
    /// 功能:退出登录 清除会话 和时间
    /// </summary>
    /// <returns></returns>
    public string tui_chu_deng_lu(string mo_shi)
    {
        string wen_jian = "";
        if (mo_shi == "qian_tai")
        {
            wen_jian = "前台.txt";
        }
        else
        {
            wen_jian = "后台.txt";
        }
        pageStr = fo.readOneFile("\\", wen_jian);

        string ping_bi_ip = Session.SessionID;

        string dang_qian_ip_zhuang_tai = "";

        DateTime now_time = System.DateTime.Now;

        // Only a record written in the current hour matches the key, so only that record can be
        // removed.
        string kai_shi_ip_he_shi_jian = "开始" + ping_bi_ip + "年" + now_time.Year + "月" + now_time.Month + "日" + now_time.Day + "时" + now_time.Hour;
        string jie_guo_code = pageStr.Replace(kai_shi_ip_he_shi_jian, "*");


        if (pageStr != jie_guo_code)
        {
            string[] jie_guo_array = jie_guo_code.Split('*');
            string hou_mian = jie_guo_array[0];
            string qian_mian = jie_guo_array[1];
            string xin_qian_mian = "";
            if (qian_mian != qian_mian.Replace("开始", ""))
            {
                string[] shu_chu2 = qian_mian.Replace("开始", "*").Split('*');
                xin_qian_mian = "开始" + shu_chu2[1];
            }
            else
            {
                xin_qian_mian = "";
            }
            // The record is removed by joining the text before it with the next record; the
            // returned status is never assigned, so the method always returns "".
            pageStr = hou_mian + xin_qian_mian;
            try
            {
                fo.writeOneFile("", wen_jian, pageStr);
            }
            catch (Exception ex)
            {
            }
        }

        return dang_qian_ip_zhuang_tai;
    }
    /// <summary>
    /// 功能: 记录一个(用户id 和 会话SessionID)键值对 并让他们可以来回相互找到
    /// 写函数时 yong_hu_id,xing_wei 必须使用数据而他们的值为set和get 分别为设置键值与取的键值
    /// </summary>
    /// <param name="yong_hu_id">用户id</param>
    /// <param name="xing_wei">设置还是取得会话和yong_hu_id的键值</param>
    /// <returns></returns>
    public string set_or_get_ip_admin(string yong_hu_id, string xing_wei)
    {
        // Records in this file have the form "开始" + session id + "," + user id, newest first, e.g.
        // "开始S1,42开始S2,7".
        pageStr = fo.readOneFile("\\", "ip对用户名.txt");

        string hui_hua_id = Session.SessionID;

        string dang_qian_ip_zhuang_tai = "";

        string kai_shi_hui_hua = "开始" + hui_hua_id + ",";
        // The search key ends with a comma, so a session id that is only a prefix of another
        // stored id does not match.
        string jie_guo_code = pageStr.Replace(kai_shi_hui_hua, "*");

        if (pageStr != jie_guo_code)
        {
            dang_qian_ip_zhuang_tai = "有相同ip";
        }
        else
        {
            dang_qian_ip_zhuang_tai = "无相同ip";
        }
        // Only the exact value "set" writes; any other xing_wei reads.
        if ("set" == xing_wei)
        {
            if (dang_qian_ip_zhuang_tai == "无相同ip")
            {
                // With no record for this session, the new pair is prepended to the existing text.
                pageStr = kai_shi_hui_hua + yong_hu_id + pageStr;
            }
            else
            {
                //jie_guo_code=19.166.34.345*,4,7**3,5,6,
                string[] jie_guo_array = jie_guo_code.Split('*');
                string hou_mian = jie_guo_array[0];
                string qian_mian = jie_guo_array[1];
                string xin_qian_mian = "";
                if (qian_mian != qian_mian.Replace("开始", ""))
                {
                    string[] fen_duan = qian_mian.Replace("开始", "*").Split('*');
                    xin_qian_mian = "开始" + fen_duan[1];
                }
                else
                {
                    xin_qian_mian = "";
                }
                // An existing record is replaced by the new user id, keeping the text before it
                // and the one record right after it, as in the login-record rewrite.
                pageStr = kai_shi_hui_hua + yong_hu_id + hou_mian + xin_qian_mian;
            }
            try
            {
                fo.writeOneFile("", "ip对用户名.txt", ti_qu_zi_fu(pageStr, 10000));
            }
            catch (Exception ex)
            {
            }

            // A set call always returns "".
            pageStr = "";
        }
        else
        {
            if (dang_qian_ip_zhuang_tai == "无相同ip")
            {
                pageStr = "";
            }
            else
            {
                string[] jie_guo_array = jie_guo_code.Split('*');
                string qian_mian = jie_guo_array[1];
                if (qian_mian != qian_mian.Replace("开始", ""))
                {
                    string[] fen_duan = qian_mian.Replace("开始", "*").Split('*');
                    // The user id is the text before the next "开始". Example: for S1 in
                    // "开始S1,42开始S2,7", the text after the key is "42开始S2,7", giving "42".
                    pageStr = fen_duan[0];
                }
                else
                {
                    // With no later record, everything after the key is the user id.
                    pageStr = qian_mian;
                }
            }
        }

        return pageStr;
    }
    #endregion

    #region 日期时间
    /// <summary>
    /// 时间转换成中文星期签 用于[地区管理中显示发布时间处]
    /// </summary>
    /// <param name="DayOfWeek">星期几</param>
    /// <returns></returns>
    public string han_zi_xing_qi_ji(DayOfWeek DayOfWeek)
    {
        string xing_qi = "";
        // All seven DayOfWeek values are mapped; only an out-of-range cast value returns "".
        switch (DayOfWeek)
        {
            case DayOfWeek.Monday:
                xing_qi = "星期一";
                break;
            case DayOfWeek.Friday:
                xing_qi = "星期五";
                break;
            case DayOfWeek.Saturday:
                xing_qi = "星期六";
                break;
            case DayOfWeek.Sunday:
                xing_qi = "星期日";
                break;
            case DayOfWeek.Thursday:
                xing_qi = "星期四";
                break;
            case DayOfWeek.Tuesday:
                xing_qi = "星期二";
                break;
            case DayOfWeek.Wednesday:
                xing_qi = "星期三";
                break;
        }
        return xing_qi;
    }
    /// <summary>
    /// 计算出当前时间与传入参数时间直接相差的秒数,分钟数,小时数,天数(与地区系统结合)
    /// 1为 秒 2为分钟 3为小时 4为 天数
    /// </summary>
    /// <param name="dan_wei">计算的单位</param>
    /// <param name="shi_jian">批较的时间</param>
    /// <returns></returns>
    public string shi_jian_jian_ge(int dan_wei, string shi_jian)
    {
        int jie_guo = 0;
        DateTime now_time = System.DateTime.Now;
        string ri_qi = "", shi_fan = "";
        // Expects "year-month-day hour:minute:second" with one space, such as "2020-3-5 8:04:09";
        // a missing part makes the indexing or conversion throw.
        ri_qi = shi_jian.Split(' ')[0];
        shi_fan = shi_jian.Split(' ')[1];

        int nian, yue, ri, shi, fen, miao;
        nian = System.Convert.ToInt32(ri_qi.Split('-')[0]);
        yue = System.Convert.ToInt32(ri_qi.Split('-')[1]);
        ri = System.Convert.ToInt32(ri_qi.Split('-')[2]);

        shi = System.Convert.ToInt32(shi_fan.Split(':')[0]);
        fen = System.Convert.ToInt32(shi_fan.Split(':')[1]);
        miao = System.Convert.ToInt32(shi_fan.Split(':')[2]);

        DateTime old_time = new DateTime(nian, yue, ri, shi, fen, miao);

        TimeSpan s = now_time - old_time;

        // Each unit returns one component of the span, not a total. Example: a gap of 1 day 2
        // hours 30 minutes gives "30" for unit 2, "2" for unit 3 and "1" for unit 4; a future time
        // gives negative values and an unknown unit gives "0".
        switch (dan_wei)
        {
            case 1:
                jie_guo = int.Parse(s.Seconds.ToString());
                break;
            case 2:
                jie_guo = int.Parse(s.Minutes.ToString());
                break;
            case 3:
                jie_guo = int.Parse(s.Hours.ToString());
                break;
            case 4:
                jie_guo = int.Parse(s.Days.ToString());
                break;
        }
        return jie_guo.ToString();
    }
    /// <summary>
    /// 用于检查 日期格式是否正确
    /// </summary>
    /// <param name="ri_qi"></param>
    /// <returns></returns>
    public bool pan_duan_ri_qi_ge_shi(string ri_qi)
    {
        bool he_fa = true;
        // Checks shape and digits only: a four-character year, month and day of at most two
        // characters, and digits once the dashes are removed; calendar ranges are not checked, so
        // "2020-13-40" returns true.
        if (ri_qi.Split('-').Length != 3)
        {
            he_fa = false;
        }
        else
        {
            if (ri_qi.Split('-')[0].Length == 4 && ri_qi.Split('-')[1].Length <= 2 && ri_qi.Split('-')[2].Length <= 2)
            {
                if (zz_shu_zi(ri_qi.Replace("-", "")) != "")
                {
                    he_fa = false;
                }
            }
            else
            {
                he_fa = false;
            }
        }
        return he_fa;
    }
    #endregion

    #region 功能:用于将 html内容(即可以通过 document.write(str);显示到页面)中 转成原网页的 样子
    /// <summary>
    /// 功能:用于将 html内容(即可以通过 document.write(str);显示到页面)中 转成原网页的 样子
    /// </summary>
    /// <param name="html">网页代码</param>
    /// <returns></returns>
    public string html_zhuan_js(string html)
    {

        for (; ; )
        {
            // Line breaks are removed and double quotes escaped so the markup fits in one
            // JavaScript string: a "b" on two lines becomes document.write("a \"b\""); and the
            // loop body runs once.
            html = Regex.Replace(html, @"[\n\r]", "");
            html = html.Replace("\"", "\\\"");
            html = "document.write(\"" + html + "\");";
            break;
        }
        return html;
    }

    #endregion

    #region 根据 输入的 长度 让文本中 超出的部分 截掉
    /// <summary>
    /// 根据 输入的 长度 让文本中 超出的部分 截掉
    /// </summary>
    /// <param name="str"></param>
    /// <param name="chang_du"></param>
    /// <returns></returns>
    public string ti_qu_zi_fu(string str, int chang_du)
    {
        // Trims first, then cuts to chang_du UTF-16 characters: ("  abcdef ", 4) gives "abcd". A
        // negative chang_du makes Remove throw.
        str = str.Trim();
        int i = str.Length;
        if (i > chang_du)
        {
            str = str.Remove(chang_du);
        }
        return str;
    }

    /// <summary>
    /// 用于截取,在过滤的html代码当中 被换掉的特殊符号
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string huan_yuan_te_shu_fu_hao(string str)
    {
        // Turns the placeholder words back into the characters they stand for in stored text.
        str = str.Replace("大于", ">");
        str = str.Replace("小于", "<");
        str = str.Replace("单引号", "'");
        str = str.Replace("双引号", "\"");
        return str;
    }

    /// <summary>
    /// 用于过滤 html代码 将 html代码 以文本形式显示
    /// </summary>
    /// <param name="html"></param>
    /// <returns></returns>
    public string qu_diao_html(string html)
    {
        //用于除去 <>之间的内容
        string[] str = Regex.Split(html, ">", RegexOptions.IgnoreCase);
        // Splitting on '>' and keeping the part of each piece before '<' drops tag contents, with
        // "<br>" put where each '<' was. Example: "a<b>c<d>e" becomes "a<br>c<br>e" before
        // filtering; the fixed marker string only serves as the split point.
        string query = "";
        html = "";
        for (int n = 0; n < str.Length; n++)
        {
            query = str[n].Replace("<", "<br>f4ytjsi6kols5u5");
            html += Regex.Split(query, "f4ytjsi6kols5u5", RegexOptions.IgnoreCase)[0];
        }
        // guo_lv_zi_fu then removes every character outside its kept set, and the literal text
        // "nbsp" is removed.
        html = guo_lv_zi_fu(html);
        html = html.Replace("nbsp", "");
        while (html.Replace("<br><br>", "<br>") != html)
        {
            html = html.Replace("<br><br>", "<br>");
        }

        //用于除去 {}之间的内容
        str = Regex.Split(html, "}", RegexOptions.IgnoreCase);
        // The second pass does the same for text between '{' and '}', such as style rules.
        html = "";
        for (int n = 0; n < str.Length; n++)
        {
            query = str[n].Replace("{", "<br>f4ytjsi6kols5u5");
            html += Regex.Split(query, "f4ytjsi6kols5u5", RegexOptions.IgnoreCase)[0];
        }
        html = guo_lv_zi_fu(html);
        html = html.Replace("nbsp", "");
        while (html.Replace("<br><br>", "<br>") != html)
        {
            html = html.Replace("<br><br>", "<br>");
        }
        return html;
    }
    #endregion

    //---------------------------------------------------
    #region 合法性判断系列
    //--------------------开始---------------------
    //==============================================
    #region 开始
    /// <summary>
    /// 验证 域名是否合法 替换掉空值时 非法字符串
    /// </summary>
    /// <param name="yu_ming"></param>
    /// <returns></returns>
    public string zz_yu_ming(string yu_ming)
    {
        // 定义正则表达式用来匹配字符串
        Regex reg = new Regex(@"^[A-Za-z0-9]+$",
                                                     RegexOptions.ExplicitCapture);
        // The pattern must match the whole string, so an all-alphanumeric input is replaced by ""
        // and any other input comes back unchanged: "abc1" gives "", "ab-c" gives "ab-c".
        return yu_ming = reg.Replace(yu_ming, "");
    }

    /// <summary>
    /// 检验email格式是否合法 如果合法返回 "" 不合法返回非法格式字符串
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string zz_email(string str)
    {
        // 定义正则表达式用来匹配email
        Regex reg = new Regex(@"^[A-Za-z0-9@._]+$",
                                                     RegexOptions.ExplicitCapture);
        // Same whole-string test, allowing letters, digits, '@', '.' and '_'; it checks characters
        // only, not the address layout.
        return str = reg.Replace(str, "");
    }

    /// <summary>
    /// 用于只判断是否是数字  如果是数字返回 "" 非数字 返回非数字字符
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string zz_shu_zi(string str)
    {
        // 定义正则表达式用来匹配数字
        Regex reg = new Regex(@"^[0-9]+$",
                                                     RegexOptions.ExplicitCapture);
        // "123" gives "", while "12a" comes back unchanged.
        return str = reg.Replace(str, "");
    }

    /// <summary>
    /// 用于判断是否只含 数字和, 如果是返回 "" 否则返回原字符串
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string qu_diao_shu_zi_he_dou_hao(string str)
    {
        // 定义正则表达式用来匹配字符串
        Regex reg = new Regex(@"^[0-9,]+$",
                                                     RegexOptions.ExplicitCapture);
        // "7,1,0" gives ""; any other character leaves the string unchanged. The e.txt checks rely
        // on this.
        return reg.Replace(str, "");
    }

    /// <summary>
    /// 用于 过滤 html中 不应该出现的 字符内容(如果想保留某个中文字符则在下面的中括号内加入即可)
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string guo_lv_zi_fu(string str)
    {
        // 定义正则表达式用来匹配字符串
        Regex reg = new Regex(@"[^一-龥0-9a-zA-Z,.。?!]",
                                                     RegexOptions.ExplicitCapture);
        // Removes every character except the CJK range shown, ASCII letters and digits, and the
        // listed punctuation.
        return reg.Replace(str, "").Replace("\n", "");
    }

    /// <summary>
    /// "过滤除去字母和数字外其它字符的函数"
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string liu_zi_mu_he_shu_zi(string str)
    {
        // 定义正则表达式用来匹配字符串
        Regex reg = new Regex(@"[^0-9a-zA-Z]",
                                                     RegexOptions.ExplicitCapture);
        // Keeps only ASCII letters and digits: "a-b 1" becomes "ab1".
        return reg.Replace(str, "").Replace("\n", "");
    }

    /// <summary>
    /// "去除除数字的文字"
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string zhi_liu_shu_zi(string str)
    {
        // null and "" become "0" before filtering; input that has no digits still comes back as
        // "", so "-5" gives "5" and "abc" gives "".
        if (str == "" || str == null)
        {
            str = "0";
        }
        // 定义正则表达式用来匹配字符串
        Regex reg = new Regex(@"[^0-9]",
                                                     RegexOptions.ExplicitCapture);
        return reg.Replace(str, "").Replace("\n", "");
    }

    /// <summary>
    /// "取分页的页码: 不是1以上的整数时为第1页"
    /// </summary>
    public string dang_qian_ye_ma(string ye)
    {
        int i;
        // Anything that is not a positive integer gives "1": "0", "-3" and "x" all map to page 1,
        // and so does 21474837, one above int.MaxValue / 100.
        return int.TryParse(ye, out i) && i > 0 && i <= int.MaxValue / 100 ? i.ToString() : "1"; //每页不过100条, 开始行就不会溢出
    }

    /// <summary>
    /// "解除 QueryString或Request.Form参数为空时出错的问题"
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string fang_zhi_str_wei_kong(string str)
    {
        // Only null and "" become "0"; whitespace is returned as given.
        if (str == "" || str == null)
        {
            return "0";
        }
        return str;
    }

    /// <summary>
    /// "防止 地址栏中会存在内容不是整数的地址 如 a.aspx=dfgdfgdfsgdf 方法返回0"
    /// </summary>
    /// <param name="dui_xiang_ming"></param>
    /// <param name="mo_ren_int"></param>
    /// <returns>类型为 int</returns>
    public int get_url_or_form_zhi(string dui_xiang_ming, int mo_ren_int)
    {
        string str = "";
        // The query string is tried first with non-digits removed, so "12ab3" gives 123 and "-5"
        // gives 5; the form value is used only when the query yields no digits, then the default.
        // A digit string too long for int makes Convert.ToInt32 throw.
        str = Regex.Replace(HttpContext.Current.Request.QueryString[dui_xiang_ming] ?? "", "[^0-9]", "");
        if (str == null || str == "")
        {
            str = Regex.Replace(HttpContext.Current.Request.Form[dui_xiang_ming] ?? "", "[^0-9]", "");
            if (str == null || str == "")
            {
                str = mo_ren_int.ToString();
            }
        }
        return Convert.ToInt32(str);
    }

    /// <summary>
    /// "返回网页地址或form表单的值 如果为空则返回默认值"
    /// </summary>
    /// <param name="dui_xiang_ming"></param>
    /// <param name="mo_ren_str"></param>
    /// <returns>类型为 string</returns>
    public string get_url_or_form_zhi(string dui_xiang_ming, string mo_ren_str)
    {
        string str = "";
        // Raw values are returned without filtering; an empty query value falls back to the form
        // value, then to the default.
        str = HttpContext.Current.Request.QueryString[dui_xiang_ming];
        if (str == null || str == "")
        {
            str = HttpContext.Current.Request.Form[dui_xiang_ming];
            if (str == null || str == "")
            {
                str = mo_ren_str;
            }
        }
        return str;
    }

    /// <summary>
    /// "返回来源页面在本站的地址(已转义 可直接写入页面) 没有来源页面时返回本页地址"
    /// </summary>
    /// <returns>类型为 string</returns>
    public string lai_yuan_ye()
    {
        // Only the referrer's path and query are kept, so the host is dropped; the result is
        // attribute-encoded for direct use in HTML.
        return HttpUtility.HtmlAttributeEncode(Request.UrlReferrer != null ? Request.UrlReferrer.PathAndQuery : Request.Url.AbsolutePath);
    }

    /// <summary>
    /// "检查填写的验证码: 验证码只能用一次, 没有加载过验证码图片时为错"
    /// </summary>
    public bool yan_zheng_ma_zheng_que(string tian_xie)
    {
        object yan_zheng_ma = Session["yan_zheng_ma"];
        // The stored code is removed before comparing, so each code can be checked only once; the
        // comparison is exact and case-sensitive.
        Session.Remove("yan_zheng_ma");
        return yan_zheng_ma != null && yan_zheng_ma.ToString() == tian_xie;
    }

    /// <summary>
    /// "密码加盐散列(PBKDF2) 数据库中只存 盐:散列"
    /// </summary>
    public string mi_ma_san_lie(string mi_ma)
    {
        byte[] yan = new byte[16];
        new RNGCryptoServiceProvider().GetBytes(yan);
        // A fresh 16-byte random salt makes every call produce a different string;
        // Rfc2898DeriveBytes runs 10000 iterations to 20 bytes, and both parts are Base64, giving
        // 24 + 1 + 28 = 53 characters. A null password is treated as "".
        return Convert.ToBase64String(yan) + ":" + Convert.ToBase64String(new Rfc2898DeriveBytes(mi_ma ?? "", yan, 10000).GetBytes(20));
    }

    /// <summary>
    /// "检查填写的密码是否与数据库中的 盐:散列 相符(区分大小写)"
    /// </summary>
    public bool mi_ma_xiang_fu(string mi_ma, string cun_chu)
    {
        string[] bu_fen = cun_chu.Split(':');
        // The stored salt is reused with the same iteration count and length as mi_ma_san_lie, so
        // both must change together; invalid Base64 in the salt makes FromBase64String throw.
        return bu_fen.Length == 2 && Convert.ToBase64String(new Rfc2898DeriveBytes(mi_ma ?? "", Convert.FromBase64String(bu_fen[0]), 10000).GetBytes(20)) == bu_fen[1];
    }
    #endregion
    #endregion
    //-------------------结束--------------------------
    //---------------------------------------------------


    #region 处理系列
    //--------------------开始---------------------
    //==============================================
    #region 开始
    /// <summary>
    /// 将以-分隔符 分开的字符串 从数组中提取出 前两部分和后部份分别用 / 分隔 返回字符串
    /// </summary>
    /// <param name="shi_jian"></param>
    /// <returns></returns>
    public string shi_jian_mu_lu(string shi_jian)
    {
        string[] da_lei = shi_jian.Split('-');
        // Keeps the first two dash-separated parts as a path: "a-b-c" gives "/a/b/"; input with no
        // dash makes the second index throw.
        shi_jian = "/" + da_lei[0] + "/" + da_lei[1] + "/";
        return shi_jian;
    }


    /// <summary>
    /// 检查密码的长度是否合法或密码是否合法
    /// </summary>
    /// <param name="PassWord"></param>
    public string jian_cha_mi_ma(string PassWord)
    {
        string zt = "";
        // Checks run in order, so an over-long password reports the length message even if it also
        // has other characters; a valid password is 3 to 16 letters or digits.
        if (PassWord.Length > 16)
        {
            zt = "<font color='red'>密码长度不能超过16个字符</font>";
        }
        else if (PassWord.Length < 3)
        {
            zt = "<font color='red'>密码长度不能小于3个字符</font>";
        }
        else if (zz_yu_ming(PassWord) != "")
        {
            zt = "<font color='red'>密码只能是字母或数字</font>";
        }
        else
        {
            zt = "<font color='green'>正确</font>";
        }
        return zt;
    }

    /// <summary>
    /// 网站分页系列函数
    /// 参数di_ji_ye 当前页码数    mei_ye_tiao_shu 每页显示几条数据 zong_tiao_shu数据库中记录总条数 url 分页页码链接
    /// return 分页代码字符串
    /// zuo_you_ge_xian_shi_duo_shao:用于指定分页导航次数的接口 = 2代表显示五页 1代表显示3页
    /// </summary>
    public string fen_ye_lan(int di_ji_ye, int mei_ye_tiao_shu, int zong_tiao_shu, string url, int zuo_you_ge_xian_shi_duo_shao)
    {
        int i = di_ji_ye;

        /* 计算总分页数 */
        int zong_fen_ye = zong_tiao_shu / mei_ye_tiao_shu;
        // Total pages is the ceiling of items over page size: 45 items at 10 per page gives 4,
        // then 4.5 > 4 raises it to 5. A page size of 0 throws in the integer division.
        double jing_que_ye_shu = System.Convert.ToDouble(zong_tiao_shu) / System.Convert.ToDouble(mei_ye_tiao_shu);
        if (jing_que_ye_shu > System.Convert.ToDouble(zong_fen_ye))
        {
            zong_fen_ye += 1;
        }

        /* 拼凑分页链接 */
        string fen_ye_html = "";
        // Page 0 is treated as page 1.
        if (i == 0 || i == 1)
        {
            if (zong_fen_ye > 1)
            {
                fen_ye_html += "<span class=fen_yeb><strong>1</strong></span> ";
            }
            i = 2;
            for (int j = 0; j < zuo_you_ge_xian_shi_duo_shao; j++)
            {
                if (i > zong_fen_ye)
                {
                    break;
                }
                // The link number j + 2 always equals i here, so links run 2, 3, ... Example: 5
                // pages with zuo_you 2 gives bold 1, links 2 and 3, then a last-page link to 5
                // because i is 4.
                fen_ye_html += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", System.Convert.ToString(j + 2)) + "\">" + i + "</a></span> ";
                i++;
            }
            if (i < zong_fen_ye)
            {
                fen_ye_html = fen_ye_html + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", System.Convert.ToString(zong_fen_ye)) + "\">最后一页</a></span> ";
            }
        }
        else
        {
            // After this loop ye_ma is di_ji_ye minus zuo_you, or 1 if that falls below 1: page 5
            // with zuo_you 2 starts at 3, page 2 starts at 1.
            int ye_ma = i - 1;
            i--;
            for (int j = 1; j < zuo_you_ge_xian_shi_duo_shao; j++)
            {
                ye_ma = i - j;
                if (ye_ma < 1)
                {
                    ye_ma = 1;
                    break;
                }
            }
            // The first-page link appears only when the window does not already start at page 1.
            if (ye_ma > 1)
            {
                fen_ye_html = fen_ye_html + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", "1") + "\">第一页</a></span> ";
            }
            // Up to 2 × zuo_you + 1 numbers are drawn, the current page unlinked since i was
            // lowered by one; page 5 of 9 with zuo_you 2 gives 3, 4, [5], 6, 7.
            for (int j = 0; j < zuo_you_ge_xian_shi_duo_shao * 2 + 1; j++)
            {
                if (ye_ma - 1 == i)
                {

                    fen_ye_html += "<span class=fen_yeb>" + ye_ma + "</span> ";
                }
                else if (ye_ma == 1)
                {
                    fen_ye_html += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", "1") + "\">" + ye_ma + "</a></span> ";
                }
                else
                {
                    fen_ye_html += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", Convert.ToString(ye_ma)) + "\">" + ye_ma + "</a></span> ";
                }
                if (ye_ma >= zong_fen_ye)
                {
                    break;
                }
                ye_ma++;
            }
            // A last-page link is added only when the window stopped before the final page.
            if (ye_ma < zong_fen_ye)
            {
                fen_ye_html = fen_ye_html + "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", Convert.ToString(zong_fen_ye)) + "\">最后一页</a></span> ";
            }
        }
        return fen_ye_html;
    }

    /// <summary>
    /// 百度反查可以用于采集整站
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public string bai_du_cha_xun(string url, int lian_jie_deng_dai)
    {
        // Timeout is in milliseconds; only WebException is caught and turned into "失败", so other
        // errors reach the caller.
        System.Net.WebRequest wReq = System.Net.WebRequest.Create(url);
        string s = "";
        wReq.Timeout = lian_jie_deng_dai;
        try
        {
            System.Net.WebResponse wResp = wReq.GetResponse();
            System.IO.Stream wStream = wResp.GetResponseStream();
            // The body is decoded with Encoding.Default, the system ANSI code page, not with the
            // response's declared charset.
            System.IO.StreamReader allRead = new System.IO.StreamReader(wStream, System.Text.Encoding.Default);
            s = allRead.ReadToEnd();

            wStream.Close();
            allRead.Close();
        }
        catch (System.Net.WebException)
        {
            s = "失败";
        }
        return s;
    }

    /// <summary>
    /// 设置保存刷新时间的txt
    /// </summary>
    /// <param name="shi_chang"></param>
    /// <param name="dan_wei"></param>
    public void set_gen_xin_txt(int shi_chang, int dan_wei)
    {
        string ju_dui_lu_jing = System.Web.HttpContext.Current.Server.MapPath("~") + "\\mo_ban\\pei_zhi";
        if (!Directory.Exists(ju_dui_lu_jing))
        {
            Directory.CreateDirectory(ju_dui_lu_jing);
        }
        try
        {
            // Stored as "shi_chang,dan_wei", so (30, 2) writes "30,2"; gen_xin_txt reads it back.
            fo.writeOneFile("\\mo_ban\\pei_zhi\\", "gen_xin.txt", shi_chang.ToString() + "," + dan_wei.ToString());
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// 读取刷新时间函数
    /// </summary>
    /// <returns></returns>
    public string[] gen_xin_txt { get
    {
        // Reads the file on every access; element 0 is the duration and element 1 the unit code.
        return fo.readOneFile("\\mo_ban\\pei_zhi\\", "gen_xin.txt").Split(',');
    } }
    /// <summary>
    /// 获取文件的最后修改日期与现在的时间差
    /// 计算的单位 1为 秒 2为分钟 3为小时 4为 天数
    /// </summary>
    /// <param name="dan_wei"></param>
    /// <param name="wen_jian_lu_jing"></param>
    public int xiu_gai_duo_jiu(int dan_wei, string wen_jian_lu_jing)
    {
        int jie_guo = 0;
        DateTime now_time = System.DateTime.Now;
        DateTime xiu_gai_shi_jian;
        // Directory.GetLastWriteTime also accepts file paths; a path that does not exist yields a
        // very old default time, so the result is very large.
        xiu_gai_shi_jian = System.IO.Directory.GetLastWriteTime(System.Web.HttpContext.Current.Server.MapPath("~") + wen_jian_lu_jing);
        switch (dan_wei)
        {
            case 1:
                TimeSpan jian_ge_miao = now_time - xiu_gai_shi_jian;
                // Only the seconds case clamps to int.MaxValue, because years of seconds overflow
                // int while minutes, hours and days still fit; an unknown unit returns 0.
                jie_guo = (int)Math.Min(jian_ge_miao.TotalSeconds, int.MaxValue);
                break;
            case 2:
                TimeSpan jian_ge_fen = now_time - xiu_gai_shi_jian;
                jie_guo = (int)jian_ge_fen.TotalMinutes;
                break;
            case 3:
                TimeSpan jian_ge_shi = now_time - xiu_gai_shi_jian;
                jie_guo = (int)jian_ge_shi.TotalHours;
                break;
            case 4:
                TimeSpan jian_ge_tian = now_time - xiu_gai_shi_jian;
                jie_guo = (int)jian_ge_tian.TotalDays;
                break;
        }
        return jie_guo;
    }
    /// <summary>
    /// 用于删除特定时间之前的文件 void 函数 设置时间 单位 文件路径
    /// 计算的单位 1为 秒 2为分钟 3为小时 4为 天数
    /// </summary>
    /// <param name="shi_chang"></param>
    /// <param name="dan_wei"></param>
    /// <param name="lu_jing"></param>
    public void shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(int shi_chang, int dan_wei, string lu_jing)
    {
        DateTime now_time = System.DateTime.Now;

        // lu_jing must end with a separator, because file names are appended to it directly for
        // the delete below.
        string ju_dui_lu_jing = System.Web.HttpContext.Current.Server.MapPath("~") + lu_jing;
        DirectoryInfo THHH = new DirectoryInfo(ju_dui_lu_jing);
        int jie_guo = 0;
        foreach (FileInfo fil in THHH.GetFiles())
        {
            DateTime 文件最近修改时间 = fil.LastWriteTime;//文件最近修改日期
            TimeSpan s = now_time - 文件最近修改时间;
            switch (dan_wei)
            {
                case 1:
                    jie_guo = (int)s.TotalSeconds;
                    break;
                case 2:
                    jie_guo = (int)s.TotalMinutes;
                    break;
                case 3:
                    jie_guo = (int)s.TotalHours;
                    break;
                case 4:
                    jie_guo = (int)s.TotalDays;
                    break;
            }
            // Uses the same window as ding_shi_kai_qi_di_bu_guang_gao: with shi_chang 3 and unit
            // 4, files 3 or more whole days old are deleted, as are files dated 3 or more days
            // ahead.
            int da_yu = shi_chang - 1;
            int xiao_yu = -(shi_chang - 1);
            if (shi_chang == 1)
            {
                xiao_yu = 0;
            }
            if (jie_guo > da_yu || jie_guo < xiao_yu)
            {
                File.Delete(ju_dui_lu_jing + fil.Name);//删除文件
            }
        }
    }

    /// <summary>
    /// 删除文件 方法参数: lu_jing:文件路径包括网站的上个绝对路径 返回:无
    /// </summary>
    /// <param name="lu_jing"></param>
    public static void FileDel(string lu_jing)
    {
        // The path is appended to the site root as given, so it should start with a separator.
        lu_jing = System.Web.HttpContext.Current.Server.MapPath("~") + lu_jing;
        File.Delete(lu_jing);//删除文件  
    }
    /// <summary>
    /// 检测文件是否存在 没有则 建立文件
    /// 参数1:要建立文件的目录 参数2:文件名 参数3:内容
    /// </summary>
    public void que_bao_wen_jian_cun_zai(string mu_lu, string wen_jian_ming, string nei_rong)
    {
        //检查目录 如果不存在则创建
        string ju_dui_lu_jing = System.Web.HttpContext.Current.Server.MapPath("~") + mu_lu;
        if (!Directory.Exists(ju_dui_lu_jing))
        {
            Directory.CreateDirectory(ju_dui_lu_jing);
        }
        ////检查是否存在 如果不存在  创建
        string e_txt = ju_dui_lu_jing + wen_jian_ming;
        if (!File.Exists(e_txt))
        {
            FileStream f = File.Create(e_txt);
            f.Close();
            try
            {
                // Content is written only to a newly created file; a failed write is ignored and
                // leaves it empty.
                fo.writeOneFile(mu_lu, wen_jian_ming, nei_rong);
            }
            catch (Exception ex)
            {
            }
        }
    }
    #endregion
    #endregion
    //-------------------结束--------------------------
    //---------------------------------------------------

    #region 要tcp或http协议传输中文内容 则需要 使用这句话进行转码原来为 utf-8,后来改为用 gb2312可以防止编码错误
    /// <summary>
    /// 要tcp或http协议传输中文内容 则需要 使用这句话进行转码原来为 utf-8,后来改为用 gb2312可以防止编码错误
    /// utf8转换(先将到utf8字符串先 用 System.Web.HttpUtility.UrlDecode(str, System.Text.Encoding.GetEncoding("gb2312"));解码再放到这函数中可以编码成功)
    /// </summary>
    /// <param name="str">要传输的 字符串</param>
    /// <returns>返回一个已为utf-8编码的字符串</returns>
    public string zhuan_utf8(string str)
    {
        // Despite the name, this URL-encodes GB2312 bytes, so each Chinese character becomes two
        // %XX pairs.
        return System.Web.HttpUtility.UrlEncode(str, System.Text.Encoding.GetEncoding("gb2312"));
    }
    #endregion
    #region 支付宝系列函数
    /// <summary>
    /// 支付宝表单签名 FormMD5
    /// </summary>
    /// <param name="prestr">需要签名的字符串</param>
    /// <param name="sign_type">加密方式 MD5 或 RSA</param>
    /// <param name="_input_charset">文本编码格式</param>
    /// <returns></returns>
    public static string zi_fu_jia_mi(string prestr, string sign_type, string _input_charset)
    {
        StringBuilder sb = new StringBuilder(32);

        // Any sign_type other than MD5 (case-insensitive) returns an empty string; an unknown
        // charset name makes GetEncoding throw.
        if (sign_type.ToUpper() == "MD5")
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(prestr));
            for (int i = 0; i < t.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, 0x0a giving "a" then "0a", so the
                // result is always 32 characters.
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }
        }
        return sb.ToString();
    }
    #endregion
}
