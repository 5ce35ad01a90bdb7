/// <summary>
/// Builds the detail page for one [ding_dan] row and its [gou_wu_dai] items, for the user id that
/// set_or_get_ip_admin returns. guang_li_chu_shou first checks the login state. It then loads the
/// [yong_hu] row and the [ding_dan] row that matches both the requested ding_dan_id and that user.
/// After that it either runs the requested xing_wei action and returns a redirect script, or
/// assembles the page. To assemble it, it joins the header, body and footer templates into pageStr
/// and fills the {$...} placeholders from the [guang_li_yuan] settings row, the user and order
/// rows, the computed amounts and a paged item table. The filter values read from the query string
/// are kept in fields that zhi_zuo_url reads back to build the pager links, so zhi_zuo_url relies
/// on guang_li_chu_shou having set them first.
/// </summary>
public class din_dan_xiang_qing_Default : PublicClass, System.Web.SessionState.IRequiresSessionState
{
    #region 保护变量,字段定义
	/// <summary>
	/// Backing fields for the properties below. guang_li_chu_shou sets wang_zhan_ming and the five
	/// filter values zu_jin, fang_xing, shou_jia, guan_jian_ci and fen_lei, and zhi_zuo_url reads
	/// the filter values back.
	/// </summary>
	public string _wang_zhan_ming;
    public string _ping_dao_ming;
    public string _yong_hu_id;
    public string _biao_ti;
    public string _shuo_ming;
    public string _zu_jin;
    public string _fang_xing;
    public string _shou_jia;
    public string _guan_jian_ci;
    public string _fen_lei;
    #endregion
    #region 实现继承页
		/// <summary>
		/// Returns the request context's profile cast to DefaultProfile; the cast throws if the
		/// context holds a different profile type.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
			return (System.Web.Profile.DefaultProfile)this.Context.Profile;            }
		}
		/// <summary>
		/// Returns the HttpApplication that serves the current request context.
		/// </summary>
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
			return this.Context.ApplicationInstance;            }
		}
    #endregion
    #region 自定义属性
	public string wang_zhan_ming
    {
        set { _wang_zhan_ming = value; }
        get { return _wang_zhan_ming; }
    }
    /// <summary>
    /// Set to a fixed string by guang_li_chu_shou; no placeholder in the shown code uses it.
    /// </summary>
    public string ping_dao_ming
    {
        set { _ping_dao_ming = value; }
        get { return _ping_dao_ming; }
    }
    public string yong_hu_id
    {
        set { _yong_hu_id = value; }
        get { return _yong_hu_id; }
    }
    public string biao_ti
    {
        set { _biao_ti = value; }
        get { return _biao_ti; }
    }
    public string shuo_ming
    {
        set { _shuo_ming = value; }
        get { return _shuo_ming; }
    }
    public string zu_jin
    {
        set { _zu_jin = value; }
        get { return _zu_jin; }
    }
    public string fang_xing
    {
        set { _fang_xing = value; }
        get { return _fang_xing; }
    }
    public string shou_jia
    {
        set { _shou_jia = value; }
        get { return _shou_jia; }
    }
    public string guan_jian_ci
    {
        set { _guan_jian_ci = value; }
        get { return _guan_jian_ci; }
    }
    public string fen_lei
    {
        set { _fen_lei = value; }
        get { return _fen_lei; }
    }
    #endregion
    #region 变量生命区
	/// <summary>
	/// Reads template files by folder and file name; every template fragment in guang_li_chu_shou
	/// comes through this instance.
	/// </summary>
	CBF.Common.FileOper fo = new CBF.Common.FileOper();
    /// <summary>
    /// Accumulates the page HTML. It stays empty until templates are read, which is what the
    /// default xing_wei branch returns.
    /// </summary>
    private string pageStr = string.Empty;
    #endregion
    #region 控制函数
		#region 订单详情
		/// <summary>
		/// Returns either a short script-plus-meta-refresh redirect (not logged in, unknown user,
		/// unknown order, finished action, empty order) or the complete page HTML. The work runs in
		/// a fixed order: login check, user row, order row, action, templates, placeholders.
		/// </summary>
		public string guang_li_chu_shou()
		{
			string xing_wei = get_url_or_form_zhi("xing_wei","");
			// Anything other than the exact marker string from deng_lu_zhuang_tai counts as not
			// logged in and sends the browser to the login page.
			if(deng_lu_zhuang_tai("qian_tai")!="已登陆")
			{
			return "<script> alert('你还没有登录呢 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../../deng_lu/'>";
			}
			//定义变量
			string sql = "";
			string shi_jian = System.DateTime.Now.ToString();
			// TryParse leaves 0 on failure, so the id is always rewritten to plain integer text
			// before it is concatenated into SQL; for example "12abc" or an absent value becomes
			// "0".
			string ding_dan_id = get_url_or_form_zhi("ding_dan_id","0");
			int ding_dan_id_shu;
			int.TryParse(ding_dan_id, out ding_dan_id_shu);
			ding_dan_id = ding_dan_id_shu.ToString();
			// The user id goes through the same normalisation, so a missing or non-numeric id
			// becomes "0" and then fails the [yong_hu] lookup below.
			string yong_hu_id = set_or_get_ip_admin("","get");
			int yong_hu_id_shu;
			int.TryParse(yong_hu_id, out yong_hu_id_shu);
			yong_hu_id = yong_hu_id_shu.ToString();

			string xing_ming = "";
			string qq = "";
			string Email = "";
			string shou_ji = "";
			string gu_ding_dian_hua = "";
			string sheng_ri = "";
			string tou_xiang = "";
			string xing_bie = "";
			string shou_huo_di_zhi = "";
			string you_bian = "";
			string cheng_shi = "";
			string ji_fen = "";
			string shou_huo_shi_jian = "";
			string zhu_ce_shi_jian = "";
			string yong_hu_lei_xing = "";
			string yu_e = "";
			string zhi_fu_mi_ma = "";
			string ti_xian_mi_ma = "";
			string sheng_fen_id = "";
			string di_qu_id = "";
			string xian_id = "";
			string te_shu_shuo_ming = "";
			string zhi_fu_da_lei = "";
			string zhi_fu_zi_lei = "";
			string yu_e_you_xian_ma = "";

			// Reads the single [yong_hu] row for this id. The delivery name, address, phones,
			// delivery time, balance and balance-first flag shown later come from this row, not
			// from the order.
			sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + yong_hu_id + "";
			System.Data.OleDb.OleDbDataReader dr = yong_hu.OleDbHelper16.GetDataReader(sql);	
			if(dr.Read())
			{
				string yong_hu_ming = dr["yong_hu_ming"].ToString();
				string mi_ma = dr["mi_ma"].ToString();
				string yong_hu_zhuang_tai = dr["zhuang_tai"].ToString();
				string wen_ti = dr["wen_ti"].ToString();
				string da_an = dr["da_an"].ToString();
				xing_ming = dr["xing_ming"].ToString();
				qq = dr["qq"].ToString();
				Email = dr["Email"].ToString();
				shou_ji = dr["shou_ji"].ToString();
				gu_ding_dian_hua = dr["gu_ding_dian_hua"].ToString();
				sheng_ri = dr["sheng_ri"].ToString();
				tou_xiang = dr["tou_xiang"].ToString();
				xing_bie = dr["xing_bie"].ToString();
				shou_huo_di_zhi = dr["shou_huo_di_zhi"].ToString();
				you_bian = dr["you_bian"].ToString();
				cheng_shi = dr["cheng_shi"].ToString();
				ji_fen = dr["ji_fen"].ToString();
				shou_huo_shi_jian = dr["shou_huo_shi_jian"].ToString();
				zhu_ce_shi_jian = dr["zhu_ce_shi_jian"].ToString();
				yong_hu_lei_xing = dr["yong_hu_lei_xing"].ToString();
				yu_e = dr["yu_e"].ToString();
				zhi_fu_mi_ma = dr["zhi_fu_mi_ma"].ToString();
				ti_xian_mi_ma = dr["ti_xian_mi_ma"].ToString();
				sheng_fen_id = dr["sheng_fen_id"].ToString();
				di_qu_id = dr["di_qu_id"].ToString();
				xian_id = dr["xian_id"].ToString();
				te_shu_shuo_ming = dr["te_shu_shuo_ming"].ToString();
				// The user's own payment categories go into separate locals; the zhi_fu_da_lei and
				// zhi_fu_zi_lei shown on the page are taken from the [ding_dan] row instead.
				string yong_hu_zhi_fu_da_lei = dr["zhi_fu_da_lei"].ToString();
				string yong_hu_zhi_fu_zi_lei = dr["zhi_fu_zi_lei"].ToString();
				yu_e_you_xian_ma = dr["yu_e_you_xian_ma"].ToString();

			}
			else
			{
			// On the not-found path the reader and helper connection are closed here, because the
			// shared close below is skipped by the return.
			dr.Close();
			dr.Dispose();
			yong_hu.OleDbHelper16.Close();
			return "<script> alert('没有此用户名 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
			}
			dr.Close();
			dr.Dispose();
			yong_hu.OleDbHelper16.Close();

			//查询订单信息
			string xia_dan_shi_jian = "";
			string jin_e = "";
			string zhuang_tai = "";
			string zhi_fu = "";
			string xu_lie_hao = "";
			// Filtering on both id and yong_hu_id means a user only finds their own order, and
			// every xing_wei action below runs only after this ownership match.
			sql = "select xia_dan_shi_jian,jin_e,zhuang_tai,zhi_fu,xu_lie_hao,zhi_fu_da_lei,zhi_fu_zi_lei from [ding_dan] where id = " + ding_dan_id + " and yong_hu_id = " + yong_hu_id + " order by id desc";
			System.Data.OleDb.OleDbDataReader ding_dan_dr = ding_dan.OleDbHelper21.GetDataReader(sql);	
			if(ding_dan_dr.Read())
			{
			xia_dan_shi_jian = ding_dan_dr["xia_dan_shi_jian"].ToString();
			jin_e = ding_dan_dr["jin_e"].ToString();
			zhuang_tai = ding_dan_dr["zhuang_tai"].ToString();
			zhi_fu = ding_dan_dr["zhi_fu"].ToString();
			xu_lie_hao = ding_dan_dr["xu_lie_hao"].ToString();
			zhi_fu_da_lei = ding_dan_dr["zhi_fu_da_lei"].ToString();
			zhi_fu_zi_lei = ding_dan_dr["zhi_fu_zi_lei"].ToString();
			}
			else
			{
			ding_dan_dr.Close();
			ding_dan.OleDbHelper21.Close();
			return "<script> alert('没有此订单 ！'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../../yong_hu/wo_de_din_dan/din_dan_guan_li/'>";
			}
			ding_dan_dr.Close();
			ding_dan_dr.Dispose();
			ding_dan.OleDbHelper21.Close();

			
			//操作区
			switch(xing_wei)
			{
				// An empty xing_wei falls through to page building.
				case "" :
				break;
				// Removes the [ding_dan] row and then every [gou_wu_dai] row linked to it, and
				// redirects to the page that lai_yuan_ye returns.
				case "shang_chu":
				sql = "delete from [ding_dan] where id = " + ding_dan_id + "";
				ding_dan.OleDbHelper21.ExecuteCmd(sql);
				ding_dan.OleDbHelper21.Close();

				sql = "delete from [gou_wu_dai] where ding_dan_id = " + ding_dan_id + "";
				gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
				gou_wu_dai.OleDbHelper19.Close();
				return "<script> alert('删除成功(*^__^*)'); </script>" + "<meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";

				// Removes the [ding_dan] row but keeps its items, resetting them to zhuang_tai '0'
				// and ding_dan_id '0' with a fresh timestamp. They therefore stop matching the
				// zhuang_tai = 1 and ding_dan_id filter used for this page.
				case "fang_ru_gou_wu_che":
				sql = "delete from [ding_dan] where id = " + ding_dan_id + "";
				ding_dan.OleDbHelper21.ExecuteCmd(sql);
				ding_dan.OleDbHelper21.Close();
			
				sql = "update [gou_wu_dai] set zhuang_tai = '0',ding_dan_id = '0',shi_jian  = '" + shi_jian + "' where ding_dan_id = " + ding_dan_id + "";
				gou_wu_dai.OleDbHelper19.ExecuteCmd(sql);
				gou_wu_dai.OleDbHelper19.Close();
				return "<script> alert('商品成功放回购物袋  你可以进入购物袋完成付款(*^__^*)'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../../yong_hu/gou_wu_dai/'>";
				// Any other xing_wei returns pageStr as it is before any template is read.
				default:
				return pageStr;
			}
			//生成页面
			pageStr = fo.readOneFile("\\mo_ban\\","tou.html");

			//合并会员中心页面的内容
			pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\","Default.html");	
			
			pageStr += fo.readOneFile("\\mo_ban\\","wei.html");


			//获得URL的信息
			string zu_jin = Request.QueryString["zu_jin"];
			// Missing or empty filters become "0", which zhi_zuo_url treats as "leave out of the
			// URL".
			if(zu_jin=="" || zu_jin==null)
			{
				zu_jin = "0";
			}
			this.zu_jin = zu_jin;
			string fang_xing = Request.QueryString["fang_xing"];
			if(fang_xing=="" || fang_xing==null)
			{
				fang_xing = "0";
			}
			this.fang_xing = fang_xing;
			string shou_jia = Request.QueryString["shou_jia"];
			if(shou_jia=="" || shou_jia==null)
			{
				shou_jia = "0";
			}
			this.shou_jia = shou_jia;
			string guan_jian_ci = Request.QueryString["guan_jian_ci2"];
			// The search box's prompt text is treated the same as an empty keyword.
			if(guan_jian_ci=="" || guan_jian_ci==null || guan_jian_ci=="输入搜索关键词")
			{
				guan_jian_ci = "0";
			}
			this.guan_jian_ci = guan_jian_ci;
			string fen_lei = Request.QueryString["fen_lei"];
			// fen_lei defaults to "1", not "0", so with no query string zhi_zuo_url still emits
			// fen_lei=1.
			if(fen_lei=="" || fen_lei==null)
			{
				fen_lei = "1";
			}
			this.fen_lei = fen_lei;



			ping_dao_ming = "会员后台管理";
			
			// Site settings come from the single [guang_li_yuan] row with id 1.
			sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming," + 
				  "gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
				  	
			System.Data.OleDb.OleDbDataReader guang_li_yuan_dr = guang_li_yuan.OleDbHelper2.GetDataReader(sql);	
			// The result of Read is not checked, so the column reads below assume that row exists.
			guang_li_yuan_dr.Read();
			pageStr = pageStr.Replace("{$gong_si_qu_yu}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_si_qu_yu"].ToString()));
			pageStr = pageStr.Replace("{$lian_xi_ren}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["lian_xi_ren"].ToString()));
			pageStr = pageStr.Replace("{$di_zhi}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["di_zhi"].ToString()));
			pageStr = pageStr.Replace("{$dian_hua1}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua1"].ToString()));

			// The " - " separator is added even when dian_hua2 or dian_hua3 is empty.
			pageStr = pageStr.Replace("{$dian_hua2}"," - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua2"].ToString()));
			pageStr = pageStr.Replace("{$dian_hua3}"," - " + huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["dian_hua3"].ToString()));

			pageStr = pageStr.Replace("{$you_xiang}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["you_xiang"].ToString()));
			pageStr = pageStr.Replace("{$bie_an}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["bie_an"].ToString()));
			// wang_zhan_ming is stored in the property because the contact-link alt and title text
			// below reuse it.
			wang_zhan_ming = huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["wan_zhan_ming"].ToString());
			pageStr = pageStr.Replace("{$wang_zhan_ming}",wang_zhan_ming);
			pageStr = pageStr.Replace("{$biao_ti}",biao_ti);
			pageStr = pageStr.Replace("{$gong_zuo_shi_jian}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["gong_zuo_shi_jian"].ToString()));
			// yun_fei and mian_yun_fei are kept as raw text for the shipping calculation further
			// down.
			string yun_fei = guang_li_yuan_dr["yun_fei"].ToString();
			string mian_yun_fei = guang_li_yuan_dr["mian_yun_fei"].ToString();
			pageStr = pageStr.Replace("{$yun_fei}",yun_fei);
			pageStr = pageStr.Replace("{$mian_yun_fei}",mian_yun_fei);
			pageStr = pageStr.Replace("{$tong_ji_dai_ma}",huan_yuan_te_shu_fu_hao(guang_li_yuan_dr["tong_ji_dai_ma"].ToString()));
			// Each of qq1 to qq3 becomes a contact link with a badge image when set; otherwise its
			// placeholder is removed.
			if(guang_li_yuan_dr["qq1"].ToString() != "")
			{
			pageStr = pageStr.Replace("{$qq1}",
			"<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
			}
			else
			{
			pageStr = pageStr.Replace("{$qq1}","");
			}
			if(guang_li_yuan_dr["qq2"].ToString() != "")
			{
			pageStr = pageStr.Replace("{$qq2}",
			"<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
			}
			else
			{
			pageStr = pageStr.Replace("{$qq2}","");
			}
			if(guang_li_yuan_dr["qq3"].ToString() != "")
			{
			pageStr = pageStr.Replace("{$qq3}",
			"<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + guang_li_yuan_dr["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + guang_li_yuan_dr["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
			}
			else
			{
			pageStr = pageStr.Replace("{$qq3}","");
			}

			string fu_wu_fan_wei = "";
			if(guang_li_yuan_dr["fu_wu_fan_wei"].ToString()!="")
			{
				// The fu_wu_fan_wei value is wrapped in a div only when it is non-empty, while
				// {$shuo_ming} below gets the raw value.
				fu_wu_fan_wei = "<div class=\"di_nei_rong\">服务范围：" + guang_li_yuan_dr["fu_wu_fan_wei"].ToString() + "</div>";
			}
			pageStr = pageStr.Replace("{$fu_wu_fan_wei}",fu_wu_fan_wei);
			pageStr = pageStr.Replace("{$shuo_ming}",guang_li_yuan_dr["fu_wu_fan_wei"].ToString());

			guang_li_yuan_dr.Close();
			guang_li_yuan_dr.Dispose();
			guang_li_yuan.OleDbHelper2.Close();


			//查询区————————————————————————————————————————————————————————————————————————————————————
			//订单内容
			//构建sql语句
			string tiao_jian = "";
			// tiao_jian starts empty, so the condition always applies: it selects only zhuang_tai
			// = 1 items attached to this ding_dan_id.
			string tiao_jian_where = " where zhuang_tai = 1 and ding_dan_id = " + ding_dan_id + " ";
			if(tiao_jian=="")
			{
			tiao_jian = tiao_jian_where;
			}


			//构建【订单左侧】
			string yong_hu_guan_li_zuo = "";
			// The left and right fragments are inserted after the site-setting tokens were already
			// replaced, so those tokens are not filled inside these fragments. The order tokens
			// below are, because their replacement comes after this insertion.
			yong_hu_guan_li_zuo = fo.readOneFile("\\mo_ban\\yong_hu\\zuo\\","pu_tong.html");
			pageStr = pageStr.Replace("{$yong_hu_guan_li_zuo}",yong_hu_guan_li_zuo);
			//构建【订单右侧】
			string yong_hu_guan_li_you = "";
			yong_hu_guan_li_you = fo.readOneFile("\\yong_hu\\wo_de_din_dan\\din_dan_xiang_qing\\","Default1.html");
			pageStr = pageStr.Replace("{$yong_hu_guan_li_you}",yong_hu_guan_li_you);

			//会员菜单加粗
			pageStr = pageStr.Replace(">定单管理</a>","><strong>定单管理</strong></a>");



			string ding_dan_xiang_qing_ti_shi = "";
			// For zhi_fu_da_lei "70", the notice always comes from
			// ding_dan_zhuang_tai(zhuang_tai), whatever zhuang_tai holds.
			if(zhi_fu_da_lei=="70") //直接购买
			{
					if(zhuang_tai!="1" && zhuang_tai!="3")
					{
					ding_dan_xiang_qing_ti_shi = ding_dan_zhuang_tai(zhuang_tai);
					}
					else
					{
					ding_dan_xiang_qing_ti_shi = ding_dan_zhuang_tai(zhuang_tai);
					}
			}
			else //购物车购买
			{
				// An unpaid order (zhi_fu "0") gets a link back to this page with
				// xing_wei=fang_ru_gou_wu_che, which triggers the reset branch of the switch
				// above.
				if(zhi_fu == "0")
				{
				ding_dan_xiang_qing_ti_shi = "本次订单未完成支付操作，您可以把下列商品再次放到购物袋里，但我们不能保证下列商品还有库存！" + "   <a href=\"?xing_wei=fang_ru_gou_wu_che&ding_dan_id=" + ding_dan_id + "\">再次放到购物袋</a>";
				}
				else
				{
				ding_dan_xiang_qing_ti_shi = ding_dan_zhuang_tai(zhuang_tai);
				}
			}
			pageStr = pageStr.Replace("{$ding_dan_xiang_qing_ti_shi}",ding_dan_xiang_qing_ti_shi);
			//构建【订单金额信息】
			string gou_wu_dai_xin_xi = "";
			// Returns a comma-separated string; element 0 is used as the item subtotal and element
			// 2 as the item count.
			gou_wu_dai_xin_xi = gen_ju_ding_dan_id_ji_suan_gou_wu_dai_zong_jin_e(ding_dan_id);

			//加上运费
			if(System.Convert.ToDouble(gou_wu_dai_xin_xi.Split(',')[0])<=0)
			{
				return "<script> alert('购物袋中无商品 或者 您已经提交了订单(*^__^*)'); </script>" + "<meta http-equiv=refresh content='0;URL=../../../../../../yong_hu/wo_de_din_dan/din_dan_guan_li/'>";
			}
			double yun_fei_jin_e = System.Convert.ToDouble(yun_fei);
			// Shipping is charged unless the subtotal is strictly above mian_yun_fei. With yun_fei
			// 10 and mian_yun_fei 99, a subtotal of 99 gives a total of 109, and a subtotal of 120
			// gives 120.
			if(System.Convert.ToDouble(gou_wu_dai_xin_xi.Split(',')[0])>
			System.Convert.ToDouble(mian_yun_fei))
			{
			yun_fei_jin_e = 0;
			}
			double zong_jin_e = System.Convert.ToDouble(gou_wu_dai_xin_xi.Split(',')[0]) + yun_fei_jin_e;

			
			pageStr = pageStr.Replace("{$zong_jin_e}",zong_jin_e.ToString());
			pageStr = pageStr.Replace("{$you_zi}",yun_fei_jin_e.ToString());
			double dai_zhi_fu_jin_e = zong_jin_e;
			double zhang_hu_zhi_fu_jin_e = 0;
			// When yu_e_you_xian_ma is "1", the account balance covers as much of the total as it
			// can. With a total of 109, a yu_e of 50 gives 50 from the account and 59 still due; a
			// yu_e of 200 gives 109 and 0 due. Otherwise nothing is taken and the whole total is
			// due.
			if(yu_e_you_xian_ma=="1")
			{
			double yu_e_shu = System.Convert.ToDouble(yu_e);
			if(yu_e_shu>=zong_jin_e)
			{
			zhang_hu_zhi_fu_jin_e = zong_jin_e;
			}
			else
			{
			zhang_hu_zhi_fu_jin_e = yu_e_shu;
			}
			dai_zhi_fu_jin_e = zong_jin_e - zhang_hu_zhi_fu_jin_e;
			}
			pageStr = pageStr.Replace("{$zhang_hu_zhi_fu_jin_e}",zhang_hu_zhi_fu_jin_e.ToString());
			pageStr = pageStr.Replace("{$dai_zhi_fu_zong_e}",dai_zhi_fu_jin_e.ToString());
			pageStr = pageStr.Replace("{$shang_pin_zong_shu}",gou_wu_dai_xin_xi.Split(',')[2]);
			
			//构建【订单其他信息】
			pageStr = pageStr.Replace("{$shou_huo_shi_jian}",shou_huo_shi_jian + " - " + te_shu_shuo_ming);
			// Both payment codes come from the [ding_dan] row and are turned into names by
			// zhi_fu_fang_shi_ming.
			pageStr = pageStr.Replace("{$fu_kuan_fang_shi}",zhi_fu_fang_shi_ming(zhi_fu_da_lei) + " - " + zhi_fu_fang_shi_ming(zhi_fu_zi_lei));
			pageStr = pageStr.Replace("{$shou_huo_di_zhi}",shou_huo_di_zhi + " - " + you_bian);
			pageStr = pageStr.Replace("{$lian_xi_dian_hua}",shou_ji + " - " + gu_ding_dian_hua);
			pageStr = pageStr.Replace("{$xing_ming}",xing_ming);
			pageStr = pageStr.Replace("{$xia_dan_shi_jian}",xia_dan_shi_jian);
			pageStr = pageStr.Replace("{$xu_lie_hao}",xu_lie_hao);
			pageStr = pageStr.Replace("{$ding_dan_id}",ding_dan_id);



			//构建【订单LIST】
			string sp_list = "";
			// ye keeps the value from dang_qian_ye_ma as returned and is what the pager receives.
			// dang_qian_ye maps a blank value or "0" to page 1 for the slice.
			string ye_zhi = dang_qian_ye_ma(Request.QueryString["ye"]);
			int ye = System.Convert.ToInt32(ye_zhi);
			if(ye_zhi=="" || ye_zhi==null || ye_zhi=="0")
			{
			ye_zhi = "1";
			}
			int dang_qian_ye = System.Convert.ToInt32(ye_zhi);
			int ye_da_xiao = 10;
			// Zero-based index of the first row to show; page 3 with 10 rows per page starts at
			// row 20.
			int ye_ma_kai_shi = (dang_qian_ye-1)*ye_da_xiao;
			// At most 666 items are fetched, and the paging below slices them in memory.
			sql = "select top 666 id,sp_id,sp_ming_cheng,sp_tu_pian,xian_jia,yuan_jia,zong_shu,chi_ma_ming from [gou_wu_dai]" + tiao_jian + " order by id desc";
			System.Data.DataTable gou_wu_dai_biao = gou_wu_dai.OleDbHelper19.GetDataSet(sql).Tables[0];
			int ye_biao_ji = gou_wu_dai_biao.Rows.Count;
			int ye_ma_zhong_zhi;
			// Clamps the end index. With 23 rows, page 3 shows rows 20 to 22; page 5 starts at 40,
			// so the loop does not run and an empty table is emitted.
			if(ye_ma_kai_shi + ye_da_xiao>gou_wu_dai_biao.Rows.Count)
			{
			ye_ma_zhong_zhi = gou_wu_dai_biao.Rows.Count;
			}
			else
			{
			ye_ma_zhong_zhi = ye_ma_kai_shi + ye_da_xiao;
			}
			sp_list = sp_list + "<table>";
			int id = 1;
			string sp_shi_jian = "";
			for (int i=ye_ma_kai_shi;i<ye_ma_zhong_zhi;i++)
			{
			// Looks up the item's fa_bu_shi_jian to build the folder part of its link via
			// shi_jian_mu_lu. When no [shang_pin] row matches, sp_shi_jian keeps the previous
			// item's value, or empty for the first item.
			sql = "select top 1 id,fa_bu_shi_jian from [shang_pin] where id = " + gou_wu_dai_biao.Rows[i]["sp_id"].ToString() + "";
			System.Data.OleDb.OleDbDataReader sp_dr = shang_pin.OleDbHelper8.GetDataReader(sql);	
			if(sp_dr.Read())
			{
			sp_shi_jian = sp_dr["fa_bu_shi_jian"].ToString();
			}
			sp_dr.Close();
			sp_dr.Dispose();
			shang_pin.OleDbHelper8.Close();
			sp_list = sp_list + "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";
			sp_list = sp_list + "<div class=\"fygl_xin_xi_hang2\">";
			sp_list = sp_list + "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:200px;\">";
			sp_list = sp_list + "<div style=\"float:left;width:auto;\"><a href=\"../../../../sp" + shi_jian_mu_lu(sp_shi_jian) + "" + gou_wu_dai_biao.Rows[i]["sp_id"].ToString() + ".html\" target=\"_blank\"><img src=\"" + gou_wu_dai_biao.Rows[i]["sp_tu_pian"].ToString() + "\" width=\"50\" height=\"62\" border=\"0\" alt=\"" + gou_wu_dai_biao.Rows[i]["sp_ming_cheng"].ToString() + "\"></a></div>";
			sp_list = sp_list + "<div style=\"float:left;width:auto;margin:20px 0 0 0;\"><a href=\"../../../../sp" + shi_jian_mu_lu(sp_shi_jian) + "" + gou_wu_dai_biao.Rows[i]["sp_id"].ToString() + ".html\" target=\"_blank\">" + ti_qu_zi_fu(gou_wu_dai_biao.Rows[i]["sp_ming_cheng"].ToString(),10) + " - " + ti_qu_zi_fu(gou_wu_dai_biao.Rows[i]["chi_ma_ming"].ToString(),5) + "</a></div>";
			sp_list = sp_list + "</div>";
			sp_list = sp_list + "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:80px;;margin:20px 0 0 0;\">" + gou_wu_dai_biao.Rows[i]["sp_id"].ToString() + "</div>";
			sp_list = sp_list + "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:80px;;margin:20px 0 0 0;\">" + gou_wu_dai_biao.Rows[i]["zong_shu"].ToString() + "</div>";
			sp_list = sp_list + "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:150px;;margin:20px 0 0 0;\">￥" + gou_wu_dai_biao.Rows[i]["xian_jia"].ToString() + "</div>";
			sp_list = sp_list + "<div class=\"h_t_l_b_yuan_shu5px\" style=\"width:150px;;margin:20px 0 0 0;\">￥" + (System.Convert.ToDouble(gou_wu_dai_biao.Rows[i]["xian_jia"].ToString())*System.Convert.ToDouble(gou_wu_dai_biao.Rows[i]["zong_shu"].ToString())).ToString() + "</div>";
			id += 1;
			sp_list = sp_list + "</td></tr>";
			}
			gou_wu_dai_biao.Dispose();
			gou_wu_dai.OleDbHelper19.Close();
			sp_list = sp_list + "</table>";
			// The pager is added only when there are more than 10 rows. With the default filters,
			// zhi_zuo_url gives the link pattern "?fen_lei=1&ye={$di_ji_ye}".
			if(ye_biao_ji>ye_da_xiao)
			{
			sp_list = sp_list + "<div class=\"ding_dan_fen_ye2\">";
			sp_list = sp_list + fen_ye_lan(ye,ye_da_xiao,ye_biao_ji,zhi_zuo_url("ye","{$di_ji_ye}"),7);
			sp_list = sp_list + "</div>";
			}
			pageStr = pageStr.Replace("{$xin_xi_fen_ye}",sp_list);
			
		
			
			
			
			//文字链-使用帮助
			string shi_yong_bang_zu_html = "";
			// Each of the four footer blocks below lists the first five rows of its table by
			// ascending id, with titles cut to 10 characters by ti_qu_zi_fu.
			sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
			System.Data.OleDb.OleDbDataReader shi_yong_bang_zu_dr = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);	
			while (shi_yong_bang_zu_dr.Read())
			{
			shi_yong_bang_zu_html = shi_yong_bang_zu_html + "<div class=\"di_h_y_l_hang\">";
			shi_yong_bang_zu_html = shi_yong_bang_zu_html + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + shi_yong_bang_zu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shi_yong_bang_zu_dr["biao_ti"].ToString(),10) + "</a>";
			shi_yong_bang_zu_html = shi_yong_bang_zu_html + "</div>";
			}
			shi_yong_bang_zu_dr.Close();
			shi_yong_bang_zu_dr.Dispose();
			shi_yong_bang_zu.OleDbHelper10.Close();
			pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}",shi_yong_bang_zu_html);
			
			//文字链-售后服务
			string shou_hou_fu_wu_html = "";
			sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
			System.Data.OleDb.OleDbDataReader shou_hou_fu_wu_dr = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);	
			while (shou_hou_fu_wu_dr.Read())
			{
			shou_hou_fu_wu_html = shou_hou_fu_wu_html + "<div class=\"di_h_y_l_hang\">";
			shou_hou_fu_wu_html = shou_hou_fu_wu_html + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + shou_hou_fu_wu_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(shou_hou_fu_wu_dr["biao_ti"].ToString(),10) + "</a>";
			shou_hou_fu_wu_html = shou_hou_fu_wu_html + "</div>";
			}
			shou_hou_fu_wu_dr.Close();
			shou_hou_fu_wu_dr.Dispose();
			shou_hou_fu_wu.OleDbHelper11.Close();
			pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}",shou_hou_fu_wu_html);
			
			//文字链-获取更新
			string huo_qu_geng_xin_html = "";
			sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
			System.Data.OleDb.OleDbDataReader huo_qu_geng_xin_dr = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);	
			while (huo_qu_geng_xin_dr.Read())
			{
			huo_qu_geng_xin_html = huo_qu_geng_xin_html + "<div class=\"di_h_y_l_hang\">";
			huo_qu_geng_xin_html = huo_qu_geng_xin_html + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + huo_qu_geng_xin_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(huo_qu_geng_xin_dr["biao_ti"].ToString(),10) + "</a>";
			huo_qu_geng_xin_html = huo_qu_geng_xin_html + "</div>";
			}
			huo_qu_geng_xin_dr.Close();
			huo_qu_geng_xin_dr.Dispose();
			huo_qu_geng_xin.OleDbHelper12.Close();
			pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}",huo_qu_geng_xin_html);
			
			//文字链-关于我们
			string guan_yu_wo_men_html = "";
			sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
			System.Data.OleDb.OleDbDataReader guan_yu_wo_men_dr = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);	
			while (guan_yu_wo_men_dr.Read())
			{
			guan_yu_wo_men_html = guan_yu_wo_men_html + "<div class=\"di_h_y_l_hang\">";
			guan_yu_wo_men_html = guan_yu_wo_men_html + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + guan_yu_wo_men_dr["id"].ToString() + "\" target=\"_blank\">" + ti_qu_zi_fu(guan_yu_wo_men_dr["biao_ti"].ToString(),10) + "</a>";
			guan_yu_wo_men_html = guan_yu_wo_men_html + "</div>";
			}
			guan_yu_wo_men_dr.Close();
			guan_yu_wo_men_dr.Dispose();
			guan_yu_wo_men.OleDbHelper14.Close();
			pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}",guan_yu_wo_men_html);
			
			
			// These placeholders are always cleared on this page.
			pageStr = pageStr.Replace("{$wen_zi_link_hang}","");
			pageStr = pageStr.Replace("{$tu_pian_link_hang}","");

			pageStr = pageStr.Replace("{$d_d_h_shang}",ding_bu_dao_hang(""));//顶部导航
			// Fills the host name of the current request.
			pageStr = pageStr.Replace("{$dang_qian_yu_ming}",System.Web.HttpContext.Current.Request.Url.Host);

		//最后返回页面
		return pageStr;
		}
		#endregion
	#region 构造当前URL函数
	/// <summary>
	/// Builds a query string from the five filter fields. It skips the parameter named by
	/// dang_qian_biao_qian and any field equal to "0", then appends that parameter with zhi. For
	/// example, zu_jin "5" and the rest at their defaults with ("ye","2") gives
	/// "?zu_jin=5&amp;fen_lei=1&amp;ye=2". Fields that were never set are null, which is not "0",
	/// so each is emitted with an empty value.
	/// </summary>
	public string zhi_zuo_url(string dang_qian_biao_qian,string zhi)
	{
		//读取字符串信息
		string tiao_jian = "?";
		// Empty until the first pair is written and "&" afterwards, so the first pair follows "?"
		// directly.
		string fu_hao = "";
		//判断是否为第一个查询字符串
		if(dang_qian_biao_qian != "zu_jin" && zu_jin != "0")
		{
			tiao_jian = tiao_jian + fu_hao + "zu_jin=" + zu_jin + "";
			fu_hao = "&";
		}
		if(dang_qian_biao_qian != "fang_xing" && fang_xing != "0")
		{
			tiao_jian = tiao_jian + fu_hao + "fang_xing=" + fang_xing + "";
			fu_hao = "&";
		}
		if(dang_qian_biao_qian != "shou_jia" && shou_jia != "0")
		{
			tiao_jian = tiao_jian + fu_hao + "shou_jia=" + shou_jia + "";
			fu_hao = "&";
		}
		if(dang_qian_biao_qian != "guan_jian_ci2" && guan_jian_ci != "0")
		{
			tiao_jian = tiao_jian + fu_hao + "guan_jian_ci2=" + guan_jian_ci + "";
			fu_hao = "&";
		}
		if(dang_qian_biao_qian != "fen_lei" && fen_lei != "0")
		{
			tiao_jian = tiao_jian + fu_hao + "fen_lei=" + fen_lei + "";
			fu_hao = "&";
		}
		
		//构造参数1
		if(dang_qian_biao_qian == "ye")
		{
			tiao_jian = tiao_jian + fu_hao + "ye=" + zhi + "";
			fu_hao = "&";
		}
		// No replacement pair exists for fen_lei, so zhi_zuo_url("fen_lei", x) returns a URL
		// without fen_lei. Any unrecognised name adds nothing, leaving just the kept filters or a
		// bare "?".
		if(dang_qian_biao_qian == "zu_jin")
		{
			tiao_jian = tiao_jian + fu_hao + "zu_jin=" + zhi + "";
			fu_hao = "&";
		}
		if(dang_qian_biao_qian == "fang_xing")
		{
			tiao_jian = tiao_jian + fu_hao + "fang_xing=" + zhi + "";
			fu_hao = "&";
		}
		if(dang_qian_biao_qian == "shou_jia")
		{
			tiao_jian = tiao_jian + fu_hao + "shou_jia=" + zhi + "";
			fu_hao = "&";
		}
		if(dang_qian_biao_qian == "guan_jian_ci2")
		{
			tiao_jian = tiao_jian + fu_hao + "guan_jian_ci2=" + zhi + "";
			fu_hao = "&";
		}
		
		return tiao_jian;
	}
	#endregion
    #endregion
}
