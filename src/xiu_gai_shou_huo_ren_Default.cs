/*
 * Renders and processes a member page where the logged-in user edits their name, mobile, landline,
 * postcode, city and shipping address. zi_liao_xiu_gai first resolves the user id and loads that
 * user's row. A posted "xiu_gai" action writes the six fields back and redirects to the
 * order-confirmation page, and "qu_xiao_xiu_gai" redirects there without saving. Any other action
 * builds the page: it joins header, body and footer templates, then fills {$...} placeholders with
 * site settings, the user's current values and footer link lists read from several tables. The
 * filter properties it sets (zu_jin, fang_xing, shou_jia, guan_jian_ci, fen_lei) are what
 * zhi_zuo_url reads, so zhi_zuo_url expects zi_liao_xiu_gai to have run first in the same request.
 * zhuan_yi_dan_yin_hao prepares text values for the UPDATE statement.
 */
using System;

using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;


public partial class xiu_gai_shou_huo_ren_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
	/// <summary>
	/// File reader shared by every template load on this page; each call takes a folder path and a
	/// file name and returns that file's text for placeholder replacement.
	/// </summary>
	private CBF.Common.FileOper fo = new CBF.Common.FileOper();
	#region 声明变量
	/// <summary>保存页面编译后的HTML代码
	/// </summary>
	private string pageStr = string.Empty;
	#endregion

	/// <summary>保存传递过来的网站名字
	/// </summary>
	public string _wang_zhan_ming;
	/// <summary>保存传递过来的频道名字
	/// </summary>
	public string _ping_dao_ming;

	/// <summary>保存传递过来的用户ID
	/// </summary>
	public string _yong_hu_id;
	/// <summary>保存传递过来的网站名字
	/// </summary>
	public string _biao_ti;
	/// <summary>保存传递过来的网站描述
	/// </summary>
	public string _shuo_ming;
	/// <summary>保存传递过来的租金参数
	/// </summary>
	public string _zu_jin;
	/// <summary>保存传递过来的房型参数
	/// </summary>
	public string _fang_xing;
	/// <summary>保存传递过来的售价参数
	/// </summary>
	public string _shou_jia;
	/// <summary>保存传递过来的关键词参数
	/// </summary>
	public string _guan_jian_ci;
	/// <summary>保存传递过来的分类参数
	/// </summary>
	public string _fen_lei;

	public string wang_zhan_ming
	{
		get
		{
			return _wang_zhan_ming;
		}
		set
		{
			_wang_zhan_ming = value;
		}
	}
	public string ping_dao_ming
	{
		get
		{
			return _ping_dao_ming;
		}
		set
		{
			_ping_dao_ming = value;
		}
	}
	public string yong_hu_id
	{
		get
		{
			return _yong_hu_id;
		}
		set
		{
			_yong_hu_id = value;
		}
	}
	public string biao_ti
	{
		get
		{
			return _biao_ti;
		}
		set
		{
			_biao_ti = value;
		}
	}
	public string shuo_ming
	{
		get
		{
			return _shuo_ming;
		}
		set
		{
			_shuo_ming = value;
		}
	}
	/// <summary>
	/// Filter values such as this one are filled during rendering, with "0" for a missing query
	/// parameter, and zhi_zuo_url compares them against "0" to decide which filters to carry into a
	/// link.
	/// </summary>
	public string zu_jin
	{
		get
		{
			return _zu_jin;
		}
		set
		{
			_zu_jin = value;
		}
	}
	public string fang_xing
	{
		get
		{
			return _fang_xing;
		}
		set
		{
			_fang_xing = value;
		}
	}
	public string shou_jia
	{
		get
		{
			return _shou_jia;
		}
		set
		{
			_shou_jia = value;
		}
	}
	public string guan_jian_ci
	{
		get
		{
			return _guan_jian_ci;
		}
		set
		{
			_guan_jian_ci = value;
		}
	}
	public string fen_lei
	{
		get
		{
			return _fen_lei;
		}
		set
		{
			_fen_lei = value;
		}
	}

	/// <summary>
	/// 网页载入.
	/// </summary>
	public string zi_liao_xiu_gai()//页面加载方法
	{
		
		//==============================================================================================================================================================================================================================================
		//接收参数处理 
		//==============================================================================================================================================================================================================================================
		//接收参数
		string xing_wei = base.Request.QueryString["xing_wei"];
		// The action is taken from the query string first and from the posted form second, and an
		// empty value counts as missing. When neither supplies one it becomes "", which the switch
		// below treats as a plain page view.
		if (xing_wei == null || xing_wei == "")
		{
			xing_wei = base.Request.Form["xing_wei"];
			if (xing_wei == null || xing_wei == "")
			{
				xing_wei = "";
			}
		}
		//==============================================================================================================================================================================================================================================
		//1数据获取区
		//==============================================================================================================================================================================================================================================



			//获取用户信息开始**************************************************
		string sql = "";
		DateTime dt = DateTime.Now;
		//==============================================================================================================================================================================================================================================
		//cookie 放的是 id ，如果不通过验证就转到 登录页面
		//==============================================================================================================================================================================================================================================
		if(true){//验证用户id
			// The user id string comes from set_or_get_ip_admin in "get" mode and is stored in the
			// yong_hu_id property, which the rest of the method reads as this.yong_hu_id.
			yong_hu_id = this.set_or_get_ip_admin("", "get");//yong_hu_id  接收cookie
		}
		int yong_hu_id_shu_zi;
		// TryParse leaves 0 when the id is missing or not numeric, so a bad value queries id = 0
		// and takes the not-found branch unless such a row exists. Only this integer is placed in
		// the SQL text below.
		int.TryParse(yong_hu_id, out yong_hu_id_shu_zi);
		
		// These start empty and are filled from the user row. On a "xiu_gai" post they are
		// overwritten with the posted values before being written back.
		string xing_ming = "";
		string qq = "";
		string Email = "";
		string shou_ji = "";
		string gu_ding_dian_hua = "";
		string sheng_ri = "";
		string xing_bie = "";
		string di_zhi = "";
		string you_bian = "";
		string cheng_shi = "";
		//获取你已注册用户的个人信息
		sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + yong_hu_id_shu_zi;		//取出你已注册用户的 ID ，用户名;并赋给变量

		// A reader from the yong_hu helper; its connection is closed through OleDbHelper16.Close
		// on every path that leaves this lookup, including the not-found return.
		OleDbDataReader dr = yong_hu.OleDbHelper16.GetDataReader(sql);


		//查询结果
		if(dr.Read())
		{
			//取出信息放到变量里
			string yong_hu_ming = dr["yong_hu_ming"].ToString();
			// Values declared inside this block stay local to it; only the method-level variables
			// assigned here, such as xing_ming and shou_ji, are used later to fill the form.
			string mi_ma = dr["mi_ma"].ToString();
			string zhuang_tai = dr["zhuang_tai"].ToString();
			string wen_ti = dr["wen_ti"].ToString();
			string da_an = dr["da_an"].ToString();
			// The method-level values read here are what the page shows when no edit is posted.
			xing_ming = dr["xing_ming"].ToString();
			qq = dr["qq"].ToString();
			Email = dr["Email"].ToString();
			shou_ji = dr["shou_ji"].ToString();
			gu_ding_dian_hua = dr["gu_ding_dian_hua"].ToString();
			sheng_ri = dr["sheng_ri"].ToString();
			string tou_xiang = dr["tou_xiang"].ToString();
			xing_bie = dr["xing_bie"].ToString();
			di_zhi = dr["shou_huo_di_zhi"].ToString();
			you_bian = dr["you_bian"].ToString();
			cheng_shi = dr["cheng_shi"].ToString();
			string ji_fen = dr["ji_fen"].ToString();
			string shou_huo_shi_jian = dr["shou_huo_shi_jian"].ToString();
			string zhu_ce_shi_jian = dr["zhu_ce_shi_jian"].ToString();
			string yong_hu_lei_xing = dr["yong_hu_lei_xing"].ToString();
			string yu_e = dr["yu_e"].ToString();
			string zhi_fu_mi_ma = dr["zhi_fu_mi_ma"].ToString();
			string ti_xian_mi_ma = dr["ti_xian_mi_ma"].ToString();
			string sheng_fen_id = dr["sheng_fen_id"].ToString();
			string di_qu_id = dr["di_qu_id"].ToString();
			string xian_id = dr["xian_id"].ToString();
			string te_shu_shuo_ming = dr["te_shu_shuo_ming"].ToString();
			string zhi_fu_da_lei = dr["zhi_fu_da_lei"].ToString();
			string zhi_fu_zi_lei = dr["zhi_fu_zi_lei"].ToString();
			string yu_e_you_xian_ma = dr["yu_e_you_xian_ma"].ToString();

		}
		else
		{
			// The shared close after the if/else is skipped by this early return, so the reader
			// and helper connection are closed here first.
			dr.Close();
			yong_hu.OleDbHelper16.Close();
			// Returns a script alert plus an immediate meta refresh to the login folder instead of
			// the page HTML.
			return "<script> alert('没有此用户名 ！'); </script><meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
		}

		//下面是释放连接对象数据库连接对象
		dr.Close();
		dr.Dispose();
		yong_hu.OleDbHelper16.Close();
		//获取会员信息结束**************************************************

		switch (xing_wei)
		{
			  // No action given: fall through to rendering the edit form.
			  case "":
				break;

			  // Save branch: the posted values replace the ones just read from the database.
			  case "xiu_gai":

					// Each field is fetched with get_url_or_form_zhi using the same second
					// argument "0".
					xing_ming = base.get_url_or_form_zhi("xing_ming","0");
					shou_ji = base.get_url_or_form_zhi("shou_ji","0");
					gu_ding_dian_hua = base.get_url_or_form_zhi("gu_ding_dian_hua","0");
					you_bian = base.get_url_or_form_zhi("you_bian", "0");
					cheng_shi = base.get_url_or_form_zhi("cheng_shi", "0");
					di_zhi = base.get_url_or_form_zhi("shou_huo_di_zhi", "0");

					// Every text value passes through zhuan_yi_dan_yin_hao so an embedded single
					// quote cannot end the SQL string literal. The id is the parsed integer. Only
					// these six columns change; birthday, QQ, email and gender are shown on the
					// page but not written here.
					sql = "update [yong_hu] set shou_ji = '" + zhuan_yi_dan_yin_hao(shou_ji) + "',";
					sql = sql + "shou_huo_di_zhi = '" + zhuan_yi_dan_yin_hao(di_zhi) + "',";
					sql = sql + "cheng_shi = '" + zhuan_yi_dan_yin_hao(cheng_shi) + "',";
					sql = sql + "you_bian = '" + zhuan_yi_dan_yin_hao(you_bian) + "',";
					sql = sql + "gu_ding_dian_hua = '" + zhuan_yi_dan_yin_hao(gu_ding_dian_hua) + "',";
					sql = sql + "xing_ming = '" + zhuan_yi_dan_yin_hao(xing_ming) + "' where id = " + yong_hu_id_shu_zi;


					// The update runs, then the helper's connection is closed before returning.
					yong_hu.OleDbHelper16.ExecuteCmd(sql);

					//下面是释放连接对象数据库连接对象
					yong_hu.OleDbHelper16.Close();

					// After saving, the user gets an alert and is sent to the order-confirmation
					// page; no template is loaded on this path.
					return "<script> alert('您的资料已修改(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";

			  case "qu_xiao_xiu_gai":

					// Cancel only redirects to the order-confirmation page, with no database
					// write.
					return "<meta http-equiv=refresh content='0;URL=../../../../../yong_hu/gou_wu_dai/que_ren_ding_dan/'>";

			  // Any unrecognised action is handled like an empty one and renders the form.
			  default:
					break;
		}


		//==============================================================================================================================================================================================================================================
		//2 html,模板数据读取区
		//==============================================================================================================================================================================================================================================


		pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");//获取文章内容

		// Header, member body and footer are concatenated in that order before any replacement, so
		// placeholders in all three are filled by the Replace calls that follow.
		pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\", "Default.html");//获取文章内容
		pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");//获取文章内容


		//==============================================================================================================================================================================================================================================
		//3 实例变量赋值区
		//==============================================================================================================================================================================================================================================


		//把URL参数赋给变量

		string bu_fen_url_new_20 = "";
		string bu_fen_url_little_5 = "";



		// A missing or empty zu_jin becomes "0", the value zhi_zuo_url reads as "no filter set";
		// fang_xing and shou_jia below follow the same rule.
		if(Request.QueryString["zu_jin"] == "" || Request.QueryString["zu_jin"] == null)
		{
			zu_jin = "0";
		}
		else
		{
			zu_jin = Request.QueryString["zu_jin"];
		}


		if(Request.QueryString["fang_xing"] == "" || Request.QueryString["fang_xing"] == null)
		{
				fang_xing = "0";
		}
		else
		{
			fang_xing = Request.QueryString["fang_xing"];
		}


		if(Request.QueryString["shou_jia"] == "" || Request.QueryString["shou_jia"] == null)
		{
				shou_jia = "0";
		}
		else
		{
			shou_jia = Request.QueryString["shou_jia"];
		}

		// Besides missing or empty, the search box's own prompt text "输入搜索关键词" also counts as no
		// keyword and becomes "0". The value is read from the guan_jian_ci2 parameter but stored
		// in guan_jian_ci.
		if(Request.QueryString["guan_jian_ci2"] == "" || Request.QueryString["guan_jian_ci2"] == null || Request.QueryString["guan_jian_ci2"] == "输入搜索关键词")
		{
				guan_jian_ci = "0";
		}
		else
		{
			guan_jian_ci = Request.QueryString["guan_jian_ci2"];
		}

		// Unlike the other filters, fen_lei defaults to "1". Because zhi_zuo_url skips a filter
		// only when it is "0", fen_lei is carried into every link it builds unless fen_lei is the
		// label being set.
		if(Request.QueryString["fen_lei"] == "" || Request.QueryString["fen_lei"] == null)
		{
				fen_lei = "1";
		}
		else
		{
			fen_lei = Request.QueryString["fen_lei"];
		}

		// Fixed channel name for this page.
		ping_dao_ming = "会员后台管理";

		//==============================================================================================================================================================================================================================================
		//4广利园信息替换区
		//==============================================================================================================================================================================================================================================

		sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";

		// Site-wide settings come from the single guang_li_yuan row with id 1.
		OleDbDataReader dr_wang_zhan = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
		
		// The result of Read is not checked, so the column reads below need row id 1 to exist.
		dr_wang_zhan.Read();
		pageStr = pageStr.Replace("{$gong_si_qu_yu}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["gong_si_qu_yu"].ToString()));
		pageStr = pageStr.Replace("{$lian_xi_ren}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["lian_xi_ren"].ToString()));
		pageStr = pageStr.Replace("{$di_zhi}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["di_zhi"].ToString()));
		pageStr = pageStr.Replace("{$dian_hua1}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["dian_hua1"].ToString()));
		// The " - " separator is added to dian_hua2 and dian_hua3 even when the stored number is
		// empty.
		pageStr = pageStr.Replace("{$dian_hua2}", " - " + base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["dian_hua2"].ToString()));
		pageStr = pageStr.Replace("{$dian_hua3}", " - " + base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["dian_hua3"].ToString()));
		pageStr = pageStr.Replace("{$you_xiang}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["you_xiang"].ToString()));
		pageStr = pageStr.Replace("{$bie_an}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["bie_an"].ToString()));
		// The site name is decoded once and reused for {$wang_zhan_ming}, {$biao_ti} and the alt
		// and title text of the QQ buttons.
		string tou_wang_zhan_ming = base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["wan_zhan_ming"].ToString());
		pageStr = pageStr.Replace("{$wang_zhan_ming}", tou_wang_zhan_ming);
		pageStr = pageStr.Replace("{$biao_ti}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["wan_zhan_ming"].ToString()));
		pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["gong_zuo_shi_jian"].ToString()));
		pageStr = pageStr.Replace("{$tong_ji_dai_ma}", base.huan_yuan_te_shu_fu_hao(dr_wang_zhan["tong_ji_dai_ma"].ToString()));

		// A QQ chat button is built only for a non-empty number. Otherwise the placeholder is
		// replaced with "" so no raw {$qq1} tag reaches the browser; qq2 and qq3 below work the
		// same way.
		if(dr_wang_zhan["qq1"].ToString() != "")
		{pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_wang_zhan["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_wang_zhan["qq1"].ToString() + ":41\" alt=\"点击这里给" + tou_wang_zhan_ming + "发消息\" title=\"点击这里给" + tou_wang_zhan_ming + "发消息\"></a>");}
		else {pageStr = pageStr.Replace("{$qq1}", "");}
		if(dr_wang_zhan["qq2"].ToString() != "")
		{pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_wang_zhan["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_wang_zhan["qq2"].ToString() + ":41\" alt=\"点击这里给" + tou_wang_zhan_ming + "发消息\" title=\"点击这里给" + tou_wang_zhan_ming + "发消息\"></a>");}
		else {pageStr = pageStr.Replace("{$qq2}", "");}
		if(dr_wang_zhan["qq3"].ToString() != "")
		{pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr_wang_zhan["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr_wang_zhan["qq3"].ToString() + ":41\" alt=\"点击这里给" + tou_wang_zhan_ming + "发消息\" title=\"点击这里给" + tou_wang_zhan_ming + "发消息\"></a>");}
		else {pageStr = pageStr.Replace("{$qq3}", "");}

		string fu_wu_fan_wei = "";
		// The service-area div appears only when the value is non-empty, while {$shuo_ming} always
		// receives the raw value, possibly empty.
		if( dr_wang_zhan["fu_wu_fan_wei"].ToString() != "")
		{
			fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + dr_wang_zhan["fu_wu_fan_wei"].ToString() + "</div>";
		}
		pageStr = pageStr.Replace("{$fu_wu_fan_wei}", fu_wu_fan_wei);
		pageStr = pageStr.Replace("{$shuo_ming}", dr_wang_zhan["fu_wu_fan_wei"].ToString());

		// The reader is closed before the helper connection, matching the order used for every
		// reader in this method.
		dr_wang_zhan.Close();
		dr_wang_zhan.Dispose();

		//下面是释放连接对象数据库连接对象
		guang_li_yuan.OleDbHelper2.Close();

		//==============================================================================================================================================================================================================================================
		//5搜索条件 END
		//==============================================================================================================================================================================================================================================

		string tiao_jian1 = "";
		string tou_tiao_jian_where = "";
		tou_tiao_jian_where = " where fen_lei = 1 and liu_yan_zhe_id = "+ this.yong_hu_id;
		if(tiao_jian1 == "")
		{
			tiao_jian1 = tou_tiao_jian_where;
		}


		//==============================================================================================================================================================================================================================================
		//6会员中心替换区
		//==============================================================================================================================================================================================================================================

		string yong_hu_guan_li_zuo = "";//获取你的模板
		//会员中心替换区左边
		yong_hu_guan_li_zuo = this.fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\", "pu_tong.html");//获取你的模板
		// The left-hand member menu comes from the shared pu_tong.html template.
		pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}", yong_hu_guan_li_zuo);

		//m右边会员中心

		string yong_hu_guan_li_you = "";//获取你的模板

		// The right-hand panel is this page's own Default1.html. It is inserted before the
		// user-field replacements below, so any placeholders it contains are filled by them.
		yong_hu_guan_li_you  = fo.readOneFile("\\yong_hu\\wo_de_zi_liao\\zi_liao_xiu_gai\\xiu_gai_shou_huo_ren\\", "Default1.html");//获取你的模板
		pageStr = pageStr.Replace("{$yong_hu_guan_li_you}", yong_hu_guan_li_you);


		// Marks the current menu entry bold by exact text match; it only takes effect if the
		// inserted markup contains ">资料修改</a>" exactly.
		pageStr = pageStr.Replace(">资料修改</a>",  "><strong>资料修改</strong></a>");

		// User-entered values are HTML-encoded so characters such as < or quotes display as text
		// in the form instead of altering the markup.
		pageStr = pageStr.Replace("{$xing_ming}",  HttpUtility.HtmlEncode(xing_ming));
		pageStr = pageStr.Replace("{$shou_ji}",  HttpUtility.HtmlEncode(shou_ji));
		pageStr = pageStr.Replace("{$gu_ding_dian_hua}",  HttpUtility.HtmlEncode(gu_ding_dian_hua));
        pageStr = pageStr.Replace("{$you_bian}",  HttpUtility.HtmlEncode(you_bian));


		//性别对应的表格中开始
		string[] xing_bie_xuan_xiang = {"男","女"};
		// Options map by position to {$xing_bie1} and {$xing_bie2}. For a stored value of "女 ",
		// trimming gives "女", which matches i = 1, so {$xing_bie2} gets selected="selected" and
		// {$xing_bie1} gets "". Both placeholders are replaced whatever the stored value.
		for (int i = 0;i < xing_bie_xuan_xiang.Length;i++)
		{
			if(xing_bie_xuan_xiang[i].Trim() == xing_bie.Trim())
			{
				pageStr = pageStr.Replace("{$xing_bie" + (i + 1) + "}",  "selected=\"selected\"");
			}
			else
			{
				pageStr = pageStr.Replace("{$xing_bie" + (i + 1) + "}",  "");
			}
		}
		pageStr = pageStr.Replace("{$sheng_ri}",  HttpUtility.HtmlEncode(sheng_ri));
		pageStr = pageStr.Replace("{$cheng_shi}",  HttpUtility.HtmlEncode(cheng_shi));
		pageStr = pageStr.Replace("{$qq}",  HttpUtility.HtmlEncode(qq));
		pageStr = pageStr.Replace("{$shou_huo_di_zhi}",  HttpUtility.HtmlEncode(di_zhi));
		pageStr = pageStr.Replace("{$Email}",  HttpUtility.HtmlEncode(Email));



		//==============================================================================================================================================================================================================================================
		//7替换背景中的标签
		//==============================================================================================================================================================================================================================================

		
		//==============================================================================================================================================================================================================================================
		//7.1===替换使用帮组标签开始
		//==============================================================================================================================================================================================================================================


		string shi_yong_bang_zu_biao_qian = "";


		// The footer help list takes the five lowest ids in ascending order; the three lists below
		// use the same pattern on their own tables.
		sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";

		OleDbDataReader shi_yong_bang_zu_dr = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
	
		while(shi_yong_bang_zu_dr.Read())
		{
			shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";


			//取得记录中的 ID 替换到文章链接生成的页面.这里的 ID 只是要取得的值,不是  id_one  参数.
			shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n"+ shi_yong_bang_zu_dr["id"].ToString() +"\" target=\"_blank\">" + this.ti_qu_zi_fu(shi_yong_bang_zu_dr["biao_ti"].ToString(), 10) + "</a>";//替换生成的链接<%#Eval("id")%>

			shi_yong_bang_zu_biao_qian += "</div>";
		}


		shi_yong_bang_zu_dr.Close();
		shi_yong_bang_zu_dr.Dispose();

		shi_yong_bang_zu.OleDbHelper10.Close();


		// If the table is empty the placeholder is replaced with "".
		pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}",  shi_yong_bang_zu_biao_qian);
		//==============================================================================================================================================================================================================================================
		//7.1===替换使用帮组标签结束
		//==============================================================================================================================================================================================================================================

		//==============================================================================================================================================================================================================================================
		//7.2======替换售后服务标签开始
		//==============================================================================================================================================================================================================================================


		string shou_hou_fu_wu_biao_qian = "";
		sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";

		OleDbDataReader shou_hou_fu_wu_dr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
	
		while(shou_hou_fu_wu_dr.Read())
		{
			shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
			// Same row markup as the help list, pointing at the shfw folder.
			shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n"+ shou_hou_fu_wu_dr["id"].ToString() +"\" target=\"_blank\">" + this.ti_qu_zi_fu(shou_hou_fu_wu_dr["biao_ti"].ToString(), 10) + "</a>";//替换生成的链接<%#Eval("id")%>

			shou_hou_fu_wu_biao_qian += "</div>";
		}


		shou_hou_fu_wu_dr.Close();
		shou_hou_fu_wu_dr.Dispose();

		shou_hou_fu_wu.OleDbHelper11.Close();


		pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}",  shou_hou_fu_wu_biao_qian);

		//==============================================================================================================================================================================================================================================
		//7.2======替换售后服务标签结束
		//==============================================================================================================================================================================================================================================


		//==============================================================================================================================================================================================================================================
		//7.3======替换获取更新标签开始
		//==============================================================================================================================================================================================================================================


		string huo_qu_geng_xin_biao_qian = "";
		sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";

		OleDbDataReader huo_qu_geng_xin_dr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
	
		while(huo_qu_geng_xin_dr.Read())
		{
			huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
			// Same row markup, pointing at the hqgx folder.
			huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n"+ huo_qu_geng_xin_dr["id"].ToString() +"\" target=\"_blank\">" + this.ti_qu_zi_fu(huo_qu_geng_xin_dr["biao_ti"].ToString(), 10) + "</a>";//替换生成的链接<%#Eval("id")%>

			huo_qu_geng_xin_biao_qian += "</div>";
		}


		huo_qu_geng_xin_dr.Close();
		huo_qu_geng_xin_dr.Dispose();

		huo_qu_geng_xin.OleDbHelper12.Close();


		pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}",  huo_qu_geng_xin_biao_qian);

		//==============================================================================================================================================================================================================================================
		//7.3======替换获取更新标签结束
		//==============================================================================================================================================================================================================================================


		//==============================================================================================================================================================================================================================================
		//7.4======替换关于我们标签开始
		//==============================================================================================================================================================================================================================================


		string guan_yu_wo_men_biao_qian = "";
		sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";

		OleDbDataReader guan_yu_wo_men_dr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
	
		while(guan_yu_wo_men_dr.Read())
		{
			guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
			// Same row markup, pointing at the gywm folder.
			guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n"+ guan_yu_wo_men_dr["id"].ToString() +"\" target=\"_blank\">" + this.ti_qu_zi_fu(guan_yu_wo_men_dr["biao_ti"].ToString(), 10) + "</a>";//替换生成的链接<%#Eval("id")%>

			guan_yu_wo_men_biao_qian += "</div>";
		}


		guan_yu_wo_men_dr.Close();
		guan_yu_wo_men_dr.Dispose();

		guan_yu_wo_men.OleDbHelper14.Close();


		pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}",  guan_yu_wo_men_biao_qian);



		//==============================================================================================================================================================================================================================================
		//7.4======替换关于我们标签结束
		//==============================================================================================================================================================================================================================================


		//==============================================================================================================================================================================================================================================
		//7.5======文字链接和图片链接
		//==============================================================================================================================================================================================================================================


		string wen_zi_link_hang = "";
		// Link resources with kind '1', newest six by id. Text links pass the title to ti_qu_zi_fu
		// with 35.
		sql = "select   top 6  imagename,link,title,create_time from [wang_zhan_zi_yuan] where kind = '1' order by id desc";

		OleDbDataReader wen_zi_link_dr = sp_tu_pian.OleDbHelper9.GetDataReader(sql);
		while (wen_zi_link_dr.Read())
		{
			wen_zi_link_hang += "<div class=\"di_h_y_l_hang\"><img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"" + wen_zi_link_dr["link"].ToString() + "\" target=\"_blank\">" + this.ti_qu_zi_fu(wen_zi_link_dr["title"].ToString(), 35) + "</a></div>";//替换生成的链接<%#Eval("id")%>
		}
		wen_zi_link_dr.Close();
		wen_zi_link_dr.Dispose();
		sp_tu_pian.OleDbHelper9.Close();

		pageStr = pageStr.Replace("{$wen_zi_link_hang}",  wen_zi_link_hang);






		string tu_pian_link_hang = "";

		// The same sql string is run again, so the image links show the same six rows as the text
		// links, using imagename as the picture path.
		OleDbDataReader tu_pian_link_dr = sp_tu_pian.OleDbHelper9.GetDataReader(sql);
		while (tu_pian_link_dr.Read())
		{
			tu_pian_link_hang += "<a href=\"" + tu_pian_link_dr["link"].ToString() + "\"target=\"_blank\"><img src=\"../../../" + tu_pian_link_dr["imagename"].ToString() + "\"width=\"110\"height=\"100\"border=\"0\" onclick=\"\"/></a>";//替换生成的链接<%#Eval("id")%>
		}
		tu_pian_link_dr.Close();
		tu_pian_link_dr.Dispose();
		sp_tu_pian.OleDbHelper9.Close();

		pageStr = pageStr.Replace("{$tu_pian_link_hang}",  tu_pian_link_hang);





		//==============================================================================================================================================================================================================================================
		//7.5======文字链接和图片链接
		//==============================================================================================================================================================================================================================================




		//==============================================================================================================================================================================================================================================
		//8替换当前位置替换区
		//==============================================================================================================================================================================================================================================

		string d_d_h = this.ding_bu_dao_hang("00");
		// Top navigation comes from ding_bu_dao_hang called with "00".
		pageStr = pageStr.Replace("{$d_d_h_shang}",  d_d_h);

		// Fills in the host name of the current request.
		pageStr = pageStr.Replace("{$dang_qian_yu_ming}",  System.Web.HttpContext.Current.Request.Url.Host);
        


		

		

		//==============================================================================================================================================================================================================================================
		//*页面主体替换区 END
		//==============================================================================================================================================================================================================================================


		//转向页面返回值
		return pageStr;



		

	}//页面加载方法 END

	//==============================================================================================================================================================================================================================================
	//3.1查询条件参数
	//==============================================================================================================================================================================================================================================
	/// <summary>
	///  查询条件参数
	/// </summary>
	public string zhi_zuo_url(string dang_qian_biao_qian , string zhi)
	{
		// Builds a query string that keeps every active filter except the one named by
		// dang_qian_biao_qian, then appends that label with the new value zhi. Each pair after the
		// first is joined with "&". For example, with zu_jin "2", fang_xing "0", shou_jia "0",
		// guan_jian_ci "0" and fen_lei "1", a call with ("fang_xing", "3") gives "?zu_jin=2", then
		// "?zu_jin=2&fen_lei=1", then "?zu_jin=2&fen_lei=1&fang_xing=3".
		string url = "?";//重置
		string fen_ge_fu = "";
		// A filter is kept only when it is not the one being changed and is not the "0" default.
		// This stops the same key from appearing twice when the new value is appended below.
		if(dang_qian_biao_qian != "zu_jin")
		{
			if(this.zu_jin != "0")
			{
				url = url + fen_ge_fu + "zu_jin=" + this.zu_jin  + "";//个人荐出租
				fen_ge_fu = "&";
			}

		}
		if(dang_qian_biao_qian != "fang_xing")
		{
			if(this.fang_xing != "0")
			{
				url = url + fen_ge_fu + "fang_xing=" + this.fang_xing  + "";//个人荐出租
				fen_ge_fu = "&";
			}

		}
			
		if(dang_qian_biao_qian != "shou_jia")
		{
			if(this.shou_jia != "0")
			{
				url = url + fen_ge_fu + "shou_jia=" + this.shou_jia  + "";//个人荐出租
				fen_ge_fu = "&";
			}

		}
		if(dang_qian_biao_qian != "guan_jian_ci2")
		{
			if(this.guan_jian_ci != "0")
			{
				url = url + fen_ge_fu + "guan_jian_ci2=" + this.guan_jian_ci  + "";//个人荐出租
				fen_ge_fu = "&";
			}

		}
		// fen_lei is kept here like the others, but the appending section below has no fen_lei
		// case.
		if (dang_qian_biao_qian != "fen_lei")
		{
			if (this.fen_lei != "0")
			{
				url = url + fen_ge_fu + "fen_lei=" + this.fen_lei + "";//个人荐出租
				fen_ge_fu = "&";
			}

		}

		// "ye" is not one of the preserved filters, so the current filters are all carried and
		// then the page number from zhi is added.
		if(dang_qian_biao_qian == "ye")
		{
			url = url + fen_ge_fu + "ye=" + zhi  + "";//第几分类
			fen_ge_fu = "&";
		}


		// These appends place the new value after every carried filter; with no active filters the
		// result is "?" plus just this pair, for example "?zu_jin=5".
		if(dang_qian_biao_qian == "zu_jin")
		{
			url = url + fen_ge_fu + "zu_jin=" + zhi + "";//租金
			fen_ge_fu = "&";
		}

		if(dang_qian_biao_qian == "fang_xing")
		{
			url = url + fen_ge_fu + "fang_xing=" + zhi + "";//房型
			fen_ge_fu = "&";
		}

		if(dang_qian_biao_qian == "shou_jia")
		{
			url = url + fen_ge_fu + "shou_jia=" + zhi + "";//售价
			fen_ge_fu = "&";
		}

		if(dang_qian_biao_qian == "guan_jian_ci2")
		{
			url = url + fen_ge_fu + "guan_jian_ci2=" + zhi + "";//关键词
			fen_ge_fu = "&";
		}


		return url;
	}
	//==============================================================================================================================================================================================================================================
	//3.1查询条件参数
	//==============================================================================================================================================================================================================================================

	/// <summary>
	/// 把单引号转成两个单引号,用于拼接 SQL 字符串值
	/// </summary>
	private static string zhuan_yi_dan_yin_hao(string zhi)
	{
		// A null input yields "" rather than throwing, so the UPDATE writes an empty string for
		// that column.
		if (zhi == null)
		{
			return "";
		}
		// Doubling each single quote keeps it inside a quoted SQL literal: "O'Neil" becomes
		// "O''Neil" and is stored as O'Neil.
		return zhi.Replace("'", "''");
	}

	}
