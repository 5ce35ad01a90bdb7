/*
 * Serves the back-office page for editing the site's basic settings, and requires a back-office
 * login. With no "xing_wei" query value, it loads the HTML template "wang_zhan_she_zhi.html" and
 * fills its {$...} placeholders. Most values come from the single guang_li_yuan row with id 1; the
 * duration and its unit come from gen_xin_txt. With "xing_wei=xiu_gai", it writes the posted form
 * fields back to that same row. It then caps the posted duration for its unit, saves it through
 * set_gen_xin_txt, and returns an alert plus a redirect to lai_yuan_ye().
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_wang_zhan_she_zhi : PublicClass
{
    /// <summary>
    /// 文件操作类
    /// </summary>
    CBF.Common.FileOper fo = new CBF.Common.FileOper();

    /// <summary>
    /// Template text that the display branch fills in. The field is declared with String.Empty, so
    /// any other "xing_wei" value returns whatever this holds at the end of the method.
    /// </summary>
    private string pageStr = String.Empty;

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string zhuan_yi(string zhi)
    {
        // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        // becomes O''Neil. Null becomes an empty string, so a form field that was not posted is
        // stored as empty text.
        return zhi == null ? "" : zhi.Replace("'", "''");
    }

    /// <summary>
    /// 网站管理设置
    /// </summary>
    /// <returns></returns>
    public string wang_zhan_she_zhi()
    {
        // Any login state other than the exact text "已登陆" skips all reading and writing. The meta
        // refresh string is returned as the page.
        if (this.deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../../../../admin/deng_lu.aspx'>";
        }
        string xing_wei;
        xing_wei = Request.QueryString["xing_wei"];
        // A missing "xing_wei" is turned into "" so that it selects the display case of the switch
        // below.
        if (xing_wei == null)
        {
            xing_wei = "";
        }
        string sql = "";
        string xin_xi_id = this.Request.QueryString["xin_xi_id"];
        string biao_ti = this.Request.Form["biao_ti"];
        string nei_rong = this.Request.Form["Content"];
        string wan_zhan_ming = this.Request.Form["wan_zhan_ming"];
        string gong_si_qu_yu = this.Request.Form["gong_si_qu_yu"];
        string lian_xi_ren = this.Request.Form["lian_xi_ren"];
        string di_zhi = this.Request.Form["di_zhi"];
        string dian_hua1 = this.Request.Form["dian_hua1"];
        string dian_hua2 = this.Request.Form["dian_hua2"];
        string dian_hua3 = this.Request.Form["dian_hua3"];
        string qq1 = this.Request.Form["qq1"];
        string qq2 = this.Request.Form["qq2"];
        string qq3 = this.Request.Form["qq3"];
        string you_xiang = this.Request.Form["you_xiang"];
        string bie_an = this.Request.Form["bie_an"];
        string gong_zuo_shi_jian = this.Request.Form["gong_zuo_shi_jian"];
        string yun_fei = this.Request.Form["yun_fei"];
        string mian_yun_fei = this.Request.Form["mian_yun_fei"];
        string tong_ji_dai_ma = this.Request.Form["tong_ji_dai_ma"];
        string fu_wu_fan_wei = this.Request.Form["fu_wu_fan_wei"];
        string you_qing_lian_jie_yao_qiu = this.Request.Form["you_qing_lian_jie_yao_qiu"];

        // Both numbers are converted before the switch, so a display request also runs this
        // conversion. Only the "xiu_gai" branch uses them.
        int shi_chang = Convert.ToInt32(zhi_liu_shu_zi(this.Request.Form["shi_chang"]));
        int dan_wei = Convert.ToInt32(zhi_liu_shu_zi(this.Request.Form["dan_wei"]));

        switch (xing_wei)
        {
            case "":
                #region==========展示==========
                // The template is read first, because every Replace call below works on this
                // string.
                pageStr = fo.readOneFile("\\admin\\", "wang_zhan_she_zhi.html");
                sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,qq1,qq2,qq3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,you_qing_lian_jie_yao_qiu from [guang_li_yuan] where id = 1";
                OleDbDataReader dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                // Read moves onto the row with id 1. All column reads below take their values from
                // that row.
                dr.Read();

                wan_zhan_ming = this.huan_yuan_te_shu_fu_hao(dr["wan_zhan_ming"].ToString());
                gong_si_qu_yu = this.huan_yuan_te_shu_fu_hao(dr["gong_si_qu_yu"].ToString());
                lian_xi_ren = this.huan_yuan_te_shu_fu_hao(dr["lian_xi_ren"].ToString());
                di_zhi = this.huan_yuan_te_shu_fu_hao(dr["di_zhi"].ToString());
                dian_hua1 = this.huan_yuan_te_shu_fu_hao(dr["dian_hua1"].ToString());
                dian_hua2 = this.huan_yuan_te_shu_fu_hao(dr["dian_hua2"].ToString());
                dian_hua3 = this.huan_yuan_te_shu_fu_hao(dr["dian_hua3"].ToString());
                qq1 = this.huan_yuan_te_shu_fu_hao(dr["qq1"].ToString());
                qq2 = this.huan_yuan_te_shu_fu_hao(dr["qq2"].ToString());
                qq3 = this.huan_yuan_te_shu_fu_hao(dr["qq3"].ToString());
                you_xiang = this.huan_yuan_te_shu_fu_hao(dr["you_xiang"].ToString());
                bie_an = this.huan_yuan_te_shu_fu_hao(dr["bie_an"].ToString());
                gong_zuo_shi_jian = this.huan_yuan_te_shu_fu_hao(dr["gong_zuo_shi_jian"].ToString());
                yun_fei = this.huan_yuan_te_shu_fu_hao(dr["yun_fei"].ToString());
                mian_yun_fei = this.huan_yuan_te_shu_fu_hao(dr["mian_yun_fei"].ToString());
                // The statistics code is taken as stored, without passing through
                // huan_yuan_te_shu_fu_hao like the other columns.
                tong_ji_dai_ma = dr["tong_ji_dai_ma"].ToString();
                fu_wu_fan_wei = this.huan_yuan_te_shu_fu_hao(dr["fu_wu_fan_wei"].ToString());
                you_qing_lian_jie_yao_qiu = this.huan_yuan_te_shu_fu_hao(dr["you_qing_lian_jie_yao_qiu"].ToString());

                // The reader is closed and disposed before the helper's Close. The data is no
                // longer needed once these locals hold it.
                dr.Close();
                dr.Dispose();
                guang_li_yuan.OleDbHelper2.Close();

                // Index 0 fills the duration box. Index 1 is the unit code, from "1" to "4".
                string[] gen_xin_txt = this.gen_xin_txt;
                pageStr = pageStr.Replace("{$shi_chang}", gen_xin_txt[0]);

                string dan_wei1 = "";
                string dan_wei2 = "";
                string dan_wei3 = "";
                string dan_wei4 = "";
                // Marks exactly one unit option as selected. For example, "3" sets only dan_wei3,
                // and the other three placeholders are replaced with empty text. A code outside
                // 1–4 leaves no option marked.
                switch (gen_xin_txt[1])
                {
                    case "1": dan_wei1 = " selected=\"selected\""; break;
                    case "2": dan_wei2 = " selected=\"selected\""; break;
                    case "3": dan_wei3 = " selected=\"selected\""; break;
                    case "4": dan_wei4 = " selected=\"selected\""; break;
                }
                pageStr = pageStr.Replace("{$dan_wei1}", dan_wei1);
                pageStr = pageStr.Replace("{$dan_wei2}", dan_wei2);
                pageStr = pageStr.Replace("{$dan_wei3}", dan_wei3);
                pageStr = pageStr.Replace("{$dan_wei4}", dan_wei4);

                pageStr = pageStr.Replace("{$wan_zhan_ming}", wan_zhan_ming);
                pageStr = pageStr.Replace("{$gong_si_qu_yu}", gong_si_qu_yu);
                pageStr = pageStr.Replace("{$lian_xi_ren}", lian_xi_ren);
                pageStr = pageStr.Replace("{$di_zhi}", di_zhi);
                pageStr = pageStr.Replace("{$dian_hua1}", dian_hua1);
                pageStr = pageStr.Replace("{$dian_hua2}", dian_hua2);
                pageStr = pageStr.Replace("{$dian_hua3}", dian_hua3);
                pageStr = pageStr.Replace("{$qq1}", qq1);
                pageStr = pageStr.Replace("{$qq2}", qq2);
                pageStr = pageStr.Replace("{$qq3}", qq3);
                pageStr = pageStr.Replace("{$you_xiang}", you_xiang);
                pageStr = pageStr.Replace("{$bie_an}", bie_an);
                pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", gong_zuo_shi_jian);
                pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
                pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
                // Because the statistics code was not passed through the conversion, it is
                // inserted into the page exactly as stored.
                pageStr = pageStr.Replace("{$tong_ji_dai_ma}", tong_ji_dai_ma);
                pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
                pageStr = pageStr.Replace("{$you_qing_lian_jie_yao_qiu}", you_qing_lian_jie_yao_qiu);
                #endregion
                break;
            case "xiu_gai":
                #region==========修改==========
                // One UPDATE sets all eighteen text columns of row 1 at once, with each value
                // quoted through zhuan_yi. The duration and its unit are not columns here; they
                // are saved separately through set_gen_xin_txt.
                sql = "update guang_li_yuan set gong_si_qu_yu = '" + zhuan_yi(gong_si_qu_yu) + "',lian_xi_ren = '" + zhuan_yi(lian_xi_ren) + "',di_zhi = '" + zhuan_yi(di_zhi) + "',dian_hua1 = '" + zhuan_yi(dian_hua1) + "',dian_hua2 = '" + zhuan_yi(dian_hua2) + "',dian_hua3 = '" + zhuan_yi(dian_hua3) + "',qq1 = '" + zhuan_yi(qq1) + "',qq2 = '" + zhuan_yi(qq2) + "',qq3 = '" + zhuan_yi(qq3) + "',you_xiang = '" + zhuan_yi(you_xiang) + "',bie_an = '" + zhuan_yi(bie_an) + "',wan_zhan_ming = '" + zhuan_yi(wan_zhan_ming) + "',gong_zuo_shi_jian = '" + zhuan_yi(gong_zuo_shi_jian) + "',yun_fei = '" + zhuan_yi(yun_fei) + "',mian_yun_fei = '" + zhuan_yi(mian_yun_fei) + "',tong_ji_dai_ma = '" + zhuan_yi(tong_ji_dai_ma) + "',fu_wu_fan_wei = '" + zhuan_yi(fu_wu_fan_wei) + "',you_qing_lian_jie_yao_qiu = '" + zhuan_yi(you_qing_lian_jie_yao_qiu) + "' where id = 1";
                guang_li_yuan.OleDbHelper2.ExecuteCmd(sql);
                guang_li_yuan.OleDbHelper2.Close();


                // Only an upper bound is applied, and it depends on the unit. Seconds and minutes
                // are capped at 59, hours at 23 and days at 364. For example, dan_wei 3 with
                // shi_chang 30 saves 23, and dan_wei 4 with 400 saves 364. Other unit values and
                // negative numbers pass through unchanged.
                switch (dan_wei)
                {
                    case 1:
                        //秒
                        if (shi_chang > 59)
                        {
                            shi_chang = 59;
                        }
                        break;
                    case 2:
                        //分
                        if (shi_chang > 59)
                        {
                            shi_chang = 59;
                        }
                        break;
                    case 3:
                        //时
                        if (shi_chang > 23)
                        {
                            shi_chang = 23;
                        }
                        break;
                    case 4:
                        //天
                        if (shi_chang > 364)
                        {
                            shi_chang = 364;
                        }
                        break;
                }

                // This runs after the database update, so the settings row has already been
                // written when the duration is saved.
                this.set_gen_xin_txt(shi_chang, dan_wei);
                // The browser shows the success alert and then reloads the address returned by
                // lai_yuan_ye().
                return "<script> alert('网站基本资料修改成功'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
                #endregion
        }

        // Reached by the display branch with the filled template. Any "xing_wei" other than "" or
        // "xiu_gai" also arrives here without having set pageStr.
        return pageStr;
    }
}
