/*
 * Answers form posts with HTML fragments: the form field xing_wei picks between checking a value
 * ("yan_zheng") and fetching markup ("huo_qu"), w picks the specific check or fetch, and zhi
 * carries the input value. Checks either look for a user name, email or mobile number in the
 * yong_hu table or compare a code against the session, and return a red warning or an acceptance
 * message. Fetches read child rows for a parent id, or the five size slots of one product, and
 * build a select element or a list of links. Each database branch opens a reader through a helper
 * class and closes both reader and helper before it returns. Any unmatched xing_wei or w yields an
 * empty string.
 */
using System;
using System.Linq;

/// <summary>
/// Implements IRequiresSessionState so that Session is available to the verification-code check in
/// yan_zheng.
/// </summary>
public class zhu_ce_yan_zheng : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Exposes the HttpApplication that is serving the current request.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }
    
    /// <summary>
    /// Casts the request's profile to DefaultProfile, so a different configured profile type makes
    /// this getter throw InvalidCastException.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
        }
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil; null becomes an empty string.
    /// </summary>
    private static string zhuan_yi_zi_fu(string zhi)
    {
        return zhi == null ? "" : zhi.Replace("'", "''");
    }

    /// <summary>
    /// TryParse sets the result to 0 when parsing fails, so null or "12a" both give 0 and the query
    /// then asks for parent id 0. The result is always a plain integer, so it can be joined into
    /// SQL without quotes.
    /// </summary>
    private static int zhuan_shu_zi(string zhi)
    {
        int jie_guo;
        int.TryParse(zhi, out jie_guo);
        return jie_guo;
    }
    
    /// <summary>
    /// Reads w, xing_wei and zhi from the posted form, runs the matching branch, and returns the
    /// HTML or message text that branch built.
    /// </summary>
    public string yan_zheng()
    {
        string cao_zuo = Request.Form["w"];
        string xing_wei = Request.Form["xing_wei"];
        string zhi = Request.Form["zhi"];
        string sql = "";
        // The reply text; each case assigns it first, so a check that finds no clash breaks out of
        // the switch and returns this acceptance message.
        string huo_qu_de_zhi = "";
        if (xing_wei == "yan_zheng")
        {
            switch (cao_zuo)
            {
                case "yan_zheng_yong_hu_ming":
                    huo_qu_de_zhi = "此用户名可以注册";
                    // LIKE with wildcards on both sides only narrows the candidates; the loop
                    // below decides by exact case-insensitive equality, so input "ann" matching
                    // the stored "Joanna" does not count as taken.
                    sql = "select yong_hu_ming from [yong_hu] where yong_hu_ming like '%" + zhuan_yi_zi_fu(zhi) + "%'";
                    System.Data.OleDb.OleDbDataReader read_yong_hu_ming = yong_hu.OleDbHelper16.GetDataReader(sql);
                    while (read_yong_hu_ming.Read())
                    {
                        if (read_yong_hu_ming["yong_hu_ming"].ToString().ToLower() == zhi.ToLower())
                        {
                            // Reader and helper are closed before the early return, because the
                            // cleanup after the loop is skipped on this path.
                            read_yong_hu_ming.Close();
                            yong_hu.OleDbHelper16.Close();
                            return "<font color=red><strong>此用户名已经被注册</strong></font>";    
                        }                                                
                    }
                    read_yong_hu_ming.Close();
                    read_yong_hu_ming.Dispose();
                    yong_hu.OleDbHelper16.Close();
                break;
                case "yan_zheng_Email":
                    huo_qu_de_zhi = "此邮箱可以注册";
                    // Same narrow-then-compare lookup as the user name check, applied to the Email
                    // column.
                    sql = "select Email from [yong_hu] where Email like '%" + zhuan_yi_zi_fu(zhi) + "%'";
                    System.Data.OleDb.OleDbDataReader read_Email = yong_hu.OleDbHelper16.GetDataReader(sql);
                    while (read_Email.Read())
                    {
                        if (read_Email["Email"].ToString().ToLower() == zhi.ToLower())
                        {
                            read_Email.Close();
                            yong_hu.OleDbHelper16.Close();
                            return "<font color=red><strong>此邮箱已被注册</strong></font>";    
                        }                                                
                    }
                    read_Email.Close();
                    read_Email.Dispose();
                    yong_hu.OleDbHelper16.Close();
                break;
                case "yan_zheng_shou_ji":
                    huo_qu_de_zhi = "此手机号码可以注册";
                    // Same narrow-then-compare lookup again, applied to the shou_ji column.
                    sql = "select shou_ji from [yong_hu] where shou_ji like '%" + zhuan_yi_zi_fu(zhi) + "%'";
                    System.Data.OleDb.OleDbDataReader read_shou_ji = yong_hu.OleDbHelper16.GetDataReader(sql);
                    while (read_shou_ji.Read())
                    {                        
                        if (read_shou_ji["shou_ji"].ToString().ToLower() == zhi.ToLower())
                        {
                            read_shou_ji.Close();
                            yong_hu.OleDbHelper16.Close();
                            return "<font color=red><strong>此手机号码已被注册</strong></font>";    
                        }                                                
                    }
                    read_shou_ji.Close();
                    read_shou_ji.Dispose();
                    yong_hu.OleDbHelper16.Close();
                break;
                case "yan_zheng_yan_zheng_ma":
                    huo_qu_de_zhi = "验证码输入正确";
                    // The session value is compared with the lowercased input, so a match requires
                    // the stored code to be lowercase; a missing session entry also takes the
                    // failure branch.
                    if (Session["yan_zheng_ma"] == null || Session["yan_zheng_ma"].ToString() != zhi.ToLower())
                    {
                        return "<font color=red><strong>请输入正确的验证码</strong></font>";
                    }
                break;
            }
        }
        else if(xing_wei == "huo_qu") 
        {
            switch (cao_zuo)
            {
                case "huo_qu_zi_lei_cai_dan":
                    // Opens a select whose onchange calls rzi_lei; the empty-value option comes
                    // first so nothing is preselected.
                    huo_qu_de_zhi = "<select name=\"zi_lei\" id=\"zi_lei\" style=\"width:90px;margin:0 0 0 0;\"  onchange=\"rzi_lei(this);\">";
                    huo_qu_de_zhi += "<option value=\"\">请选择子类</option>";
                    // Lists the rows whose shang_ji_fen_lei_id equals the parsed parent id; option
                    // value is the row id and the text is fen_lei_ming.
                    sql = "select id,fen_lei_ming from [zi_lei] where shang_ji_fen_lei_id = " + zhuan_shu_zi(zhi);
                    System.Data.OleDb.OleDbDataReader read_huo_qu_zi_lei = zi_lei.OleDbHelper5.GetDataReader(sql);
                    while (read_huo_qu_zi_lei.Read())
                    {
                        huo_qu_de_zhi += "<option value=\"" + read_huo_qu_zi_lei["id"].ToString() + "\">" + read_huo_qu_zi_lei["fen_lei_ming"].ToString() + "</option>";
                    }
                    read_huo_qu_zi_lei.Close();
                    read_huo_qu_zi_lei.Dispose();
                    zi_lei.OleDbHelper5.Close();
                    huo_qu_de_zhi += "</select>";                   
                break;
                case "huo_qu_pin_pai_cai_dan":
                    huo_qu_de_zhi = "<select name=\"pin_pai\" id=\"pin_pai\" style=\"width:90px;margin:0 0 0 0;\"  onchange=\"rpin_pai(this);\">";
                    huo_qu_de_zhi += "<option value=\"\">请选择品牌</option>";
                    // Same child-list pattern as the zi_lei case, against the pin_pai table.
                    sql = "select id,fen_lei_ming from [pin_pai] where shang_ji_fen_lei_id = " + zhuan_shu_zi(zhi);
                    System.Data.OleDb.OleDbDataReader read_huo_qu_pin_pai = pin_pai.OleDbHelper6.GetDataReader(sql);
                    while (read_huo_qu_pin_pai.Read())
                    {
                        huo_qu_de_zhi += "<option value=\"" + read_huo_qu_pin_pai["id"].ToString() + "\">" + read_huo_qu_pin_pai["fen_lei_ming"].ToString() + "</option>";
                    }
                    read_huo_qu_pin_pai.Close();
                    read_huo_qu_pin_pai.Dispose();
                    pin_pai.OleDbHelper6.Close();
                    huo_qu_de_zhi += "</select>";                   
                break;
                case "huo_qu_gong_xiao_cai_dan":
                    huo_qu_de_zhi = "<select name=\"gong_xiao\" id=\"gong_xiao\" style=\"width:90px;margin:0 0 0 0;\"  onchange=\"rgong_xiao(this);\">";
                    huo_qu_de_zhi += "<option value=\"\">请选择功效</option>";
                    // Same child-list pattern, against the gong_xiao table.
                    sql = "select id,fen_lei_ming from [gong_xiao] where shang_ji_fen_lei_id = " + zhuan_shu_zi(zhi);
                    System.Data.OleDb.OleDbDataReader read_huo_qu_gong_xiao = gong_xiao.OleDbHelper7.GetDataReader(sql);
                    while (read_huo_qu_gong_xiao.Read())
                    {
                        huo_qu_de_zhi += "<option value=\"" + read_huo_qu_gong_xiao["id"].ToString() + "\">" + read_huo_qu_gong_xiao["fen_lei_ming"].ToString() + "</option>";
                    }
                    read_huo_qu_gong_xiao.Close();
                    read_huo_qu_gong_xiao.Dispose();
                    gong_xiao.OleDbHelper7.Close();
                    huo_qu_de_zhi += "</select>";                    
                break;
                case "huo_qu_chi_ma_cai_dan":                    
                    huo_qu_de_zhi = "<select name=\"chi_ma\" id=\"chi_ma\" style=\"width:150px;margin:0 0 0 0;\" onchange=\"rchi_ma(this);\">";

                    // Reads one product by id with its five size slots, each a label column
                    // chi_maN and a stock column chi_maN_zong_shu.
                    sql = "select top 1 chi_ma1,chi_ma1_zong_shu,chi_ma2,chi_ma2_zong_shu,chi_ma3,chi_ma3_zong_shu,chi_ma4,chi_ma4_zong_shu,chi_ma5,chi_ma5_zong_shu from [shang_pin] where id = " + zhuan_shu_zi(zhi);
                    System.Data.OleDb.OleDbDataReader read_huo_qu_chi_ma = shang_pin.OleDbHelper8.GetDataReader(sql);
                    if (read_huo_qu_chi_ma.Read())
                    {
                        // Counts usable slots and remembers the last one's position and stock;
                        // "10" and 1 remain only when no slot is usable.
                        int ke_xuan_chi_ma = 0;
                        int ke_xuan_chi_ma_yong_hu_id = 1;
                        string ke_xuan_chi_ma_ji_ge = "10";
                        // A slot is usable when its label is not "0". Example: labels S,0,0,0,0
                        // with stock 7 in slot 1 end with count 1, position 1, stock "7".
                        for (int wei_zhi_biao_shi = 1; wei_zhi_biao_shi < 6; wei_zhi_biao_shi++)
                        {
                            if (read_huo_qu_chi_ma["chi_ma" + wei_zhi_biao_shi].ToString() !="0")
                            {
                                ke_xuan_chi_ma_yong_hu_id = wei_zhi_biao_shi;
                                ke_xuan_chi_ma = ke_xuan_chi_ma + 1;
                                ke_xuan_chi_ma_ji_ge = read_huo_qu_chi_ma["chi_ma" + wei_zhi_biao_shi +"_zong_shu"].ToString();
                            }
                        }
                        // With zero or one usable slot a single 均码 option is written, valued
                        // "stock,position,均码", e.g. "7,1,均码".
                        if (ke_xuan_chi_ma < 2)
                        {
                            huo_qu_de_zhi += "<option value=\"" + ke_xuan_chi_ma_ji_ge + "," + ke_xuan_chi_ma_yong_hu_id + ",均码\">均码</option>"; 
                        }
                        else
                        {
                            string yi_man_mai_wan_le = "";
                            // With two or more slots a placeholder valued "0,0,请选择" comes first,
                            // keeping the same three-part value shape as the real options.
                            huo_qu_de_zhi += "<option value=\"0,0,请选择\"> - 请选择 - </option>";
                            for (int wei_zhi_biao_shi = 1; wei_zhi_biao_shi < 6; wei_zhi_biao_shi++)
                            {                            
                                yi_man_mai_wan_le = "";
                                // Stock is parsed for every slot, including ones skipped below;
                                // below 1 appends the 已售完 marker to that option's text.
                                if (Convert.ToInt32(read_huo_qu_chi_ma["chi_ma" + wei_zhi_biao_shi + "_zong_shu"].ToString()) < 1)
                                {
                                    yi_man_mai_wan_le = " - 已售完";
                                }
                                // Only usable slots get an option, valued "stock,position,label",
                                // e.g. "3,2,M".
                                if (read_huo_qu_chi_ma["chi_ma" + wei_zhi_biao_shi].ToString() != "0")
                                {
                                    huo_qu_de_zhi += "<option value=\"" + read_huo_qu_chi_ma["chi_ma" + wei_zhi_biao_shi + "_zong_shu"].ToString() + "," + wei_zhi_biao_shi + "," + read_huo_qu_chi_ma["chi_ma" + wei_zhi_biao_shi].ToString() + "\">" + read_huo_qu_chi_ma["chi_ma" + wei_zhi_biao_shi].ToString() + yi_man_mai_wan_le + "</option>";
                                }
                            }
                        }
                    }
                    // When no product row matches, the select is closed with no options.
                    read_huo_qu_chi_ma.Close();
                    read_huo_qu_chi_ma.Dispose();
                    shang_pin.OleDbHelper8.Close();
                    huo_qu_de_zhi += "</select>";   
                break;
                case "huo_qu_zhi_fu_zi_lei_cai_dan":
                    huo_qu_de_zhi = "<select name=\"zhi_fu_zi_lei\" id=\"zhi_fu_zi_lei\" style=\"width:90px;margin:0 0 0 6px;\"  onchange=\"rzhi_fu_zi_lei(this);\">";
                    // The placeholder is valued "0,0" to match the options' two-part
                    // "id,zhi_xing_wen_jian" value.
                    huo_qu_de_zhi += "<option value=\"0,0\">请选择</option>";
                    sql = "select id,qu_yu_ming,zhi_xing_wen_jian from [zhi_fu_fang_shi] where shang_ji_qu_yu_id = " + zhuan_shu_zi(zhi);
                    System.Data.OleDb.OleDbDataReader read_huo_qu_zhi_fu_zi_lei = zhi_fu_fang_shi.OleDbHelper20.GetDataReader(sql);
                    while (read_huo_qu_zhi_fu_zi_lei.Read())
                    {
                        huo_qu_de_zhi += "<option value=\"" + read_huo_qu_zhi_fu_zi_lei["id"].ToString() + "," + read_huo_qu_zhi_fu_zi_lei["zhi_xing_wen_jian"].ToString() + "\">" + read_huo_qu_zhi_fu_zi_lei["qu_yu_ming"].ToString() + "</option>";
                    }
                    read_huo_qu_zhi_fu_zi_lei.Close();
                    read_huo_qu_zhi_fu_zi_lei.Dispose();
                    zhi_fu_fang_shi.OleDbHelper20.Close();
                    huo_qu_de_zhi += "</select>";                    
                break;
                case "huo_qu_shou_jian_ren_xing_ming_cha_xun_jie_guo":
                    // Stays as the reply only when no name matches, since the first row overwrites
                    // it.
                    huo_qu_de_zhi ="<a href='#' >没有找到与此关键词匹配的用户姓名</a>";
                    int shu_liang = 30;
                    // jia_shu starts equal to shu_liang, so only the first row replaces the
                    // placeholder; each row decrements it and later rows append.
                    int jia_shu = shu_liang;
                    // At most 30 users whose xing_ming contains the escaped input are returned.
                    sql = "select top " + shu_liang + " id,xing_ming,shou_ji from [yong_hu] where xing_ming like '%" + zhuan_yi_zi_fu(zhi) + "%'";
                    System.Data.OleDb.OleDbDataReader read_huo_qu_ming_zi = zi_lei.OleDbHelper5.GetDataReader(sql);
                    while (read_huo_qu_ming_zi.Read())
                    {
                        if (jia_shu == shu_liang)
                        {
                            // The name inside onClick is JavaScript-string encoded and then
                            // HTML-attribute encoded, because it sits in a JS string inside an
                            // attribute; the visible name and phone are HTML encoded.
                            huo_qu_de_zhi = "<a href='#' onClick=\"jiang_zhi_bao_cun_dao_wen_ben_kuang('" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(read_huo_qu_ming_zi["xing_ming"].ToString())) + "','" + read_huo_qu_ming_zi["id"].ToString() + "')\">" + System.Web.HttpUtility.HtmlEncode(read_huo_qu_ming_zi["xing_ming"].ToString()) + " 手机号码： " + System.Web.HttpUtility.HtmlEncode(read_huo_qu_ming_zi["shou_ji"].ToString()) + "</a><br>";
                        }
                        else
                        {
                            huo_qu_de_zhi += "<a href='#' onClick=\"jiang_zhi_bao_cun_dao_wen_ben_kuang('" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(read_huo_qu_ming_zi["xing_ming"].ToString())) + "','" + read_huo_qu_ming_zi["id"].ToString() + "')\">" + System.Web.HttpUtility.HtmlEncode(read_huo_qu_ming_zi["xing_ming"].ToString()) + " 手机号码： " + System.Web.HttpUtility.HtmlEncode(read_huo_qu_ming_zi["shou_ji"].ToString()) + "</a><br>";
                        }
                        jia_shu--;
                    }
                    read_huo_qu_ming_zi.Close();
                    read_huo_qu_ming_zi.Dispose();
                    zi_lei.OleDbHelper5.Close();
                break;
            }
        }               
        // Reached after every branch that did not return early, including unmatched xing_wei or w,
        // which leave the empty string.
        return huo_qu_de_zhi;        
    }
}
