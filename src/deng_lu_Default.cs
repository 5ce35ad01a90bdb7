/*
 * Renders the front-end login page and handles its form submission. qie_huan sends requests with
 * no xing_wei value to zhu_kong, which keys a server cache entry on the request URL and stores the
 * output of zhu_han_shu plus fang_dao_ban until an expiry read from gen_xin_txt; requests with
 * xing_wei go straight to zhu_han_shu without caching. zhu_han_shu builds the page from three
 * template files and fills its placeholders from several tables. For xing_wei "ti_jiao" it instead
 * checks the captcha and credentials and returns an alert script with a meta refresh. Visitors
 * already logged in are redirected to the yong_hu directory and never reach the cache.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using CBF.Common;

public partial class deng_lu_Default : PublicClass
{
public string wang_zhan_ming { get; set; }
public string cheng_shi { get; set; }
public string ping_dao_ming { get; set; }
public string biao_ti { get; set; }
public string shuo_ming { get; set; }
public string fang_yuan_id { get; set; }
public string fen_lei { get; set; }
public string xing_wei { get; set; }
//页面跳转
public string qie_huan()
{
// An empty value, the default passed here, selects the cached page path; any other value skips the
// cache entirely.
xing_wei = get_url_or_form_zhi("xing_wei","");
	
		if(xing_wei == "")
		{
			//判断是不是首页
			return zhu_kong();
		}
		else
		{
			return zhu_han_shu();	
		}
}

public string zhu_kong()
{
	ping_dao_ming = "登录";
	ping_dao_mu_lu_ming = "deng_lu";
	//当前访问的完整url
	string quan_wang_zhi = Request.Url.AbsoluteUri;
	
	//判断是不是405
	if(quan_wang_zhi.Replace(".aspx?","*") != quan_wang_zhi)
	{
		// The cache key is the channel directory plus liu_zi_mu_he_shu_zi applied to everything
		// after ".aspx?". For example, ".../Default.aspx?abc" gives "deng_lu" plus the result for
		// "abc". A URL without ".aspx?" falls to the else branch and gets the fixed key
		// "deng_luDefault".
		quan_wang_zhi = ping_dao_mu_lu_ming.Replace("\\","")+liu_zi_mu_he_shu_zi(quan_wang_zhi.Replace(".aspx?","*").Split('*')[1]);
	}
	else
	{
		quan_wang_zhi = ping_dao_mu_lu_ming.Replace("\\","")+"Default";	
	}
	//已登录的访问者直接转到会员中心, 不进缓存
	if(deng_lu_zhuang_tai("qian_tai") == "已登陆")
	{
		// This check runs before the cache lookup, so the redirect markup returned for a logged-in
		// visitor is never stored under the shared key.
		return zhu_han_shu();
	}
	//判断是不是存在静态页
	if(Cache[quan_wang_zhi] == null)
	{
	string[] gen_xin_shi_jian = gen_xin_txt;
	// gen_xin_txt holds an amount in element 0 and a unit code in element 1. With ["30","2"], the
	// entry expires 30 minutes from now.
	int fen_shi = Convert.ToInt32(gen_xin_shi_jian[0]);
	int shi_fen_miao = Convert.ToInt32(gen_xin_shi_jian[1]);
	// A unit code other than 1 to 4 leaves this at DateTime's default value.
	DateTime guo_qi_shi_jian = new DateTime();
	
	//把静态页加入到服务器缓存里面
	if(shi_fen_miao == 1)
	{
		guo_qi_shi_jian = DateTime.Now.AddSeconds(fen_shi);
	}
	else if(shi_fen_miao == 2)
	{
		guo_qi_shi_jian = DateTime.Now.AddMinutes(fen_shi);
	}
	else if(shi_fen_miao == 3)
	{
		guo_qi_shi_jian = DateTime.Now.AddHours(fen_shi);
	}
	else if(shi_fen_miao == 4)
	{
		guo_qi_shi_jian = DateTime.Now.AddDays(fen_shi);
	}
	
	// The cached text is the fully rendered page with fang_dao_ban's output appended, so later
	// hits within the expiry skip every database read in zhu_han_shu.
	string huan_cun_wen_ben = zhu_han_shu()+fang_dao_ban("no","yes");
	
	Cache.Insert(quan_wang_zhi, huan_cun_wen_ben,null,guo_qi_shi_jian,System.Web.Caching.Cache.NoSlidingExpiration);
	}
	return Cache[quan_wang_zhi].ToString();
}


/// <summary>
/// Within zhu_han_shu, only the "" branch assigns pageStr. Any other path that reaches the final
/// return yields the initial empty string.
/// </summary>
FileOper fo = new FileOper();
string pageStr = System.String.Empty;
public string zhu_han_shu()
{
	if(deng_lu_zhuang_tai("qian_tai") == "已登陆")
	{
		return "<meta http-equiv=refresh content='0;URL=../../../yong_hu/'>";
	}
	// This local hides the xing_wei property and reads only the query string, not the form value
	// that qie_huan consults.
	string xing_wei = Request.QueryString["xing_wei"];
	if(xing_wei == null)
	{
		xing_wei = "";
	}
	

	if(xing_wei == "tui_chu")
	{
		// Passes "hou_tai", and no switch case matches "tui_chu". After this call, the method
		// falls through to return pageStr unchanged.
		tui_chu_deng_lu("hou_tai");
	}
	
switch(xing_wei)
{
	case "":
	
	//头部
	pageStr = fo.readOneFile("\\mo_ban\\","tou.html");
	//正文
	pageStr += fo.readOneFile("\\deng_lu\\","Default1.html");
	//尾标
	pageStr += fo.readOneFile("\\mo_ban\\","wei.html");
	
	fang_yuan_id = Request.QueryString["housesize"];
	// Both query values default to "0" when they are missing or empty.
	if(fang_yuan_id == "" || fang_yuan_id == null){fang_yuan_id = "0";}	
	
	fen_lei = Request.QueryString["type"];
	if(fen_lei == "" || fen_lei == null){fen_lei = "0";}
	
	//替换标题
	ping_dao_ming = "房源比较";	
	//guang_li_yuan
	string sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
	// Only the row with id 1 is read. The result of Read is not checked before the columns are
	// accessed.
	OleDbDataReader dataReader = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
	dataReader.Read();
	//替换版权信息
	pageStr = pageStr.Replace("{$gong_si_qu_yu}",huan_yuan_te_shu_fu_hao(dataReader["gong_si_qu_yu"].ToString()));
	pageStr = pageStr.Replace("{$lian_xi_ren}",huan_yuan_te_shu_fu_hao(dataReader["lian_xi_ren"].ToString()));
	pageStr = pageStr.Replace("{$di_zhi}",huan_yuan_te_shu_fu_hao(dataReader["di_zhi"].ToString()));
	pageStr = pageStr.Replace("{$dian_hua1}",huan_yuan_te_shu_fu_hao(dataReader["dian_hua1"].ToString()));
	// The " - " separator is prepended even when the column is empty.
	pageStr = pageStr.Replace("{$dian_hua2}"," - "+huan_yuan_te_shu_fu_hao(dataReader["dian_hua2"].ToString()));
	pageStr = pageStr.Replace("{$dian_hua3}"," - "+huan_yuan_te_shu_fu_hao(dataReader["dian_hua3"].ToString()));
	pageStr = pageStr.Replace("{$you_xiang}",huan_yuan_te_shu_fu_hao(dataReader["you_xiang"].ToString()));
	pageStr = pageStr.Replace("{$bie_an}",huan_yuan_te_shu_fu_hao(dataReader["bie_an"].ToString()));
	
	//替换首页TItle
	string wang_zhan_ming = huan_yuan_te_shu_fu_hao(dataReader["wan_zhan_ming"].ToString());
	pageStr = pageStr.Replace("{$wang_zhan_ming}",wang_zhan_ming);
	
	pageStr = pageStr.Replace("{$biao_ti}","会员登录");
	pageStr = pageStr.Replace("{$gong_zuo_shi_jian}",huan_yuan_te_shu_fu_hao(dataReader["gong_zuo_shi_jian"].ToString()));
	
	//统计代码
	pageStr = pageStr.Replace("{$tong_ji_dai_ma}",huan_yuan_te_shu_fu_hao(dataReader["tong_ji_dai_ma"].ToString()));

	
	// Each QQ column that is non-empty produces a link and image built from its number. An empty
	// column simply removes the placeholder.
	if(dataReader["qq1"].ToString() != "")
	{
	pageStr = pageStr.Replace("{$qq1}","<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="+dataReader["qq1"].ToString()+"&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:"+dataReader["qq1"].ToString()+":41\" alt=\"点击这里给"+wang_zhan_ming+"发消息\" title=\"点击这里给"+wang_zhan_ming+"发消息\"></a>");
	
	}
	else
	{
	pageStr = pageStr.Replace("{$qq1}","");
	}
	
	if(dataReader["qq2"].ToString() != "")
	{
	pageStr = pageStr.Replace("{$qq2}","<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="+dataReader["qq2"].ToString()+"&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:"+dataReader["qq2"].ToString()+":41\" alt=\"点击这里给"+wang_zhan_ming+"发消息\" title=\"点击这里给"+wang_zhan_ming+"发消息\"></a>");
	
	}
	else
	{
	pageStr = pageStr.Replace("{$qq2}","");
	}
	
	if(dataReader["qq3"].ToString() != "")
	{
	pageStr = pageStr.Replace("{$qq3}","<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin="+dataReader["qq3"].ToString()+"&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:"+dataReader["qq3"].ToString()+":41\" alt=\"点击这里给"+wang_zhan_ming+"发消息\" title=\"点击这里给"+wang_zhan_ming+"发消息\"></a>");
	
	}
	else
	{
	pageStr = pageStr.Replace("{$qq3}","");
	}
	
	
	string shuo_ming = "";
	if(dataReader["fu_wu_fan_wei"].ToString() != "")
	{
	// {$fu_wu_fan_wei} gets the value wrapped in a div, or nothing when it is empty. {$shuo_ming}
	// gets the raw column text without huan_yuan_te_shu_fu_hao.
	shuo_ming = "<div class=\"di_nei_rong\">服务范围："+dataReader["fu_wu_fan_wei"].ToString()+"</div>";	
	}
	pageStr = pageStr.Replace("{$fu_wu_fan_wei}",shuo_ming);
	pageStr = pageStr.Replace("{$shuo_ming}",dataReader["fu_wu_fan_wei"].ToString());
	
	// The reader and then the helper connection are closed before the next table is queried
	// through a different helper.
	dataReader.Close();
	dataReader.Dispose();
	guang_li_yuan.OleDbHelper2.Close();
	

	
	
	//文字链
	pageStr = pageStr.Replace("{$wen_zi_link_hang}","");
	
	//图片链接
	pageStr = pageStr.Replace("{$tu_pian_link_hang}","");
	
	
	
	//首页使用帮助
	string shi_yong_bang_zu_biao_qian = "";
	// Each of the four link lists below follows the same pattern: the five lowest ids, titles
	// passed through ti_qu_zi_fu with 10, and links under their own directory.
	sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
	
	OleDbDataReader shi_yong_bang_zu_du = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
	while(shi_yong_bang_zu_du.Read())
	{
	shi_yong_bang_zu_biao_qian += "<div class=\"di_h_y_l_hang\">";
	shi_yong_bang_zu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n"+shi_yong_bang_zu_du["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(shi_yong_bang_zu_du["biao_ti"].ToString(),10)+"</a>";
	shi_yong_bang_zu_biao_qian += "</div>";
	
	}
	shi_yong_bang_zu_du.Close();
	shi_yong_bang_zu_du.Dispose();
	shi_yong_bang_zu.OleDbHelper10.Close();
	pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}",shi_yong_bang_zu_biao_qian);
	
	
	//首页售后服务
	string shou_hou_fu_wu_biao_qian = "";
	sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
	
	OleDbDataReader shou_hou_fu_wu_du = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
	while(shou_hou_fu_wu_du.Read())
	{
	shou_hou_fu_wu_biao_qian += "<div class=\"di_h_y_l_hang\">";
	shou_hou_fu_wu_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n"+shou_hou_fu_wu_du["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(shou_hou_fu_wu_du["biao_ti"].ToString(),10)+"</a>";
	shou_hou_fu_wu_biao_qian += "</div>";
	
	}
	shou_hou_fu_wu_du.Close();
	shou_hou_fu_wu_du.Dispose();
	shou_hou_fu_wu.OleDbHelper11.Close();
	pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}",shou_hou_fu_wu_biao_qian);
	
	//首页获取更新
	string huo_qu_geng_xin_biao_qian = "";
	sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
	
	OleDbDataReader huo_qu_geng_xin_du = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
	while(huo_qu_geng_xin_du.Read())
	{
	huo_qu_geng_xin_biao_qian += "<div class=\"di_h_y_l_hang\">";
	huo_qu_geng_xin_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n"+huo_qu_geng_xin_du["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(huo_qu_geng_xin_du["biao_ti"].ToString(),10)+"</a>";
	huo_qu_geng_xin_biao_qian += "</div>";
	
	}
	huo_qu_geng_xin_du.Close();
	huo_qu_geng_xin_du.Dispose();
	huo_qu_geng_xin.OleDbHelper12.Close();
	pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}",huo_qu_geng_xin_biao_qian);
	
	
	//首页关于我们
	string guan_yu_wo_men_biao_qian = "";
	sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
	
	OleDbDataReader guan_yu_wo_men_du = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
	while(guan_yu_wo_men_du.Read())
	{
	guan_yu_wo_men_biao_qian += "<div class=\"di_h_y_l_hang\">";
	guan_yu_wo_men_biao_qian += "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n"+guan_yu_wo_men_du["id"].ToString()+"\" target=\"_blank\">"+ti_qu_zi_fu(guan_yu_wo_men_du["biao_ti"].ToString(),10)+"</a>";
	guan_yu_wo_men_biao_qian += "</div>";
	
	}
	guan_yu_wo_men_du.Close();
	guan_yu_wo_men_du.Dispose();
	guan_yu_wo_men.OleDbHelper14.Close();
	pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}",guan_yu_wo_men_biao_qian);
	

	
	//顶部导航
	pageStr = pageStr.Replace("{$d_d_h_shang}",ding_bu_dao_hang("00"));
	
	//替换当前域名
	pageStr = pageStr.Replace("{$dang_qian_yu_ming}",System.Web.HttpContext.Current.Request.Url.Host);
	
	break;
	
	//提交
	case "ti_jiao":

	string yan_zheng_ma = Request.Form["yan_zheng_ma"];
	if(yan_zheng_ma == null)
	{
		// A missing captcha field is replaced with "无" so that yan_zheng_ma_zheng_que always
		// receives a non-null string.
		yan_zheng_ma = "无";
	}
	if(yan_zheng_ma_zheng_que(yan_zheng_ma))
	{
	
	string yong_hu_ming = Request.Form["yong_hu_ming"];
	string mi_ma = Request.Form["mi_ma"];
	
	// If either field is missing or empty, no response is returned here, and execution reaches the
	// final return of pageStr.
	if(yong_hu_ming != null && yong_hu_ming != "" && mi_ma != null && mi_ma != "")
	{
	//yong_hu_ming
	string yong_hu_ming_sql = yong_hu_ming.Replace("'","''");
	// LIKE with surrounding % matches partial text in the user name, phone or Email columns. For
	// example, "li" also returns a row for "lily", which is why the loop below re-checks each row.
	sql = "select id,yong_hu_ming,mi_ma,shou_ji,Email from [yong_hu] where yong_hu_ming like '%"+yong_hu_ming_sql+"%' or shou_ji like '%"+yong_hu_ming_sql+"%' or Email like '%"+yong_hu_ming_sql+"%'";
	
	OleDbDataReader yong_hu_du = yong_hu.OleDbHelper16.GetDataReader(sql);
	while(yong_hu_du.Read())
	{
	// Only a case-insensitive exact match on one of the three columns counts. Rows returned only
	// through a partial LIKE match are skipped.
	if(yong_hu_du["yong_hu_ming"].ToString().ToLower() == yong_hu_ming.ToLower() || yong_hu_du["shou_ji"].ToString().ToLower() == yong_hu_ming.ToLower() || yong_hu_du["Email"].ToString().ToLower() == yong_hu_ming.ToLower())
	{
	// The first row that matches and passes mi_ma_xiang_fu wins. The login time is recorded, the
	// session is created, and the reader is closed before returning.
	if(mi_ma_xiang_fu(mi_ma, yong_hu_du["mi_ma"].ToString()))
	{
	
	//最后登录时间
	set_or_get_ip_admin(yong_hu_du["id"].ToString(),"set");
	chuang_jian_deng_lu("qian_tai");
	yong_hu_du.Close();
	yong_hu.OleDbHelper16.Close();
	//用户登录成功
	return "<script> alert('恭喜登录成功'); </script><meta http-equiv=refresh content='0;URL=../../../yong_hu/'>";
	}
	
	}

	}
	yong_hu_du.Close();
	yong_hu_du.Dispose();
	yong_hu.OleDbHelper16.Close();	
	
	//用户名或者密码错误
	return "<script> alert('用户名或者密码错误'); </script><meta http-equiv=refresh content='0;URL="+lai_yuan_ye()+"'>";
	}
	}
	else
	{
	//验证码错误
	return "<script> alert('验证码输入错误请 重新填写'); </script><meta http-equiv=refresh content='0;URL="+lai_yuan_ye()+"'>";	
	}
	break;
	
}

	// For the "" case this is the filled template. Otherwise it is whatever pageStr held, which is
	// empty unless the "" branch ran.
	return pageStr;

}



}
