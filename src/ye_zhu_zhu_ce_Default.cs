/*
 * Builds the registration page for the zhu_ce channel and handles its form post, returning
 * ready-to-send HTML either way. qie_huan reads the xing_wei action from the URL or form. An empty
 * action goes through zhu_kong, which serves a cached copy of the zhu_han_shu output. Any other
 * action calls zhu_han_shu directly, where "ti_jiao" validates the captcha, rejects a taken user
 * name, email or phone, inserts the user, logs them in and answers with an alert plus a meta
 * refresh. The xing_wei and pageStr fields carry state between these methods, so xing_wei must be
 * set before zhu_han_shu runs.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CBF.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

public partial class ye_zhu_zhu_ce_Default : PublicClass
{
    #region 传递的参数
    private string _wang_zhan_ming;
    private string _cheng_shi;
    private string _ping_dao_ming;//默认模板的tltle
    private string _biao_ti;//meta数据的内容

    private string _shuo_ming;

    private string _fang_yuan_id;//房源id
    private string _fen_lei;//租赁分类
    private string _xing_wei;//网页的行为

    #region 页面模板文件
    /// <summary>
    /// Reads template fragments by directory and file name; zhu_han_shu joins the header, body and
    /// footer fragments into one string before any placeholder replacement.
    /// </summary>
    FileOper fo = new FileOper();//内置模板文件页面类
    /// <summary>
    /// Holds the page being assembled in zhu_han_shu; an action other than "" or "ti_jiao" returns
    /// it unchanged, which is an empty string on a fresh instance.
    /// </summary>
    private string pageStr = string.Empty;
    #endregion
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    public string cheng_shi
    {
        get { return _cheng_shi; }
        set { _cheng_shi = value; }
    }
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }

    public string fang_yuan_id
    {
        get { return _fang_yuan_id; }
        set { _fang_yuan_id = value; }
    }
    public string fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }

    /// <summary>
    /// Set by qie_huan and read by zhu_han_shu's switch, so it carries the chosen action between
    /// the two calls.
    /// </summary>
    public string xing_wei
    {
        get { return _xing_wei; }
        set { _xing_wei = value; }
    }
    #endregion

    /// <summary>
    /// The default of "" means a request with no xing_wei parameter gets the cached registration
    /// page, while a submitted action always runs uncached.
    /// </summary>
    public string qie_huan()
    {
        xing_wei = base.get_url_or_form_zhi("xing_wei", "");
        if (xing_wei == "")
        {
            return zhu_kong();//网站首页
        }
        else
        {
            return zhu_han_shu();//其他页面
        }

    }
    /// <summary>
    /// 主控制函数,判断使用缓存或者不使用缓存
    /// </summary>
    /// <returns></returns>
    public string zhu_kong()
    {
        ping_dao_ming = "注册";//频道名称
        base.ping_dao_mu_lu_ming = "zhu_ce";
        #region 创建缓存
        // The cache key comes from the full request URI, so each distinct query string gets its
        // own cached copy of the page.
        string huan_cun_jian = base.Request.Url.AbsoluteUri;
        // Replacing ".aspx?" with "*" changes the string only when the URI has a query part, so
        // this inequality works as a contains test.
        if (huan_cun_jian.Replace(".aspx?", "*") != huan_cun_jian)
        {
            // Split('*')[1] takes the text after the first ".aspx?" up to any later "*"; for
            // "Default.aspx?type=2" that is "type=2", which passes through liu_zi_mu_he_shu_zi and
            // gets the directory name, without backslashes, as a prefix.
            huan_cun_jian = base.ping_dao_mu_lu_ming.Replace("\\", "") + base.liu_zi_mu_he_shu_zi(huan_cun_jian.Replace(".aspx?", "*").Split('*')[1]);
        }
        else
        {
            // A URI without a query string shares the single key "zhu_ceDefault".
            huan_cun_jian = base.ping_dao_mu_lu_ming.Replace("\\", "") + "Default";
        }


        // On a hit the stored text is returned without touching the templates or the database.
        if (base.Cache[huan_cun_jian] == null)
        {
            // gen_xin_txt supplies the lifetime as two numeric strings, an amount and a unit code;
            // for {"30","2"} the entry expires 30 minutes from now. Non-numeric text makes ToInt32
            // throw.
            string[] gen_xin_shi_jian = base.gen_xin_txt;
            int shi_chang = System.Convert.ToInt32(gen_xin_shi_jian[0]);
            int dan_wei = System.Convert.ToInt32(gen_xin_shi_jian[1]);
            // Starts as the DateTime default and is replaced only when the unit code is 1 to 4.
            DateTime guo_qi_shi_jian = new DateTime();
            if (dan_wei == 1)//秒钟
            {
                guo_qi_shi_jian = DateTime.Now.AddSeconds(shi_chang);
            }
            else if (dan_wei == 2)//分钟
            {
                guo_qi_shi_jian = DateTime.Now.AddMinutes(shi_chang);
            }
            else if (dan_wei == 3)//小时
            {
                guo_qi_shi_jian = DateTime.Now.AddHours(shi_chang);
            }
            else if (dan_wei == 4)//天
            {
                guo_qi_shi_jian = DateTime.Now.AddDays(shi_chang);
            }
            // zhu_han_shu runs with the current xing_wei, which qie_huan has left empty, so the
            // registration form is built; fang_dao_ban output is appended before storing, so it is
            // cached with the page.
            string huan_cun_wen_ben = zhu_han_shu() + base.fang_dao_ban("no", "yes");
            // Absolute expiration with NoSlidingExpiration means hits never extend the entry's
            // lifetime.
            base.Cache.Insert(huan_cun_jian, huan_cun_wen_ben, null, guo_qi_shi_jian, System.Web.Caching.Cache.NoSlidingExpiration);
        }
        // Both paths return the stored string, so a fresh build is served the same way as a cached
        // one.
        return base.Cache[huan_cun_jian].ToString();
        #endregion

    }
    /// <summary>
    /// Assembles the registration page or processes a submission depending on xing_wei; the
    /// submission path returns its own script response and never uses pageStr.
    /// </summary>
    public string zhu_han_shu()
    {
        // A direct call to zhu_kong leaves xing_wei null, and this maps it to the
        // registration-page case.
        if (xing_wei == null) { xing_wei = ""; }
        switch (xing_wei)
        {
            case "":
                #region 注册页面
                // Order matters: header, channel body, footer are concatenated first so that one
                // Replace per placeholder covers all three fragments.
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                pageStr += fo.readOneFile("\\mo_ban\\zhu_ce\\", "Default.html");
                pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
                //--------------- 参数 开始-------------//
                //房源编号
                    fang_yuan_id = base.Request.QueryString["housesize"];
                    // A missing or empty housesize or type query value becomes "0".
                    if (fang_yuan_id == "" || fang_yuan_id == null)
                    {
                        fang_yuan_id = "0";
                    }
                //租赁分类
                   fen_lei = base.Request.QueryString["type"];    
                   if (fen_lei == "" || fen_lei == null)
                   {
                        fen_lei = "0";
                   }
                //--------------- 参数 结束-------------//
                //替换页面信息
                ping_dao_ming = "房源比较";
                // Site-wide contact and identity settings come from the single row with id 1.
                string shu_ju_ku_yu_ju = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
                OleDbDataReader dr_main= guang_li_yuan.OleDbHelper2.GetDataReader(shu_ju_ku_yu_ju);
                // Read's result is not checked, so that row must exist; with no row the column
                // lookups below throw.
                dr_main.Read();
                    // Each Replace swaps every occurrence of the placeholder; a placeholder absent
                    // from the templates is simply left alone.
                    pageStr = pageStr.Replace("{$gong_si_qu_yu}", base.huan_yuan_te_shu_fu_hao(dr_main["gong_si_qu_yu"].ToString()));
                    pageStr = pageStr.Replace("{$lian_xi_ren}", base.huan_yuan_te_shu_fu_hao(dr_main["lian_xi_ren"].ToString()));
                    pageStr = pageStr.Replace("{$di_zhi}", base.huan_yuan_te_shu_fu_hao(dr_main["di_zhi"].ToString()));
                    pageStr = pageStr.Replace("{$dian_hua1}", base.huan_yuan_te_shu_fu_hao(dr_main["dian_hua1"].ToString()));
                    // The " - " separator is added even when the stored phone number is empty,
                    // giving a bare " - ".
                    pageStr = pageStr.Replace("{$dian_hua2}"," - "+ base.huan_yuan_te_shu_fu_hao(dr_main["dian_hua2"].ToString()));
                    pageStr = pageStr.Replace("{$dian_hua3}"," - "+ base.huan_yuan_te_shu_fu_hao(dr_main["dian_hua3"].ToString()));
                    pageStr = pageStr.Replace("{$you_xiang}", base.huan_yuan_te_shu_fu_hao(dr_main["you_xiang"].ToString()));
                    pageStr = pageStr.Replace("{$bie_an}", base.huan_yuan_te_shu_fu_hao(dr_main["bie_an"].ToString()));

                    // This local shadows the wang_zhan_ming property, which stays unchanged; the
                    // local is reused for the site name in the link texts below.
                    string wang_zhan_ming = base.huan_yuan_te_shu_fu_hao(dr_main["wan_zhan_ming"].ToString());
                    pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                    // The title placeholder is filled from the same site-name column as
                    // wang_zhan_ming.
                    pageStr = pageStr.Replace("{$biao_ti}", base.huan_yuan_te_shu_fu_hao(dr_main["wan_zhan_ming"].ToString()));
                    pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", base.huan_yuan_te_shu_fu_hao(dr_main["gong_zuo_shi_jian"].ToString()));
                    pageStr = pageStr.Replace("{$tong_ji_dai_ma}", base.huan_yuan_te_shu_fu_hao(dr_main["tong_ji_dai_ma"].ToString()));
                    // Each of qq1 to qq3 becomes a contact link with an image when the column is
                    // non-empty, or is removed when empty. The raw column value goes into the link
                    // without huan_yuan_te_shu_fu_hao, and ampersands in the query are written as
                    // numeric character references.
                    if (dr_main["qq1"].ToString() != "")
                    {
                        pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_main["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_main["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq1}", "");
                    }
                    if (dr_main["qq2"].ToString() != "")
                    {
                        pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_main["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_main["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq2}", "");
                    }
                    if (dr_main["qq3"].ToString() != "")
                    {
                        pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_main["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_main["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$qq3}", "");
                    }
                    string str_fu_wu_fan_wei = "";
                    // The labelled div is produced only for a non-empty service range, so an empty
                    // value removes the placeholder completely.
                    if (dr_main["fu_wu_fan_wei"].ToString() != "")
                    {
                        str_fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr_main["fu_wu_fan_wei"].ToString() + "</div>";
                    }
                    pageStr = pageStr.Replace("{$fu_wu_fan_wei}", str_fu_wu_fan_wei);
                    // {$shuo_ming} gets the raw service-range text without the wrapper or
                    // huan_yuan_te_shu_fu_hao.
                    pageStr = pageStr.Replace("{$shuo_ming}", dr_main["fu_wu_fan_wei"].ToString());
                //关闭数据读取器
                dr_main.Close();
                // The reader is closed before its helper's connection is closed.
                dr_main.Dispose();
                //关闭数据库连接
                guang_li_yuan.OleDbHelper2.Close();
                //替换标签-文字链接行
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                //替换标签-图片链接行
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

                //替换标签-读取使用帮助最新5篇文章
                string shi_yong_bang_zu_biao_qian = "";
                // Ordering by id ascending with top 5 picks the five lowest ids; an empty table
                // leaves the placeholder replaced by "".
                shu_ju_ku_yu_ju = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
                OleDbDataReader dr_shi_yong_bang_zu = shi_yong_bang_zu.OleDbHelper10.GetDataReader(shu_ju_ku_yu_ju);

                // Each row becomes one div holding a bullet image and a relative link built from
                // the id, with the title cut by ti_qu_zi_fu to a length argument of 10.
                while (dr_shi_yong_bang_zu.Read())
                {
                    shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + dr_shi_yong_bang_zu["id"].ToString() + "\" target=\"_blank\">" + base.ti_qu_zi_fu(dr_shi_yong_bang_zu["biao_ti"].ToString(), 10) + "</a>";
                    shi_yong_bang_zu_biao_qian += "</div>";
                }
                //关闭数据读取器
                dr_shi_yong_bang_zu.Close();
                dr_shi_yong_bang_zu.Dispose();
                //关闭数据库连接
                shi_yong_bang_zu.OleDbHelper10.Close();
                //页面赋值 -使用帮助
                pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);
                //替换标签-读取售后服务
                string shou_hou_fu_wu_biao_qian = "";
                // Same pattern as the help list, with its own table, helper and link directory.
                shu_ju_ku_yu_ju = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
                OleDbDataReader dr_shou_hou_fu_wu = shou_hou_fu_wu.OleDbHelper11.GetDataReader(shu_ju_ku_yu_ju);
                while (dr_shou_hou_fu_wu.Read())
                {
                    shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + dr_shou_hou_fu_wu["id"].ToString() + "\" target=\"_blank\">" + base.ti_qu_zi_fu(dr_shou_hou_fu_wu["biao_ti"].ToString(), 10) + "</a>";
                    shou_hou_fu_wu_biao_qian += "</div>";
                }
                //关闭数据读取器
                dr_shou_hou_fu_wu.Close();
                dr_shou_hou_fu_wu.Dispose();
                //关闭数据库连接
                shou_hou_fu_wu.OleDbHelper11.Close();
                //页面赋值 -售后服务
                pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);

                //替换标签-读取获取更新
                string huo_qu_geng_xin_biao_qian = "";
                // Same five-lowest-ids list pattern, for the huo_qu_geng_xin table.
                shu_ju_ku_yu_ju = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
                OleDbDataReader dr_huo_qu_geng_xin = huo_qu_geng_xin.OleDbHelper12.GetDataReader(shu_ju_ku_yu_ju);
                while (dr_huo_qu_geng_xin.Read())
                {
                    huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + dr_huo_qu_geng_xin["id"].ToString() + "\" target=\"_blank\">" + base.ti_qu_zi_fu(dr_huo_qu_geng_xin["biao_ti"].ToString(), 10) + "</a>";
                    huo_qu_geng_xin_biao_qian += "</div>";
                }
                //关闭数据读取器
                dr_huo_qu_geng_xin.Close();
                dr_huo_qu_geng_xin.Dispose();
                //关闭数据库连接
                huo_qu_geng_xin.OleDbHelper12.Close();
                //页面赋值 -获取更新
                pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);

                //替换标签-读取关于我们
                string guan_yu_wo_men_biao_qian = "";
                // Same five-lowest-ids list pattern, for the guan_yu_wo_men table.
                shu_ju_ku_yu_ju = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
                OleDbDataReader dr_guan_yu_wo_men = guan_yu_wo_men.OleDbHelper14.GetDataReader(shu_ju_ku_yu_ju);
                while (dr_guan_yu_wo_men.Read())
                {
                    guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + dr_guan_yu_wo_men["id"].ToString() + "\" target=\"_blank\">" + base.ti_qu_zi_fu(dr_guan_yu_wo_men["biao_ti"].ToString(), 10) + "</a>";
                    guan_yu_wo_men_biao_qian += "</div>";
                }
                //关闭数据读取器
                dr_guan_yu_wo_men.Close();
                dr_guan_yu_wo_men.Dispose();
                //关闭数据库连接
                guan_yu_wo_men.OleDbHelper14.Close();
                //页面赋值 -关于我们
                pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);

                //子页面返回替换
                pageStr = pageStr.Replace("{$d_d_h_shang}", base.ding_bu_dao_hang("00"));
                // Fills the domain placeholder with the host name of the current request.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                #endregion
                break;
            // Handles the posted registration form; every exit returns a script alert followed by
            // a meta refresh instead of page HTML.
            case "ti_jiao":

                #region 提交
                string yan_zheng_ma =base.Request.Form["yan_zheng_ma"];
                // Every later step runs only when the captcha check passes; otherwise the user
                // goes back to the page named by lai_yuan_ye.
                if (yan_zheng_ma_zheng_que(yan_zheng_ma))
                {
                    DateTime dang_qian_shi_jian = DateTime.Now;
                    string yong_hu_ming = base.Request.Form["yong_hu_ming"];
                    string Email = base.Request.Form["Email"];
                    string shou_ji = base.Request.Form["shou_ji"];
                    string xing_ming = base.Request.Form["xing_ming"];
                    string mi_ma = base.Request.Form["mi_ma"];

                    // LIKE with surrounding % returns every name containing the input, and the
                    // loop then keeps only exact matches ignoring case. For input "ab", a stored
                    // "abc" is skipped but "AB" causes the rejection.
                    shu_ju_ku_yu_ju = "select yong_hu_ming from [yong_hu] where yong_hu_ming like '%" + zhuan_yi_dan_yin_hao(yong_hu_ming) + "%'";
                    OleDbDataReader dr_yong_hu_ming = yong_hu.OleDbHelper16.GetDataReader(shu_ju_ku_yu_ju);
                    while (dr_yong_hu_ming.Read())
                    {
                        if (dr_yong_hu_ming["yong_hu_ming"].ToString().ToLower() == yong_hu_ming.ToLower())
                        {
                            return "<script> alert('用户名已经被别人抢注了'); </script><meta http-equiv=refresh content='0;URL=" + base.lai_yuan_ye() + "'>";
                        }
                    }
                    //关闭数据读取器
                    dr_yong_hu_ming.Close();
                    // The same OleDbHelper16 serves each check in turn, so each reader and
                    // connection is closed before the next query opens.
                    dr_yong_hu_ming.Dispose();
                    //关闭数据库连接
                    yong_hu.OleDbHelper16.Close();

                    // The email check repeats the contains-then-exact-match pattern, ignoring
                    // case.
                    shu_ju_ku_yu_ju = "select Email from [yong_hu] where Email like '%" + zhuan_yi_dan_yin_hao(Email) + "%'";
                    OleDbDataReader dr_Email = yong_hu.OleDbHelper16.GetDataReader(shu_ju_ku_yu_ju);
                    while (dr_Email.Read())
                    {
                        if (dr_Email["Email"].ToString().ToLower() == Email.ToLower())
                        {
                            return "<script> alert('邮箱已经被别人抢注了'); </script><meta http-equiv=refresh content='0;URL=" + base.lai_yuan_ye() + "'>";
                        }
                    }
                    //关闭数据读取器
                    dr_Email.Close();
                    dr_Email.Dispose();
                    //关闭数据库连接
                    yong_hu.OleDbHelper16.Close();


                    // The phone check follows the same pattern, so all three fields must be unused
                    // before the insert.
                    shu_ju_ku_yu_ju = "select shou_ji from [yong_hu] where shou_ji like '%" + zhuan_yi_dan_yin_hao(shou_ji) + "%'";
                    OleDbDataReader dr_shou_ji = yong_hu.OleDbHelper16.GetDataReader(shu_ju_ku_yu_ju);
                    while (dr_shou_ji.Read())
                    {
                        if (dr_shou_ji["shou_ji"].ToString().ToLower() == shou_ji.ToLower())
                        {
                            return "<script> alert('手机号码已经被别人抢注了'); </script><meta http-equiv=refresh content='0;URL=" + base.lai_yuan_ye() + "'>";
                        }
                    }
                    //关闭数据读取器
                    dr_shou_ji.Close();
                    dr_shou_ji.Dispose();
                    //关闭数据库连接
                    yong_hu.OleDbHelper16.Close();

                    // Text values have single quotes doubled, the password is stored as
                    // mi_ma_san_lie's output, the time is written with the current culture's
                    // DateTime.ToString format, and yong_hu_lei_xing is '1'.
                    shu_ju_ku_yu_ju = "insert into [yong_hu](yong_hu_ming,mi_ma,Email,shou_ji,xing_ming,zhu_ce_shi_jian,yong_hu_lei_xing) values('" + zhuan_yi_dan_yin_hao(yong_hu_ming) + "','" + mi_ma_san_lie(mi_ma) + "','" + zhuan_yi_dan_yin_hao(Email) + "','" + zhuan_yi_dan_yin_hao(shou_ji) + "','" + zhuan_yi_dan_yin_hao(xing_ming) + "','" + dang_qian_shi_jian.ToString() + "','1')";
                    yong_hu.OleDbHelper16.ExecuteCmd(shu_ju_ku_yu_ju);
                    yong_hu.OleDbHelper16.Close();

                                            //创建前端登录信息，以便注册后自动成为登录状态
                        base.chuang_jian_deng_lu("qian_tai");

                    // Ordering by id descending lets ExecuteScalar return the highest id stored
                    // under this exact user name, which is the row just inserted.
                    int id = yong_hu.OleDbHelper16.ExecuteScalar("select id from [yong_hu] where yong_hu_ming = '" + zhuan_yi_dan_yin_hao(yong_hu_ming) + "' order by id desc");
                    yong_hu.OleDbHelper16.Close();
                    // The new user's id is passed with "set" to set_or_get_ip_admin.
                    base.set_or_get_ip_admin(id.ToString(), "set");
                    // On success the user is sent to the login directory three levels up.
                    return "<script> alert('恭喜您注册成功'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                }
                else
                {
                    // On a captcha failure nothing is written to the database.
                    return "<script> alert('验证码输入错误请 重新填写'); </script><meta http-equiv=refresh content='0;URL=" + base.lai_yuan_ye() + "'>";
                }
                #endregion
        }
        // Reached only by the registration-page case or an unknown action, since the submission
        // case always returns earlier.
        return pageStr;
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string zhuan_yi_dan_yin_hao(string zhi)
    {
        // Null stays null; "O'Neil" becomes "O''Neil", which SQL reads back as one quote inside a
        // quoted literal.
        return zhi == null ? null : zhi.Replace("'", "''");
    }
}
