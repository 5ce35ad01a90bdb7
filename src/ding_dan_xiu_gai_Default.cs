/*
 * Serves an admin order-edit page and saves its form: zhu_han_shu first requires an admin login,
 * then reads the action value xing_wei and normalizes the order id and the return URL. With an
 * empty action it fills an HTML template from the order's [ding_dan] row and the buyer's [yong_hu]
 * row. With "ti_jiao" it checks the customer review length and writes the posted fields into the
 * [er_shou_fang] row that has the order's id. Every result is HTML text, either the filled page or
 * script plus a meta refresh that redirects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
public partial class ding_dan_xiu_gai_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    #region 声明
    public string _yong_hu_id;
    /// <summary>
    /// Casts Context.Profile to DefaultProfile on each access.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Holds the page output; only the empty-action case fills it, so any other action that reaches
    /// the end returns "".
    /// </summary>
    string pageStr = string.Empty;
    public string yong_hu_id
    {
        //返回值 用于设置值
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }
    #endregion

    /// <summary>
    /// Doubles single quotes so a value fits inside a quoted SQL literal, e.g. O'Neil becomes
    /// O''Neil; null becomes "".
    /// </summary>
    private static string zhuan_yi(string zhi)
    {
        return zhi == null ? "" : zhi.Replace("'", "''");
    }

    public string zhu_han_shu()
    {
        #region 初始化
        // Without the "已登陆" state it returns only a refresh to the admin login page, so nothing
        // below runs.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }
        string xing_wei = get_url_or_form_zhi("xing_wei", "");

        string sql = "";
        // This action value calls lian_xi_zong_bu and returns an empty string, bypassing the order
        // handling.
        if (xing_wei == "fg3hh4uherhej")
        {
            lian_xi_zong_bu();
            return "";
        }
        string ding_dan_id = get_url_or_form_zhi("ding_dan_id", "0");
        int ding_dan_shu;
        // Any id that is not an integer, e.g. "12a", becomes "0", so only digits reach the
        // unquoted SQL id comparisons below.
        if (!int.TryParse(ding_dan_id, out ding_dan_shu))
        {
            ding_dan_id = "0";
        }
        Uri fan_hui;
        // The fan_hui_url value is resolved against the current request URL and only its path and
        // query are kept, with leading slashes trimmed and one "/" added, so "//x.com/a?b=1"
        // yields "/a?b=1"; if resolution fails the current path is used; the result is
        // attribute-encoded because it goes into markup.
        string fan_hui_url = System.Web.HttpUtility.HtmlAttributeEncode(Uri.TryCreate(Request.Url, get_url_or_form_zhi("fan_hui_url", "0"), out fan_hui) ? "/" + fan_hui.PathAndQuery.TrimStart('/') : Request.Url.AbsolutePath); //只回到本站的页面, 不以//开头
        DateTime nowTime = System.DateTime.Now;
        #endregion

        switch (xing_wei)
        {
            case "":
                pageStr = fo.readOneFile(@"\admin\shang_pin\ding_dan_xiu_gai\", "Default1.html");
                #region 模板替换
                string xia_dan_shi_jian = "";
                string jin_e = "";
                string ding_gou_ren = "";
                string zhuang_tai = "";
                string zhi_fu = "";
                string xu_lie_hao = "";
                string zhi_fu_da_lei = "";
                string zhi_fu_zi_lei = "";
                string di_da_cheng_shi = "";
                // This local hides the class property of the same name, so the property is not set
                // here.
                string yong_hu_id = "";
                sql = "select xia_dan_shi_jian,yong_hu_id,jin_e,zhuang_tai,zhi_fu,xu_lie_hao,zhi_fu_da_lei,zhi_fu_zi_lei,di_da_cheng_shi from [ding_dan] where id = " + ding_dan_id + " order by id desc";
                System.Data.OleDb.OleDbDataReader ding_dan_read = ding_dan.OleDbHelper21.GetDataReader(sql);
                // Only the first row is read; with no matching order every field stays "" and the
                // template gets blanks.
                if (ding_dan_read.Read())
                {
                    xia_dan_shi_jian = ding_dan_read["xia_dan_shi_jian"].ToString();
                    yong_hu_id = ding_dan_read["yong_hu_id"].ToString();
                    jin_e = ding_dan_read["jin_e"].ToString();
                    zhuang_tai = ding_dan_read["zhuang_tai"].ToString();
                    zhi_fu = ding_dan_read["zhi_fu"].ToString();
                    xu_lie_hao = ding_dan_read["xu_lie_hao"].ToString();
                    zhi_fu_da_lei = ding_dan_read["zhi_fu_da_lei"].ToString();
                    zhi_fu_zi_lei = ding_dan_read["zhi_fu_zi_lei"].ToString();
                    di_da_cheng_shi = ding_dan_read["di_da_cheng_shi"].ToString();
                }
                ding_dan_read.Close();
                ding_dan_read.Dispose();
                ding_dan.OleDbHelper21.Close();

                pageStr = pageStr.Replace("{$xia_dan_shi_jian}", xia_dan_shi_jian);
                pageStr = pageStr.Replace("{$jin_e}", jin_e);

                //订购人
                sql = "select id,xing_ming from [yong_hu] where id = " + zhi_liu_shu_zi(yong_hu_id);
                // The user query uses the yong_hu_id taken from the order row, passed through
                // zhi_liu_shu_zi.
                System.Data.OleDb.OleDbDataReader yong_hu_read = yong_hu.OleDbHelper16.GetDataReader(sql);
                if (yong_hu_read.Read())
                {
                    // The full name is attribute-encoded for the title, while the link text is
                    // ti_qu_zi_fu of the name with 4 and then HTML-encoded.
                    ding_gou_ren = "<a target=\"_blank\" href=\"../../../../../admin/hui_yuan/yong_hu_zi_liao/?id=" + yong_hu_read["id"].ToString() + "\" title=\"发布人" + System.Web.HttpUtility.HtmlAttributeEncode(yong_hu_read["xing_ming"].ToString()) +
                    "\" target=\"_blank\">" + System.Web.HttpUtility.HtmlEncode(ti_qu_zi_fu(yong_hu_read["xing_ming"].ToString(), 4)) + "</a>";
                }
                yong_hu_read.Close();
                yong_hu_read.Dispose();
                yong_hu.OleDbHelper16.Close();
 
                pageStr = pageStr.Replace("{$ding_gou_ren}", ding_gou_ren);
                // Status values "0" to "3" map to placeholders {$dd_zhuang_tai1} to
                // {$dd_zhuang_tai4}; status "2" marks {$dd_zhuang_tai3} selected and blanks the
                // rest, so every placeholder is replaced.
                string[] dd_zhuang_tai = { "0", "1", "2", "3" };
                for (int i = 0; i < dd_zhuang_tai.Length; i++)
                {
                    if (dd_zhuang_tai[i].Trim() == zhuang_tai.Trim())
                    {
                        pageStr = pageStr.Replace("{$dd_zhuang_tai" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$dd_zhuang_tai" + (i + 1) + "}", "");
                    }
                }
                // Same scheme for payment: "0" goes to {$zhi_fu1}, "1" to {$zhi_fu2}.
                string[] zhi_fu_str = new string[] { "0", "1" };
                for (int i = 0; i < zhi_fu_str.Length; i++)
                {
                    if (zhi_fu_str[i].Trim() == zhi_fu.Trim())
                    {
                        pageStr = pageStr.Replace("{$zhi_fu" + (i + 1) + "}", "selected=\"selected\"");
                    }
                    else
                    {
                        pageStr = pageStr.Replace("{$zhi_fu" + (i + 1) + "}", "");
                    }
                }
                pageStr = pageStr.Replace("{$xu_lie_hao}", xu_lie_hao);
 
                // Category and subcategory names are joined with " - ".
                pageStr = pageStr.Replace("{$zhi_fu_fang_shi}", zhi_fu_fang_shi_ming(zhi_fu_da_lei) + " - " + zhi_fu_fang_shi_ming(zhi_fu_zi_lei));
                pageStr = pageStr.Replace("{$di_da_cheng_shi}", di_da_cheng_shi);
                pageStr = pageStr.Replace("{$fan_hui_url}", fan_hui_url);

                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);

                #endregion
                break;
            case "ti_jiao":

                #region 设置参数 
                string cheng_jiao_jia = get_url_or_form_zhi("cheng_jiao_jia", "0");
 
                string mian_ji = get_url_or_form_zhi("mian_ji", "0");
                string shi = get_url_or_form_zhi("shi", "0");
                string ting = get_url_or_form_zhi("ting", "0");
                string wei = get_url_or_form_zhi("wei", "0");
                string chu = get_url_or_form_zhi("chu", "0");
                string xiao_qu_ming = get_url_or_form_zhi("xiao_qu_ming", "0");
                string xiao_qu_di_zhi = get_url_or_form_zhi("xiao_qu_di_zhi", "0");

                string kh_xing_ming = get_url_or_form_zhi("kh_xing_ming", "0");
                string kh_dian_hua = get_url_or_form_zhi("kh_dian_hua", "0");
                string kh_ping_jia = get_url_or_form_zhi("kh_ping_jia", "0");
                // A missing review defaults to "0", which is 1 character long, so it is rejected
                // too; the rejection redirects to lai_yuan_ye() and nothing is written.
                if (kh_ping_jia.Length < 10)
                {
                    return "<script> alert('客户评价不能少于10个字符(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
                }
 
                // Each text value passes through zhuan_yi and missing fields are stored as "0";
                // shi_fou_cheng_jiao is always set to '1', and the id is the integer-checked order
                // id.
                sql = "update [er_shou_fang] set xiao_qu_di_zhi = '" + zhuan_yi(xiao_qu_di_zhi) + "',xiao_qu_ming = '" + zhuan_yi(xiao_qu_ming) + "',chu = '" + zhuan_yi(chu) + "',wei = '" + zhuan_yi(wei) + "',ting = '" + zhuan_yi(ting) + "',shi = '" + zhuan_yi(shi) + "',mian_ji = '" + zhuan_yi(mian_ji) + "',shi_fou_cheng_jiao = '1',cheng_jiao_jia = '" + zhuan_yi(cheng_jiao_jia) + "',kh_xing_ming = '" + zhuan_yi(kh_xing_ming) + "',kh_dian_hua = '" + zhuan_yi(kh_dian_hua) + "',kh_ping_jia = '" + zhuan_yi(kh_ping_jia) + "' where id = " + ding_dan_id;
                ding_dan.OleDbHelper21.ExecuteCmd(sql);
                ding_dan.OleDbHelper21.Close();

                // After the update it shows a success alert and refreshes to the normalized return
                // URL.
                return "<script> alert('成功信息修改成功(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + fan_hui_url + "'>";
                #endregion

        }

        return pageStr;
    }
}
