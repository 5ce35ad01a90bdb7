/*
 * Serves one order page for a logged-in member. guang_li_chu_shou checks the login and turns the
 * ding_dan_id request value and the current member id into integers. It then loads the member row
 * from yong_hu and the order row from ding_dan, filtered by both ids, and only after that acts on
 * xing_wei. "shang_chu" deletes the order and its gou_wu_dai rows, "fang_ru_gou_wu_che" deletes
 * the order and releases its gou_wu_dai rows, and an empty xing_wei builds the detail page from
 * three templates by replacing {$...} placeholders. zhi_zuo_url builds a query string from the
 * zu_jin, fang_xing, shou_jia, guan_jian_ci and fen_lei fields, so it depends on those fields
 * having been set first, as the empty-xing_wei branch does.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CBF.Common;
using System.Data.OleDb;



/// <summary>
/// Marking the page with IRequiresSessionState gives it read and write session access, which the
/// inherited login and member-id helpers called below may rely on.
/// </summary>
public class din_dan_zhuang_tai_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    private FileOper fo = new FileOper();
    /// <summary>
    /// Holds the page HTML that is built up only in the empty-xing_wei branch. It starts empty, so
    /// if xing_wei matches no case, guang_li_chu_shou returns an empty string.
    /// </summary>
    private string pageStr = string.Empty;

    //动态参数
    public string _wang_zhan_ming;
    /// <summary>
    /// The public fields behind the properties below. The detail branch fills the filter fields
    /// with "0" (or "1" for fen_lei) when the query value is missing, and zhi_zuo_url treats "0" as
    /// not set.
    /// </summary>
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
    /// This is a direct cast, so it throws InvalidCastException if the context profile is not a
    /// DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
   

    public string wang_zhan_ming
    {
        get { return _wang_zhan_ming; }
        set { _wang_zhan_ming = value; }
    }
    public string ping_dao_ming
    {
        get { return _ping_dao_ming; }
        set { _ping_dao_ming = value; }
    }
    public string yong_hu_id
    {
        get { return _yong_hu_id; }
        set { _yong_hu_id = value; }
    }
    public string biao_ti
    {
        get { return _biao_ti; }
        set { _biao_ti = value; }
    }
    public string shuo_ming
    {
        get { return _shuo_ming; }
        set { _shuo_ming = value; }
    }
	
    public string zu_jin
    {
        get { return _zu_jin; }
        set { _zu_jin = value; }
    }
    public string fang_xing
    {
        get { return _fang_xing; }
        set { _fang_xing = value; }
    }
    public string shou_jia
    {
        get { return _shou_jia; }
        set { _shou_jia = value; }
    }
    public string guan_jian_ci
    {
        get { return _guan_jian_ci; }
        set { _guan_jian_ci = value; }
    }
    public string fen_lei
    {
        get { return _fen_lei; }
        set { _fen_lei = value; }
    }

    /// <summary>
    /// Returns either a script alert followed by a meta refresh redirect, or the finished page
    /// HTML. Both database lookups happen before the switch, so every branch, the deletes included,
    /// runs only for an order whose id and yong_hu_id both match the current member.
    /// </summary>
    public string guang_li_chu_shou()
    {
        //行为
        string xing_wei = get_url_or_form_zhi("xing_wei", "");
        //登录检查
        if (deng_lu_zhuang_tai("qian_tai") != "已登陆")
        {
            // The login check runs before any request parsing or database access, so a visitor who
            // is not logged in never reaches the queries.
            return "<script> alert('你还没有登录呢 ！'); </script><meta http-equiv=refresh content='0;URL=../../../../deng_lu/'>";
        }
        //定单id
        string ding_dan_id=get_url_or_form_zhi("ding_dan_id", "0");
        int ding_dan_id_shu;
        // Any value that does not parse as an int becomes "0". For example "12abc" gives "0",
        // while "12" stays "12". This keeps the value numeric before it is joined into the SQL
        // text below.
        ding_dan_id = int.TryParse(ding_dan_id, out ding_dan_id_shu) ? ding_dan_id_shu.ToString() : "0";
        //ip格式用户名
        string yong_hu_id = set_or_get_ip_admin("", "get");
        int yong_hu_id_shu;
        // The member id gets the same treatment, so a missing or non-numeric id becomes "0" and
        // the lookup below then finds no row.
        yong_hu_id = int.TryParse(yong_hu_id, out yong_hu_id_shu) ? yong_hu_id_shu.ToString() : "0";
		//读取数据库
		string sql = "";
		//收货地址
		string shou_huo_di_zhi="";
		//邮编
		string you_bian="";
		//联系电话
		string lian_xi_dian_hua="";
		//联系手机
		string lian_xi_shou_ji="";
		//联系姓名
		string xing_ming="";
		//收货时间
		string shou_huo_shi_jian="";
		//特殊说明
		string te_shu_shuo_ming="";
		//时间
		DateTime shi_jian = System.DateTime.Now;
        // These locals are filled from the member row and later feed the balance split and the
        // delivery placeholders in the detail branch.
        string yu_e_you_xian_ma="";
        //可用余额
        string yu_e="";
		//取出会员信息
		sql = "select "
		+"yu_e_you_xian_ma"
		+",zhi_fu_zi_lei"
		+",zhi_fu_da_lei"
		+",yong_hu_ming"
		+",mi_ma"
		+",zhuang_tai"
		+",wen_ti"
		+",da_an"
		+",xing_ming"
		+",qq"
		+",Email"
		+",shou_ji"
		+",gu_ding_dian_hua"
		+",sheng_ri"
		+",tou_xiang"
		+",xing_bie"
		+",shou_huo_di_zhi"
		+",you_bian"
		+",cheng_shi"
		+",ji_fen"
		+",shou_huo_shi_jian"
		+",zhu_ce_shi_jian"
		+",yong_hu_lei_xing"
		+",yu_e"
		+",zhi_fu_mi_ma"
		+",ti_xian_mi_ma"
		+",sheng_fen_id"
		+",di_qu_id"
		+",xian_id"
		+",te_shu_shuo_ming"
		+" from [yong_hu] where id = "+ yong_hu_id;
        OleDbDataReader reader;
		// The reader and the helper connection are closed on both exits from this block. The miss
		// path returns straight away, so the close calls after the if/else run only on a hit.
		reader = yong_hu.OleDbHelper16.GetDataReader(sql);
		// Only the first row is read. id is compared with an integer, so at most one member is
		// expected.
		if (reader.Read())
		{
            string yong_hu_ming = reader["yong_hu_ming"].ToString();
            string mi_ma = reader["mi_ma"].ToString();
            reader["zhuang_tai"].ToString();
            string wen_ti = reader["wen_ti"].ToString();
            string da_an = reader["da_an"].ToString();
            // The shou_ji column goes into lian_xi_shou_ji and gu_ding_dian_hua goes into
            // lian_xi_dian_hua. They are joined later as "mobile - landline" in
            // {$lian_xi_dian_hua}.
            xing_ming = reader["xing_ming"].ToString();
            string qq = reader["qq"].ToString();
            string Email = reader["Email"].ToString();
            lian_xi_shou_ji = reader["shou_ji"].ToString();
            lian_xi_dian_hua = reader["gu_ding_dian_hua"].ToString();
            string sheng_ri = reader["sheng_ri"].ToString();
            string tou_xiang = reader["tou_xiang"].ToString();
            string xing_bie = reader["xing_bie"].ToString();
            shou_huo_di_zhi = reader["shou_huo_di_zhi"].ToString();
            you_bian = reader["you_bian"].ToString();
            string cheng_shi = reader["cheng_shi"].ToString();
            string ji_fen = reader["ji_fen"].ToString();
            shou_huo_shi_jian = reader["shou_huo_shi_jian"].ToString();
            string zhu_ce_shi_jian = reader["zhu_ce_shi_jian"].ToString();
            string yong_hu_lei_xing = reader["yong_hu_lei_xing"].ToString();
            yu_e = reader["yu_e"].ToString();
            string zhi_fu_mi_ma = reader["zhi_fu_mi_ma"].ToString();
            string ti_xian_mi_ma = reader["ti_xian_mi_ma"].ToString();
            string sheng_fen_id = reader["sheng_fen_id"].ToString();
            string di_qu_id = reader["di_qu_id"].ToString();
            string xian_id = reader["xian_id"].ToString();
            te_shu_shuo_ming = reader["te_shu_shuo_ming"].ToString();
            reader["zhi_fu_da_lei"].ToString();
            reader["zhi_fu_zi_lei"].ToString();
            yu_e_you_xian_ma = reader["yu_e_you_xian_ma"].ToString();
		}
		else
		{
            reader.Close();
            yong_hu.OleDbHelper16.Close();
            // No member row means no order can be shown, so the method returns before touching
            // ding_dan.
            return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
		}
		reader.Close();
		reader.Dispose();
		yong_hu.OleDbHelper16.Close();
		//取出定单信息
		sql = "select "
		+"xia_dan_shi_jian"
		+",jin_e"
		+",zhuang_tai"
		+",zhi_fu"
		+",xu_lie_hao"
		+",zhi_fu_da_lei"
		+",zhi_fu_zi_lei"
		+",di_da_cheng_shi"
		+" from [ding_dan] where id = "+ ding_dan_id+ " and yong_hu_id = " + yong_hu_id + " order by id desc";
		string xia_dan_shi_jian="";
		string zhuang_tai="";
		string zhi_fu="";
		string xu_lie_hao="";
		string zhi_fu_da_lei="";
		string zhi_fu_zi_lei="";
		string di_da_cheng_shi="";
		// The order's zhuang_tai, zhi_fu and zhi_fu_da_lei read here decide the hint text and the
		// paid or unpaid label in the detail branch.
		reader = ding_dan.OleDbHelper21.GetDataReader(sql);
		if (reader.Read())
		{
            xia_dan_shi_jian = reader["xia_dan_shi_jian"].ToString();
            string jin_e = reader["jin_e"].ToString();
            zhuang_tai = reader["zhuang_tai"].ToString();
            zhi_fu = reader["zhi_fu"].ToString();
            xu_lie_hao = reader["xu_lie_hao"].ToString();
            zhi_fu_da_lei = reader["zhi_fu_da_lei"].ToString();
            zhi_fu_zi_lei = reader["zhi_fu_zi_lei"].ToString();
            di_da_cheng_shi = reader["di_da_cheng_shi"].ToString();
		}
		else
		{
            reader.Close();
            ding_dan.OleDbHelper21.Close();
            // On a miss the method returns here, so neither delete nor the update below can run
            // for an order this member does not own.
            return "<script> alert('没有此订单 ！'); </script><meta http-equiv=refresh content='0;URL=../../../../yong_hu/wo_de_din_dan/din_dan_guan_li/'>";
		}
		reader.Close();
		reader.Dispose();
		ding_dan.OleDbHelper21.Close();
		
		// xing_wei comes from get_url_or_form_zhi with a default of "". A request with no action
		// therefore renders the detail page.
		switch (xing_wei)
		{
			case "shang_chu":
			// The order row is deleted before its gou_wu_dai rows, each through its own helper,
			// and each helper is closed right after use. Both statements use the ding_dan_id that
			// was already parsed and matched above.
			sql = "delete from [ding_dan] where id = " + ding_dan_id;
			ding_dan.OleDbHelper21.ExecuteCmd(sql);
			ding_dan.OleDbHelper21.Close();
			sql = "delete from [gou_wu_dai] where ding_dan_id = " + ding_dan_id;
			gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
			gou_wu_dai.OleDbHelper19.Close();
			// The redirect target comes from lai_yuan_ye(), not a fixed path as in the other
			// returns.
			return "<script> alert('删除成功(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

			case "fang_ru_gou_wu_che":
			// The order row is deleted first. Its gou_wu_dai rows are kept, but they are reset:
			// zhuang_tai and ding_dan_id become '0' and shi_jian becomes the current time, which
			// detaches them from the deleted order.
			sql = "delete from [ding_dan] where id = " + ding_dan_id;
			ding_dan.OleDbHelper21.ExecuteCmd(sql);
			ding_dan.OleDbHelper21.Close();
			sql = "update [gou_wu_dai] set zhuang_tai = '0',ding_dan_id = '0',shi_jian  = '" + shi_jian.ToString() + "' where ding_dan_id = " + ding_dan_id;
			gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
			gou_wu_dai.OleDbHelper19.Close();
			return "<script> alert('商品成功放回购物袋  你可以进入购物袋完成付款(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../yong_hu/gou_wu_dai/'>";
			// The detail view. The page is made of the tou.html, Default.html and wei.html
			// templates in that order, and every later step replaces placeholders inside that
			// combined string.
			case "": 
     pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
     pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");
     pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");
     //动态获取
     zu_jin = Request.QueryString["zu_jin"];
     // A missing or empty value becomes the "0" sentinel, which zhi_zuo_url skips when it builds
     // links.
     if (zu_jin == "" || zu_jin == null)
     {
         zu_jin = "0";
     }

     fang_xing = Request.QueryString["fang_xing"];
     if (fang_xing == "" || fang_xing == null)
     {
         fang_xing = "0";
     }

     shou_jia = Request.QueryString["shou_jia"];
     if (shou_jia == "" || shou_jia == null)
     {
         shou_jia = "0";
     }

     guan_jian_ci = Request.QueryString["guan_jian_ci2"];
     // Besides null and empty, the literal prompt text is also mapped to "0", so it is never
     // passed on as a keyword.
     if (guan_jian_ci == "" || guan_jian_ci == null || guan_jian_ci == "输入搜索关键词")
     {
         guan_jian_ci = "0";
     }

     fen_lei = Request.QueryString["fen_lei"];
     if (fen_lei == "" || fen_lei == null)
     {
         // fen_lei defaults to "1", not "0". zhi_zuo_url only skips "0", so fen_lei=1 appears in
         // its links by default.
         fen_lei = "1";
     }
     ping_dao_ming = "会员后台管理";

     //读参数
     string gong_si_qu_yu = "";
     string lian_xi_ren = "";
     string di_zhi = "";
     string dian_hua1 = "";
     string dian_hua2 = "";
     string dian_hua3 = "";
     string you_xiang = "";
     string bie_an = "";
     string gong_zuo_shi_jian = "";
     string yun_fei = "";
     string mian_yun_fei = "";
     string tong_ji_dai_ma = "";
     string fu_wu_fan_wei = "";
     string qq1 = "";
     string qq2 = "";
     string qq3 = "";

     // Site settings come from the single guang_li_yuan row with id 1.
     sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
     OleDbDataReader guang_li_yuan_reader;
     guang_li_yuan_reader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
     // The result of Read is not checked, so this expects the id 1 row to exist. Reading a column
     // after a Read that found no row throws an exception.
     guang_li_yuan_reader.Read();
     gong_si_qu_yu = guang_li_yuan_reader["gong_si_qu_yu"].ToString();
     lian_xi_ren = guang_li_yuan_reader["lian_xi_ren"].ToString();
     di_zhi = guang_li_yuan_reader["di_zhi"].ToString();
     dian_hua1 = guang_li_yuan_reader["dian_hua1"].ToString();
     dian_hua2 = guang_li_yuan_reader["dian_hua2"].ToString();
     dian_hua3 = guang_li_yuan_reader["dian_hua3"].ToString();
     you_xiang = guang_li_yuan_reader["you_xiang"].ToString();
     bie_an = guang_li_yuan_reader["bie_an"].ToString();
     wang_zhan_ming = guang_li_yuan_reader["wan_zhan_ming"].ToString();
     gong_zuo_shi_jian = guang_li_yuan_reader["gong_zuo_shi_jian"].ToString();
     yun_fei = guang_li_yuan_reader["yun_fei"].ToString();
     mian_yun_fei = guang_li_yuan_reader["mian_yun_fei"].ToString();
     tong_ji_dai_ma = guang_li_yuan_reader["tong_ji_dai_ma"].ToString();
     fu_wu_fan_wei = guang_li_yuan_reader["fu_wu_fan_wei"].ToString();
     qq1 = guang_li_yuan_reader["qq1"].ToString();
     qq2 = guang_li_yuan_reader["qq2"].ToString();
     qq3 = guang_li_yuan_reader["qq3"].ToString();


     pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(gong_si_qu_yu));
     pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(lian_xi_ren));
     pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(di_zhi));
     pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dian_hua1));
     // The " - " separator is added even when the value is empty, so an empty dian_hua2 renders as
     // " - ".
     pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dian_hua2));
     pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dian_hua3));
     pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(you_xiang));

     pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(bie_an));
     // wang_zhan_ming is passed through huan_yuan_te_shu_fu_hao once and stored back, so the QQ
     // link titles below reuse the converted value.
     wang_zhan_ming = huan_yuan_te_shu_fu_hao(wang_zhan_ming);
     pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
     // biao_ti is whatever the property held before this call. String.Replace with a null
     // replacement removes the placeholder instead of throwing.
     pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
     pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(gong_zuo_shi_jian));
     // yun_fei and mian_yun_fei are inserted as raw text here and are parsed again as numbers for
     // the postage rule further down.
     pageStr = pageStr.Replace("{$yun_fei}", yun_fei);
     pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);
     pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(tong_ji_dai_ma));
     //QQ客服
     if (guang_li_yuan_reader["qq1"].ToString() != "")
     {
         pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_reader["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_reader["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
     }
     else
     {
         pageStr = pageStr.Replace("{$qq1}", "");
     }

     if (guang_li_yuan_reader["qq2"].ToString() != "")
     {
         pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_reader["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_reader["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
     }
     else
     {
         pageStr = pageStr.Replace("{$qq2}", "");
     }

     if (guang_li_yuan_reader["qq3"].ToString() != "")
     {
         pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_reader["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_reader["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
     }
     else
     {
         pageStr = pageStr.Replace("{$qq3}", "");
     }

     //服务范围
     string fu_wu_fan_wei_html = "";
     if (guang_li_yuan_reader["fu_wu_fan_wei"].ToString() != "")
     {
         // The service-area block is only emitted when fu_wu_fan_wei has text, so the surrounding
         // div does not appear empty.
         fu_wu_fan_wei_html = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_reader["fu_wu_fan_wei"].ToString() + "</div>";
     }
     pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei_html);
     //关于shuo_ming
     pageStr = pageStr.Replace("{$shuo_ming}", guang_li_yuan_reader["fu_wu_fan_wei"].ToString());

     // The settings reader stays open until here because the QQ and service-area blocks read from
     // it directly, not from the locals.
     guang_li_yuan_reader.Close();
     guang_li_yuan_reader.Dispose();
     guang_li_yuan.OleDbHelper2.Close();
     string yong_hu_guan_li_you = "";

     string yong_hu_guan_li_zuo = "";

     yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");
     pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);
     // The right-hand content is read from this page's own folder, not from mo_ban, and is
     // inserted before the order placeholders it contains are replaced.
     yong_hu_guan_li_you = fo.readOneFile("\\yong_hu\\wo_de_din_dan\\din_dan_zhuang_tai\\", "Default1.html");
     pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);
     // This highlights the current menu entry by rewriting exact markup. If the link text or tag
     // in pu_tong.html changes, the replace silently does nothing.
     pageStr = pageStr.Replace(">定单管理</a>", "><strong>定单管理</strong></a>");
     //订单详情提示
     string ding_dan_xiang_qing_ti_shi = "";
     // When zhi_fu_da_lei is "70", the hint always comes from ding_dan_zhuang_tai(zhuang_tai).
     // Otherwise an unpaid order (zhi_fu "0") gets a link that calls this same page with
     // xing_wei=fang_ru_gou_wu_che.
     if (zhi_fu_da_lei == "70")
     {
         if (zhuang_tai != "1" && zhuang_tai != "3")
         {
             ding_dan_xiang_qing_ti_shi = ding_dan_zhuang_tai(zhuang_tai);
         }
         else
         {
             ding_dan_xiang_qing_ti_shi = ding_dan_zhuang_tai(zhuang_tai);
         }
     }
     else if (zhi_fu == "0")
     {
         ding_dan_xiang_qing_ti_shi = "本次订单未完成支付操作，您可以把下列商品再次放到购物袋里，但我们不能保证下列商品还有库存！   <a href=\"?xing_wei=fang_ru_gou_wu_che&ding_dan_id=" + ding_dan_id + "\">再次放到购物袋</a>";
     }
     else
     {
         ding_dan_xiang_qing_ti_shi = ding_dan_zhuang_tai(zhuang_tai);
     }
     pageStr = pageStr.Replace("{$ding_dan_xiang_qing_ti_shi}", ding_dan_xiang_qing_ti_shi);
     //===========================
     //计算购物袋内商品总数量和总金额
     string jisuan = gen_ju_ding_dan_id_ji_suan_gou_wu_dai_zong_jin_e(ding_dan_id);

     //总计金额
     double zong_jin_e = Convert.ToDouble(jisuan.Split(',')[0]);
     // A zero or negative total stops the render with an alert and a redirect to the order list.
     if (zong_jin_e <= 0)
     {
         return "<script> alert('购物袋中无商品 或者 您已经提交了订单(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../../yong_hu/wo_de_din_dan/din_dan_guan_li/'>";
     }

     //邮资
     double you_zi = Convert.ToDouble(yun_fei);
     //整单价格小于免邮费才收取邮资
     if (zong_jin_e > Convert.ToDouble(mian_yun_fei))
     {
         you_zi = 0;
     }

     // From here on zong_jin_e includes postage, so the balance split below works on the amount
     // including postage.
     zong_jin_e = zong_jin_e + you_zi;

     pageStr = pageStr.Replace("{$zong_jin_e}", zong_jin_e.ToString());

     //邮资
     pageStr = pageStr.Replace("{$you_zi}", you_zi.ToString());

     //计算待支付总额
     double dai_zhi_fu_zong_e = zong_jin_e;


     //余额支付金额
     double yu_e_zhi_fu_jin_e = 0;

     //如果会员可以支付余额
     if (yu_e_you_xian_ma == "1")
     {
         //转换为数字
         double yu_e_int = Convert.ToDouble(yu_e);
         //如果余额大于等于订单总金额，就等于订单总金额，否则等于余额
         if (yu_e_int >= zong_jin_e)
         {
             yu_e_zhi_fu_jin_e = zong_jin_e;
         }
         else
         {
             yu_e_zhi_fu_jin_e = yu_e_int;
         }
         //会员待支付余额：订单总金额 - 需支付余额
         dai_zhi_fu_zong_e = zong_jin_e - yu_e_zhi_fu_jin_e;
     }

     // When the balance is not used, this shows 0 and the amount due equals the full total.
     pageStr = pageStr.Replace("{$zhang_hu_zhi_fu_jin_e}", yu_e_zhi_fu_jin_e.ToString());


     pageStr = pageStr.Replace("{$dai_zhi_fu_zong_e}", dai_zhi_fu_zong_e.ToString());

     //商品总数量
     pageStr = pageStr.Replace("{$shang_pin_zong_shu}", jisuan.Split(',')[2]);

     //支付情况
     //置默认支付情况
     string zhi_fu_qing_kuang = "未支付订单";
     // Only zhi_fu "1" counts as paid; any other value keeps the unpaid label.
     if (zhi_fu == "1")
     {
         zhi_fu_qing_kuang = "已支付订单";
     }

     pageStr = pageStr.Replace("{$zhi_fu_qing_kuang}", zhi_fu_qing_kuang);
     pageStr = pageStr.Replace("{$di_da_cheng_shi}", di_da_cheng_shi);
     //收货时间
     pageStr = pageStr.Replace("{$shou_huo_shi_jian}", shou_huo_shi_jian + " - " + te_shu_shuo_ming);
     //支付方式
     pageStr = pageStr.Replace("{$fu_kuan_fang_shi}", zhi_fu_fang_shi_ming(zhi_fu_da_lei) + " - " + zhi_fu_fang_shi_ming(zhi_fu_zi_lei));
     //收货地址
     pageStr = pageStr.Replace("{$shou_huo_di_zhi}", shou_huo_di_zhi + " - " + you_bian);
     //联系电话
     pageStr = pageStr.Replace("{$lian_xi_dian_hua}", lian_xi_shou_ji + " - " + lian_xi_dian_hua);
     //收货联系人
     pageStr = pageStr.Replace("{$xing_ming}", xing_ming);
     //下单时间
     pageStr = pageStr.Replace("{$xia_dan_shi_jian}", xia_dan_shi_jian);
     //订单序列号
     pageStr = pageStr.Replace("{$xu_lie_hao}", xu_lie_hao);
     //订单ID
     pageStr = pageStr.Replace("{$ding_dan_id}", ding_dan_id);
	
	
	
	
	
	
	
	
	
	
	
	
	
	
     //------------标签使用帮助文章标签---------------------------

     string shi_yong_bang_zu_biao_qian = "";
     // The four footer lists below share one pattern. Each takes the first five rows by ascending
     // id, shortens each title with ti_qu_zi_fu to 10, and links to the row's id under its own
     // folder.
     sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
     OleDbDataReader shi_yong_bang_zu_reader = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
     while (shi_yong_bang_zu_reader.Read())
     {
         shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
         shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_reader["biao_ti"].ToString(), 10) + "</a>";
         shi_yong_bang_zu_biao_qian += "</div>";
     }
     shi_yong_bang_zu_reader.Close();
     shi_yong_bang_zu_reader.Dispose();
     shi_yong_bang_zu.OleDbHelper10.Close();
     pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", shi_yong_bang_zu_biao_qian);



     //------------标签售后服务文章标签---------------------------

     string shou_hou_fu_wu_biao_qian = "";
     sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
     OleDbDataReader shou_hou_fu_wu_reader = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
     while (shou_hou_fu_wu_reader.Read())
     {
         shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
         shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_reader["biao_ti"].ToString(), 10) + "</a>";
         shou_hou_fu_wu_biao_qian += "</div>";
     }
     shou_hou_fu_wu_reader.Close();
     shou_hou_fu_wu_reader.Dispose();
     shou_hou_fu_wu.OleDbHelper11.Close();
     pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", shou_hou_fu_wu_biao_qian);


     //------------标签获取更新文章标签---------------------------

     string huo_qu_geng_xin_biao_qian = "";
     sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
     OleDbDataReader huo_qu_geng_xin_reader = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
     while (huo_qu_geng_xin_reader.Read())
     {
         huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
         huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_reader["biao_ti"].ToString(), 10) + "</a>";
         huo_qu_geng_xin_biao_qian += "</div>";
     }
     huo_qu_geng_xin_reader.Close();
     huo_qu_geng_xin_reader.Dispose();
     huo_qu_geng_xin.OleDbHelper12.Close();
     pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", huo_qu_geng_xin_biao_qian);

     //------------标签关于我们文章标签---------------------------

     string guan_yu_wo_men_biao_qian = "";
     sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
     OleDbDataReader guan_yu_wo_men_reader = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
     while (guan_yu_wo_men_reader.Read())
     {
         guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
         guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_reader["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_reader["biao_ti"].ToString(), 10) + "</a>";
         guan_yu_wo_men_biao_qian += "</div>";
     }
     guan_yu_wo_men_reader.Close();
     guan_yu_wo_men_reader.Dispose();
     guan_yu_wo_men.OleDbHelper14.Close();
     pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", guan_yu_wo_men_biao_qian);


     // These two placeholders are always cleared, so no link rows are shown.
     pageStr = pageStr.Replace("{$wen_zi_link_hang}", "");


     pageStr = pageStr.Replace("{$tu_pian_link_hang}", "");




     //=======================================
     //加载底部导航
     pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(""));

     //当前域名
     pageStr = pageStr.Replace("{$dang_qian_yu_ming}", System.Web.HttpContext.Current.Request.Url.Host);
			break;
		}
        // Only the detail branch reaches this return with content. The other cases return earlier,
        // and an unmatched xing_wei returns the still-empty pageStr.
        return pageStr;
    }
    /// <summary>
    /// 制作URL参数
    /// </summary>
    /// <param name="dang_qian_biao_qian">当前翻页标签，用来判断当前页并接下页标签</param>
    /// <param name="zhi">取出的值</param>
    /// <returns></returns>
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        // The string always starts with "?", so with every filter at "0" and a tag other than
        // those handled below, the result is just "?". Example: with zu_jin "2", fen_lei "1" and
        // the rest "0", zhi_zuo_url("ye", "3") gives "?zu_jin=2&fen_lei=1&ye=3".
        string zhi_zuo_url = "?";

        // Holds "" until the first parameter is appended and "&" after that, so no leading
        // ampersand follows the "?".
        string fu_hao = "";


        //租金
        if (dang_qian_biao_qian != "zu_jin")
        {
            if (zu_jin != "0")
            {
                zhi_zuo_url = zhi_zuo_url + fu_hao + "zu_jin=" + zu_jin;
                fu_hao = "&";
            }
        }




        //房型
        if (dang_qian_biao_qian != "fang_xing")
        {
            if (fang_xing != "0")
            {
                zhi_zuo_url = zhi_zuo_url + fu_hao + "fang_xing=" + fang_xing;
                fu_hao = "&";
            }
        }







        //售价
        if (dang_qian_biao_qian != "shou_jia")
        {
            if (shou_jia != "0")
            {
                zhi_zuo_url = zhi_zuo_url + fu_hao + "shou_jia=" + shou_jia;
                fu_hao = "&";
            }
        }









        //关键词
        if (dang_qian_biao_qian != "guan_jian_ci2")
        {
            if (guan_jian_ci != "0")
            {
                zhi_zuo_url = zhi_zuo_url + fu_hao + "guan_jian_ci2=" + guan_jian_ci;
                fu_hao = "&";
            }
        }






        //分类
        if (dang_qian_biao_qian != "fen_lei")
        {
            // Because fen_lei defaults to "1" rather than "0", this block appends fen_lei in most
            // links.
            if (fen_lei != "0")
            {
                zhi_zuo_url = zhi_zuo_url + fu_hao + "fen_lei=" + fen_lei;
                fu_hao = "&";
            }
        }

        //当前页
        if (dang_qian_biao_qian == "ye")
        {
            zhi_zuo_url = zhi_zuo_url + fu_hao + "ye=" + zhi;
            fu_hao = "&";
        }


        //租金
        if (dang_qian_biao_qian == "zu_jin")
        {
            zhi_zuo_url = zhi_zuo_url + fu_hao + "zu_jin=" + zhi;
            fu_hao = "&";
        }




        //房型
        if (dang_qian_biao_qian == "fang_xing")
        {
            zhi_zuo_url = zhi_zuo_url + fu_hao + "fang_xing=" + zhi;
            fu_hao = "&";
        }




        //售价
        if (dang_qian_biao_qian == "shou_jia")
        {
            zhi_zuo_url = zhi_zuo_url + fu_hao + "shou_jia=" + zhi;
            fu_hao = "&";
        }




        //关键词
        if (dang_qian_biao_qian == "guan_jian_ci2")
        {
            // guan_jian_ci and zhi are appended as given, without URL encoding, so any reserved
            // characters in them pass into the query string unchanged.
            zhi_zuo_url = zhi_zuo_url + fu_hao + "guan_jian_ci2=" + zhi;
            fu_hao = "&";
        }




        return zhi_zuo_url;
    }
}
