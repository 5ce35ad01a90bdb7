/*
 * Renders a back-office detail page for a single row of the dian_ping table, or saves a reply to
 * that row, depending on the xing_wei request value. dian_ping_xiang_qing first checks the
 * back-office login. It then fills an HTML template's {$...} placeholders from the row and its
 * author's yong_hu record, and moves the row's zhuang_tai from "0" to "1" on first view. The reply
 * action writes hui_fu and sets zhuang_tai to "2". The filter values stored by the display branch
 * are later read by zhi_zuo_url to rebuild the page's query string.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public class dian_ping_xiang_qing_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Loads the HTML template from disk in the display branch.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Holds the template while its placeholders are replaced. It starts empty, so an unrecognised
    /// xing_wei returns an empty string.
    /// </summary>
    private string pageStr = string.Empty;
    #region  声明共用变量
    /// <summary>
    /// Backing fields for the public properties below. The filter values are written by the display
    /// branch of dian_ping_xiang_qing and read by zhi_zuo_url.
    /// </summary>
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _shuo_ming;
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _id;
    public string _guan_jian_ci;
    public string _fen_lei;
    #endregion

    #region  || 成员属性 ||
    /// <summary>
    /// Casts the request's profile to the default profile type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }

    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }

    public string yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }

    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }

    public string zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }

    public string fang_xing
    {
        get { return _fang_xing; }
        set { _fang_xing = value; }
    }

    public string shou_jia
    {
        get { return _shou_jia; }
        set { _shou_jia = value; }
    }

    public string id
    {
        get { return _id; }
        set { _id = value; }
    }

    public string guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }

    public string fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }


    #endregion
    #region  || 发表点评回复显示 ||   用于会员
    /// <summary>
    /// Returns the markup for the whole response: a redirect, the filled template, or a script that
    /// closes the window after saving.
    /// </summary>
    public string dian_ping_xiang_qing()
    {

        // Without the expected login state, the caller gets a meta-refresh tag to the admin login
        // page instead of any page content.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../admin/deng_lu.aspx'>";
        }

        // The query string wins over the form. An empty result selects the display branch.
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if (xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }

        string sql = "";

        // The id is read with "0" as its fallback.
        id = get_url_or_form_zhi("id", "0");

        long id_shu_zi;
        // Anything that does not parse as a long becomes "0" before it is concatenated into SQL.
        // For example, "12a" becomes "0".
        if (!long.TryParse(id, out id_shu_zi))
        {
            id = "0";
        }


        switch (xing_wei)
        {
            case "":
                // Each filter uses "0" to mean unset, and zhi_zuo_url leaves out any filter still
                // equal to "0".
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


                string guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                // The search box's placeholder text is treated the same as an empty keyword.
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
                {
                    guan_jian_ci = "0";
                }
                this.guan_jian_ci = guan_jian_ci;



                // Defaults to "1" rather than "0", so zhi_zuo_url carries fen_lei in its links
                // even when none was given.
                string fen_lei = Request.QueryString["fen_lei"];
                if (fen_lei == "" || fen_lei == null)
                {
                    fen_lei = "1";
                }
                this.fen_lei = fen_lei;


                ping_dao_ming = "会员后台管理";
                string fenye = "";
                string where = "";

                where = " where shi_fou_shang_chu = 1 and fa_bu_yong_hu_id = " + yong_hu_id;

                if (zu_jin != "0" && zu_jin.Contains("-"))
                {
                    fenye = fenye + where + " and zu_jin > " + zu_jin.Split('-')[0] + " and zu_jin < " + zu_jin.Split('-')[1] + "";
                    where = "";
                }

                if (fang_xing != "0")
                {
                    if (fang_xing == "6")
                    {
                        fenye = fenye + where + " and shi >= " + fang_xing;
                    }
                    else
                    {
                        fenye = fenye + where + " and shi = " + fang_xing;
                    }

                    where = "";
                }

                if (shou_jia != "0" && shou_jia.Contains("-"))
                {
                    fenye = fenye + where + " and shou_jia > " + shou_jia.Split('-')[0] + " and shou_jia < " + shou_jia.Split('-')[1] + "";
                    where = "";
                }

                if (fenye == "")
                {
                    fenye = where;
                }



                // Placeholders in this template are replaced one by one below. Any placeholder
                // without a matching Replace call stays in the output.
                pageStr = fo.readOneFile("\\admin\\jiao_liu\\dian_ping_xiang_qing\\", "dian_ping_xiang_qing.html");



                string zhuang_tai = "";

                // Fetches at most the single row with this id.
                sql = "select id,nei_rong,hui_fu,yong_hu_id,Time,zhuang_tai from [dian_ping] where id = " + id + " order by id desc";

                //define dian_ping_du
                OleDbDataReader dian_ping_du = dian_ping.OleDbHelper15.GetDataReader(sql);
                // When no row matches, the row placeholders stay unreplaced and zhuang_tai stays
                // "", so no status update happens below.
                if (dian_ping_du.Read())
                {
                    pageStr = pageStr.Replace("{$id}", dian_ping_du["id"].ToString());
                    // Text fields are passed through huan_yuan_te_shu_fu_hao before insertion, but
                    // id and Time are inserted as-is.
                    pageStr = pageStr.Replace("{$nei_rong}", huan_yuan_te_shu_fu_hao(dian_ping_du["nei_rong"].ToString()));
                    pageStr = pageStr.Replace("{$hui_fu}", huan_yuan_te_shu_fu_hao(dian_ping_du["hui_fu"].ToString()));

                    zhuang_tai = dian_ping_du["zhuang_tai"].ToString();

                    // Overwrites the yong_hu_id field with the row's author. The button choice
                    // below depends on this value.
                    yong_hu_id = dian_ping_du["yong_hu_id"].ToString();
                    pageStr = pageStr.Replace("{$yong_hu_id}", yong_hu_id);

                    // Looks up the author's name with a second reader, which is closed before the
                    // outer reader.
                    string sql2 = "select xing_ming from [yong_hu] where id = " + dian_ping_du["yong_hu_id"].ToString();
                    OleDbDataReader yong_hu_du = yong_hu.OleDbHelper16.GetDataReader(sql2);

                    if (yong_hu_du.Read())
                    {

                        pageStr = pageStr.Replace("{$xing_ming}", yong_hu_du["xing_ming"].ToString());
                    }
                    else
                    {
                        // A missing user record blanks the name instead of leaving the
                        // placeholder.
                        pageStr = pageStr.Replace("{$xing_ming}", "");

                    }
                    yong_hu_du.Close();
                    yong_hu_du.Dispose();
                    yong_hu.OleDbHelper16.Close();


                    pageStr = pageStr.Replace("{$Time}", dian_ping_du["Time"].ToString());



                }
                // The reader and helper are closed here, before the update reuses the same helper.
                dian_ping_du.Close();
                dian_ping_du.Dispose();
                dian_ping.OleDbHelper15.Close();
                //关闭对象

                if (zhuang_tai == "0")
                {
                    // The first view of an unread row (status "0") marks it as "1". Rows already
                    // at "1" or "2" are left unchanged.
                    sql = "update [dian_ping] set zhuang_tai = '1' where id = " + id + "  ";
                    dian_ping.OleDbHelper15.ExecuteCmd(sql);
                    dian_ping.OleDbHelper15.Close();
                }



                // Status "2" is the value written by the reply action. In that case, or when there
                // is no author, the reply button gets a different label. The close button is the
                // same in both cases.
                if (yong_hu_id == "" || yong_hu_id == "0" || zhuang_tai == "2")
                {
                    pageStr = pageStr.Replace("{$guang_bi_an_niu}", "<input type=\"button\" name=\"button\" value=\" 关闭 \" onClick=\"return guang_bi_chuang_kou();\" class=sub>");
                    pageStr = pageStr.Replace("{$hui_fu_an_niu}", "<input type=\"button\" name=\"button\" value=\" 修改回复内容 \" onClick=\"return TestBlack();\" class=sub>");
                }
                else
                {
                    pageStr = pageStr.Replace("{$guang_bi_an_niu}", "<input type=\"button\" name=\"button\" value=\" 关闭 \" onClick=\"return guang_bi_chuang_kou();\" class=sub>");
                    pageStr = pageStr.Replace("{$hui_fu_an_niu}", "<input type=\"button\" name=\"button\" value=\" 回复点评 \" onClick=\"return TestBlack();\" class=sub>");
                }




                // The host comes from the current request's URL.
                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
                break;
            case "ti_jiao_hui_fu":
                yong_hu_id = Request.QueryString["yong_hu_id"];
                // A missing Content field is saved as an empty reply.
                string Content = Request.Form["Content"];
                if (Content == null)
                {
                    Content = "";
                }
                // Doubles single quotes so the text fits inside the SQL string literal. For
                // example, it's becomes it''s.
                Content = Content.Replace("'", "''");
                // Saves the reply and sets zhuang_tai to "2", which the display branch then reads
                // as already replied.
                sql = "update [dian_ping] set hui_fu = '" + Content + "',zhuang_tai = '2' where id = " + id;
                dian_ping.OleDbHelper15.ExecuteCmd(sql);
                dian_ping.OleDbHelper15.Close();


                // Returns a script that shows an alert and closes the window after 100 ms, instead
                // of returning the template.
                return "<script> alert('回复成功 ！'); </script><body onload=\"setTimeout('self.close();',100)\">";
        }


        // Returns the filled template, or an empty string when xing_wei matched no case.
        return pageStr;
    }
    #endregion

    #region 制作当前页面的URL链接
    /// <summary>
    /// Builds a query string from the current filters, with the parameter named by
    /// dang_qian_biao_qian set to zhi. For example, with ("ye", "3"), zu_jin "1000-2000", fen_lei
    /// "1" and the other filters at "0", the result is "?zu_jin=1000-2000&amp;fen_lei=1&amp;ye=3".
    /// </summary>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        string url = "?";

        //生成其它参数链接
        string fen_ge_fu = "";
        // Each stored filter is carried over unless it is the parameter being replaced, or its
        // value is "0".
        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url += fen_ge_fu + "zu_jin=" + zu_jin + "";
            fen_ge_fu = "&";
        }

        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            url += fen_ge_fu + "fang_xing=" + fang_xing + "";
            fen_ge_fu = "&";
        }

        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            url += fen_ge_fu + "shou_jia=" + shou_jia + "";
            fen_ge_fu = "&";
        }


        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            url += fen_ge_fu + "guan_jian_ci2=" + guan_jian_ci + "";
            fen_ge_fu = "&";
        }


        // There is no later branch that appends fen_lei, so passing "fen_lei" as
        // dang_qian_biao_qian leaves it out of the URL altogether.
        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            url += fen_ge_fu + "fen_lei=" + fen_lei + "";
            fen_ge_fu = "&";
        }

        // The replaced parameter is appended last, after every carried-over one. fen_ge_fu ensures
        // only the first parameter follows "?" directly.
        if (dang_qian_biao_qian == "ye")
        {
            url += fen_ge_fu + "ye=" + zhi + "";
            fen_ge_fu = "&";
        }

        if (dang_qian_biao_qian == "zu_jin")
        {
            url += fen_ge_fu + "zu_jin=" + zhi + "";
            fen_ge_fu = "&";
        }

        if (dang_qian_biao_qian == "fang_xing")
        {
            url += fen_ge_fu + "fang_xing=" + zhi + "";
            fen_ge_fu = "&";
        }

        if (dang_qian_biao_qian == "shou_jia")
        {
            url += fen_ge_fu + "shou_jia=" + zhi + "";
            fen_ge_fu = "&";
        }

        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            url += fen_ge_fu + "guan_jian_ci2=" + zhi + "";
            fen_ge_fu = "&";
        }

        // If no parameter was added, the result is just "?".
        return url;
    }
    #endregion
}
