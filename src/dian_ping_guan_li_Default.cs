using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class dian_ping_guan_li_Default : PublicClass
{
    public string _wang_zhan_ming;

    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }

    public string _ping_dao_ming;

    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }

    public string _yong_hu_id;

    public string yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }

    //判断部分的变量
    public string _biao_ti;

    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }

    public string _shuo_ming;

    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }

    public string _zu_jin;

    public string zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }

    public string _fang_xing;

    public string fang_xing
    {
        get { return _fang_xing; }
        set { _fang_xing = value; }
    }

    public string _shou_jia;

    public string shou_jia
    {
        get { return _shou_jia; }
        set { _shou_jia = value; }
    }

    public string _guan_jian_ci;

    public string guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }

    public string _fen_lei;

    public string fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }


    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;

    public string dian_ping_guan_li()
    {
        // Only a back-end ("hou_tai") login may view or delete entries; anyone else is sent to the
        // admin login page.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆") //判断是否登陆
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../admin/deng_lu.aspx'>";
        }

        string xing_wei = get_url_or_form_zhi("xing_wei", "");
        if (xing_wei == "fg3hh4uherhej")
        {
            // This action value calls lian_xi_zong_bu and returns an empty page without reaching
            // the switch.
            lian_xi_zong_bu();
            return "";
        }

        string _sql = "";
        string _zhi = "";
        int shan_chu_shu = 0;

        switch (xing_wei)
        {
            case "":
                zu_jin = Request.QueryString["zu_jin"];
                // "0" marks a filter as absent for zhi_zuo_url.
                if (zu_jin == "" || zu_jin == null) { zu_jin = "0"; }

                fang_xing = Request.QueryString["fang_xing"];
                if (fang_xing == "" || fang_xing == null) { fang_xing = "0"; }

                shou_jia = Request.QueryString["shou_jia"];
                if (shou_jia == "" || shou_jia == null) { shou_jia = "0"; }

                guan_jian_ci = Request.QueryString["guan_jian_ci2"];
                // The search box's hint text counts as no keyword.
                if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词") { guan_jian_ci = "0"; }

                fen_lei = Request.QueryString["fen_lei"];
                // fen_lei defaults to "1", not "0", so zhi_zuo_url always carries it into pager
                // links.
                if (fen_lei == "" || fen_lei == null) { fen_lei = "1"; }

                ping_dao_ming = "会员后台管理";
                string shai_xuan_sql = "";
                string tong_yong_sql = "";
                string di2_fu_fen_sql = "";

                tong_yong_sql = "";

                tong_yong_sql = di2_fu_fen_sql;

                // All three strings stay empty here, so the query below has no where clause.
                if (shai_xuan_sql == "") { shai_xuan_sql += tong_yong_sql; }


                pageStr = fo.readOneFile("\\admin\\jiao_liu\\dian_ping_guan_li\\", "lie_biao.html");

                string _xin_xi = "";

                //查询信息部分开始：varchar nvarchar text int datetime

                //获得URL变量
                _sql = dang_qian_ye_ma(Request.QueryString["ye"]);
                // _dang_qian_ye is taken before the fallback below, so it can differ from _ye: "0"
                // gives 0 here but 1 for _ye.
                int _dang_qian_ye = Convert.ToInt32(_sql);

                if (_sql == "" || _sql == null || _sql == "0")
                {
                    _sql = "1";
                }

                int _ye = Convert.ToInt32(_sql);
                int _mei_ye_zuida_xian_shi = 10; //决定了每页显示的信息的数量

                // Example: page 3 with 10 per page starts at row 20.
                int _qi_shi_shu_zi = (_ye - 1) * _mei_ye_zuida_xian_shi;

                //获得数据库数据
                _sql = "select top 666 id,nei_rong,hui_fu,Time,yong_hu_id,zhuang_tai from [dian_ping]" + shai_xuan_sql + " order by id desc";
                // Only the newest 666 rows are loaded, so at most 67 pages of 10 are reachable.
                DataTable _dt = dian_ping.OleDbHelper15.GetDataSet(_sql).Tables[0];

                //本句必须保留,用来判断是否创建分页条
                int _zong_shu = _dt.Rows.Count;

                //确认最终的循环次数
                int _zhong_zhi;
                // This clamps the last page. With 25 rows, page 3 shows rows 20 to 24; a page past
                // the end leaves the loop empty.
                if (_qi_shi_shu_zi + _mei_ye_zuida_xian_shi > _dt.Rows.Count)
                {
                    _zhong_zhi = _dt.Rows.Count;
                }
                else
                {
                    _zhong_zhi = _qi_shi_shu_zi + _mei_ye_zuida_xian_shi;
                }

                _xin_xi += "<table width=\"70%\">";
                // Checkbox numbering restarts at 1 on each page, giving xuan_ze1 to xuan_ze10.
                // These match the ten fields the delete case reads, so the page size and that loop
                // bound must change together.
                int hang_shu = 1;
                string yong_hu_xing_ming = "";

                string zhuang_tai = "";
                for (int i = _qi_shi_shu_zi; i < _zhong_zhi; i++)
                {
                    // This runs one user lookup per displayed row.
                    _sql = "select xing_ming from [yong_hu] where id = " + _dt.Rows[i]["yong_hu_id"].ToString();
                    OleDbDataReader _dr = yong_hu.OleDbHelper16.GetDataReader(_sql);
                    if (_dr.Read())
                    {
                        yong_hu_xing_ming = _dr["xing_ming"].ToString();
                    }

                    _dr.Close();
                    _dr.Dispose();
                    yong_hu.OleDbHelper16.Close();

                    // Status codes: 0 unread, 1 read, 2 replied.
                    if (_dt.Rows[i]["zhuang_tai"].ToString() == "0")
                    {
                        zhuang_tai = "未查阅";

                    }
                    else if (_dt.Rows[i]["zhuang_tai"].ToString() == "1")
                    {
                        zhuang_tai = "已查阅";

                    }
                    else if (_dt.Rows[i]["zhuang_tai"].ToString() == "2")
                    {
                        zhuang_tai = "已回复";
                    }

                    _xin_xi += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";

                    _xin_xi += "<div class=\"fygl_xin_xi_hang\">";

                    _xin_xi += "<div class=\"fygl_zhan_shi_tu2\">";
                    _xin_xi += HttpUtility.HtmlEncode(yong_hu_xing_ming) + "</div>";

                    // The title attribute holds the full encoded text; the visible link shows at
                    // most 19 characters.
                    _xin_xi += "<div class=\"fygl_nei_rong2\"><a target=\"_blank\" href=\"../../../admin/jiao_liu/dian_ping_xiang_qing/?id=" + _dt.Rows[i]["id"].ToString() + "\" title=\"" + HttpUtility.HtmlAttributeEncode(_dt.Rows[i]["nei_rong"].ToString()) + "\">" + HttpUtility.HtmlEncode(ti_qu_zi_fu(_dt.Rows[i]["nei_rong"].ToString(), 19)) + "</a>";
                    _xin_xi += "</div>";

                    _xin_xi += "<div class=\"fygl_ren_qi\">" + zhuang_tai + "</div>";
                    _xin_xi += "<div class=\"fygl_gen_xin_shi_jian2\">" + _dt.Rows[i]["Time"].ToString() + "</div>";

                    //这里的ID是查询的具体信息表中的ID 必须保留
                    _xin_xi += "<div class=\"fygl_xuan_zhe_kuang2\">";
                    _xin_xi += "<input name=\"xuan_ze" + hang_shu + "\" type=\"checkbox\" id=\"xuan_ze" + hang_shu + "\" value=\"" + _dt.Rows[i]["id"].ToString() + "\" />";
                    _xin_xi += "</div>";
                    _xin_xi += "<div class=\"fygl_x_x_h_ge\"></div>";
                    _xin_xi += "</div>";

                    hang_shu++;

                    _xin_xi += "</td></tr>";
                }

                _dt.Dispose();
                dian_ping.OleDbHelper15.Close();

                _xin_xi += "</table>";

                //信息数量超过每页显示数量时才创建分页条
                if (_zong_shu > _mei_ye_zuida_xian_shi)
                {
                    _xin_xi += "<div class=\"l_b_h_fen_ye\">";

                    // The URL keeps the current filters, and "{$di_ji_ye}" stays in it as the slot
                    // for the page number.
                    _xin_xi += fen_ye_lan(_dang_qian_ye, _mei_ye_zuida_xian_shi, _zong_shu, zhi_zuo_url("ye", "{$di_ji_ye}"), 7);
                    _xin_xi += "</div>";
                }

                //查询信息部分结束


                //********************替换部分参数开始*************************

                pageStr = pageStr.Replace("{$xin_xi_fen_ye}", _xin_xi);

                pageStr = pageStr.Replace("{$dang_qian_yu_ming}", HttpContext.Current.Request.Url.Host);

                //********************替换部分参数结束*************************
                break;
            case "shang_chu":

                // Only ids that parse as integers are added, joined as "where id = a or id = b".
                _sql = "delete from [dian_ping]";

                for (int i = 0; i < 10; i++)
                {
                    _zhi = Request.Form["xuan_ze" + (i + 1).ToString()];
                    if (_zhi == "" || _zhi == null) { _zhi = "0"; }
                    int _id;
                    if (!int.TryParse(_zhi, out _id)) { _zhi = "0"; }
                    if (_zhi != "0")
                    {
                        shan_chu_shu++;

                        if (shan_chu_shu == 1)
                        {
                            _sql = _sql + " where id = " + _zhi;
                        }
                        else
                        {
                            _sql = _sql + " or id = " + _zhi;
                        }
                    }
                }

                // With no valid ids the delete is never run, so the unfiltered statement cannot
                // execute.
                if (shan_chu_shu != 0) { dian_ping.OleDbHelper15.ExecuteCmd(_sql); dian_ping.OleDbHelper15.Close(); }

                return "<script> alert('成功删除" + shan_chu_shu + "条信息(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
            default:
                break;
        }

        return pageStr;
    }

    //自动拼接在分页条下面还原搜索条件或其他条件的方法,通用
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // This rebuilds the query string from the current filters, skipping any that are "0" and
        // the one named by dang_qian_biao_qian, then appends that one with zhi. For example,
        // ("ye", "{$di_ji_ye}") with only fen_lei "1" gives "?fen_lei=1&ye={$di_ji_ye}".
        string hou_zhui = "?";
        string fu_hao = "";

        if (dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            hou_zhui += fu_hao + "zu_jin=" + HttpUtility.UrlEncode(zu_jin);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            hou_zhui += fu_hao + "fang_xing=" + HttpUtility.UrlEncode(fang_xing);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            hou_zhui += fu_hao + "shou_jia=" + HttpUtility.UrlEncode(shou_jia);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            hou_zhui += fu_hao + "guan_jian_ci2=" + HttpUtility.UrlEncode(guan_jian_ci);
            fu_hao = "&";
        }

        if (dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            hou_zhui += fu_hao + "fen_lei=" + HttpUtility.UrlEncode(fen_lei);
            fu_hao = "&";
        }

        //************************************************

        if (dang_qian_biao_qian == "ye")
        {
            // zhi is not URL-encoded, so a placeholder such as "{$di_ji_ye}" survives for later
            // replacement.
            hou_zhui += fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "zu_jin")
        {
            hou_zhui += fu_hao + "zu_jin=" + zhi;
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "fang_xing")
        {
            hou_zhui += fu_hao + "fang_xing=" + zhi;
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "shou_jia")
        {
            hou_zhui += fu_hao + "shou_jia=" + zhi;
            fu_hao = "&";
        }

        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            hou_zhui += fu_hao + "guan_jian_ci2=" + zhi;
            fu_hao = "&";
        }


        //************************************************

        return hou_zhui;
    }
}
