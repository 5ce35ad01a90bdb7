/*
 * Counts a view of the record named by the xin_xi_id query value at most once per client address
 * and record while its marker file lasts, and returns the count as HTML passed through
 * html_zhuan_js. Each address-and-id file holds either the initial prompt text or the last count.
 * Old files are purged first, so the prompt can return and the next visit counts again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class Class_gou_wu_da_ren_liu_lan_ci_shu : PublicClass
{
    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;

    //购物大人_浏览次数
    public string gou_wu_da_ren_liu_lan_ci_shu()
    {
        //这里是有时间间隔限制的，时限设置多少，请看下面方法
        string strId = Request.QueryString["xin_xi_id"];
        int intId;
        // A missing or non-numeric id leaves intId at 0, and 0 then goes into the file name and
        // the queries.
        int.TryParse(strId, out intId);

        string strFilePath = "\\admin\\bang_zu\\gou_wu_da_ren\\kong_zhi\\";
        string strFileName = Request.UserHostAddress.Replace(":", "-") + "and" + intId.ToString() + ".txt";
        bool isNew = false;             //是否还在存续期，即是否刷新
        int intCount = 0;               //计数器

        //删除制定时间之前的文件
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 3, strFilePath);

        //判断相应文件是否存在，不存在则创建，并设置初值
        que_bao_wen_jian_cun_zai(strFilePath, strFileName, "请按F5刷新");

        //从文件读取数据
        pageStr = fo.readOneFile(strFilePath, strFileName);
        //如果用户刷新了，则得到相同的数据，反之得到是的文件初值
        if (pageStr == "请按F5刷新")
        {
            isNew = true;
        }
        else
        {
            intCount = Convert.ToInt32(pageStr);
        }

        //满足条件则更新点击数
        if (isNew)
        {
            //读取当前点击数
            intCount = gou_wu_da_ren.OleDbHelper17.ExecuteScalar("select zong_dian_ji from [gou_wu_da_ren]  where id = " + intId);
            gou_wu_da_ren.OleDbHelper17.Close();
            // Adds one locally so the count matches the database after the update below, without a
            // second query.
            intCount += 1;
            //更新数据库
            string strUpdate = "update [gou_wu_da_ren] set zong_dian_ji = zong_dian_ji + 1 where id = " + intId;
            gou_wu_da_ren.OleDbHelper17.ExecuteCmd(strUpdate);
            gou_wu_da_ren.OleDbHelper17.Close();

            //更新相应的数据文件
            fo.writeOneFile(strFilePath, strFileName, intCount.ToString());
        }

        return html_zhuan_js("<font color=\"red\">" + intCount.ToString() + "</font>");
    }
}
