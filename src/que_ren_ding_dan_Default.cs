/*
 * Builds the order-confirmation page and, for a logged-in user with no xing_wei value in the
 * request, turns that user's open cart into an order. shou_ye resolves the user id and loads the
 * user's balance and payment settings from yong_hu. It fills company tokens from row 1 of
 * guang_li_yuan, then chooses the logged-in or logged-out template. On the order path it adds
 * shipping, inserts a ding_dan row, reads back that user's newest order, tags the user's open
 * gou_wu_dai rows with its id and returns a meta-refresh to a payment handler folder. Each OleDb
 * reader and helper is closed before the next query is started.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Profile;
using System.Data.OleDb;//导入执行数据库命令。


/// <summary>
/// IRequiresSessionState gives this handler read-write session access for the whole request.
/// </summary>
public class que_ren_ding_dan_Default : PublicClass, IRequiresSessionState
{

    // 页面字符串层
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Starts as the bare {$que_ren_ding_dan} token; shou_ye swaps that token for a template file's
    /// markup and returns the resulting string.
    /// </summary>
    String pageStr = "{$que_ren_ding_dan}";

    // 用户层

    //余额
    private string _ye;
    /// <summary>
    /// Plain get/set wrapper over _ye with no validation or conversion; the properties below follow
    /// the same pattern.
    /// </summary>
    public string ye
    {
        get { return _ye; }
        set { _ye = value; }
    }
    //用户余额类型
    private string _da_lei;
    public string da_lei
    {
        get { return _da_lei; }
        set { _da_lei = value; }
    }
    private string _zi_lei;
    public string zi_lei
    {
        get { return _zi_lei; }
        set { _zi_lei = value; }
    }

    // 首页大类
    //品牌推荐
    private string _pin_pai;
    public string pin_pai
    {
        get { return _pin_pai; }
        set { _pin_pai = value; }
    }
    //功效推荐
    private string _gong_xiao;
    public string gong_xiao
    {
        get { return _gong_xiao; }
        set { _gong_xiao = value; }
    }
    //资料库子类 点击通过ajax开始显示的
    private string _zhan_kai_zi_lei;
    public string zhan_kai_zi_lei
    {
        get { return _zhan_kai_zi_lei; }
        set { _zhan_kai_zi_lei = value; }
    }
    //各种资料库大类查看
    //产品更多
    private string _zi_lei_geng_duo;
    public string zi_lei_geng_duo
    {
        get { return _zi_lei_geng_duo; }
        set { _zi_lei_geng_duo = value; }
    }
    //品牌更多
    private string _pin_pai_geng_duo;
    public string pin_pai_geng_duo
    {
        get { return _pin_pai_geng_duo; }
        set { _pin_pai_geng_duo = value; }
    }
    //功效更多
    private string _gong_xiao_geng_duo;
    public string gong_xiao_geng_duo
    {
        get { return _gong_xiao_geng_duo; }
        set { _gong_xiao_geng_duo = value; }
    }

    // 首页列表排列
    private string _pai_xu;
    public string pai_xu
    {
        get { return _pai_xu; }
        set { _pai_xu = value; }
    }

    // 单品层
    //详细次
    private string _xiang_xi_ci;
    public string xiang_xi_ci
    {
        get { return _xiang_xi_ci; }
        set { _xiang_xi_ci = value; }
    }

    /// <summary>
    /// Returns either page markup or a short alert/meta-refresh string, and returns early whenever
    /// the user cannot be resolved or the cart cannot become an order.
    /// </summary>
    public string shou_ye()
    {
        //用户ID，判断
        string yong_hu_id = set_or_get_ip_admin("", "get");

        yong_hu_id = set_or_get_ip_admin("", "get");

        long yong_hu_id_shu_zi;
        // A TryParse failure (empty text, non-digits or a value outside the long range) sends the
        // browser to deng_lu before any query runs.
        if (!long.TryParse(yong_hu_id, out yong_hu_id_shu_zi))
        {
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }

        /*------以上用户必读区------*/

        // 余额
        string yu_e = "";

        //订单支付类型
        string zhi_fu_da_lei = "";
        string zhi_fu_zi_lei = "";
        string yu_e_you_xian_ma = "";//余额优先？开关
        // 得到登录用户的信息
        base.sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + yong_hu_id;
        OleDbDataReader yong_hu_dr = yong_hu.OleDbHelper16.GetDataReader(base.sql);
        // When no yong_hu row matches, the reader and the helper connection are both closed before
        // the same login redirect is returned.
        if (yong_hu_dr.Read())
        {

            //同步数据库中的数据到变量
            string yong_hu_ming = yong_hu_dr["yong_hu_ming"].ToString();
            string mi_ma = yong_hu_dr["mi_ma"].ToString();
            string zhuang_tai = yong_hu_dr["zhuang_tai"].ToString();
            string wen_ti = yong_hu_dr["wen_ti"].ToString();
            string da_an = yong_hu_dr["da_an"].ToString();
            string xing_ming = yong_hu_dr["xing_ming"].ToString();
            string qq = yong_hu_dr["qq"].ToString();
            string Email = yong_hu_dr["Email"].ToString();
            string shou_ji = yong_hu_dr["shou_ji"].ToString();
            string gu_ding_dian_hua = yong_hu_dr["gu_ding_dian_hua"].ToString();
            string sheng_ri = yong_hu_dr["sheng_ri"].ToString();
            string tou_xiang = yong_hu_dr["tou_xiang"].ToString();
            string xing_bie = yong_hu_dr["xing_bie"].ToString();
            string shou_huo_di_zhi = yong_hu_dr["shou_huo_di_zhi"].ToString();
            string you_bian = yong_hu_dr["you_bian"].ToString();
            string cheng_shi = yong_hu_dr["cheng_shi"].ToString();
            string ji_fen = yong_hu_dr["ji_fen"].ToString();
            string shou_huo_shi_jian = yong_hu_dr["shou_huo_shi_jian"].ToString();
            string zhu_ce_shi_jian = yong_hu_dr["zhu_ce_shi_jian"].ToString();
            string yong_hu_lei_xing = yong_hu_dr["yong_hu_lei_xing"].ToString();
            // yu_e, the two payment categories and the balance-first flag are the only values here
            // kept in variables that outlive this block.
            yu_e = yong_hu_dr["yu_e"].ToString();
            string zhi_fu_mi_ma = yong_hu_dr["zhi_fu_mi_ma"].ToString();
            string ti_xian_mi_ma = yong_hu_dr["ti_xian_mi_ma"].ToString();
            string sheng_fen_id = yong_hu_dr["sheng_fen_id"].ToString();
            string di_qu_id = yong_hu_dr["di_qu_id"].ToString();
            string xian_id = yong_hu_dr["xian_id"].ToString();
            string te_shu_shuo_ming = yong_hu_dr["te_shu_shuo_ming"].ToString();

            zhi_fu_da_lei = yong_hu_dr["zhi_fu_da_lei"].ToString();
            zhi_fu_zi_lei = yong_hu_dr["zhi_fu_zi_lei"].ToString();

            yu_e_you_xian_ma = yong_hu_dr["yu_e_you_xian_ma"].ToString();
        }
        else
        {
            yong_hu_dr.Close();
            yong_hu.OleDbHelper16.Close();
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        yong_hu_dr.Close();
        yong_hu_dr.Dispose();
        yong_hu.OleDbHelper16.Close();

        //---------------
        // 公司信息
        base.sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(base.sql);
        guang_li_yuan_dr.Read();

        //同步数据库中的数据到变量
        pageStr = pageStr.Replace("{$gong_si_qu_yu}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["gong_si_qu_yu"]).ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["lian_xi_ren"]).ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["di_zhi"]).ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["dian_hua1"]).ToString()));
        // The second and third phone numbers get a " - " separator prefixed even when their column
        // is empty.
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["dian_hua2"]).ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["dian_hua3"]).ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["you_xiang"]).ToString()));
        pageStr = pageStr.Replace("{$bie_an}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["bie_an"]).ToString()));
        string wang_zhan_ming = base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["wan_zhan_ming"]).ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);//注意网站名称是，wan_zhan_ming，而不是wang.

        pageStr = pageStr.Replace("{$biao_ti}", base.biao_ti);

        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["gong_zuo_shi_jian"]).ToString()));

        //运费
        string yun_fei = (guang_li_yuan_dr["yun_fei"]).ToString();
        string mian_yun_fei = (guang_li_yuan_dr["mian_yun_fei"]).ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);

        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", base.huan_yuan_te_shu_fu_hao((guang_li_yuan_dr["tong_ji_dai_ma"]).ToString()));

        // A non-empty QQ number becomes a wpa.qq.com chat link and status image, with the number
        // in both URLs and the site name in alt and title; an empty column just erases the token.
        // qq2 and qq3 follow the same rule.
        if (guang_li_yuan_dr["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else { pageStr = pageStr.Replace("{$qq1}", ""); }
        if (guang_li_yuan_dr["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else { pageStr = pageStr.Replace("{$qq2}", ""); }
        if (guang_li_yuan_dr["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else { pageStr = pageStr.Replace("{$qq3}", ""); }

        string fu_wu_fan_wei = "";

        // The service-area block, with its label and div wrapper, appears only when the column has
        // text; otherwise the token becomes empty.
        if (guang_li_yuan_dr["fu_wu_fan_wei"].ToString() != "")
        {
            fu_wu_fan_wei = "<div class=\"di_nei_rong\">" + "服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
        }
        pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);




        // {$shuo_ming} gets the raw fu_wu_fan_wei text, without the wrapper or
        // huan_yuan_te_shu_fu_hao.
        pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_dr["fu_wu_fan_wei"].ToString());


        guang_li_yuan_dr.Close();
        guang_li_yuan_dr.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        /*------以上基本信息处理完成------*/

        // 未登录，已登录，处理.

        // 开始交易提交平台/***************//
        if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
        {
            // 如果用户已登录，显示“确认订单”表格
            pageStr = pageStr.Replace("{$que_ren_ding_dan}", fo.readOneFile(@"\mo_ban\yong_hu\gou_wu_dai\que_ren_ding_dan\", "yi_deng_lu.html"));
            // Only an empty xing_wei creates an order; any other value falls through to the final
            // return with the logged-in template.
            string xing_wei = base.get_url_or_form_zhi("xing_wei", "");
            if (xing_wei == "")
            {
                // ji_suan_gou_wu_dai_zong_jin_e returns comma-separated text; index 0 is parsed as
                // the cart amount and index 2 is shown as the item count, so fewer than three
                // fields throws IndexOutOfRangeException.
                string zong_jia = ji_suan_gou_wu_dai_zong_jin_e(yong_hu_id);
                double gou_wu_dai_jin_e = Convert.ToDouble(zong_jia.Split(',')[0]);//共 （总金额+运费）

                //不免运费判断
                double yun_fei_jin_e = Convert.ToDouble(yun_fei);
                // The threshold is strict: with yun_fei 10 and mian_yun_fei 99, a cart of 120 pays
                // no shipping (total 120), while a cart of exactly 99 or of 50 pays 10 (totals 109
                // and 60).
                if (gou_wu_dai_jin_e > Convert.ToDouble(mian_yun_fei))
                {
                    yun_fei_jin_e = 0;
                }

                //满额免运费，活动允许，已经含运费以及免运费处理结束.
                gou_wu_dai_jin_e = gou_wu_dai_jin_e + yun_fei_jin_e;

                //余额支付
                double yu_e_zhi_fu = 0;
                if (yu_e_you_xian_ma == "1")
                {
                    double yu_e_shu = Convert.ToDouble(yu_e);
                    if (yu_e_shu >= gou_wu_dai_jin_e)
                    {
                        yu_e_zhi_fu = gou_wu_dai_jin_e;
                    }
                    else
                    {
                        yu_e_zhi_fu = yu_e_shu;
                    }
                }


                // 处理商品摘要数据
                pageStr = pageStr.Replace("{$shang_pin_zong_shu}", zong_jia.Split(',')[2]);

                // 开始新建定单
                if (gou_wu_dai_jin_e > Convert.ToDouble(yun_fei))
                {
                    DateTime dang_qian_shi_jian = DateTime.Now;

                    // Values are quoted as text; only the two payment categories have single
                    // quotes doubled, and yong_hu_id has already passed the long check.
                    base.sql = "insert into [ding_dan](" +
                                        "xia_dan_shi_jian," +
                                        "yong_hu_id," +
                                        "jin_e," +
                                        "xu_lie_hao," +
                                        "zhi_fu_da_lei," +
                                        "zhi_fu_zi_lei," +
                                        "di_da_cheng_shi" +
                                        ") values(" +
                                        //注意不要忘记单引号
                                        "'" + dang_qian_shi_jian.ToString() + "'," +
                                        "'" + yong_hu_id + "'," +
                                        "'" + gou_wu_dai_jin_e + "'," +
                                        "'" + dang_qian_shi_jian.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + "'," +
                                        "'" + zhi_fu_da_lei.Replace("'", "''") + "'," +
                                        "'" + zhi_fu_zi_lei.Replace("'", "''") + "'," +
                                        "'" + gong_si_qu_yu_hq() + "'" +
                                        ")";
                    int cha_ru_hang_shu = ding_dan.OleDbHelper21.ExecuteCmd(base.sql);
                    ding_dan.OleDbHelper21.Close();

                }
                else
                {
                    return "<script> alert('购物袋中无商品 或者 您已经提交了订单(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../'>";
                }



                // 订单提交完成，得到订单ID，值
                base.sql = "select top 1 id,xia_dan_shi_jian,jin_e,zhi_fu,xu_lie_hao from [ding_dan]  where yong_hu_id = " + yong_hu_id + " order by id desc";
                OleDbDataReader ding_dan_dr = ding_dan.OleDbHelper21.GetDataReader(base.sql);
                // If no order comes back, the reader and helper are closed and the same empty-cart
                // alert is returned.
                if (!ding_dan_dr.Read()) { ding_dan_dr.Close(); ding_dan.OleDbHelper21.Close(); return "<script> alert('购物袋中无商品 或者 您已经提交了订单(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../'>"; }

                string ding_dan_id = ding_dan_dr["id"].ToString();
                string ding_dan_jin_e = ding_dan_dr["jin_e"].ToString();
                string xu_lie_hao = ding_dan_dr["xu_lie_hao"].ToString();
                string xia_dan_shi_jian = ding_dan_dr["xia_dan_shi_jian"].ToString();

                ding_dan_dr.Close();
                ding_dan_dr.Dispose();
                ding_dan.OleDbHelper21.Close();

                // 刷新购物袋状态,已下单
                base.sql = "update [gou_wu_dai] set zhuang_tai = '1',ding_dan_id = '" + ding_dan_id + "' where zhuang_tai = 0 and  yong_hu_id = " + yong_hu_id;
                gou_wu_dai.OleDbHelper19.ExecuteCmd(base.sql);
                gou_wu_dai.OleDbHelper19.Close();
                //------以上购物袋，下单结束------//


                // 根据支付方式选择执行文件，并跳转到支付页面
                {
                    // The handler folder is taken from the payment main category first, then from
                    // the subcategory. An empty string or "0" from
                    // zhi_fu_fang_shi_zhi_xing_wen_jian counts as none, and the fallback folder is
                    // zfb.
                    string da_lei_wen_jian = base.zhi_fu_fang_shi_zhi_xing_wen_jian(zhi_fu_da_lei);
                    string zhi_fu_wen_jian = "";
                    if (da_lei_wen_jian != "" && da_lei_wen_jian != "0")
                    {
                        zhi_fu_wen_jian = da_lei_wen_jian;
                    }
                    else
                    {
                        string zi_lei_wen_jian = base.zhi_fu_fang_shi_zhi_xing_wen_jian(zhi_fu_zi_lei);
                        if (zi_lei_wen_jian != "" && zi_lei_wen_jian != "0")
                        {
                            zhi_fu_wen_jian = zi_lei_wen_jian;
                        }
                        else
                        {
                            zhi_fu_wen_jian = "zfb";
                        }
                    }


                    // Order id, amount, serial and order time travel to the handler as query
                    // parameters named dian_dan_*; the time text is not URL-encoded.
                    return "<meta http-equiv=refresh content='0;URL=../../../../../yong_hu/zhi_fu/zhi_xing/" + zhi_fu_wen_jian + "/?dian_dan_id=" + ding_dan_id + "&dian_dan_jin_e=" + ding_dan_jin_e + "&xu_lie_hao=" + xu_lie_hao + "&xia_dan_shi_jian=" + xia_dan_shi_jian + "'>";
                }
            }
            // 完成订单提交，和支付处理.


        }
        else
        {
            // 如果未登录，显示“登录入口表格”
            pageStr = pageStr.Replace("{$que_ren_ding_dan}", fo.readOneFile(@"\mo_ban\yong_hu\gou_wu_dai\que_ren_ding_dan\", "wei_deng_lu.html"));
        }

        // Reached for logged-out visitors and for logged-in requests that carry a xing_wei value.
        return pageStr;
    }
}
