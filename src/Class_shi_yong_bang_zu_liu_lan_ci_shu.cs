/*
 * Shows a help entry's view count, counting each visitor IP once while its marker file lasts. A
 * request runs the folder cleanup, ensures a marker file for this IP and entry exists with
 * placeholder text, then reads it. Placeholder content triggers a database increment and replaces
 * the text with the new total; any other content is shown as the count.
 */
using System;

public partial class Class_shi_yong_bang_zu_liu_lan_ci_shu : PublicClass
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();//文件类
    string pageStr = string.Empty;//文件内容
    public  string shi_yong_bang_zu_liu_lan_ci_shu()
    {
        //信息ID
        string xin_xi_id = Request.QueryString["xin_xi_id"];

        //信息ID必须为整数
        int xin_xi_id_shu;
        if (!int.TryParse(xin_xi_id, out xin_xi_id_shu))
        {
            return "";
        }
        // Rewriting from the parsed int turns forms like "+7", " 7" or "007" into "7", so the file
        // name and SQL get only digits.
        xin_xi_id = xin_xi_id_shu.ToString();

        //文件名制作规则 用户IP+信息ID
        string c_que_lu_jing = @"\admin\bang_zu\shi_yong_bang_zu\kong_zhi\";
        // IPv6 addresses contain colons, which Windows file names reject; for "::1" and entry 5
        // the name becomes "--1and5.txt".
        string c_wen_jian_ming = Request.UserHostAddress.Replace(":", "-") + "and" + xin_xi_id + ".txt";
        //信号搜集 F5信号
        bool a_qian_xin_hao = false;
        //浏览次数
        int c_liu_lan_ci_shu = 0;
        shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 3, c_que_lu_jing);//删除超时的文件
        //新建认证文件
        que_bao_wen_jian_cun_zai(c_que_lu_jing, c_wen_jian_ming, "请按F5刷新");//确保文件的存在
        //读取验证文件并整理至有效数据
        pageStr = fo.readOneFile(c_que_lu_jing, c_wen_jian_ming);//准备验证文件

        if (pageStr == "请按F5刷新")//判断认证文件是否为初始内容，如果是则数据库浏览次数＋1，并将浏览次数写入验证文件
        {
            a_qian_xin_hao = true;  //等于如果文件被赋值成“请按F5刷新”那么就进行F5信号处理
        }
        else
        {
            // Throws if the file holds text that is not an integer.
            c_liu_lan_ci_shu = Convert.ToInt32(pageStr);
        }
        //F5信号生效
        if (a_qian_xin_hao == true)
        {
            c_liu_lan_ci_shu = shi_yong_bang_zu.OleDbHelper10.ExecuteScalar("select zong_dian_ji from [shi_yong_bang_zu]  where id = " + xin_xi_id);

            //关闭数据库
            shi_yong_bang_zu.OleDbHelper10.Close();

            c_liu_lan_ci_shu++;//浏览数加一

            string sqlStr;
            sqlStr = "update [shi_yong_bang_zu] set zong_dian_ji = zong_dian_ji + 1 where id = " + xin_xi_id;
            shi_yong_bang_zu.OleDbHelper10.ExecuteCmd(sqlStr);

            //关闭数据库
            shi_yong_bang_zu.OleDbHelper10.Close();

            fo.writeOneFile(c_que_lu_jing, c_wen_jian_ming, c_liu_lan_ci_shu.ToString());
        }
        return html_zhuan_js("<font color=\"red\">" + c_liu_lan_ci_shu.ToString() + "</font>");
    }
}
