/*
 * Builds the HTML for a page that either adds an item to the shopping cart or handles a front-end
 * login post, chosen by the xing_wei query value. With no value, a visitor who is not logged in
 * gets the wei_deng_lu.html template. Otherwise the submitted item fields are inserted as a cart
 * row and the yi_deng_lu.html template is filled with the item count and total of the user's rows
 * with zhuang_tai 0. With "ti_jiao", the captcha is checked first, then candidate accounts are
 * scanned for an exact match and password check. Success, a wrong account or password, and a wrong
 * captcha each return an alert script with an immediate redirect to lai_yuan_ye().
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#region 引入命名空间，调用公共类库函数
public partial class fang_ru_gou_wu_dai_Default : PublicClass
{
    #region 页面全局变量声明
    /// <summary>
    /// Reads the HTML templates from the given folder and file name.
    /// </summary>
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Holds the page as it is built; it is returned unchanged (empty) for unknown xing_wei values
    /// and for a login post with blank credentials.
    /// </summary>
    private string pageStr = string.Empty;
    #endregion

    #region 前台功能方法定义
    //返回自定义页面字符串的函数(主页面写法：<%=fang_ru_gou_wu_dai() %>)
    public string fang_ru_gou_wu_dai()
    {
        string xing_wei = Request.QueryString["xing_wei"];
        // A missing parameter becomes "", which selects the add-to-cart branch.
        if(xing_wei == null){xing_wei = "";}
        string sql = "";
        switch(xing_wei)
        {
            #region 放入购物代
            case "":
                // Any status other than the exact string "已登陆" shows the not-logged-in template
                // and skips the insert.
                if(deng_lu_zhuang_tai("qian_tai") != "已登陆")
                {
                    pageStr = fo.readOneFile("\\yong_hu\\gou_wu_dai\\fang_ru_gou_wu_dai\\","wei_deng_lu.html");
                    return pageStr;
                }
                DateTime ke_hu_shi_jian = DateTime.Now;
                // The "get" call returns the user id that the login branch stores with "set".
                string yong_hu_id = set_or_get_ip_admin("", "get");
                // Each item field is read with "0" as the fallback value.
                string sp_id = get_url_or_form_zhi("sp_id", "0");
                string sp_ming_cheng = get_url_or_form_zhi("sp_ming_cheng", "0");
                string fang_yuan_url = get_url_or_form_zhi("fang_yuan_url", "0");
                string tu_pian = get_url_or_form_zhi("sp_tu_pian", "0");
                string xian_jia = get_url_or_form_zhi("xian_jia", "0");
                string yuan_jia = get_url_or_form_zhi("yuan_jia", "0");
                string zong_shu = get_url_or_form_zhi("zong_shu", "0");
                string chi_ma_ming = get_url_or_form_zhi("chi_ma_ming", "0");
                string chi_ma_id = get_url_or_form_zhi("chi_ma_id", "0");
                // The time is written with DateTime.ToString, so its format follows the server
                // culture; fang_yuan_url is not stored and is only placed into the template.
                sql = "insert into [gou_wu_dai](yong_hu_id,sp_id,sp_ming_cheng,sp_tu_pian,xian_jia,yuan_jia,zong_shu,chi_ma_ming,chi_ma_id,shi_jian) values('" + zhuan_yi_sql(yong_hu_id) + "','" + zhuan_yi_sql(sp_id) + "','" + zhuan_yi_sql(sp_ming_cheng) + "','" + zhuan_yi_sql(tu_pian) + "','" + zhuan_yi_sql(xian_jia) + "','" + zhuan_yi_sql(yuan_jia)+ "','" + zhuan_yi_sql(zong_shu)+"','" + zhuan_yi_sql(chi_ma_ming) + "','" + zhuan_yi_sql(chi_ma_id) + "','" + ke_hu_shi_jian.ToString() + "')";
                gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
                gou_wu_dai.OleDbHelper19.Close();

                // Runs after the insert, so the cleanup sees the newly added row before the totals
                // are read.
                this.shang_chu_gou_wu_dai_zhong_guo_qi_shang_pin();

                pageStr = fo.readOneFile("\\yong_hu\\gou_wu_dai\\fang_ru_gou_wu_dai\\","yi_deng_lu.html");

                #region 计算商品总数 总价格
                // Example: rows (xian_jia 12.5, zong_shu 2) and (3, 1) give a count of 3 and a
                // total of 12.5*2 + 3*1 = 28.
                double zong_jin_e = 0 ; int shang_ping_zong_shu = 0;
                sql = "select xian_jia,zong_shu from [gou_wu_dai] where zhuang_tai = 0 and yong_hu_id = "+ yong_hu_id + "";
                System.Data.OleDb.OleDbDataReader gou_wu_dai_data = gou_wu_dai.OleDbHelper19.GetDataReader(sql);
                while(gou_wu_dai_data.Read())
                {
                    shang_ping_zong_shu += Convert.ToInt32(gou_wu_dai_data["zong_shu"].ToString());
                    // A blank or non-numeric stored value makes Convert throw a FormatException.
                    zong_jin_e += Convert.ToDouble(gou_wu_dai_data["xian_jia"].ToString()) * Convert.ToInt32(gou_wu_dai_data["zong_shu"].ToString());
                }
                gou_wu_dai_data.Close();
                gou_wu_dai_data.Dispose();
                gou_wu_dai.OleDbHelper19.Close();

                #endregion

                pageStr = pageStr.Replace("{$shang_ping_zong_shu}",shang_ping_zong_shu.ToString());
                pageStr = pageStr.Replace("{$zong_jin_e}",zong_jin_e.ToString());

                // The return URL comes from the request, so it is HTML-encoded before being placed
                // in the page.
                pageStr = pageStr.Replace("{$fang_yuan_url}",Server.HtmlEncode(fang_yuan_url));
        
                break;
            #endregion

            #region 前台登陆表单提交固一
            case "ti_jiao":
                #region 获取提交的登陆信息 并验证
                string yan_zheng_ma = Request.Form["yan_zheng_ma"];
                
                // A missing captcha is replaced with "无" so the check always receives a non-null
                // string.
                if(yan_zheng_ma == null){yan_zheng_ma = "无";}
                if(yan_zheng_ma_zheng_que(yan_zheng_ma))
                {
                    string yong_hu_zhang_hao  =Request.Form["yong_hu_ming"];
                    string mi_ma  =Request.Form["mi_ma"];
                    if(yong_hu_zhang_hao != null && yong_hu_zhang_hao != "" && mi_ma != null && mi_ma != "")
                    {
                        string yong_hu_zhang_hao_sql = zhuan_yi_sql(yong_hu_zhang_hao);
                        // The LIKE query only finds candidates containing the input; the loop
                        // below still requires an exact, case-insensitive match.
                        sql = "select id,yong_hu_ming,mi_ma,shou_ji,Email from [yong_hu] where yong_hu_ming like '%"+yong_hu_zhang_hao_sql+"%' or shou_ji like '%"+yong_hu_zhang_hao_sql+"%' or Email like '%"+yong_hu_zhang_hao_sql+"%'";
                        System.Data.OleDb.OleDbDataReader yong_hu_data = yong_hu.OleDbHelper16.GetDataReader(sql);
                        while(yong_hu_data.Read())
                        {
                            if(yong_hu_data["yong_hu_ming"].ToString().ToLower() == yong_hu_zhang_hao.ToLower() || yong_hu_data["shou_ji"].ToString().ToLower() == yong_hu_zhang_hao.ToLower() || yong_hu_data["Email"].ToString().ToLower() == yong_hu_zhang_hao.ToLower())
                            {
                                if(mi_ma_xiang_fu(mi_ma, yong_hu_data["mi_ma"].ToString()))
                                {
                                    #region 执行登陆部分
                                    // Storing the id lets later "get" calls return it;
                                    // chuang_jian_deng_lu then marks the front end as logged in.
                                    set_or_get_ip_admin(yong_hu_data["id"].ToString(),"set");
                                    chuang_jian_deng_lu("qian_tai");
                                    yong_hu_data.Close();
                                    yong_hu.OleDbHelper16.Close();
                                    return "<script> alert('恭喜登录成功'); </script><meta http-equiv=refresh content='0;URL="+lai_yuan_ye()+"'>";
                                    #endregion
                                }
                            }
                        }
                        yong_hu_data.Close();
                        yong_hu_data.Dispose();
                        yong_hu.OleDbHelper16.Close();
                        return "<script> alert('用户名或者密码错误'); </script><meta http-equiv=refresh content='0;URL="+lai_yuan_ye()+"'>";
                    }
                }else
                {
                    return "<script> alert('验证码输入错误请 重新填写'); </script><meta http-equiv=refresh content='0;URL="+lai_yuan_ye()+"'>";
                }
                #endregion
                // Reached only when the name or password is blank, leaving pageStr empty.
                break;

            #endregion

        }
        return pageStr;
    }

    //转义SQL字符串中的单引号
    private static string zhuan_yi_sql(string zhi)
    {
        // Null becomes ""; each single quote is doubled, so ab'c becomes ab''c.
        if(zhi == null){return "";}
        return zhi.Replace("'", "''");
    }
    #endregion
}

#endregion
