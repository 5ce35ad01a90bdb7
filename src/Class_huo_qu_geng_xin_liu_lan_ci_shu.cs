/*
 * Returns a record's view count as script output. It increments the stored total only when no
 * earlier marker file exists for this client address and record. A text file named from the
 * address and record id caches the count. While that file holds only its placeholder text, the
 * database total is read, incremented and written into the file; otherwise the cached count is
 * returned unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Class_huo_qu_geng_xin_liu_lan_ci_shu : PublicClass, System.Web.SessionState.IRequiresSessionState
{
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

    #region 获取浏览次数 
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;
    /// <summary>
    /// 获取浏览次数
    /// </summary>
    /// <returns></returns>
    public string huo_qu_geng_xin_liu_lan_ci_shu()
    {
        string id = Request.QueryString["xin_xi_id"];

        string path = @"\admin\bang_zu\huo_qu_geng_xin\kong_zhi\";
        bool isNew = false;//是否需要创建文件

        int liu_lan_ci_shu = 0;

        int xin_xi_id;
        // Non-numeric ids return 0 without touching files or the database; the id is then rebuilt
        // from the parsed integer.
        if (!int.TryParse(id, out xin_xi_id))
        {
            return html_zhuan_js("<font color=\"red\">" + liu_lan_ci_shu + "</font>");
        }
        id = xin_xi_id.ToString();

        // Example: address "::1" and id 42 give "--1and42.txt".
        string wen_jian_ming = Request.UserHostAddress.Replace(":", "-") + "and" + id + ".txt";

        // Cleanup runs first so expired marker files vanish and the view counts again.
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 3, path);

        //判断文件是否存在
        que_bao_wen_jian_cun_zai(path, wen_jian_ming, "请按F5刷新");


        pageStr = fo.readOneFile(path, wen_jian_ming);
        // The placeholder means the file was just created, so this is a new view.
        if (pageStr == "请按F5刷新")
        {
            isNew = true;
        }
        else
        {
            liu_lan_ci_shu = Convert.ToInt32(pageStr);
        }
        if (isNew)
        {
            liu_lan_ci_shu = huo_qu_geng_xin.OleDbHelper12.ExecuteScalar("select zong_dian_ji from [huo_qu_geng_xin]  where id = " + id + "");//此条信息的总浏览次数
            huo_qu_geng_xin.OleDbHelper12.Close();
            // Incremented locally to match the update instead of re-reading.
            liu_lan_ci_shu++;
            string sql = "update [huo_qu_geng_xin] set zong_dian_ji = zong_dian_ji + 1 where id = " + id + "";
            huo_qu_geng_xin.OleDbHelper12.ExecuteCmd(sql);
            huo_qu_geng_xin.OleDbHelper12.Close();
            // Replacing the placeholder with the count stops further increments for this file.
            fo.writeOneFile(path, wen_jian_ming, liu_lan_ci_shu.ToString());
        }
        return html_zhuan_js("<font color=\"red\">" + liu_lan_ci_shu + "</font>");
    }
    #endregion
}
