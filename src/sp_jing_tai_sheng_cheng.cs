/*
 * Renders one product's detail page into a static HTML file. sp_zhan_shi joins three template
 * files and fills each {$name} placeholder with String.Replace. The values come from the
 * site-settings, product, picture, category, brand, subcategory, efficacy, advertisement, link and
 * help tables. Each table is read through its own OleDb helper, which is closed right after its
 * reader. Request flags read at the start decide which filter block opens expanded and which sort
 * tab is highlighted, and zhi_zuo_url turns the flag properties into the sort links' query
 * strings. The page is written under sp as the id plus .html, and the method returns "ok", or a
 * not-found message before anything is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using guang_li_yuan;
using da_lei;
using zi_lei;
using pin_pai;
using gong_xiao;
using shang_pin;
using sp_tu_pian;
using guang_gao;
using shi_yong_bang_zu;
using shou_hou_fu_wu;
using huo_qu_geng_xin;
using guan_yu_wo_men;



public class sp_jing_tai_sheng_cheng : PublicClass
{

    /// <summary>
    /// File helper used both to read the three template parts from the mo_ban folders and to write
    /// the finished page; each call takes a directory and a file name separately.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();

    /// <summary>
    /// Page text under construction, shared by all steps of sp_zhan_shi. The first template read of
    /// each call resets it, and it ends as "ok" once the file is written, so its content means
    /// something only during a call.
    /// </summary>
    private string pageStr = string.Empty;



    /// <summary>
    /// Page value; zhi_zuo_url writes its ye parameter from the zhi argument, not from this
    /// property.
    /// </summary>
    private string _ye;

    public string ye
    {
        get { return _ye; }
        set { _ye = value; }
    }



    /// <summary>
    /// Filter values read by zhi_zuo_url. da_lei, zi_lei, pin_pai and gong_xiao are not assigned
    /// inside sp_zhan_shi, so the sort links carry whatever the caller stored here; a value of "0"
    /// is left out of the URL.
    /// </summary>
    private string _da_lei;

    public string da_lei
    {
        get { return _da_lei; }
        set { _da_lei = value; }
    }


    private string _zi_lei;

    public string zi_lei
    {
        get { return _zi_lei; }
        set { _zi_lei = value; }
    }

    private string _pin_pai;

    public string pin_pai
    {
        get { return _pin_pai; }
        set { _pin_pai = value; }
    }

    private string _gong_xiao;

    public string gong_xiao
    {
        get { return _gong_xiao; }
        set { _gong_xiao = value; }
    }


    /// <summary>
    /// Set from the request at the start of sp_zhan_shi with "0" as the second argument. The value
    /// "ok" makes sp_zhan_shi emit the inline script that toggles the a1007, b1007 and c1007
    /// elements.
    /// </summary>
    private string _zhan_kai_zi_lei;
    public string zhan_kai_zi_lei
    {
        get { return _zhan_kai_zi_lei; }
        set { _zhan_kai_zi_lei = value; }
    }


    /// <summary>
    /// Each of the three more-flags swaps the visibility of a short and a full filter list, and
    /// "ok" opens the full one: zi_lei_geng_duo drives pp_a2/pp_b2, pin_pai_geng_duo drives
    /// pp_a1/pp_b1, gong_xiao_geng_duo drives pp_a3/pp_b3.
    /// </summary>
    private string _zi_lei_geng_duo;
    public string zi_lei_geng_duo
    {
        get { return _zi_lei_geng_duo; }
        set { _zi_lei_geng_duo = value; }
    }

    private string _pin_pai_geng_duo;
    public string pin_pai_geng_duo
    {
        get { return _pin_pai_geng_duo; }
        set { _pin_pai_geng_duo = value; }
    }

    private string _gong_xiao_geng_duo;
    public string gong_xiao_geng_duo
    {
        get { return _gong_xiao_geng_duo; }
        set { _gong_xiao_geng_duo = value; }
    }


    /// <summary>
    /// Current sort choice; "1" to "6" select the six sort tabs, while the fallback "0" highlights
    /// none of them.
    /// </summary>
    private string _pai_xu;
    public string pai_xu
    {
        get { return _pai_xu; }
        set { _pai_xu = value; }
    }


    private string _xiang_xi_ci;

    public string xiang_xi_ci
    {
        get { return _xiang_xi_ci; }
        set { _xiang_xi_ci = value; }
    }


    /// <summary>
    /// Renders the product with the fixed id "159" and passes on sp_zhan_shi's result string
    /// unchanged.
    /// </summary>
    public string diao_yong()
    {
        return sp_zhan_shi("159");//调用其它方法  
    }

    /// <summary>
    /// Builds and writes the static page for one product id. The id string is used as given for
    /// {$shang_pin_id}, the self URL and the output file name, so "159" yields 159.html. It returns
    /// "ok" after writing, or 没有此商品 when no product row matches, and in that case nothing is
    /// written.
    /// </summary>
    public string sp_zhan_shi(string shang_pin_id)
    {
        // Header, body template and footer are joined first, so each later Replace call fills its
        // placeholder in all three parts at once.
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\zhan_shi\\", "Default.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");


        // Request flags are stored on the instance before anything else, because the filter blocks
        // and the sort links built by zhi_zuo_url read them later in this same call.
        zhan_kai_zi_lei = get_url_or_form_zhi("zhan_kai_zi_lei", "0");
        zi_lei_geng_duo = get_url_or_form_zhi("zi_lei_geng_duo", "0");
        pin_pai_geng_duo = get_url_or_form_zhi("pin_pai_geng_duo", "0");
        gong_xiao_geng_duo = get_url_or_form_zhi("gong_xiao_geng_duo", "0");
        pai_xu = get_url_or_form_zhi("pai_xu", "0");

        // Site-wide settings come from the single row with id 1; the reader is advanced once and
        // its columns feed the contact, footer, statistics and QQ placeholders.
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader dr_guang_li_yuan = OleDbHelper2.GetDataReader(sql);
        dr_guang_li_yuan.Read();
        // Text settings pass through huan_yuan_te_shu_fu_hao before insertion. String.Replace
        // substitutes every occurrence of the placeholder across header, body and footer, not just
        // the first.
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua1"].ToString()));
        // The second and third phone numbers get a " - " prefix, and the prefix is added even when
        // the column is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["bie_an"].ToString()));
        // The site name is kept in a local because the QQ links below reuse it in their alt and
        // title text.
        string wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["gong_zuo_shi_jian"].ToString()));

        // Shipping fee values are inserted exactly as stored, without the huan_yuan_te_shu_fu_hao
        // pass used for the other settings.
        string yun_fei = dr_guang_li_yuan["yun_fei"].ToString();
        string mian_yun_fei = dr_guang_li_yuan["mian_yun_fei"].ToString();

        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr_guang_li_yuan["tong_ji_dai_ma"].ToString()));


        // Each of the three QQ slots becomes a wpa.qq.com chat link. A stored number N gives
        // msgrd?v=3&uin=N&site=qq&menu=yes, with the ampersands written as &#038;, and the icon
        // pa?p=2:N:41. An empty number removes the placeholder, so no link is shown.
        if (dr_guang_li_yuan["qq1"].ToString() != "")
        {
            pageStr=pageStr.Replace("{$qq1}",  "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq1}", "");
        }

        if (dr_guang_li_yuan["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq2}", "");
        }

        if (dr_guang_li_yuan["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_guang_li_yuan["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_guang_li_yuan["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        {
            pageStr = pageStr.Replace("{$qq3}", "");
        }

        // The service range gets its own di_nei_rong line only when it is present; otherwise the
        // placeholder becomes an empty string.
        string fu_wu_fan_wei_hang = "";
        if (dr_guang_li_yuan["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei_hang = "<div class=\"di_nei_rong\">服务范围：" + dr_guang_li_yuan["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei_hang);


        // The settings reader and its helper are closed before the product query, which goes
        // through a different helper.
        dr_guang_li_yuan.Close();
        dr_guang_li_yuan.Dispose();
        OleDbHelper2.Close();


        // These locals hold the product columns as strings. They stay empty only on the not-found
        // path, and that path returns before they are used.
        string temp_da_lei = "";
        string temp_zi_lei = "";
        string temp_pin_pai = "";
        string temp_gong_xiao = "";
        string temp_shang_pin_ming_cheng = "";
        string temp_cai_zhi = "";
        string temp_chan_di = "";
        string temp_zhuang_tai = "";
        string temp_liu_lan_ci_shu = "";
        string temp_xian_jia = "";
        string temp_yuan_jia = "";
        string temp_ji_fen = "";
        string temp_chi_ma1 = "";
        string temp_chi_ma1_zong_shu = "";
        string temp_chi_ma2 = "";
        string temp_chi_ma2_zong_shu = "";
        string temp_chi_ma3 = "";
        string temp_chi_ma3_zong_shu = "";
        string temp_chi_ma4 = "";
        string temp_chi_ma4_zong_shu = "";
        string temp_chi_ma5 = "";
        string temp_chi_ma5_zong_shu = "";
        string sp_shuo_ming = "";
        string temp_fa_bu_shi_jian = "";
        string temp_kai_shi = "";
        string temp_jie_shu = "";
        string temp_tui_jia_shi_jian = "";
        string temp_gou_mai_ren_shu = "";

        int shang_pin_id_shu;
        // Only the parsed integer reaches the SQL text of this method, so a non-numeric id parses
        // to 0 and the queries then look for id 0.
        int.TryParse(shang_pin_id, out shang_pin_id_shu);

        //读取表字段

        sql = "select top 1 da_lei,zi_lei,pin_pai,gong_xiao,sp_ming_cheng,cai_zhi,chan_di,zhuang_tai,liu_lan_ci_shu,xian_jia,yuan_jia,ji_fen,chi_ma1,chi_ma1_zong_shu,chi_ma2,chi_ma2_zong_shu,chi_ma3,chi_ma3_zong_shu,chi_ma4,chi_ma4_zong_shu,chi_ma5,chi_ma5_zong_shu,shuo_ming,fa_bu_shi_jian,kai_shi,jie_shu,tui_jia_shi_jian,gou_mai_ren_shu from [shang_pin] where id = " + shang_pin_id_shu.ToString();
        // Only one row is taken (top 1). A missing row closes the reader and its helper and
        // returns the message string at once.
        OleDbDataReader dr_shang_pin = OleDbHelper8.GetDataReader(sql);
        if (dr_shang_pin.Read())
        {
            temp_da_lei = dr_shang_pin["da_lei"].ToString();
            temp_zi_lei = dr_shang_pin["zi_lei"].ToString();
            temp_pin_pai = dr_shang_pin["pin_pai"].ToString();
            temp_gong_xiao = dr_shang_pin["gong_xiao"].ToString();
            temp_shang_pin_ming_cheng = dr_shang_pin["sp_ming_cheng"].ToString();
            temp_cai_zhi = dr_shang_pin["cai_zhi"].ToString();
            temp_chan_di = dr_shang_pin["chan_di"].ToString();
            temp_zhuang_tai = dr_shang_pin["zhuang_tai"].ToString();
            temp_liu_lan_ci_shu = dr_shang_pin["liu_lan_ci_shu"].ToString();
            temp_xian_jia = dr_shang_pin["xian_jia"].ToString();
            temp_yuan_jia = dr_shang_pin["yuan_jia"].ToString();
            temp_ji_fen = dr_shang_pin["ji_fen"].ToString();
            temp_chi_ma1 = dr_shang_pin["chi_ma1"].ToString();
            temp_chi_ma1_zong_shu = dr_shang_pin["chi_ma1_zong_shu"].ToString();
            temp_chi_ma2 = dr_shang_pin["chi_ma2"].ToString();
            temp_chi_ma2_zong_shu = dr_shang_pin["chi_ma2_zong_shu"].ToString();
            temp_chi_ma3 = dr_shang_pin["chi_ma3"].ToString();
            temp_chi_ma3_zong_shu = dr_shang_pin["chi_ma3_zong_shu"].ToString();
            temp_chi_ma4 = dr_shang_pin["chi_ma4"].ToString();
            temp_chi_ma4_zong_shu = dr_shang_pin["chi_ma4_zong_shu"].ToString();
            temp_chi_ma5 = dr_shang_pin["chi_ma5"].ToString();
            temp_chi_ma5_zong_shu = dr_shang_pin["chi_ma5_zong_shu"].ToString();
            // The description is the only product column passed through huan_yuan_te_shu_fu_hao;
            // the result fills {$sp_shuo_ming} and also the search-engine summary.
            sp_shuo_ming = huan_yuan_te_shu_fu_hao(dr_shang_pin["shuo_ming"].ToString());
            temp_fa_bu_shi_jian = dr_shang_pin["fa_bu_shi_jian"].ToString();
            temp_kai_shi = dr_shang_pin["kai_shi"].ToString();
            temp_jie_shu = dr_shang_pin["jie_shu"].ToString();
            temp_tui_jia_shi_jian = dr_shang_pin["tui_jia_shi_jian"].ToString();
            temp_gou_mai_ren_shu = dr_shang_pin["gou_mai_ren_shu"].ToString();
        }
        else
        {
            dr_shang_pin.Close();
            OleDbHelper8.Close();
            return "没有此商品";
        }

        dr_shang_pin.Close();
        dr_shang_pin.Dispose();
        OleDbHelper8.Close();


        // Category, subcategory, brand and efficacy ids are turned into display names for the
        // attribute placeholders and the breadcrumb.
        string da_lei_ming_zhi = da_lei_ming(temp_da_lei);
        string zi_lei_ming_zhi = zi_lei_ming(temp_zi_lei);
        string pin_pai_ming_zhi = pin_pai_ming(temp_pin_pai);
        string gong_xiao_ming_zhi = gong_xiao_ming(temp_gong_xiao);




        pageStr = pageStr.Replace("{$shang_pin_id}", shang_pin_id);
        pageStr = pageStr.Replace("{$sp_ming_cheng}", temp_shang_pin_ming_cheng);


        biao_ti = temp_shang_pin_ming_cheng + "只要" + temp_xian_jia + "元,节省" + (Convert.ToDouble(temp_yuan_jia) - Convert.ToDouble(temp_xian_jia)).ToString() + "元";
        // keywords is the name followed by the current price and 元, e.g. X59元.
        keywords = temp_shang_pin_ming_cheng + temp_xian_jia + "元";

        pageStr = pageStr.Replace("{$cai_zhi}", temp_cai_zhi);
        pageStr = pageStr.Replace("{$chan_di}", temp_chan_di);

        pageStr = pageStr.Replace("{$zi_lei}", zi_lei_ming_zhi);
        pageStr = pageStr.Replace("{$pin_pai}", pin_pai_ming_zhi);
        pageStr = pageStr.Replace("{$gong_xiao}", gong_xiao_ming_zhi);

        pageStr = pageStr.Replace("{$liu_lan_ci_shu}", temp_liu_lan_ci_shu);

        pageStr = pageStr.Replace("{$xian_jia}", temp_xian_jia);
        pageStr = pageStr.Replace("{$yuan_jia}", temp_yuan_jia);
        pageStr = pageStr.Replace("{$ji_fen}", temp_ji_fen);

        // Discount on a ten-point scale: 59 / 199 * 10 is about 2.96, which the "0.0" format
        // rounds to 3.0.
        string zhe_kou = (System.Convert.ToDouble(temp_xian_jia) / System.Convert.ToDouble(temp_yuan_jia) * 10).ToString("0.0");

        pageStr = pageStr.Replace("{$zhe_kou}", zhe_kou);

        // The saving is the plain double difference with no fixed format, so 199 - 59 becomes 140
        // and 199.5 - 59 becomes 140.5.
        pageStr = pageStr.Replace("{$jie_sheng}", System.Convert.ToDouble(temp_yuan_jia) - System.Convert.ToDouble(temp_xian_jia) + "");
        // Five size slots, each paired with its zong_shu column, are copied straight from the row;
        // empty columns give empty text.
        pageStr = pageStr.Replace("{$chi_ma1}", temp_chi_ma1);
        pageStr = pageStr.Replace("{$chi_ma1_zong_shu}", temp_chi_ma1_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma2}", temp_chi_ma2);
        pageStr = pageStr.Replace("{$chi_ma2_zong_shu}", temp_chi_ma2_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma3}", temp_chi_ma3);
        pageStr = pageStr.Replace("{$chi_ma3_zong_shu}", temp_chi_ma3_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma4}", temp_chi_ma4);
        pageStr = pageStr.Replace("{$chi_ma4_zong_shu}", temp_chi_ma4_zong_shu);
        pageStr = pageStr.Replace("{$chi_ma5}", temp_chi_ma5);
        pageStr = pageStr.Replace("{$chi_ma5_zong_shu}", temp_chi_ma5_zong_shu);

        pageStr = pageStr.Replace("{$sp_shuo_ming}", sp_shuo_ming);

        //为搜索引擎准备的说明
        shuo_ming = ti_qu_zi_fu(qu_diao_html(sp_shuo_ming), 100);

        pageStr = pageStr.Replace("{$fa_bu_shi_jian}", temp_fa_bu_shi_jian);
        pageStr = pageStr.Replace("{$kai_shi}", temp_kai_shi);
        pageStr = pageStr.Replace("{$jie_shu}", temp_jie_shu);
        pageStr = pageStr.Replace("{$gou_mai_ren_shu}", temp_gou_mai_ren_shu);

        // Points at this product's own static file: five levels up, then sp, the directory segment
        // that shi_jian_mu_lu gives for the publish time, the id and .html. This matches the
        // directory and file name used by the final write.
        pageStr = pageStr.Replace("{$fang_yuan_url}", "../../../../../sp" + shi_jian_mu_lu(temp_fa_bu_shi_jian) + shang_pin_id + ".html");

        //图片开始
        string temp_biao_qian_tu_pian = "";
        string temp_da_tu_path = "";

        // All pictures of the product are read; each picture's path is built from that picture's
        // own upload time and file name.
        sql = "select wen_jian_ming,shi_jian,miao_shu,tu_pian_lei_xing from [sp_tu_pian] where shang_pin_id = " + shang_pin_id_shu.ToString();
        OleDbDataReader dr_sheng_tu_pian = sp_tu_pian.OleDbHelper9.GetDataReader(sql);
        while (dr_sheng_tu_pian.Read())
        {

            // The path is four levels up, then sp/tu_pian, the directory segment for the picture's
            // shi_jian and the file name; the same path serves as both link target and image
            // source.
            temp_da_tu_path = "../../../../sp/tu_pian" + shi_jian_mu_lu(dr_sheng_tu_pian["shi_jian"].ToString()) + dr_sheng_tu_pian["wen_jian_ming"].ToString();



            // Type "1" marks the title picture. Replace consumes the placeholder, so only the
            // first type-1 row fills {$biao_ti_tu}; with no such row, both title placeholders stay
            // in the page.
            if (dr_sheng_tu_pian["tu_pian_lei_xing"].ToString() == "1")
            {
                pageStr = pageStr.Replace("{$biao_ti_tu}", temp_da_tu_path);
                pageStr = pageStr.Replace("{$biao_ti_tu_miao_shu}", dr_sheng_tu_pian["miao_shu"].ToString());
            }



            // Every picture, the title picture included, becomes a 500 by 630 block that opens the
            // full image in a new window.
            temp_biao_qian_tu_pian += "<div class=\"d_t_hang\"><a href=\"" + temp_da_tu_path + "\"  target=\"_blank\">";

            temp_biao_qian_tu_pian = temp_biao_qian_tu_pian + "<img src=\"" + temp_da_tu_path + "\" width=\"500\" height=\"630\" border=\"0\" alt=\"" + dr_sheng_tu_pian["miao_shu"].ToString() + "\"></a>";

            temp_biao_qian_tu_pian += "</div>";

        }

        dr_sheng_tu_pian.Close();
        dr_sheng_tu_pian.Dispose();
        sp_tu_pian.OleDbHelper9.Close();
        // With no picture rows the placeholder becomes an empty string.
        pageStr = pageStr.Replace("{$tu_pian_biao_qian}", temp_biao_qian_tu_pian);

        //图片结束


        //大类标签开始
        string da_lei_biao_qian = "";
        int da_lei_ji_shu = 0;

        // Category tabs are listed by ascending id, and the product's own category gets the
        // highlighted c_d_d_l_yuan_su2 wrapper.
        sql = "select id,fen_lei_ming from [da_lei] order by id asc";
        OleDbDataReader dr_da_lei = global::da_lei.OleDbHelper4.GetDataReader(sql);
        while (dr_da_lei.Read())
        {
            // The all-sales tab (da_lei=0) is written once, before the first category, and is
            // highlighted when the product's category is "0". If the table is empty, no tab is
            // written at all.
            if (da_lei_ji_shu == 0)
            {
                if (temp_da_lei == "0")
                {
                    da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                }
                else
                {
                    da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }

            if (temp_da_lei == dr_da_lei["id"].ToString())
            {
                da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=" + dr_da_lei["id"].ToString() + "\">" + dr_da_lei["fen_lei_ming"].ToString() + "</a></div></div>";
            }
            else
            {
                da_lei_biao_qian += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=" + dr_da_lei["id"].ToString() + "\">" + dr_da_lei["fen_lei_ming"].ToString() + "</a></div>";
            }



            da_lei_ji_shu++;


        }

        dr_da_lei.Close();
        dr_da_lei.Dispose();
        global::da_lei.OleDbHelper4.Close();

        pageStr = pageStr.Replace("{$da_lei_biao_qian}", da_lei_biao_qian);
        //大类标签结束


        string where_hang;

        // Brand, subcategory and efficacy queries are limited to entries whose parent id equals
        // the product's category. Category "0" drops the filter, so every entry is listed. The
        // surrounding spaces keep the order by clause separated from the table name.
        where_hang = " where shang_ji_fen_lei_id = " + temp_da_lei + " ";
        if (temp_da_lei == "0")
        {
            where_hang = " ";
        }


        //-----拼品牌开始-------

        string zhan_kai_biao_hang1 = "";

        // Short and full brand blocks are both emitted. By default the full one (pp_b1) is hidden,
        // and pin_pai_geng_duo "ok" reverses that so the page opens expanded.
        string zhan_kai_biao_xian_shi = "style=\"display: none;\"";
        if (pin_pai_geng_duo == "ok")
        {
            zhan_kai_biao_hang1 = "style=\"display: none;\"";
            zhan_kai_biao_xian_shi = "";
        }


        string temp_simple_pin_pai_hang = "";
        temp_simple_pin_pai_hang += "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + zhan_kai_biao_hang1 + ">";

        temp_simple_pin_pai_hang += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        temp_simple_pin_pai_hang += "<div class=\"c_d_z_l_h_zhong\">";

        string all_pin_pai_hang = "";
        all_pin_pai_hang += "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + zhan_kai_biao_xian_shi + ">";
        all_pin_pai_hang += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        all_pin_pai_hang += "<div class=\"c_d_z_l_h_zhong\">";

        string pp_you_geng_duo = "";

        string check_pp_zhi = "";
        string check_pp_hang_zhi = "";

        int pp_huan_hang_shu = 0;

        sql = "select id,fen_lei_ming from [pin_pai]" + where_hang + "order by id asc";
        OleDbDataReader dr_pin_pai = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        while (dr_pin_pai.Read())
        {
            // The short list takes brands until the names already listed reach 52 characters. The
            // check runs before the current name is counted, so with 10-character names six fit
            // (50 < 52) and the seventh sets pp_you_geng_duo, which later adds the 查看更多 link.
            if (check_pp_zhi.Length < 52)
            {
                if (temp_pin_pai == dr_pin_pai["id"].ToString())
                {

                    // The product's own brand gets the c_d_z_l_h_bei_dian class. Its link keeps
                    // the category and opens the subcategory area with zhan_kai_zi_lei=ok.
                    temp_simple_pin_pai_hang += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&pin_pai=" + dr_pin_pai["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + dr_pin_pai["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    temp_simple_pin_pai_hang += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&pin_pai=" + dr_pin_pai["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + dr_pin_pai["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                pp_you_geng_duo = "ok";
            }


            // The full list takes every brand; its links also carry pin_pai_geng_duo=ok, so the
            // linked page opens with this block expanded.
            if (temp_pin_pai == dr_pin_pai["id"].ToString())
            {
                all_pin_pai_hang += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&pin_pai=" + dr_pin_pai["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + dr_pin_pai["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                all_pin_pai_hang += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&pin_pai=" + dr_pin_pai["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">" + dr_pin_pai["fen_lei_ming"].ToString() + "</a></div>";
            }


            //添加换行开始
            if (check_pp_hang_zhi.Length > 52 && pp_huan_hang_shu == 0)
            {
                // Row wrapping in the full list: the length tested here excludes the brand just
                // written. With 10-character names the first row closes after the seventh brand
                // (60 > 52). Later rows wrap only past 62 characters, which closes the next row
                // after the fourteenth brand. Each wrap closes the current div and opens a
                // c_d_z_l_h_zhong2 div.
                pp_huan_hang_shu = 1;
                check_pp_hang_zhi = "";
                all_pin_pai_hang += "</div>";
                all_pin_pai_hang += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (check_pp_hang_zhi.Length > 62)
            {
                check_pp_hang_zhi = "";
                all_pin_pai_hang += "</div>";
                all_pin_pai_hang += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            // Both counters grow by the raw name length only, and HTML markup is not counted.
            // check_pp_zhi never resets, while check_pp_hang_zhi restarts at each wrap.
            check_pp_zhi = check_pp_zhi + dr_pin_pai["fen_lei_ming"].ToString();
            check_pp_hang_zhi = check_pp_hang_zhi + dr_pin_pai["fen_lei_ming"].ToString();


        }

        dr_pin_pai.Close();
        dr_pin_pai.Dispose();
        global::pin_pai.OleDbHelper6.Close();


        // The short block closes its c_d_z_l_h_zhong div, adds the expand link only if names
        // overflowed, and then closes its outer row div.
        temp_simple_pin_pai_hang += "</div>";

        if (pp_you_geng_duo == "ok")
        {

            temp_simple_pin_pai_hang += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }


        temp_simple_pin_pai_hang += "</div>";


        all_pin_pai_hang += "</div>";

        // The full block always gets the 收起更多 link. Both links call dian_ji_pin_pai with '1', the
        // same index carried in the pp_a1 and pp_b1 ids.
        all_pin_pai_hang += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";

        all_pin_pai_hang += "</div>";


        // Both blocks go into the one placeholder, short first; only their display styles differ.
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", temp_simple_pin_pai_hang + all_pin_pai_hang);
        //-----标签拼品牌结束-------



        //-----拼子类开始-------
        string zhan_kai_zi_lei_hang2 = "";

        // The subcategory block repeats the brand block's rules: a 52-character short list, wraps
        // at 52 and then 62 characters, ids pp_a2 and pp_b2, toggle index '2', and zi_lei_geng_duo
        // "ok" opens it expanded.
        string zi_lei_zhan_kai_biao_xian_shi = "style=\"display: none;\"";
        if (zi_lei_geng_duo == "ok")
        {
            zhan_kai_zi_lei_hang2 = "style=\"display: none;\"";
            zi_lei_zhan_kai_biao_xian_shi = "";
        }


        string temp_simple_zi_lei_hang = "";
        temp_simple_zi_lei_hang += "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + zhan_kai_zi_lei_hang2 + ">";

        temp_simple_zi_lei_hang += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        temp_simple_zi_lei_hang += "<div class=\"c_d_z_l_h_zhong\">";

        string all_zi_lei_hang = "";
        all_zi_lei_hang += "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + zi_lei_zhan_kai_biao_xian_shi + ">";
        all_zi_lei_hang += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        all_zi_lei_hang += "<div class=\"c_d_z_l_h_zhong\">";

        string zl_you_geng_duo = "";

        string check_zl_zhi = "";
        string check_zl_hang_zhi = "";
        int zl_huan_hang_shu = 0;

        // Same parent filter as the brands, so only subcategories of the product's category are
        // offered, unless the category is "0".
        sql = "select id,fen_lei_ming from [zi_lei]" + where_hang + "order by id asc";
        OleDbDataReader dr_zi_lei = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        while (dr_zi_lei.Read())
        {
            if (check_zl_zhi.Length < 52)
            {
                if (temp_zi_lei == dr_zi_lei["id"].ToString())
                {

                    temp_simple_zi_lei_hang += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&zi_lei=" + dr_zi_lei["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + dr_zi_lei["fen_lei_ming"].ToString() + "</a></div>";

                }
                else
                {
                    temp_simple_zi_lei_hang += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&zi_lei=" + dr_zi_lei["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + dr_zi_lei["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                zl_you_geng_duo = "ok";
            }

            if (temp_zi_lei == dr_zi_lei["id"].ToString())
            {

                all_zi_lei_hang += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&zi_lei=" + dr_zi_lei["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + dr_zi_lei["fen_lei_ming"].ToString() + "</a></div>";

            }
            else
            {
                all_zi_lei_hang += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&zi_lei=" + dr_zi_lei["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">" + dr_zi_lei["fen_lei_ming"].ToString() + "</a></div>";
            }

            //添加换行开始
            if (check_zl_hang_zhi.Length > 52 && zl_huan_hang_shu == 0)
            {
                zl_huan_hang_shu = 1;
                check_zl_hang_zhi = "";
                all_zi_lei_hang += "</div>";
                all_zi_lei_hang += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (check_zl_hang_zhi.Length > 62)
            {
                check_zl_hang_zhi = "";
                all_zi_lei_hang += "</div>";
                all_zi_lei_hang += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            // As with brands, only name characters are counted, and check_zl_zhi never resets, so
            // once it reaches 52 every later entry appears only in the full list.
            check_zl_zhi = check_zl_zhi + dr_zi_lei["fen_lei_ming"].ToString();
            check_zl_hang_zhi = check_zl_hang_zhi + dr_zi_lei["fen_lei_ming"].ToString();


        }

        dr_zi_lei.Close();
        dr_zi_lei.Dispose();
        global::zi_lei.OleDbHelper5.Close();


        temp_simple_zi_lei_hang += "</div>";

        if (zl_you_geng_duo == "ok")
        {

            temp_simple_zi_lei_hang += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }

        temp_simple_zi_lei_hang += "</div>";


        all_zi_lei_hang += "</div>";

        all_zi_lei_hang += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";

        all_zi_lei_hang += "</div>";

        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", temp_simple_zi_lei_hang + all_zi_lei_hang);


        //-----子类拼接结束-------



        //-----拼功效开始-------

        string zhan_kai_zhi_pin_pai_hang2 = "";

        // The efficacy block follows the same pattern, with ids pp_a3 and pp_b3, toggle index '3',
        // and gong_xiao_geng_duo as its expand flag.
        string zhan_kai_pin_pai_xian_shi = "style=\"display: none;\"";
        if (gong_xiao_geng_duo == "ok")
        {
            zhan_kai_zhi_pin_pai_hang2 = "style=\"display: none;\"";
            zhan_kai_pin_pai_xian_shi = "";
        }


        string temp_simple_gong_xiao_hang = "";
        temp_simple_gong_xiao_hang += "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + zhan_kai_zhi_pin_pai_hang2 + ">";

        temp_simple_gong_xiao_hang += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        temp_simple_gong_xiao_hang += "<div class=\"c_d_z_l_h_zhong\">";

        string all_gong_xiao_hang = "";
        all_gong_xiao_hang += "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + zhan_kai_pin_pai_xian_shi + ">";
        all_gong_xiao_hang += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        all_gong_xiao_hang += "<div class=\"c_d_z_l_h_zhong\">";

        string gx_you_geng_duo = "";

        string check_gx_zhi = "";
        string check_gx_hang_zhi = "";
        int gx_huan_hang_shu = 0;

        // Entries are compared with the product's efficacy id for highlighting; the expanded-list
        // links carry gong_xiao_geng_duo=ok.
        sql = "select id,fen_lei_ming from [gong_xiao]" + where_hang + "order by id asc";
        OleDbDataReader dr_gong_xiao = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        while (dr_gong_xiao.Read())
        {
            if (check_gx_zhi.Length < 52)
            {
                if (temp_gong_xiao == dr_gong_xiao["id"].ToString())
                {
                    temp_simple_gong_xiao_hang += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&gong_xiao=" + dr_gong_xiao["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + dr_gong_xiao["fen_lei_ming"].ToString() + "</a></div>";

                }
                else
                {
                    temp_simple_gong_xiao_hang += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&gong_xiao=" + dr_gong_xiao["id"].ToString() + "&zhan_kai_zi_lei=ok\">" + dr_gong_xiao["fen_lei_ming"].ToString() + "</a></div>";
                }
            }
            else
            {
                gx_you_geng_duo = "ok";
            }

            if (temp_gong_xiao == dr_gong_xiao["id"].ToString())
            {
                all_gong_xiao_hang += "<div class=\"c_d_z_l_h_bei_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&gong_xiao=" + dr_gong_xiao["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + dr_gong_xiao["fen_lei_ming"].ToString() + "</a></div>";

            }
            else
            {
                all_gong_xiao_hang += "<div class=\"c_d_z_l_h_dai_dian\"><a href=\"../../../../?da_lei=" + temp_da_lei + "&gong_xiao=" + dr_gong_xiao["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">" + dr_gong_xiao["fen_lei_ming"].ToString() + "</a></div>";
            }

            //添加换行开始
            if (check_gx_hang_zhi.Length > 52 && gx_huan_hang_shu == 0)
            {
                gx_huan_hang_shu = 1;
                check_gx_hang_zhi = "";
                all_gong_xiao_hang += "</div>";
                all_gong_xiao_hang += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (check_gx_hang_zhi.Length > 62)
            {
                check_gx_hang_zhi = "";
                all_gong_xiao_hang += "</div>";
                all_gong_xiao_hang += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            check_gx_zhi = check_gx_zhi + dr_gong_xiao["fen_lei_ming"].ToString();
            check_gx_hang_zhi = check_gx_hang_zhi + dr_gong_xiao["fen_lei_ming"].ToString();


        }

        dr_gong_xiao.Close();
        dr_gong_xiao.Dispose();
        global::gong_xiao.OleDbHelper7.Close();


        temp_simple_gong_xiao_hang += "</div>";

        if (gx_you_geng_duo == "ok")
        {

            temp_simple_gong_xiao_hang += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }

        temp_simple_gong_xiao_hang += "</div>";


        all_gong_xiao_hang += "</div>";

        all_gong_xiao_hang += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";

        all_gong_xiao_hang += "</div>";

        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", temp_simple_gong_xiao_hang + all_gong_xiao_hang);
        //-----功效拼接结束-------



        string zhan_kai_zi_lei_bh = "";
        // An inline script is added only when zhan_kai_zi_lei is "ok", and it runs where the
        // placeholder sits in the page. If a1007 is currently visible, the script hides it and
        // shows b1007 and c1007; otherwise it does the reverse. Any other value leaves the
        // placeholder empty.
        if (zhan_kai_zi_lei == "ok")
        {
            zhan_kai_zi_lei_bh += "<script language=\"javascript\">";
            zhan_kai_zi_lei_bh += "var obj1 = document.getElementById(\"a1007\");";
            zhan_kai_zi_lei_bh += "var obj2 = document.getElementById(\"b1007\");";
            zhan_kai_zi_lei_bh += "var obj3 = document.getElementById(\"c1007\");";
            zhan_kai_zi_lei_bh += "if(obj1.style.display==\"\")";
            zhan_kai_zi_lei_bh += "{";
            zhan_kai_zi_lei_bh += "obj1.style.display = \"none\";";
            zhan_kai_zi_lei_bh += "obj2.style.display = \"\";";
            zhan_kai_zi_lei_bh += "obj3.style.display = \"\";";
            zhan_kai_zi_lei_bh += "}";
            zhan_kai_zi_lei_bh += "else{";
            zhan_kai_zi_lei_bh += "obj1.style.display = \"\";";
            zhan_kai_zi_lei_bh += "obj2.style.display = \"none\";";
            zhan_kai_zi_lei_bh += "obj3.style.display = \"none\";";
            zhan_kai_zi_lei_bh += "}";
            zhan_kai_zi_lei_bh += "</script>";
        }



        pageStr = pageStr.Replace("{$zhan_kai_zi_lei_biao_qian}", zhan_kai_zi_lei_bh);



        string temp_pai_xu_biao_qian = "";



        // Parallel arrays: index i pairs a tab label with its pai_xu value, so both arrays must
        // keep the same length and order.
        string[] pai_xu_ming = new string[] { "最新", "人气", "价格低到高", "价格高到低", "时间", "购买人数" };
        string[] pai_xu_zhi = new string[] { "1", "2", "3", "4", "5", "6" };
        for (int xu_hao = 0; xu_hao < pai_xu_zhi.Length; xu_hao++)
        {
            // The tab whose value equals the request's pai_xu is highlighted, and the fallback "0"
            // matches none. Each href is five levels up plus the query string from zhi_zuo_url.
            if (pai_xu == pai_xu_zhi[xu_hao])
            {
                temp_pai_xu_biao_qian += "<div class=\"p_x_h_z_bei_dian\"><a title=\"浏览" + pai_xu_ming[xu_hao] + "\" href=\"../../../../../" + zhi_zuo_url("pai_xu", pai_xu_zhi[xu_hao]) + "\">" + pai_xu_ming[xu_hao] + "</a></div>";
            }
            else
            {
                temp_pai_xu_biao_qian += "<div class=\"p_x_h_z_dai_dian\"><a title=\"点击浏览" + pai_xu_ming[xu_hao] + "\" href=\"../../../../../" + zhi_zuo_url("pai_xu", pai_xu_zhi[xu_hao]) + "\">" + pai_xu_ming[xu_hao] + "</a></div>";
            }
        }




        pageStr = pageStr.Replace("{$shang_pin_pai_xu_biao_qian}", temp_pai_xu_biao_qian);


        // Breadcrumb: home, then the category (da_lei only), then the subcategory (da_lei, zi_lei
        // and zhan_kai_zi_lei=ok), then the product name as plain text. Links go four levels up.
        string dang_qian_wei_zhi = "您所处的位置：<a href=\"../../../../\" >首页</a> →  <a href=\"../../../../?da_lei=" + temp_da_lei + "\" >" + da_lei_ming_zhi + "</a> → <a href=\"../../../../?da_lei=" + temp_da_lei + "&zi_lei=" + temp_zi_lei + "&zhan_kai_zi_lei=ok\" >" + zi_lei_ming_zhi + "</a> → " + temp_shang_pin_ming_cheng;



        pageStr = pageStr.Replace("{$dang_qian_wei_zhi}", dang_qian_wei_zhi);



        //添引广告开始

        string guang_gao_hang = "";

        // Only the first advertisement at position 1 is used, and with none the banner placeholder
        // becomes empty. Its image comes from the admin upload folder, shown at 980 by 100.
        sql = "select guang_gao_ming,guang_gao_gif,guang_gao_link from [guang_gao] where guang_gao_wei_zhi = 1";
        OleDbDataReader dr_guang_gao = guang_gao.OleDbHelper13.GetDataReader(sql);
        if (dr_guang_gao.Read())
        {
            guang_gao_hang += "<a href=\"" + dr_guang_gao["guang_gao_link"].ToString() + "\" target=\"_blank\"><a target=\"_blank\" href=\"" + dr_guang_gao["guang_gao_link"].ToString() + "\"><img src=\"../../../../../admin/guang_gao_guang_li/up/ImgUpload/" + dr_guang_gao["guang_gao_gif"].ToString() + "\" alt=\"" + dr_guang_gao["guang_gao_ming"].ToString() + "\" width=\"980\" height=\"100\" border=\"0\"></a>";
        }
        dr_guang_gao.Close();
        dr_guang_gao.Dispose();
        guang_gao.OleDbHelper13.Close();


        pageStr = pageStr.Replace("{$shang_mian_guang_gao}", guang_gao_hang);


        //添加引用广告结束


        string ren_qi_pai_xu_url = "";

        // ding_bu_dao_hang receives an empty string here.
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(ren_qi_pai_xu_url));

        // The site-settings name already replaced every {$wang_zhan_ming} in the templates. This
        // value from wang_zhan_ming_hq therefore only reaches occurrences brought in by later
        // substitutions.
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming_hq());
        pageStr = pageStr.Replace("{$keywords}", keywords);
        // shuo_ming holds ti_qu_zi_fu applied with 100 to the description after qu_diao_html; a
        // null value is replaced with empty text.
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming == null ? "" : shuo_ming);
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);

        //添加友情链接开始
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        // Up to 30 text links of type 0 are taken, in the order the database returns them. A new
        // di_nei_rong line starts when the names collected on the current line exceed 60
        // characters, checked before the next link is added; 25-character names thus give three
        // links per line. Only the first link carries the you_qing_link1 class and the 友情链接 label.
        OleDbDataReader dr_link = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string wen_zi_link_hang = "<div class=\"di_nei_rong\">";

        string wen_zi_link_chang_du_ce = "";
        int wen_zi_link_ji_shu = 0;
        while (dr_link.Read())
        {
            if (wen_zi_link_chang_du_ce.Length > 60)
            {
                wen_zi_link_hang += "</div><div class=\"di_nei_rong\">";
                wen_zi_link_chang_du_ce = "";
            }


            if (wen_zi_link_ji_shu == 0)
            {
                wen_zi_link_hang += "<div class=\"you_qing_link1\">友情链接：";
            }
            else
            {
                wen_zi_link_hang += "<div class=\"you_qing_link\">";
            }
            wen_zi_link_chang_du_ce = wen_zi_link_chang_du_ce + dr_link["link_ming"].ToString();
            wen_zi_link_hang += ("<a href=\"" + dr_link["link_url"].ToString() + "\" target=\"_blank\">" + dr_link["link_ming"].ToString() + "</a></div>");


            wen_zi_link_ji_shu++;
        }

        dr_link.Close();
        dr_link.Dispose();
        guang_li_yuan.OleDbHelper2.Close();


        wen_zi_link_hang += "</div>";

        pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);
        //添加友情链接结束




        //-----拼图片友情链接开始-------
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        // Image links of type 1 are drawn as 88 by 31 images. The counter is reused from the text
        // links after being reset to 0, and the loop stops once nine anchors have been written.
        // The first image link gets the you_qing_link1 class.
        OleDbDataReader dr_tu_pian_link = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        string tu_pian_link_hang = "<div class=\"di_nei_rong\">";
        wen_zi_link_ji_shu = 0;
        while (dr_tu_pian_link.Read())
        {
            if (wen_zi_link_ji_shu == 0)
            {
                tu_pian_link_hang += "<div class=\"you_qing_link1\">";
            }
            else
            {
                tu_pian_link_hang += "<div class=\"you_qing_link\">";
            }

            if (wen_zi_link_ji_shu == 9)
            {
                break;
            }


            tu_pian_link_hang += ("<a href=\"" + dr_tu_pian_link["link_url"].ToString() + "\" target=\"_blank\"><img src=\"" + dr_tu_pian_link["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + dr_tu_pian_link["link_ming"].ToString() + "\"></a></div>");


            wen_zi_link_ji_shu++;
        }

        dr_tu_pian_link.Close();
        dr_tu_pian_link.Dispose();
        guang_li_yuan.OleDbHelper2.Close();

        tu_pian_link_hang += "</div>";

        // The next step strips every empty di_nei_rong div from the page. An empty text or image
        // link query leaves exactly such a div, so that block vanishes instead of leaving a blank
        // line.
        pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);
        //-----拼图片友情链接结束-------

        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");


        //右下角公共信息---------开始
        string shi_yong_bang_zu_biao_qian = "";

        // Four footer columns follow one pattern: the five lowest ids of a table, each title
        // passed to ti_qu_zi_fu with 10 and linked in a new window. This one links to the sybz
        // path, and an empty table leaves the placeholder empty.
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        OleDbDataReader dr_shi_yong_bang_zu = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while (dr_shi_yong_bang_zu.Read())
        {

            shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
            shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + dr_shi_yong_bang_zu["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_shi_yong_bang_zu["biao_ti"].ToString(), 10) + "</a>";
            shi_yong_bang_zu_biao_qian += "</div>";

        }

        dr_shi_yong_bang_zu.Close();
        dr_shi_yong_bang_zu.Dispose();
        shi_yong_bang_zu.OleDbHelper10.Close();

        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);



        //这个是第二个的数值
        string shou_hou_fu_wu_biao_qian = "";

        // Same pattern with the shou_hou_fu_wu table, linking to shfw.
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader dr_shou_hou_fu_wu = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while (dr_shou_hou_fu_wu.Read())
        {

            shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
            shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + dr_shou_hou_fu_wu["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_shou_hou_fu_wu["biao_ti"].ToString(), 10) + "</a>";
            shou_hou_fu_wu_biao_qian += "</div>";

        }

        dr_shou_hou_fu_wu.Close();
        dr_shou_hou_fu_wu.Dispose();
        shou_hou_fu_wu.OleDbHelper11.Close();

        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);

        //这个是第三个的数值
        string huo_qu_geng_xin_biao_qian = "";

        // Same pattern with the huo_qu_geng_xin table, linking to hqgx.
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader dr_huo_qu_geng_xin = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while (dr_huo_qu_geng_xin.Read())
        {

            huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
            huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + dr_huo_qu_geng_xin["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_huo_qu_geng_xin["biao_ti"].ToString(), 10) + "</a>";
            huo_qu_geng_xin_biao_qian += "</div>";

        }

        dr_huo_qu_geng_xin.Close();
        dr_huo_qu_geng_xin.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();

        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);


        //这个是第四个的数值
        string guan_yu_wo_men_biao_qian = "";

        // Same pattern with the guan_yu_wo_men table, linking to gywm; it is the last table read
        // before the page is finished.
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader dr_guan_yu_wo_men = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while (dr_guan_yu_wo_men.Read())
        {

            guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
            guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + dr_guan_yu_wo_men["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(dr_guan_yu_wo_men["biao_ti"].ToString(), 10) + "</a>";
            guan_yu_wo_men_biao_qian += "</div>";

        }

        dr_guan_yu_wo_men.Close();
        dr_guan_yu_wo_men.Dispose();
        guan_yu_wo_men.OleDbHelper14.Close();

        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);

        //右下角公共信息---------结束


        pageStr += fang_dao_ban("no", "yes");
        //执行写入文件
        fo.writeOneFile("\\sp" + shi_jian_mu_lu(temp_fa_bu_shi_jian), shang_pin_id + ".html", pageStr);
        // By now the fang_dao_ban output has been appended after every placeholder was filled, and
        // the page has been written to the publish-time directory under sp. pageStr is then
        // overwritten with "ok", the success result.
        pageStr = "ok";
        return pageStr;


    }


    /// <summary>
    /// Builds a query string for a link that sets one parameter, dang_qian_biao_qian, to zhi while
    /// keeping the other current filter properties. Each other property is appended when it is not
    /// "0", then the chosen parameter is appended with zhi, all values UrlEncoded. fu_hao is ""
    /// until the first pair and "&amp;" afterwards, so there are no stray separators. Example:
    /// da_lei "3", zhan_kai_zi_lei "ok", all others "0", and ("pai_xu", "2") gives
    /// ?da_lei=3&amp;zhan_kai_zi_lei=ok&amp;pai_xu=2.
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url;
        string fu_hao;
        url = "?";
        fu_hao = "";

        // Skipping the parameter being set keeps it from appearing twice, since it is added again
        // below with the new value.
        if (dang_qian_biao_qian != "da_lei")
        {
            if (this.da_lei != "0")
            {
                url = url + fu_hao + "da_lei=" + HttpUtility.UrlEncode(this.da_lei);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "zi_lei")
        {
            if (this.zi_lei != "0")
            {
                url = url + fu_hao + "zi_lei=" + HttpUtility.UrlEncode(this.zi_lei);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "pin_pai")
        {
            if (this.pin_pai != "0")
            {
                url = url + fu_hao + "pin_pai=" + HttpUtility.UrlEncode(this.pin_pai);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "gong_xiao")
        {
            if (this.gong_xiao != "0")
            {
                url = url + fu_hao + "gong_xiao=" + HttpUtility.UrlEncode(this.gong_xiao);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "zhan_kai_zi_lei")
        {
            if (this.zhan_kai_zi_lei != "0")
            {
                url = url + fu_hao + "zhan_kai_zi_lei=" + HttpUtility.UrlEncode(this.zhan_kai_zi_lei);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "zi_lei_geng_duo")
        {
            if (this.zi_lei_geng_duo != "0")
            {
                url = url + fu_hao + "zi_lei_geng_duo=" + HttpUtility.UrlEncode(this.zi_lei_geng_duo);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "pin_pai_geng_duo")
        {
            if (this.pin_pai_geng_duo != "0")
            {
                url = url + fu_hao + "pin_pai_geng_duo=" + HttpUtility.UrlEncode(this.pin_pai_geng_duo);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "gong_xiao_geng_duo")
        {
            if (this.gong_xiao_geng_duo != "0")
            {
                url = url + fu_hao + "gong_xiao_geng_duo=" + HttpUtility.UrlEncode(this.gong_xiao_geng_duo);
                fu_hao = "&";
            }
        }

        if (dang_qian_biao_qian != "pai_xu")
        {
            if (this.pai_xu != "0")
            {
                url = url + fu_hao + "pai_xu=" + HttpUtility.UrlEncode(this.pai_xu);
                fu_hao = "&";
            }
        }

        // ye has no property block above, so it appears only when it is the parameter being set.
        if (dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }

        // The new value is written even when zhi is "0", unlike the property values above.
        if (dang_qian_biao_qian == "da_lei")
        {
            url = url + fu_hao + "da_lei=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }


        if (dang_qian_biao_qian == "zi_lei")
        {
            url = url + fu_hao + "zi_lei=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "pin_pai")
        {
            url = url + fu_hao + "pin_pai=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "gong_xiao")
        {
            url = url + fu_hao + "gong_xiao=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "gong_xiao")
        {
            url = url + fu_hao + "gong_xiao=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "pai_xu")
        {
            url = url + fu_hao + "pai_xu=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }


        // If dang_qian_biao_qian names none of these parameters, the result holds only the non-"0"
        // properties, or just "?" when all of them are "0".
        return url;
    }



}
