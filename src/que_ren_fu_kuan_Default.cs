/*
 * Serves a page whose behaviour is chosen by the "xing_wei" query value, returning the HTML as a
 * string. An empty value shows one of two templates from the same folder, depending on the
 * front-end login state reported by the base class. "ti_jiao" checks a posted code, then matches
 * the posted login against user rows; on success it stores the user id through set_or_get_ip_admin
 * and logs in. "jian_ce" reads that stored id back and picks a template from the newest order's
 * zhi_fu field. Redirect answers are an alert script plus a meta refresh to lai_yuan_ye().
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public class que_ren_fu_kuan_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reads HTML templates by folder and file name; it is used by the empty-mode and "jian_ce"
    /// branches.
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Holds the page built by the branches. Any "xing_wei" value other than the three handled, and
    /// a "ti_jiao" post with an empty login or password, return this unchanged.
    /// </summary>
    private string pageStr = string.Empty;
    public string fang_ru_gou_wu_dai()
    {
        #region 判断 “行为”
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null) { xing_wei = ""; }
        if (xing_wei == "")
        {
            #region 如果 “xing_wei” 是 “空”。

            if (base.deng_lu_zhuang_tai("qian_tai") != "已登陆")
            {
                #region 如果 没有登陆。
                this.pageStr = fo.readOneFile("\\yong_hu\\gou_wu_dai\\que_ren_ding_dan\\que_ren_fu_kuan\\", "wei_deng_lu.html");
                #endregion
                return pageStr;
            }
            #region 已登陆！ 


            DateTime this_time = DateTime.Now;

            this.pageStr = fo.readOneFile("\\yong_hu\\gou_wu_dai\\que_ren_ding_dan\\que_ren_fu_kuan\\", "yi_deng_lu.html");



            #endregion
            #endregion
        }
        #region 如果 “xing_wei” 是 “ti_jiao”
        else if (xing_wei == "ti_jiao")
        {
            #region 比对验证码
            string yan_zheng_ma = Request.Form["yan_zheng_ma"];
            // A missing code is replaced by a non-null string, so the check always receives text.
            if (yan_zheng_ma == null) { yan_zheng_ma = "无"; }
            if (yan_zheng_ma_zheng_que(yan_zheng_ma))
            {
                #region 比对来的用户名和密码是否存在。
                string yong_hu_ming = Request.Form["yong_hu_ming"];
                string mi_ma = Request.Form["mi_ma"];
                if (yong_hu_ming != null && yong_hu_ming != "" && mi_ma != null && mi_ma != "")
                {
                    // Doubles single quotes so the value stays inside the quoted literals of the
                    // query.
                    string yong_hu_ming_sql = yong_hu_ming.Replace("'", "''");
                    // The LIKE patterns also match rows where the input only appears inside a
                    // column, so candidates are narrowed again in the loop.
                    string sql = "select id,yong_hu_ming,mi_ma,shou_ji,Email from [yong_hu] where yong_hu_ming like '%" + yong_hu_ming_sql + "%' or shou_ji like '%" + yong_hu_ming_sql + "%' or Email like '%" + yong_hu_ming_sql + "%'";
                    System.Data.OleDb.OleDbDataReader yong_hu_data = yong_hu.OleDbHelper16.GetDataReader(sql);
                    while (yong_hu_data.Read())
                    {
                        // Only an exact match ignoring case is accepted. For example, input "li"
                        // is returned by LIKE for a row named "alice", but fails here.
                        if (yong_hu_data["yong_hu_ming"].ToString().ToLower() == yong_hu_ming.ToLower() || yong_hu_data["shou_ji"].ToString().ToLower() == yong_hu_ming.ToLower() || yong_hu_data["Email"].ToString().ToLower() == yong_hu_ming.ToLower())
                        {
                            // The first row that matches both the login and the password wins.
                            // Later rows are not read.
                            if (mi_ma_xiang_fu(mi_ma, yong_hu_data["mi_ma"].ToString()))
                            {
                                // Stores the user id so that a later "jian_ce" request can read it
                                // back with "get". That branch depends on this having run first.
                                set_or_get_ip_admin(yong_hu_data["id"].ToString(), "set");
                                chuang_jian_deng_lu("qian_tai");
                                // The early return skips the cleanup after the loop, so the reader
                                // and helper are closed here as well.
                                yong_hu_data.Close();
                                yong_hu.OleDbHelper16.Close();
                                #region 跳转
                                return "<script> alert('恭喜登录成功'); </script>" + "<meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

                                #endregion
                            }

                        }
                    }
                    yong_hu_data.Close();

                    yong_hu_data.Dispose();
                    yong_hu.OleDbHelper16.Close();

                    // Reached when no row passes both checks, including when the query returns no
                    // rows.
                    return "<script> alert('用户名或者密码错误'); </script>" + "<meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";


                }
                #endregion

            }
            else
            {
                #region 没有登陆成功。
                return "<script> alert('验证码输入错误请 重新填写'); </script>" + "<meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
                #endregion
            }


            #endregion
        }
        #endregion
        #region 如果 “xing_wei” 是 “jian_ce”
        else if (xing_wei == "jian_ce")
        {
            #region 检测是否有人支付了 

            string yong_hu_id = base.set_or_get_ip_admin("", "get");
            // "top 1 ... order by id desc" selects the order with the highest id for this user.
            string sql = "select top 1 id,zhi_fu from [ding_dan]  where yong_hu_id = " + yong_hu_id + " order by id desc";


            System.Data.OleDb.OleDbDataReader ding_dan_data = ding_dan.OleDbHelper21.GetDataReader(sql);
            ding_dan_data.Read();
            string ding_dan_id = ding_dan_data["id"].ToString();
            string zhi_fu_zhuang_tai = ding_dan_data["zhi_fu"].ToString();
            ding_dan_data.Close();

            ding_dan_data.Dispose();
            ding_dan.OleDbHelper21.Close();

            #region 如果“zhi_fu_zhuang_tai”是“未支付” ！
            // Only "0" counts as unpaid. Any other value, including an empty one, takes the paid
            // branch.
            if (zhi_fu_zhuang_tai == "0")
            {
                #region 提示信息
                this.pageStr = fo.readOneFile("\\yong_hu\\gou_wu_dai\\que_ren_ding_dan\\que_ren_fu_kuan\\", "wei_zhi_fu.html");
                this.pageStr += "<script> alert('还没有完成支付呢！ 等一分钟再次点击 (*^__^*)'); </script>";
                #endregion
            }
            #endregion
            #region 否则 如果“zhi_fu_zhuang_tai”是“ 已支付” ！
            else
            {
                #region 跳转页面 把已点点的 放到 提交订单完成之后的文件夹。
                this.pageStr = fo.readOneFile("\\yong_hu\\gou_wu_dai\\que_ren_ding_dan\\que_ren_fu_kuan\\", "yi_zhi_fu.html");
                this.pageStr += "<script> alert('恭喜您！完成了付款 我马上跳转 请等待。。。 (*^__^*)'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../../../../yong_hu/gou_wu_dai/cheng_gong_ti_jiao/'>";
                #endregion
            }
            #endregion
            #endregion
        }
        #endregion
        #endregion
        return pageStr;
    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // Casts the context profile to the default profile type.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
