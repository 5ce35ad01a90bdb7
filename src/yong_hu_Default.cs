/*
 * Builds the member back-office home page as one HTML string: yong_hu() reads the xing_wei query
 * value, checks login state through deng_lu_zhuang_tai, and for an empty xing_wei joins header,
 * body and footer templates and fills their {$...} placeholders. Values come in turn from the
 * guang_li_yuan row with id 1, the yong_hu row whose id comes from set_or_get_ip_admin, and up to
 * five rows from each of four article tables. Each source is read through its own OleDbHelper,
 * which is closed before the next query. The page text is kept in the pageStr field, so each
 * Replace works on the result of the one before. A placeholder brought in by a later template
 * insertion is filled only by Replace calls that come after it. When the login check fails or the
 * member lookup finds no row, a script alert plus meta refresh is returned instead of the page.
 */
using System ;
using System.Data.OleDb ;
using System.Data.SqlClient ;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Web.UI.WebControls.WebParts ;
using System.Web.UI.HtmlControls ;
using CBF.Common ;

public partial class yong_hu_Default : PublicClass 
{
    /// <summary>
    /// Profile
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        // Casts the request's profile to DefaultProfile; an InvalidCastException is thrown if the
        // configured profile is of another type.
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    /// <summary>
    /// ApplicationInstance
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        // Returns the HttpApplication that is handling the current request, taken from Context.
        get { return (this.Context.ApplicationInstance); }
    }

    /// <summary>
    /// One FileOper serves every template read in yong_hu(); each readOneFile call takes a folder
    /// path and a file name.
    /// </summary>
    FileOper fo = new FileOper();//读取文件实例化
    /// <summary>
    /// Holds the page as it is assembled. Because it is a field, an xing_wei with no matching case
    /// returns whatever it already holds, which is an empty string on a new instance.
    /// </summary>
    string pageStr = string.Empty;

    #region "属性:"
    //这里定义了和模板页中对应的替换字段
    private string _wang_zhan_ming;//网站名称
    private string _ping_dao_ming;//频道名称
    private string _yong_hu_id;//用户ID
    /// <summary>
    /// yong_hu() fills {$biao_ti} and {$shuo_ming} straight from the guang_li_yuan row, not from
    /// these fields.
    /// </summary>
    private string _biao_ti;
    private string _shuo_ming;
    
    //公共属性：网站名称
    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    
    //公共属性：频道名称，
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    /// <summary>
    /// Set inside yong_hu() to the raw string from set_or_get_ip_admin("", "get") before the member
    /// lookup, so it keeps that value even when it does not parse as a number.
    /// </summary>
    public string yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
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
    #endregion

    /// <summary>
    /// 用户管理
    /// </summary>
    /// <returns></returns>
    public string yong_hu()
    {
        //取得querystring中的xing_wei值
               string xing_wei = "";
                // A missing xing_wei parameter is treated like an empty one, so both reach the
                // page-building case.
                if (Request.QueryString["xing_wei"]  == null)
                {
                    xing_wei = "";
                }
        else
            {
                xing_wei = Request.QueryString["xing_wei"] ;
            }

        //判断是否登陆过
        if (deng_lu_zhuang_tai("qian_tai") != "已登陆")
        {
            // Only the exact string 已登陆 counts as logged in. Any other result returns this alert
            // and an immediate meta refresh to deng_lu, and no template or database is read.
            return "<script> alert('你还没有登录呢 ！'); </script><meta http-equiv=refresh content='0;URL=../../../../../../deng_lu/'>";
        }


        
        // Only the empty value has a case; any other value goes straight to the final return.
        switch (xing_wei)
        {
            case "":

                //读取模版
                pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
                // Header, member body and footer are joined in that order, so placeholders in any
                // of the three are filled by the Replace calls below.
                pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
                pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

                //相关字符
                ping_dao_ming = "会员后台管理";

                // Site-wide settings come from the guang_li_yuan row with id 1; the single Read()
                // positions the reader on that row before its columns are accessed.
                string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 " +
                       "from [guang_li_yuan] where id = 1";
                OleDbDataReader guang_li_yuan_du = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                guang_li_yuan_du.Read();
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["gong_si_qu_yu"].ToString()));
                pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["lian_xi_ren"].ToString()));
                pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["di_zhi"].ToString()));
                // The phones are read into locals so that the second and third can be given a " -
                // " prefix. For example, 123 and 456 show as "123 - 456", and an empty dian_hua2
                // still leaves " - " in its place.
                string dian_hua1 = huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua1"].ToString());
                string dian_hua2 = huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua2"].ToString());
                string dian_hua3 = huan_yuan_te_shu_fu_hao(guang_li_yuan_du["dian_hua3"].ToString());
                pageStr = pageStr.Replace("{$dian_hua1}", dian_hua1);
                pageStr = pageStr.Replace("{$dian_hua2}", " - " + dian_hua2);
                pageStr = pageStr.Replace("{$dian_hua3}", " - " + dian_hua3);
                pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["you_xiang"].ToString()));
                pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["bie_an"].ToString()));
                // This local hides the wang_zhan_ming property, which keeps its own value. The
                // local is reused below as the name in the QQ link tooltips, and {$biao_ti} is
                // filled from the same column.
                string wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_du["wan_zhan_ming"].ToString());
                pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
                pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["wan_zhan_ming"].ToString()));
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["gong_zuo_shi_jian"].ToString()));
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(guang_li_yuan_du["tong_ji_dai_ma"].ToString()));


                // Each QQ number becomes a wpa.qq.com link with a status image only when it is
                // non-empty; otherwise its placeholder is removed. The number goes in without
                // huan_yuan_te_shu_fu_hao, and &#038; is the numeric HTML entity for an ampersand
                // in the query string.
                string qq1 = guang_li_yuan_du["qq1"].ToString();
                if (qq1 != "")
                {
                    pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + qq1 + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + qq1 + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq1}", "");
                }
                string qq2 = guang_li_yuan_du["qq2"].ToString();
                if (qq2 != "")
                {
                    pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + qq2 + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + qq2 + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq2}", "");
                }
                string qq3 = guang_li_yuan_du["qq3"].ToString();
                if (qq3 != "")
                {
                    pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + qq3 + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + qq3 + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$qq3}", "");
                }



                string fu_wu_fan_wei = "";
                // The service-area text is wrapped in a di_nei_rong div only when it is non-empty,
                // so an empty value leaves no label. {$shuo_ming} gets the same text without the
                // wrapper.
                if (guang_li_yuan_du["fu_wu_fan_wei"].ToString() != "")
                {
                    fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_du["fu_wu_fan_wei"].ToString() + "</div>";
                }
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_du["fu_wu_fan_wei"].ToString());
                // The reader is closed and disposed before OleDbHelper2.Close(), and the site data
                // is finished with before the member query opens OleDbHelper16.
                guang_li_yuan_du.Close();
                guang_li_yuan_du.Dispose();
                guang_li_yuan.OleDbHelper2.Close();


                // int.TryParse leaves yong_hu_id_shu at 0 when the value is empty or not a number,
                // so the lookup then searches for id 0.
                yong_hu_id= set_or_get_ip_admin("", "get");
                int yong_hu_id_shu;
                int.TryParse(yong_hu_id, out yong_hu_id_shu);

                sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming "
                    + "from [yong_hu] where id = " + yong_hu_id_shu + "";
                OleDbDataReader yong_hu_du = global::yong_hu.OleDbHelper16.GetDataReader(sql);
                // The member columns are read into locals scoped to this block, and none of them
                // is written into pageStr.
                if (yong_hu_du.Read())
                {
                    string yong_hu_ming = yong_hu_du["yong_hu_ming"].ToString();
                    string mi_ma = yong_hu_du["mi_ma"].ToString();
                    string zhuang_tai = yong_hu_du["zhuang_tai"].ToString();//状态
                    string wen_ti = yong_hu_du["wen_ti"].ToString();
                    string da_an = yong_hu_du["da_an"].ToString();
                    string xing_ming = yong_hu_du["xing_ming"].ToString();
                    string qq = yong_hu_du["qq"].ToString();
                    string Email = yong_hu_du["Email"].ToString();
                    string shou_ji = yong_hu_du["shou_ji"].ToString();
                    string gu_ding_dian_hua = yong_hu_du["gu_ding_dian_hua"].ToString();
                    string sheng_ri = yong_hu_du["sheng_ri"].ToString();
                    string tou_xiang = yong_hu_du["tou_xiang"].ToString();
                    string xing_bie = yong_hu_du["xing_bie"].ToString();
                    string shou_huo_di_zhi = yong_hu_du["shou_huo_di_zhi"].ToString();
                    string you_bian = yong_hu_du["you_bian"].ToString();
                    string cheng_shi = yong_hu_du["cheng_shi"].ToString();
                    string ji_fen = yong_hu_du["ji_fen"].ToString();
                    string shou_huo_shi_jian = yong_hu_du["shou_huo_shi_jian"].ToString();
                    string zhu_ce_shi_jian = yong_hu_du["zhu_ce_shi_jian"].ToString();
                    string yong_hu_lei_xing = yong_hu_du["yong_hu_lei_xing"].ToString();
                    string yu_e = yong_hu_du["yu_e"].ToString();
                    string zhi_fu_mi_ma = yong_hu_du["zhi_fu_mi_ma"].ToString();
                    string ti_xian_mi_ma = yong_hu_du["ti_xian_mi_ma"].ToString();
                    string sheng_fen_id = yong_hu_du["sheng_fen_id"].ToString();
                    string di_qu_id = yong_hu_du["di_qu_id"].ToString();
                    string xian_id = yong_hu_du["xian_id"].ToString();
                    string te_shu_shuo_ming = yong_hu_du["te_shu_shuo_ming"].ToString();
                    string zhi_fu_da_lei = yong_hu_du["zhi_fu_da_lei"].ToString();
                    string zhi_fu_zi_lei = yong_hu_du["zhi_fu_zi_lei"].ToString();
                    string yu_e_you_xian_ma = yong_hu_du["yu_e_you_xian_ma"].ToString();

                }
                else
                {
                    // With no matching row, the reader and OleDbHelper16 are closed, and an alert
                    // plus redirect to deng_lu is returned in place of the partly built page.
                    yong_hu_du.Close();
                    global::yong_hu.OleDbHelper16.Close();
                    return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
                }
                yong_hu_du.Close();
                yong_hu_du.Dispose();
                global::yong_hu.OleDbHelper16.Close();

                // The left and right panel templates go in before the list and navigation
                // replacements, so placeholders inside them are filled by those later calls but
                // not by the site-info replacements above.
                pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html"));
                

                pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", fo.readOneFile("\\mo_ban\\yong_hu\\you\\", "shou_ye.html"));
                // Runs after the panels are inserted, so it matches the 中心首页 link text wherever it
                // appears, panel content included, and bolds every occurrence.
                pageStr = pageStr.Replace(">中心首页</a>", "><strong>中心首页</strong></a>");
                //替换分类标题
                string shi_yong_bang_zu_biao_qian = "";//替换分类标题
                // Each of the four link lists takes at most five rows in ascending id order. Each
                // row becomes a di_h_y_l_hang div holding a bullet image and a link to the section
                // folder plus "n" and the id. The link text is the title passed through
                // ti_qu_zi_fu with 10. An empty table yields an empty string, which clears the
                // placeholder.
                sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";

                OleDbDataReader shi_yong_bang_zu_bq = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
                
                while (shi_yong_bang_zu_bq.Read())
                {
                    shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";

                    shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_bq["id"] + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_bq["biao_ti"].ToString(), 10) + "</a>";


                    shi_yong_bang_zu_biao_qian += "</div>";
                }
                shi_yong_bang_zu_bq.Close();
                shi_yong_bang_zu_bq.Dispose();
                shi_yong_bang_zu.OleDbHelper10.Close();

                //替换到模版    
                pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);


                string shou_hou_fu_wu_biao_qian = "";//替换分类标题
                // Same pattern as the list above, using the shfw path and OleDbHelper11.
                sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
                OleDbDataReader shou_hou_fu_wu_bq = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
                
                while (shou_hou_fu_wu_bq.Read())
                {
                    shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                    shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_bq["id"] + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_bq["biao_ti"].ToString(), 10) + "</a>";
                    shou_hou_fu_wu_biao_qian += "</div>";
                }
                shou_hou_fu_wu_bq.Close();
                shou_hou_fu_wu_bq.Dispose();
                shou_hou_fu_wu.OleDbHelper11.Close();

                //替换到模版    
                pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);



                string huo_qu_geng_xin_biao_qian = "";//替换分类标题
                // Same pattern, using the hqgx path and OleDbHelper12.
                sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
                OleDbDataReader huo_qu_geng_xin_bq = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
                
                while (huo_qu_geng_xin_bq.Read())
                {
                    huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";

                    huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_bq["id"] + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_bq["biao_ti"].ToString(), 10) + "</a>";


                    huo_qu_geng_xin_biao_qian += "</div>";
                }
                huo_qu_geng_xin_bq.Close();
                huo_qu_geng_xin_bq.Dispose();
                huo_qu_geng_xin.OleDbHelper12.Close();

                //替换到模版    
                pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);




                string guan_yu_wo_men_biao_qian = "";//替换分类标题
                // Same pattern, using the gywm path and OleDbHelper14.
                sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
                OleDbDataReader guan_yu_wo_men_bq = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
                
                while (guan_yu_wo_men_bq.Read())
                {
                    guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";

                    guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_bq["id"] + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_bq["biao_ti"].ToString(), 10) + "</a>";

                    guan_yu_wo_men_biao_qian += "</div>";
                }
                guan_yu_wo_men_bq.Close();
                guan_yu_wo_men_bq.Dispose();
                guan_yu_wo_men.OleDbHelper14.Close();

                //替换到模版    
                pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);




                //以下公共部分之所以这么写，是方便以后更换模版。
                //替换通用性网站二级导航菜单
                pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");
                //替换通用性网站二级导航图片
                pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");
                //替换当前位置
                pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("00"));
                //读取当前域名
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", Request.Url.Host);




                // The shared navigation replacements just above run last, so any of their
                // placeholders inside the panel files are covered too. The two link rows are
                // cleared, {$d_d_h_shang} gets ding_bu_dao_hang("00") and {$dang_qian_yu_ming}
                // gets the request's host name.
                break;
        }
        // For the empty xing_wei case this is the fully replaced page.
        return pageStr;
    }




}
