/*
 * Renders and saves a logged-in member's payment preferences. zi_liao_xiu_gai reads an action from
 * the xing_wei query or form value, checks the login, and loads the member's stored zhi_fu_da_lei,
 * zhi_fu_zi_lei and yu_e_you_xian_ma from the yong_hu table. With no action, it joins three
 * template files into pageStr and fills their {$...} placeholders from the guang_li_yuan row, two
 * linked zhi_fu_fang_shi selects and four top-5 link lists. "xiu_gai" writes the posted choices
 * back and redirects, and "qu_xiao_xiu_gai" only redirects. zhi_zuo_url rebuilds a query string
 * from the filter properties that the default branch fills, so it should run after that branch.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using CBF.Common;

/// <summary>
/// Helpers called unqualified here, such as deng_lu_zhuang_tai, set_or_get_ip_admin,
/// huan_yuan_te_shu_fu_hao and ti_qu_zi_fu, are not defined in this class and come from
/// PublicClass. The IRequiresSessionState marker gives the handler read/write access to session
/// state.
/// </summary>
public class xiu_gai_zhi_fu_fang_shi_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Public backing fields for the properties below, so callers can set them directly or through
    /// the properties. _wang_zhan_ming, _biao_ti and _shuo_ming are never assigned in this class.
    /// </summary>
    public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;

    /// <summary>
    /// Reads the template files that make up the page and its left and right panels.
    /// </summary>
    FileOper fo = new FileOper();
    /// <summary>
    /// Collects the rendered page. An unrecognised xing_wei skips every case and returns this field
    /// as it stands, which is empty on a new instance.
    /// </summary>
    string pageStr = string.Empty;

    /// <summary>
    /// Plain get/set wrappers over the fields above. zi_liao_xiu_gai assigns the filter properties,
    /// and zhi_zuo_url reads them.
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

    /// <summary>
    /// Returns the HTML to write out: the full page, or a script alert plus a meta refresh to
    /// redirect. It reads the login, then the member row, and only then branches, so every case can
    /// use yong_hu_id and the stored payment values.
    /// </summary>
    public string zi_liao_xiu_gai()
    {
       // The query string wins over the form. A null or empty value in both ends up as "", which
       // selects the render case.
       string xing_wei = Request.QueryString["xing_wei"];
        if(xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];
            if(xing_wei == null || xing_wei == "")
            {
                xing_wei = "";
            }
        }
        // Any status string other than the exact logged-in text sends the visitor to the login
        // page before any database access.
        if(deng_lu_zhuang_tai("qian_tai") != "已登陆")
        {
            return "<script> alert('你还没有登录呢 ！'); </script><meta http-equiv=refresh content='0;URL=../../../../../deng_lu/'>";
        }
        string SQL = "";
        // The member id comes from the base helper and is put straight into the WHERE clauses of
        // the select and the update below.
        yong_hu_id = set_or_get_ip_admin("","get");
        string zhi_fu_da_lei = "";
        string zhi_fu_zi_lei = "";
        string yu_e_you_xian_ma = "";
        #region 从数据库获得当前会员数据
        // Many columns are selected, but only the three payment-related ones are read.
        SQL = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = "+yong_hu_id+"";
        OleDbDataReader myreader_yong_hu = yong_hu.OleDbHelper16.GetDataReader(SQL);
        // Only the first matching row is used. The three strings stay empty if a column is empty.
        if(myreader_yong_hu.Read())
        {
            zhi_fu_da_lei = myreader_yong_hu["zhi_fu_da_lei"].ToString();
            zhi_fu_zi_lei = myreader_yong_hu["zhi_fu_zi_lei"].ToString();
            yu_e_you_xian_ma = myreader_yong_hu["yu_e_you_xian_ma"].ToString();
        }
        else
        {
            // No row for this id: the reader and helper are closed before the early return, so the
            // connection is not left open.
            myreader_yong_hu.Close();
            yong_hu.OleDbHelper16.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        myreader_yong_hu.Close();
        myreader_yong_hu.Dispose();
        yong_hu.OleDbHelper16.Close();
        #endregion
        // Only the three case labels do anything. Any other action falls through to the final
        // return of pageStr.
        switch(xing_wei)
        {
        #region 默认执行动作
        case "":
        {
            // The header, body and footer templates are joined first, so every Replace below acts
            // on all three at once.
            pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
            pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
            pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
            #region 获取URL参数
            // A missing or empty value becomes "0", and fen_lei becomes "1". zhi_zuo_url treats
            // "0" as "leave out of the URL", so fen_lei is always carried into rebuilt links.
            zu_jin = Request.QueryString["zu_jin"];
            if(zu_jin=="" || zu_jin==null)
            {
                zu_jin="0";
            }
            fang_xing = Request.QueryString["fang_xing"];
            if(fang_xing=="" || fang_xing==null)
            {
                fang_xing="0";
            }
            shou_jia = Request.QueryString["shou_jia"];
            if(shou_jia=="" || shou_jia==null)
            {
                shou_jia="0";
            }
            guan_jian_ci = Request.QueryString["guan_jian_ci2"];
            // The search box's placeholder prompt text counts as no keyword, just like an empty
            // value.
            if(guan_jian_ci=="" || guan_jian_ci==null || guan_jian_ci=="输入搜索关键词")
            {
                guan_jian_ci="0";
            }
            fen_lei = Request.QueryString["fen_lei"];
            if(fen_lei=="" || fen_lei==null)
            {
                fen_lei="1";
            }
            #endregion
            // Sets the property, but no {$ping_dao_ming} replacement follows in this method.
            ping_dao_ming = "会员后台管理";
            #region 从数据库获取数据并赋值
            SQL = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
            // The single guang_li_yuan row with id 1 supplies the site-wide contact fields for the
            // header and footer.
            OleDbDataReader myreader_guang_li_yuan = guang_li_yuan.OleDbHelper2.GetDataReader(SQL);
            myreader_guang_li_yuan.Read();
            // Each stored value passes through huan_yuan_te_shu_fu_hao before it goes into the
            // template.
            pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["gong_si_qu_yu"].ToString()));
            pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["lian_xi_ren"].ToString()));
            pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["di_zhi"].ToString()));
            pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["dian_hua1"].ToString()));
            // The " - " separator is added to dian_hua2 and dian_hua3 even when the stored number
            // is empty.
            pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["dian_hua2"].ToString()));
            pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["dian_hua3"].ToString()));
            pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["you_xiang"].ToString()));
            pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["bie_an"].ToString()));
            // This local variable hides the wang_zhan_ming property, so the property stays unset.
            // The local value is used again in the chat-link alt and title text below.
            string wang_zhan_ming = huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["wan_zhan_ming"].ToString());
            pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
            // The page title placeholder gets the same site-name column as {$wang_zhan_ming}.
            pageStr = pageStr.Replace("{$biao_ti}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["wan_zhan_ming"].ToString()));
            pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["gong_zuo_shi_jian"].ToString()));
            pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(myreader_guang_li_yuan["tong_ji_dai_ma"].ToString()));
            // Each of qq1, qq2 and qq3 becomes a chat-link anchor with an image only when its
            // column is not empty. Otherwise the placeholder is removed, so no broken link shows.
            if(myreader_guang_li_yuan["qq1"].ToString()!="")
            {
                pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="+myreader_guang_li_yuan["qq1"].ToString()+"&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:"+myreader_guang_li_yuan["qq1"].ToString()+":41\" alt=\"点击这里给"+wang_zhan_ming+"发消息\" title=\"点击这里给"+wang_zhan_ming+"发消息\"></a>");
            }
            else
            {
                pageStr = pageStr.Replace("{$qq1}", "");
            }
            if(myreader_guang_li_yuan["qq2"].ToString()!="")
            {
                pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="+myreader_guang_li_yuan["qq2"].ToString()+"&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:"+myreader_guang_li_yuan["qq2"].ToString()+":41\" alt=\"点击这里给"+wang_zhan_ming+"发消息\" title=\"点击这里给"+wang_zhan_ming+"发消息\"></a>");
            }
            else
            {
                pageStr = pageStr.Replace("{$qq2}", "");
            }
            if(myreader_guang_li_yuan["qq3"].ToString()!="")
            {
                pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="+myreader_guang_li_yuan["qq3"].ToString()+"&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:"+myreader_guang_li_yuan["qq3"].ToString()+":41\" alt=\"点击这里给"+wang_zhan_ming+"发消息\" title=\"点击这里给"+wang_zhan_ming+"发消息\"></a>");
            }
            else
            {
                pageStr = pageStr.Replace("{$qq3}", "");
            }
            // The service-range block, div included, is written only when the column has text. An
            // empty column leaves {$fu_wu_fan_wei} blank.
            string fu_wu_fan_wei = "";
            if(myreader_guang_li_yuan["fu_wu_fan_wei"].ToString()!="")
            {
                fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围："+myreader_guang_li_yuan["fu_wu_fan_wei"].ToString()+"</div>";
            }
            pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
            // {$shuo_ming} gets the raw fu_wu_fan_wei text, without huan_yuan_te_shu_fu_hao and
            // without the wrapping div.
            pageStr = pageStr.Replace("{$shuo_ming}", myreader_guang_li_yuan["fu_wu_fan_wei"].ToString());
            myreader_guang_li_yuan.Close();
            myreader_guang_li_yuan.Dispose();
            // The guang_li_yuan reader is closed before the zhi_fu_fang_shi queries below open
            // their own.
            guang_li_yuan.OleDbHelper2.Close();
            #endregion
            string yong_hu_guan_li_zuo = "";
            // The left member menu is inserted into pageStr before the Replace that bolds the
            // current menu item, so that Replace can find the item's anchor text.
            yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\","pu_tong.html");
            pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
            string yong_hu_guan_li_you = "";
            // The right panel is this page's own form template. It carries the {$yu_e_you_xian_ma}
            // and payment-select placeholders that are filled next.
            yong_hu_guan_li_you = fo.readOneFile("\\yong_hu\\wo_de_zi_liao\\zi_liao_xiu_gai\\xiu_gai_zhi_fu_fang_shi\\","Default1.html");
            pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
            // Marks the current menu entry by wrapping the text of its anchor in strong tags. Any
            // anchor with exactly that text is changed.
            pageStr = pageStr.Replace(">资料修改</a>","><strong>资料修改</strong></a>");
            #region 余额优先
            // A stored "1" renders the checkbox attribute checked="true". Any other value,
            // including empty, leaves the box unchecked.
            if(yu_e_you_xian_ma=="1")
            {
                pageStr = pageStr.Replace("{$yu_e_you_xian_ma}", "checked=\"true\"");
            }
            else
            {
                pageStr = pageStr.Replace("{$yu_e_you_xian_ma}", "");
            }
            #endregion
            // Set to "ok" when the member's stored top-level or sub-level entry has a real
            // zhi_xing_wen_jian. It is then written into {$zhi_fu_fang_shi_zhuang_tai}.
            string zhi_fu_fang_shi_zhuang_tai = "";
            #region 支付方式
            #region 大类
            // The onchange handler name in this markup must match a script function in the
            // templates.
            string zhi_fu_fang_shi_da = "<select name=\"zhi_fu_da_lei\" id=\"zhi_fu_da_lei\" style=\"width:88px;margin:0 0 0 0;\" onchange=\"rzhi_fu_da_lei(this);\">";
            // The "0,0" default survives the save path: split on the comma it gives "0", meaning
            // nothing chosen.
            zhi_fu_fang_shi_da +="<option value=\"0,0\">请选择</option>";
            #region 数据库操作
            // Rows with shang_ji_qu_yu_id 0 are the top-level choices. Their ids are the parents
            // in the sub-level query.
            SQL = "select id,qu_yu_ming,zhi_xing_wen_jian from [zhi_fu_fang_shi] where shang_ji_qu_yu_id = 0";
            OleDbDataReader myreader_zhi_fu_fang_shi_da = zhi_fu_fang_shi.OleDbHelper20.GetDataReader(SQL);
            while(myreader_zhi_fu_fang_shi_da.Read())
            {
                // Ids are compared as strings. For example, a stored zhi_fu_da_lei "3" with row id
                // 3 and zhi_xing_wen_jian "p.aspx" gives option value "3,p.aspx", selected, and
                // sets the state to "ok".
                if(myreader_zhi_fu_fang_shi_da["id"].ToString()==zhi_fu_da_lei)
                {
                    // An empty or "0" zhi_xing_wen_jian still selects the option but leaves the
                    // state unchanged.
                    if(myreader_zhi_fu_fang_shi_da["zhi_xing_wen_jian"].ToString()!="" && myreader_zhi_fu_fang_shi_da["zhi_xing_wen_jian"].ToString()!="0")
                    {
                        zhi_fu_fang_shi_zhuang_tai = "ok";
                    }
                    zhi_fu_fang_shi_da = zhi_fu_fang_shi_da + "<option value=\"" + myreader_zhi_fu_fang_shi_da["id"].ToString() + ","+myreader_zhi_fu_fang_shi_da["zhi_xing_wen_jian"].ToString()+"\" selected=\"selected\">" + myreader_zhi_fu_fang_shi_da["qu_yu_ming"].ToString() + "</option>";
                }
                else
                {
                    zhi_fu_fang_shi_da = zhi_fu_fang_shi_da + "<option value=\"" + myreader_zhi_fu_fang_shi_da["id"].ToString() + ","+myreader_zhi_fu_fang_shi_da["zhi_xing_wen_jian"].ToString()+"\">" + myreader_zhi_fu_fang_shi_da["qu_yu_ming"].ToString() + "</option>";
                }
            }
            myreader_zhi_fu_fang_shi_da.Close();
            myreader_zhi_fu_fang_shi_da.Dispose();
            zhi_fu_fang_shi.OleDbHelper20.Close();
            #endregion
            // The select is closed only after the loop, so with no rows it holds just the default
            // option.
            zhi_fu_fang_shi_da = zhi_fu_fang_shi_da + "</select>";
            pageStr = pageStr.Replace("{$zhi_fu_da_lei_cai_dan}", zhi_fu_fang_shi_da);
            #endregion
            #region 子类
            string zhi_fu_fang_shi_zi = "<select name=\"zhi_fu_zi_lei\" id=\"zhi_fu_zi_lei\" style=\"width:90px;margin:0 0 0 6px;\"  onchange=\"rzhi_fu_zi_lei(this);\">";
            zhi_fu_fang_shi_zi +="<option value=\"0,0\">请选择</option>";
            #region 数据库操作
            // Only the children of the stored top-level id are listed. The stored value goes
            // straight into the SQL, so an empty stored value leaves "= " with nothing after it.
            SQL = "select id,qu_yu_ming,zhi_xing_wen_jian from [zhi_fu_fang_shi] where shang_ji_qu_yu_id = "+zhi_fu_da_lei+"";
            OleDbDataReader myreader_zhi_fu_fang_shi_zi = zhi_fu_fang_shi.OleDbHelper20.GetDataReader(SQL);
            while(myreader_zhi_fu_fang_shi_zi.Read())
            {
                // Same selection and state rule as the top-level loop. A match here can set "ok"
                // even if the top-level entry did not.
                if(myreader_zhi_fu_fang_shi_zi["id"].ToString()==zhi_fu_zi_lei)
                {
                    if(myreader_zhi_fu_fang_shi_zi["zhi_xing_wen_jian"].ToString()!="" && myreader_zhi_fu_fang_shi_zi["zhi_xing_wen_jian"].ToString()!="0")
                    {
                        zhi_fu_fang_shi_zhuang_tai = "ok";
                    }
                    zhi_fu_fang_shi_zi = zhi_fu_fang_shi_zi + "<option value=\"" + myreader_zhi_fu_fang_shi_zi["id"].ToString() + ","+myreader_zhi_fu_fang_shi_zi["zhi_xing_wen_jian"].ToString()+"\" selected=\"selected\">" + myreader_zhi_fu_fang_shi_zi["qu_yu_ming"].ToString() + "</option>";
                }
                else
                {
                    zhi_fu_fang_shi_zi = zhi_fu_fang_shi_zi + "<option value=\"" + myreader_zhi_fu_fang_shi_zi["id"].ToString() + ","+myreader_zhi_fu_fang_shi_zi["zhi_xing_wen_jian"].ToString()+"\">" + myreader_zhi_fu_fang_shi_zi["qu_yu_ming"].ToString() + "</option>";
                }
            }
            myreader_zhi_fu_fang_shi_zi.Close();
            myreader_zhi_fu_fang_shi_zi.Dispose();
            zhi_fu_fang_shi.OleDbHelper20.Close();
            #endregion
            zhi_fu_fang_shi_zi = zhi_fu_fang_shi_zi + "</select>";
            pageStr = pageStr.Replace("{$zhi_fu_zi_lei_cai_dan}", zhi_fu_fang_shi_zi);
            #endregion
            // Replaced only after both loops, so either level can turn the state on.
            pageStr = pageStr.Replace("{$zhi_fu_fang_shi_zhuang_tai}", zhi_fu_fang_shi_zhuang_tai);
            #endregion
            #region 使用帮助
            string shi_yong_bang_zu_biao_qian = "";
            #region 数据库操作
            // The first five rows by ascending id. Fewer rows give fewer lines, and none gives an
            // empty block.
            SQL = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
            OleDbDataReader myreader_shi_yong_bang_zu = shi_yong_bang_zu.OleDbHelper10.GetDataReader(SQL);
            while(myreader_shi_yong_bang_zu.Read())
            {
                shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                // Each title is passed to ti_qu_zi_fu with 10. The id is put into a relative link
                // path, with no encoding.
                shi_yong_bang_zu_biao_qian = shi_yong_bang_zu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n"+myreader_shi_yong_bang_zu["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(myreader_shi_yong_bang_zu["biao_ti"].ToString(),10)+"</a>";
                shi_yong_bang_zu_biao_qian += "</div>";
            }
            myreader_shi_yong_bang_zu.Close();
            myreader_shi_yong_bang_zu.Dispose();
            shi_yong_bang_zu.OleDbHelper10.Close();
            #endregion
            pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);
            #endregion
            #region 售后服务
            string shou_hou_fu_wu_biao_qian = "";
            #region 数据库操作
            // Same five-row link pattern as the help list, for a different table and link prefix.
            SQL = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
            OleDbDataReader myreader_shou_hou_fu_wu = shou_hou_fu_wu.OleDbHelper11.GetDataReader(SQL);
            while(myreader_shou_hou_fu_wu.Read())
            {
                shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
                shou_hou_fu_wu_biao_qian = shou_hou_fu_wu_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n"+myreader_shou_hou_fu_wu["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(myreader_shou_hou_fu_wu["biao_ti"].ToString(),10)+"</a>";
                shou_hou_fu_wu_biao_qian += "</div>";
            }
            myreader_shou_hou_fu_wu.Close();
            myreader_shou_hou_fu_wu.Dispose();
            shou_hou_fu_wu.OleDbHelper11.Close();
            #endregion
            pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);
            #endregion
            #region 获取更新
            string huo_qu_geng_xin_biao_qian = "";
            #region 数据库操作
            // Same pattern again, with its own table, helper and link prefix.
            SQL = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
            OleDbDataReader myreader_huo_qu_geng_xin = huo_qu_geng_xin.OleDbHelper12.GetDataReader(SQL);
            while(myreader_huo_qu_geng_xin.Read())
            {
                huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
                huo_qu_geng_xin_biao_qian = huo_qu_geng_xin_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n"+myreader_huo_qu_geng_xin["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(myreader_huo_qu_geng_xin["biao_ti"].ToString(),10)+"</a>";
                huo_qu_geng_xin_biao_qian += "</div>";
            }
            myreader_huo_qu_geng_xin.Close();
            myreader_huo_qu_geng_xin.Dispose();
            huo_qu_geng_xin.OleDbHelper12.Close();
            #endregion
            pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);
            #endregion
            #region 关于我们
            string guan_yu_wo_men_biao_qian = "";
            #region 数据库操作
            // Same pattern; the last of the four footer link lists.
            SQL = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
            OleDbDataReader myreader_guan_yu_wo_men = guan_yu_wo_men.OleDbHelper14.GetDataReader(SQL);
            while(myreader_guan_yu_wo_men.Read())
            {
                guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
                guan_yu_wo_men_biao_qian = guan_yu_wo_men_biao_qian + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n"+myreader_guan_yu_wo_men["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(myreader_guan_yu_wo_men["biao_ti"].ToString(),10)+"</a>";
                guan_yu_wo_men_biao_qian += "</div>";
            }
            myreader_guan_yu_wo_men.Close();
            myreader_guan_yu_wo_men.Dispose();
            guan_yu_wo_men.OleDbHelper14.Close();
            #endregion
            pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);
            #endregion
            // The text-link and image-link placeholders are always cleared on this page.
            pageStr = pageStr.Replace("{$wen_zi_link_hang}","");
            pageStr = pageStr.Replace("{$tu_pian_link_hang}","");
            // Fills the top navigation from ding_bu_dao_hang with "00".
            pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang("00"));
            // The request's own host name, taken from the current context, fills
            // {$dang_qian_yu_ming}.
            pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
            // Leaves the switch; the finished pageStr is returned at the end of the method.
            break;
        }
        #endregion
        #region 修改资料 + 支付方式
        case "xiu_gai":
        {
            // Each value is read from query or form with "0" as the second argument. The checks
            // below still handle null or non-numeric results.
            yu_e_you_xian_ma = get_url_or_form_zhi("yu_e_you_xian_ma","0");
            zhi_fu_da_lei = get_url_or_form_zhi("zhi_fu_da_lei","0");
            zhi_fu_zi_lei = get_url_or_form_zhi("zhi_fu_zi_lei","0");
            // The posted option value is "id,zhi_xing_wen_jian", so only the part before the first
            // comma is kept. For example, "3,p.aspx" becomes "3", and "0,0" becomes "0".
            if(zhi_fu_da_lei!="0")
            {
                zhi_fu_da_lei = zhi_fu_da_lei.Split(',')[0];
            }
            if(zhi_fu_zi_lei!="0")
            {
                zhi_fu_zi_lei = zhi_fu_zi_lei.Split(',')[0];
            }
            int shu_zi;
            // Anything that is not an int after the split, such as "abc" or an empty string, is
            // reset to "0". Only integers reach the update.
            if(!int.TryParse(zhi_fu_da_lei, out shu_zi))
            {
                zhi_fu_da_lei = "0";
            }
            if(!int.TryParse(zhi_fu_zi_lei, out shu_zi))
            {
                zhi_fu_zi_lei = "0";
            }
            // Null becomes empty, and each single quote is doubled, so the value stays inside its
            // quoted SQL literal. For example, a'b becomes a''b.
            yu_e_you_xian_ma = (yu_e_you_xian_ma ?? "").Replace("'", "''");
            // All three columns are written together for the logged-in member. A top-level and
            // sub-level pair that does not match is not checked here.
            SQL = "update [yong_hu] set yu_e_you_xian_ma = '"+yu_e_you_xian_ma+"',zhi_fu_da_lei = '"+zhi_fu_da_lei+"',zhi_fu_zi_lei = '"+zhi_fu_zi_lei+"' where id = "+yong_hu_id+"";
            yong_hu.OleDbHelper16.ExecuteCmd(SQL);
            yong_hu.OleDbHelper16.Close();
           // After the save, a confirmation alert is shown and the browser is redirected to the
           // order-confirmation page. No page render happens in this case.
           return "<script> alert('您的资料已修改(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";
        }
        #endregion
        #region 不修改资料
        case "qu_xiao_xiu_gai":
        {
            // Cancelling only redirects to the same order-confirmation page, with no database
            // write.
            return "<meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";
        }
        #endregion
    }
    // Reached by the render case and by any unrecognised action.
    return pageStr;
    }

    //--------------------------------自定义函数----------------------------------------
    public string zhi_zuo_url(string dang_qian_biao_qian,string zhi)
    {//dang_qian_biao_qian等于当前URL标签，zhi等于给此URL填的值
        // The result always starts with "?". With no filters kept and no value appended, "?" alone
        // is returned.
        string url = "?";
        // Empty until the first parameter is added, then "&", so separators go only between pairs.
        string fu_hao = "";
        // Each current filter is kept unless it is the one being replaced or it equals "0". This
        // relies on the default branch having set the properties first.
        if(dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
        {
            url = url + fu_hao + "zu_jin=" + HttpUtility.UrlEncode(zu_jin);
            fu_hao = "&";
        }
        if(dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
        {
            url = url + fu_hao + "fang_xing=" + HttpUtility.UrlEncode(fang_xing);
            fu_hao = "&";
        }
        if(dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
        {
            url = url + fu_hao + "shou_jia=" + HttpUtility.UrlEncode(shou_jia);
            fu_hao = "&";
        }
        if(dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
        {
            url = url + fu_hao + "guan_jian_ci2=" + HttpUtility.UrlEncode(guan_jian_ci);
            fu_hao = "&";
        }
        // Passing "fen_lei" only drops the current value. None of the appending branches below
        // handles "fen_lei".
        if(dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
        {
            url = url + fu_hao + "fen_lei=" + HttpUtility.UrlEncode(fen_lei);
            fu_hao = "&";
        }
        // The new value is appended last, after the kept filters. For example, with zu_jin "2",
        // shou_jia "5", fen_lei "1" and the rest "0", zhi_zuo_url("shou_jia","7") gives
        // "?zu_jin=2&fen_lei=1&shou_jia=7".
        if(dang_qian_biao_qian == "ye")
        {
            url = url + fu_hao + "ye=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        // Unlike the kept filters, zhi is appended even when it is "0". This lets a link reset a
        // filter explicitly.
        if(dang_qian_biao_qian == "zu_jin")
        {
            url = url + fu_hao + "zu_jin=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "fang_xing")
        {
            url = url + fu_hao + "fang_xing=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "shou_jia")
        {
            url = url + fu_hao + "shou_jia=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        if(dang_qian_biao_qian == "guan_jian_ci2")
        {
            url = url + fu_hao + "guan_jian_ci2=" + HttpUtility.UrlEncode(zhi);
            fu_hao = "&";
        }
        // Every value has been URL-encoded through HttpUtility, so the string can be used directly
        // as a link's query part.
        return url;
    }
}
