/*
 * Builds a list page for one channel of the site and serves it through an HTML file cache.
 * zhu_kong decides, from the value xiu_gai_duo_jiu returns for the cache file, whether to reuse
 * that file or rebuild it with fang_chan_feng_shui_jin_tai2. The rebuild joins three template
 * files and replaces each {$...} placeholder with text read from several database tables: contact
 * details, ads, recent reviews, four sidebar title lists and a paged article list.
 * xin_xi_lie_biao_fen_ye renders the requested page of articles and calls fen_ye_lan2 for the page
 * links. The fields pageStr and shuo_ming are shared, so the order of the calls matters.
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

public partial class huo_qu_geng_xin_lie_biao : PublicClass
{
    /// <summary>
    /// Reads the template files and reads and writes the cache file; every method in the class uses
    /// this one instance.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();

    private string _keywords;

    public string  zhu_kong() { 
        // This folder name is reused for the cache path, the breadcrumb link, the article links
        // and the pager URL, so it must match the channel's folder.
        ping_dao_mu_lu_ming = "hqgx";
        ping_dao_ming = "购物条款";

        string url = Request.Url.AbsoluteUri;
        // Replace leaves the string unchanged when ".aspx?" is absent, so comparing the two
        // strings tests for a query string. Each distinct query string gets its own cache file.
        if (url.Replace(".aspx?", "*") != url)
        {
            // Index 1 is the text after ".aspx?". For "/hqgx/x.aspx?ye=2" this is "ye=2", which
            // liu_zi_mu_he_shu_zi turns into the cache file's base name.
            string[] url_fen_duan = url.Replace(".aspx?", "*").Split('*');
            url = liu_zi_mu_he_shu_zi(url_fen_duan[1]);
        }
        else
        {
            // A request without a query string shares the single cache file "Default.html".
            url = "Default";
        }

        // The code expects at least two entries, and both must parse as integers or
        // Convert.ToInt32 throws. Entry 0 sets the width of the reuse window and entry 1 is passed
        // along as a unit to the file helpers.
        string[] gen_xin_shi_jian = gen_xin_txt;

        string shi_chang = gen_xin_shi_jian[0];
        string dan_wei = gen_xin_shi_jian[1];

        //删除指定时间前的缓存文件
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(Convert.ToInt32(shi_chang), Convert.ToInt32(dan_wei), "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\");
        //生成缓存html页面
        string lu_jing = "\\" + ping_dao_mu_lu_ming + "\\huan_cun\\";
        string wen_jian_ming = url + ".html";

        // The cache file is reused only while this value lies in the window min..max. With
        // shi_chang = 3 the window is -2..2, so a value of 1 reads the file and a value of 5
        // rebuilds it.
        int yi_guo_shi_chang = xiu_gai_duo_jiu(Convert.ToInt32(dan_wei), lu_jing + wen_jian_ming);
        int max = Convert.ToInt32(shi_chang) - 1;
        int min = -(Convert.ToInt32(shi_chang) - 1);

        // With shi_chang = 1 both bounds would be 0 anyway; setting min keeps the window at
        // exactly 0.
        if (Convert.ToInt32(shi_chang) == 1)
        {
            min = 0;
        }

        if (yi_guo_shi_chang > max || yi_guo_shi_chang < min)
        {
            // The rebuild also overwrites the pageStr field, because fang_chan_feng_shui_jin_tai2
            // assigns to it directly.
            pageStr = fang_chan_feng_shui_jin_tai2();

            // A failed write is ignored, so the freshly built page is still returned and the next
            // request simply rebuilds it again.
            try
            {
                //将上面生成的静态页面写入缓存文件
                fo.writeOneFile(lu_jing, wen_jian_ming, pageStr);
            }
            catch (Exception)
            {
            }
        }
        else
        {
            // The cached text is used as is: placeholders filled at build time, including the
            // random-free ad and review lists, stay frozen until the file falls outside the
            // window.
            pageStr = fo.readOneFile(lu_jing, wen_jian_ming);
        }

        // fang_dao_ban's output is added on every request, after the cache step, so it never ends
        // up inside the cached file.
        return pageStr + fang_dao_ban("no", "yes");
    }

    public string keywords
    {
        get { return _keywords; }
        set { _keywords = value; }
    }

    /// <summary>
    /// Shared buffer that holds the page being assembled; both zhu_kong and
    /// fang_chan_feng_shui_jin_tai2 write to it.
    /// </summary>
    private string pageStr = string.Empty;

    /// <summary>
    /// Builds the full page text from the templates and the database. Each Replace swaps every
    /// occurrence of its placeholder, and any placeholder left in the templates is passed through
    /// unchanged.
    /// </summary>
    public string fang_chan_feng_shui_jin_tai2()
    {
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null) { xing_wei = ""; }

        string guan_jian_ci = Request.QueryString["guan_jian_ci"];
        string cha_xun_guan_jian_ci_tiao_jian = "";
        string guan_jian_ci_url = "";

        // Without a keyword the WHERE clause and the extra URL part both stay empty, so the list
        // shows every article.
        if (guan_jian_ci != "" && guan_jian_ci != null)//检查关键词是否为空或者系统传过来的参数
        {
            guan_jian_ci_url = "&guan_jian_ci=" + Server.UrlEncode(guan_jian_ci);
            // Single quotes are doubled so the keyword stays inside the SQL string literal. The
            // raw keyword is URL-encoded separately so page links carry it on.
            string guan_jian_ci_sql = guan_jian_ci.Replace("'", "''");
            cha_xun_guan_jian_ci_tiao_jian = "where  biao_ti like '%" + guan_jian_ci_sql + "%' or nei_rong like '%" + guan_jian_ci_sql + "%'";
        }


        // Header, list body and footer are joined in that order before any placeholder is
        // replaced, so placeholders may sit in any of the three files.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\bang_zu\\", "lie_biao.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
      

        //联系我们内容
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        // Read is called once without checking its result, so a row with id 1 must exist; with no
        // row, the column reads that follow throw.
        OleDbDataReader guan_li_yuan_Reader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        guan_li_yuan_Reader.Read();
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["dian_hua1"].ToString()));
        // The " - " separator is added in front of the second and third phone values even when
        // they are empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["bie_an"].ToString()));
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["gong_zuo_shi_jian"].ToString()));

        // The two fee values are inserted as stored, without going through
        // huan_yuan_te_shu_fu_hao.
        string yun_fei = guan_li_yuan_Reader["yun_fei"].ToString();
        string mian_yun_fei = guan_li_yuan_Reader["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guan_li_yuan_Reader["tong_ji_dai_ma"].ToString()));

        // A non-empty number becomes a linked image that opens a chat with that number and names
        // the site in its alt and title text. An empty number removes the placeholder.
        if (guan_li_yuan_Reader["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guan_li_yuan_Reader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guan_li_yuan_Reader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (guan_li_yuan_Reader["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guan_li_yuan_Reader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guan_li_yuan_Reader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");

        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (guan_li_yuan_Reader["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guan_li_yuan_Reader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guan_li_yuan_Reader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");

        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        String fu_wu_fan_wei = "";
        // The service-range block, label included, is emitted only when the field has text;
        // otherwise the placeholder becomes empty.
        if (guan_li_yuan_Reader["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guan_li_yuan_Reader["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);

        // The reader is closed before its helper, and each later query follows the same read,
        // close, dispose order.
        guan_li_yuan_Reader.Close();
        guan_li_yuan_Reader.Dispose();
        guang_li_yuan.OleDbHelper2.Close();



        // ding_bu_dao_hang's result fills the top navigation; the argument is passed through
        // unchanged.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("7"));

        //当前位置
        string dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >" + wang_zhan_ming + "</a> → <a href=\"../../../../" + ping_dao_mu_lu_ming + "/\">" + ping_dao_ming + "</a>";
        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", dang_qian_wei_zhi);


        //滚动广告

        string gung_gao = "";
        string gung_gao_gif = "";
        string gung_gao_gif_fan_gao_lian_jie = "";
        string gung_gao_gif_ming = "";

        int ji_shu = 0;
        // Takes at most 12 ads with position 2 and builds three parallel pipe-separated lists:
        // image paths, links and names cut by ti_qu_zi_fu to 8.
        sql = "select top 12 guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 2";
        OleDbDataReader guang_gao_gif_Reader = guang_gao.OleDbHelper13.GetDataReader(sql);
        while (guang_gao_gif_Reader.Read())
        {
            gung_gao += "<a href=\"" + guang_gao_gif_Reader["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + guang_gao_gif_Reader["guang_gao_link"].ToString() + "\"><img src=\"../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_gif_Reader["guang_gao_gif"].ToString() + "\" alt=\"" + guang_gao_gif_Reader["guang_gao_ming"].ToString() + "\" width=\"980\" height=\"100\" border=\"0\"></a>";

            // The counter keeps the first entry free of a leading pipe. Two ads give
            // "…/a.gif|…/b.gif", and the link and name lists line up with it by position.
            if (ji_shu == 0)
            {
                gung_gao_gif += "../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_gif_Reader["guang_gao_gif"].ToString();
                gung_gao_gif_fan_gao_lian_jie += guang_gao_gif_Reader["guang_gao_link"].ToString();
                gung_gao_gif_ming += ti_qu_zi_fu(guang_gao_gif_Reader["guang_gao_ming"].ToString(), 8);
            }
            else
            {
                gung_gao_gif += "|../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + guang_gao_gif_Reader["guang_gao_gif"].ToString();
                gung_gao_gif_fan_gao_lian_jie += "|" + guang_gao_gif_Reader["guang_gao_link"].ToString();
                gung_gao_gif_ming += "|" + ti_qu_zi_fu(guang_gao_gif_Reader["guang_gao_ming"].ToString(), 8);
            }
            ji_shu++;
        }
        guang_gao_gif_Reader.Close();
        guang_gao_gif_Reader.Dispose();
        guang_gao.OleDbHelper13.Close();

        pageStr = pageStr.Replace("{$guang_gao_gif}", gung_gao_gif);
        pageStr = pageStr.Replace("{$guang_gao_link}", gung_gao_gif_fan_gao_lian_jie);
        pageStr = pageStr.Replace("{$guang_gao_ming}", gung_gao_gif_ming);




        //回复评论区

        string ping_lun = "";

        string yong_hu_ming = "";
        string chan_pin_ming = "";
        string chan_pin_lian_jie = "";


        // Takes the 8 newest reviews by id. For each one, the product and the member are looked up
        // with their own helpers while the outer reader stays open.
        sql = "select top 8 id,shang_pin_id,nei_rong,hui_fu,Time,yong_hu_id from [dian_ping]  order by id desc";    
        OleDbDataReader hu_dian_ping_Reader = dian_ping.OleDbHelper15.GetDataReader(sql);
        while (hu_dian_ping_Reader.Read())
        {
            // Resetting the three values on every row stops a missing product or member from
            // showing the previous review's values.
            chan_pin_lian_jie = ""; chan_pin_ming = ""; yong_hu_ming = "";
            //商品名称
            sql = "select top 1 id,sp_ming_cheng,fa_bu_shi_jian from [shang_pin] where id = " + hu_dian_ping_Reader["shang_pin_id"].ToString();
            OleDbDataReader shang_pin_Reader = shang_pin.OleDbHelper8.GetDataReader(sql);
            if (shang_pin_Reader.Read())
            {
                // The product link is shi_jian_mu_lu's result for the publish time followed by the
                // id, and it becomes "sp<link>.html" in the markup below.
                chan_pin_lian_jie = shi_jian_mu_lu(shang_pin_Reader["fa_bu_shi_jian"].ToString()) + shang_pin_Reader["id"].ToString();
                chan_pin_ming = shang_pin_Reader["sp_ming_cheng"].ToString();
            }
            shang_pin_Reader.Close();
            shang_pin_Reader.Dispose();
            shang_pin.OleDbHelper8.Close();

            //会员名
            sql = "select top 1 yong_hu_ming,xing_ming,ji_fen from [yong_hu] where id = " + hu_dian_ping_Reader["yong_hu_id"].ToString();
            OleDbDataReader hu_yong_hu_Reader = yong_hu.OleDbHelper16.GetDataReader(sql);
            if (hu_yong_hu_Reader.Read())
            {
                // The member's full name is shown when it is set; otherwise the login name is
                // used. Either one is cut by ti_qu_zi_fu to 5.
                if (hu_yong_hu_Reader["xing_ming"].ToString() == "")
                {
                    yong_hu_ming = ti_qu_zi_fu(hu_yong_hu_Reader["yong_hu_ming"].ToString(), 5);
                }
                else
                {
                    yong_hu_ming = ti_qu_zi_fu(hu_yong_hu_Reader["xing_ming"].ToString(), 5);
                }

            }
            hu_yong_hu_Reader.Close();
            hu_yong_hu_Reader.Dispose();
            yong_hu.OleDbHelper16.Close();

            ping_lun += "<div class=\"z_y_h_xia2\">";
            ping_lun += "<div STYLE=\"margin:20px 0 0 10px;font-size: 12px;font-weight: bold;color: #000000;\">" + yong_hu_ming + "评论了Ta在" + wang_zhan_ming + "买到的</div>";
            ping_lun += "<div class=\"z_y_h_x2_cp\"><a href=\"../../../../sp" + chan_pin_lian_jie + ".html\" >" + chan_pin_ming + "</a></div>";
            ping_lun += "<div STYLE=\"margin:5px 0 0 10px;font-size: 14px;font-weight: bold;color: #000000;\"><img src=\"../../../../tu_pian/rgwf.gif\" width=\"20\" height=\"30\" ";
            // Only the review text is HTML-encoded; the member and product names are inserted as
            // read.
            ping_lun += "border=\"0\">" + HttpUtility.HtmlEncode(hu_dian_ping_Reader["nei_rong"].ToString()) + "</div>";
            ping_lun += "</div>";

        }
        hu_dian_ping_Reader.Close();
        hu_dian_ping_Reader.Dispose();
        dian_ping.OleDbHelper15.Close();

        pageStr = pageStr.Replace("{$you_bian_zui_xin_mai_jia_ping_lun}", ping_lun);



        //暂停使用的友情链接代码
        pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");

        //替换右边的索引
        string shi_yong_bang_zu_biao_qian = "";
        string shou_hou_fu_wu_biao_qian = "";
        string huo_qu_geng_xin_biao_qian = "";
        string guan_yu_wo_men_biao_qian = "";

        //使用帮族
        shi_yong_bang_zu_biao_qian = "";
        // Each of the four sidebar blocks takes the 5 lowest-id titles from its table, cuts each
        // title by ti_qu_zi_fu to 10, and links it under that table's own folder as "n<id>".
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        OleDbDataReader shi_yong_bang_zu_Reader = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while (shi_yong_bang_zu_Reader.Read())
        {
            shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
            shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_Reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_Reader["biao_ti"].ToString(), 10) + "</a>";
            shi_yong_bang_zu_biao_qian += "</div>";
        }
        shi_yong_bang_zu_Reader.Close();
        shi_yong_bang_zu_Reader.Dispose();
        shi_yong_bang_zu.OleDbHelper10.Close();

        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);
        //使用帮族


        // 售后服务
        shou_hou_fu_wu_biao_qian = "";
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader shou_hou_fu_wu_Reader = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while (shou_hou_fu_wu_Reader.Read())
        {
            shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
            shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_Reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_Reader["biao_ti"].ToString(), 10) + "</a>";
            shou_hou_fu_wu_biao_qian += "</div>";
        }
        shou_hou_fu_wu_Reader.Close();
        shou_hou_fu_wu_Reader.Dispose();
        shou_hou_fu_wu.OleDbHelper11.Close();

        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);
        //售后服务


        //信息栏目
        huo_qu_geng_xin_biao_qian = "";
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader huo_qu_geng_xin_Reader = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while (huo_qu_geng_xin_Reader.Read())
        {
            huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
            huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_Reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_Reader["biao_ti"].ToString(), 10) + "</a>";
            huo_qu_geng_xin_biao_qian += "</div>";
        }
        huo_qu_geng_xin_Reader.Close();
        huo_qu_geng_xin_Reader.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();

        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);
        //信息栏目


        //常见问题
        guan_yu_wo_men_biao_qian = "";
        // Same pattern as the three blocks above, for the fourth table and its folder.
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader guan_yu_wo_men_Reader = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while (guan_yu_wo_men_Reader.Read())
        {
            guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
            guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_Reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_Reader["biao_ti"].ToString(), 10) + "</a>";
            guan_yu_wo_men_biao_qian += "</div>";
        }
        guan_yu_wo_men_Reader.Close();
        guan_yu_wo_men_Reader.Dispose();
        guan_yu_wo_men.OleDbHelper14.Close();

        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);
        //常见问题


        //信息列表分页


        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", xin_xi_lie_biao_fen_ye(cha_xun_guan_jian_ci_tiao_jian, "/" + ping_dao_mu_lu_ming + "/?ye={$di_ji_ye}" + guan_jian_ci_url));
        //信息列表分页
        pageStr = pageStr.Replace("{$biao_ti}", wang_zhan_ming);
        // This must run after the article list is rendered, because xin_xi_lie_biao_fen_ye appends
        // the first titles of the current page to shuo_ming.
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming);


        // The host of the current request, so the same cached page names whichever host it was
        // first built for.
        pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);

        return pageStr;
    }




    /// <summary>
    /// 信息列表分页
    /// </summary>
    /// <param name="cha_xun_tiao_jian">查询条件</param>
    /// <param name="fen_ye_url">分页链接</param>
    /// <returns></returns>
    public string xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string fen_ye_url)
    {

        string fen_ye = "";

        //获取传过来的“页”参数
        string di_ji_ye = "";
        // Returns the list table for the requested page, followed by pager links when there is
        // more than one page. dang_qian_ye_ma turns the raw "ye" query value into the page string.
        di_ji_ye = dang_qian_ye_ma(Request.QueryString["ye"]);

        // zhi_ding_ye keeps the unadjusted number for fen_ye_lan2, which treats 0 and 1 alike as
        // the first page. di_ji_ye_shu below uses the value after "0" is mapped to "1".
        int zhi_ding_ye = Convert.ToInt32(di_ji_ye);

        if (di_ji_ye == "" || di_ji_ye == null || di_ji_ye == "0")
        {
            di_ji_ye = "1";
        }

        int di_ji_ye_shu = Convert.ToInt32(di_ji_ye);  //将字符串类型转为整型

        int mei_ye_tiao_shu = 25; //每页几条

        // This is the zero-based row offset: page 3 starts at row (3-1)*25 = 50 and shows rows 50
        // to 74.
        int cha_xun_kai_shi = (di_ji_ye_shu - 1) * mei_ye_tiao_shu;


        //文章栏目列表
        string sql = "select top 666 id,biao_ti,fa_bu_shi_jian from [huo_qu_geng_xin] " + cha_xun_tiao_jian + " order by fa_bu_shi_jian desc";
        // The whole result, newest first and capped at 666 rows, is loaded into memory and paged
        // here, so the page count never goes beyond that cap.
        DataTable huo_qu_geng_xin_biao = huo_qu_geng_xin.OleDbHelper12.GetDataSet(sql).Tables[0];
        int zong_tiao_shu = huo_qu_geng_xin_biao.Rows.Count;

        int cha_xun_tiao_shu = 0;

        // Clamps the end index to the row count. With 60 rows, page 3 shows rows 50 to 59; a page
        // past the end yields an empty table.
        if (cha_xun_kai_shi + mei_ye_tiao_shu > huo_qu_geng_xin_biao.Rows.Count)
        {
            cha_xun_tiao_shu = huo_qu_geng_xin_biao.Rows.Count;
        }
        else
        {
            cha_xun_tiao_shu = cha_xun_kai_shi + mei_ye_tiao_shu;
        }

        fen_ye += "<div class=\"g_g_lie\">";
        fen_ye += "<table width=\"100%\">";
        for (int i = cha_xun_kai_shi; i < cha_xun_tiao_shu; i++)
        {
            // The first six titles of the shown page are appended to shuo_ming, each after a
            // comma.
            if (i < cha_xun_kai_shi + 6)
            {
                shuo_ming = shuo_ming + "," + huo_qu_geng_xin_biao.Rows[i]["biao_ti"].ToString(); //SEO关键词

            }



            fen_ye += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\">";
            fen_ye += "<td>";
            // Each article links to "n<id>/" under the channel folder, with its title cut to 25
            // and its publish time on the right.
            fen_ye += "<div class=\"g_g_l_zuo\"><a href=../../../../" + ping_dao_mu_lu_ming + "/n" + huo_qu_geng_xin_biao.Rows[i]["id"].ToString() + "/ target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_biao.Rows[i]["biao_ti"].ToString(), 25) + "</a></div><div class=\"g_g_l_you\">" + huo_qu_geng_xin_biao.Rows[i]["fa_bu_shi_jian"].ToString() + "</div>";
            fen_ye += "</td>";
            fen_ye += "</tr>";
        }
        huo_qu_geng_xin_biao.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();
        fen_ye += "</table>";
        fen_ye += "</div>";
        //文章栏目列表

        //分页代码
        if (zong_tiao_shu > mei_ye_tiao_shu)
        {
            fen_ye += "<div class=\"y_l_b_x_fen_ye\">";
            fen_ye += fen_ye_lan2(zhi_ding_ye, mei_ye_tiao_shu, zong_tiao_shu, fen_ye_url);
            fen_ye += "</div>";
        }
        //分页代码
        return fen_ye;
    }
    //信息列表分页

    /// <summary>
    /// 分页函数
    /// </summary>
    /// <param name="di_ji_ye">第1页</param>
    /// <param name="mei_ye_tiao_shu">每页几条</param>
    /// <param name="zong_tiao_shu">共有几条</param>
    /// <param name="url">连接</param>
    /// <returns>返回分页代码</returns>
    public string fen_ye_lan2(int di_ji_ye, int mei_ye_tiao_shu, int zong_tiao_shu, string url)
    {
        int di_ji_ye_zhi = di_ji_ye;
        // Integer division rounds down, and the double comparison adds one page for any remainder:
        // 51 rows gives 2, then 2.04 > 2 makes it 3.
        int zong_ye_shu = zong_tiao_shu / mei_ye_tiao_shu; //总数除以每页行数

        double ji_suan_ye_shu = Convert.ToDouble(zong_tiao_shu) / Convert.ToDouble(mei_ye_tiao_shu);

        if (ji_suan_ye_shu > Convert.ToDouble(zong_ye_shu)) //如果有余数
        {
            zong_ye_shu += 1; //总数组的数量加1
        }





        string fen_ye = "";
        // Page 0 or 1: a bold "1" is shown only when there are other pages, then links to pages 2
        // to 10.
        if (di_ji_ye_zhi == 0 || di_ji_ye_zhi == 1) //现在是第1页的情况下
        {
            if (zong_ye_shu > 1)
            {
                fen_ye += "<span class=fen_yeb><strong>1</strong></span> ";  //显示1：当前页
            }
            di_ji_ye_zhi = 2;  //准备数据：下一页
            for (int i = 0; i < 9; i++)
            {

                if (di_ji_ye_zhi > zong_ye_shu)
                {
                    break;
                }
                else
                {

                    // i + 2 equals di_ji_ye_zhi here, so the link target and its label always
                    // agree.
                    fen_ye += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", Convert.ToString(i + 2)) + "\">" + di_ji_ye_zhi + "</a></span> "; //显示最近几条数据：其它页

                }
                di_ji_ye_zhi += 1;
            }

            // After the loop, di_ji_ye_zhi is the first page not listed. With 30 pages it is 11,
            // so a last-page link to 30 is added.
            if (di_ji_ye_zhi < zong_ye_shu)
            {
                fen_ye += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", zong_ye_shu.ToString()) + "\">最后一页</a></span> "; //最后一页
            }

        }
        else //不是第1页的情况下
        {
            int ling = 0;  //准备数据：0
            // The loop below sets ling to max(current - 9, 1). For current page 15, di_ji_ye_zhi
            // becomes 14 and ling ends at 14 - 8 = 6; for page 3 it stops at 1.
            di_ji_ye_zhi -= 1;//（考虑到前面还有数据）
            for (int i = 1; i < 9; i++)
            {
                ling = di_ji_ye_zhi - i; //准备数据：特定页数的数据进行循环      

                if (ling < 1)
                {
                    ling = 1;
                    break;
                }

            }



            // The first-page link appears only when the window does not already start at page 1.
            if (ling > 1)
            {
                fen_ye += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", "1") + "\">第一页</a></span> ";  //离1页间隔较远时："第一页"的连接
            }



            // Shows up to 12 pages from ling, and the page equal to the current one is shown bold
            // without a link. For page 15 of 40 this lists pages 6 to 17.
            for (int i = 0; i < 12; i++)
            {
                if (ling - 1 == di_ji_ye_zhi) //数据等于当前数值时
                {
                    fen_ye += "<span class=fen_yeb>" + ling + "</span> ";  //为数据的时候
                }
                else//数据不等于当前数值时 
                {
                    if (ling == 1)
                    {
                        fen_ye += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", "1") + "\">" + ling + "</a></span> ";
                    }
                    else
                    {
                        fen_ye += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", ling.ToString()) + "\">" + ling + "</a></span> ";
                    }

                }



                // Stops at the last page, so the window never lists pages beyond zong_ye_shu.
                if (ling >= zong_ye_shu)
                {
                    break;
                }

                ling += 1;
            }

            // If the loop ran all 12 steps, ling is one past the last page listed (18 in the
            // example above), and 18 < 40 adds the last-page link. If the loop stopped at the last
            // page, ling equals zong_ye_shu and no link is added.
            if (ling < zong_ye_shu)
            {
                fen_ye += "<span class=fen_yea><a href=\"" + url.Replace("{$di_ji_ye}", zong_ye_shu.ToString()) + "\">最后一页</a></span> "; //最后一页
            }

        }

        return fen_ye;

    }
    //分页函数

}
