/*
 * Checks the back-office login, then either shows a start template or runs one step of a batch
 * job. Each step finds the next product id at or above the requested one and calls sp_zhan_shi for
 * it. It then returns a page that refreshes to the following id, so the browser drives the loop
 * until no id remains.
 */
using System;
using CBF.Common;
using System.Web;
using System.Web.UI;
using System.Data.OleDb;

public partial class admin_sp_jin_tai : PublicClass
{
    FileOper fo = new FileOper();
    string pageStr = string.Empty;

    public string sp_jin_tai()
    {
        string xing_wei = Request.QueryString["xing_wei"];
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        // Anyone not logged in gets only a redirect to the login page, before any action runs.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../admin/deng_lu.aspx'>";
        }


        string xin_xi_id = "";



        switch (xing_wei)
        { 
            case "":
               
                pageStr = fo.readOneFile("\\admin\\shang_pin\\sp_jin_tai\\", "shou_ye.html");

               

           
                break;



            case "qi_dong_sheng_cheng":


                xin_xi_id = Request.Form["xin_xi_id"];
                // The form value wins; the query string is used only when the form value is empty,
                // null or "0", and "1" starts at the first id.
                if (xin_xi_id == "" || xin_xi_id == null || xin_xi_id == "0")
                {
                    xin_xi_id = Request.QueryString["xin_xi_id"];
                }
                if (xin_xi_id == "" || xin_xi_id == null || xin_xi_id == "0")
                {
                    xin_xi_id = "1";
                }
                int zhu_jian = Convert.ToInt32(xin_xi_id);
                // Subtracting one makes "id > zhu_jian" mean id >= requested, so gaps are skipped:
                // requesting 5 when the next existing id is 7 processes 7.
                zhu_jian = zhu_jian - 1;

                string sql_id = "select top 1 id from [shang_pin] where id > " + zhu_jian + " order by id asc";
                OleDbDataReader dr_id = shang_pin.OleDbHelper8.GetDataReader(sql_id);
                if (dr_id.Read())
                {
                    xin_xi_id = dr_id["id"].ToString();
                }
                else
                {
                    // No id left means the batch is finished, so the reader and connection are
                    // closed before the completion alert.
                    dr_id.Close();
                    dr_id.Dispose();
                    shang_pin.OleDbHelper8.Close();
                    return "<script> alert('静态生成完毕(*^__^*)'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../../../admin/shang_pin/sp_jin_tai/'>"; 
                }
                dr_id.Close();
                dr_id.Dispose();
                shang_pin.OleDbHelper8.Close();


                 sp_jing_tai_sheng_cheng sheng_cheng = new sp_jing_tai_sheng_cheng();  
                if (sheng_cheng.sp_zhan_shi(xin_xi_id) == "ok")
                {
                    pageStr = fo.readOneFile("\\admin\\shang_pin\\sp_jin_tai\\", "zhi_xing_zhong.html");
                    pageStr = pageStr.Replace("{$xin_xi_id}", xin_xi_id);

                    // The refresh asks for the id just processed plus one, e.g. 7 leads to
                    // xin_xi_id=8.
                    return pageStr + "</script>" + "<meta http-equiv=refresh content='0;URL=../../../../../admin/shang_pin/sp_jin_tai?xin_xi_id=" + (Convert.ToInt32(xin_xi_id) + 1) + "&xing_wei=qi_dong_sheng_cheng" + "'>";   
                }
                else
                {
                    // A failed step stops the chain, reports the id and returns to the start page.
                    return "<script> alert('静态生成失败，当前 信息编号 " + xin_xi_id + "(*^__^*)'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../../../admin/shang_pin/sp_jin_tai/'>";
                }

          


            default:
    

                break;



        
        }

        // Only the empty action and unknown actions reach here; for an unknown action pageStr is
        // still empty.
        return pageStr + fang_dao_ban("no","yes");
    }
}
