/*
 * Counts and shows views of one record, counting each client address and record id once through a
 * per-visitor text file. The file is read after older files in the folder are cleared. If it still
 * holds the placeholder text, the stored total is incremented in the database and cached in the
 * file. The count comes back as red HTML passed through html_zhuan_js.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using CBF.Common;


public partial class Class_guan_yu_wo_men_liu_lan_ci_shu : PublicClass
{
    FileOper fo = new FileOper();
    private string pageStr = string.Empty;
 
    #region public string guan_yu_wo_men_liu_lan_ci_shu()
    public string guan_yu_wo_men_liu_lan_ci_shu()
    {

        string xin_xi_id = Request.QueryString["xin_xi_id"];

        int id;
        int.TryParse(xin_xi_id, out id);

       
        string path = @"\admin\bang_zu\guan_yu_wo_men\kong_zhi\";

        // Colons in IPv6 addresses become hyphens, so "::1" with id 5 gives "--1and5.txt"; a
        // missing or non-numeric id yields 0.
        string wen_jian_ming = Request.UserHostAddress.Replace(":", "-") + "and" + id.ToString() + ".txt";
        Boolean isNew = false;
       

        int dian_ji_shu = 0;


        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 3, path);

        que_bao_wen_jian_cun_zai(path, wen_jian_ming,
            "请按F5刷新");

        pageStr = fo.readOneFile(path, wen_jian_ming);


        // Only the placeholder marks an uncounted visit; any other content must parse as an
        // integer.
        if (pageStr == "请按F5刷新")
        {
            isNew = true;
        }
        else
        {
            dian_ji_shu = Convert.ToInt32(pageStr);
        }

        //如果有一个条件符合 则 加1
        if (isNew)
        {
            //原有数量
            dian_ji_shu = guan_yu_wo_men.OleDbHelper14.ExecuteScalar("select zong_dian_ji from [guan_yu_wo_men]  where id = " + id);
            guan_yu_wo_men.OleDbHelper14.Close();
            // Adding one locally matches the total after the update below, and writing it to the
            // file makes later requests reuse it.
            dian_ji_shu++;
            string sql = "update [guan_yu_wo_men] set zong_dian_ji = zong_dian_ji + 1 where id = " + id;
            guan_yu_wo_men.OleDbHelper14.ExecuteCmd(sql);
            guan_yu_wo_men.OleDbHelper14.Close();
             fo.writeOneFile(path, wen_jian_ming, dian_ji_shu.ToString());
        }




        return html_zhuan_js("<font color=\"red\">" + dian_ji_shu.ToString() + "</font>");
    }
    #endregion
    
}
