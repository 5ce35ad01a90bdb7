using System;
using System.Data.OleDb;
using System.Data;

public class cheng_gong_ti_jiao_Default:PublicClass
{
    private string _ye;
    private string _da_lei;
    private string _zi_lei;
    private string _pin_pai;
    private string _gong_xiao;
    private string _zhan_kai_zi_lei;
    private string _zi_lei_geng_duo;
    private string _pin_pai_geng_duo;
    private string _gong_xiao_geng_duo;
    private string _pai_xu;
    private string _xiang_xi_ci;

    private CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;

    public string ye
    {
        get { return _ye; }
        set { _ye = value; }
    }

    public string da_lei
    {
        get { return _da_lei; }
        set { _da_lei = value; }
    }

    public string zi_lei
    {
        get { return _zi_lei; }
        set { _zi_lei = value; }
    }

    public string pin_pai
    {
        get { return _pin_pai; }
        set { _pin_pai = value; }
    }

    public string gong_xiao
    {
        get { return _gong_xiao; }
        set { _gong_xiao = value; }
    }

    public string zhan_kai_zi_lei
    {
        get { return _zhan_kai_zi_lei; }
        set { _zhan_kai_zi_lei = value; }
    }

    public string zi_lei_geng_duo
    {
        get { return _zi_lei_geng_duo; }
        set { _zi_lei_geng_duo = value; }
    }

    public string pin_pai_geng_duo
    {
        get { return _pin_pai_geng_duo; }
        set { _pin_pai_geng_duo = value; }
    }

    public string gong_xiao_geng_duo
    {
        get { return _gong_xiao_geng_duo; }
        set { _gong_xiao_geng_duo = value; }
    }

    public string pai_xu
    {
        get { return _pai_xu; }
        set { _pai_xu = value; }
    }

    public string xiang_xi_ci
    {
        get { return _xiang_xi_ci; }
        set { _xiang_xi_ci = value; }
    }

    //加载列表方法
    #region 信息列表分页
    /// <summary>
    /// 信息列表分页
    /// </summary>
    /// <param name="cha_xun_tiao_jian">查询条件，例如：where id=5 可为空：""</param>
    /// <param name="an_zhao_shen_me_pai_xu">根据什么进行排序，例如：suo_yin</param>
    /// <param name="pai_xu_fang_shi">排序方式，例如：asc或desc</param>
    /// <param name="fen_ye_url">zhi_zuo_url(“ye”，“{$di_ji_ye}”)</param>
    public string[] xin_xi_lie_biao_fen_ye(string cha_xun_tiao_jian, string an_zhao_shen_me_pai_xu, string pai_xu_fang_shi, string fen_ye_url)
    {
        Int32 n; //当前页
        Int32 dang_qian_ye;  //为了重复使用，使用此变量来计算loop的开始与结束
        Int32 yao_xian_shi_ji_tiao = 10;  //每页要显示几条信息     
        Int32 qi_shi_wei;
        DataTable dt;
        Int32 geng_xin_cis;
        Int32 zong_shu;
        string[] ssn = { "", "" };
        string[] ssn_return = (string[])(ssn.Clone());

        string s;  //查询语句用的
        String fa_bu_shi_jian = "";
        int z_id = 1;

        s = "";
        s = dang_qian_ye_ma(Request.QueryString["ye"]);
        n = Convert.ToInt32(s); //测试是否字符转换成数字exception
        if (s == "" || s == null || s == "0")
        {
            s = "1";
        }
        dang_qian_ye = Convert.ToInt32(s);


        qi_shi_wei = (dang_qian_ye - 1) * yao_xian_shi_ji_tiao;

        s = "select top 666 id,sp_id,sp_ming_cheng,sp_tu_pian,xian_jia,yuan_jia,zong_shu,chi_ma_ming from [gou_wu_dai] " + cha_xun_tiao_jian + " order by " + an_zhao_shen_me_pai_xu + " " + pai_xu_fang_shi;
        dt = gou_wu_dai.OleDbHelper19.GetDataSet(s).Tables[0];
        geng_xin_cis = dt.Rows.Count;
        if ((qi_shi_wei + yao_xian_shi_ji_tiao) > dt.Rows.Count) { zong_shu = (dt.Rows.Count); } else { zong_shu = (qi_shi_wei + yao_xian_shi_ji_tiao); }

        ssn_return[0] += "<table>";
        for (int i = qi_shi_wei; i < zong_shu; i++)
        { 
            if (i < qi_shi_wei + 3)
            { 
                shuo_ming += "," + dt.Rows[i]["sp_ming_cheng"].ToString();
                if (shuo_ming.Length > 80) { ti_qu_zi_fu(shuo_ming, 80); }

            }//if (i < qi_shi_wei + 3)


            s = "select top 1 id,fa_bu_shi_jian from [shang_pin] where id = " + dt.Rows[i]["sp_id"].ToString();
            OleDbDataReader dr1 = shang_pin.OleDbHelper8.GetDataReader(s);
            if (dr1.Read())
            {
                fa_bu_shi_jian = dr1["fa_bu_shi_jian"].ToString();
            }
            dr1.Close();
            dr1.Dispose();
            shang_pin.OleDbHelper8.Close();

            ssn_return[0] += "<tr onmouseover=\"className='A'\" onmouseout=\"className='V'\"><td>";//列表中的每一条
            ssn_return[0] += "<div class=\"gwd_lie_biao2\">";

            ssn_return[0] += "<div class=\"gwd_l_b_ming_cheng2\">";
            ssn_return[0] += "<div class=\"gwd_l_b_m_c2_zuo\">"; 
            ssn_return[0] += "<a href=\"../../../../sp" + shi_jian_mu_lu(fa_bu_shi_jian) + dt.Rows[i]["sp_id"].ToString() + ".html\" target=\"_blank\"><img src=\"" + dt.Rows[i]["sp_tu_pian"].ToString() + "\" width=\"50\" height=\"62\" border=\"0\" alt=\"" + dt.Rows[i]["sp_ming_cheng"].ToString() + "\"></a>";
            ssn_return[0] += "</div>";

            ssn_return[0] += "<div class=\"gwd_l_b_m_c2_you\">" + ti_qu_zi_fu(dt.Rows[i]["sp_ming_cheng"].ToString(), 25) + "</div>";
            ssn_return[0] += "</div>";

            ssn_return[0] += "<div class=\"gwd_l_b_shu_liang2\">";
            ssn_return[0] += "<input name=\"shu_liang" + z_id + "\" value=\"" + dt.Rows[i]["zong_shu"].ToString() + "\" style=\"width:53px;\" type=\"text\" maxlength=5 onKeyUp=\"javascript:liu_1(this,event)\">";
            ssn_return[0] += "<input name=\"sp_id" + z_id + "\" id=\"sp_id" + z_id + "\" type=hidden  value=\"" + dt.Rows[i]["id"].ToString() + "\">";
            ssn_return[0] += "<input type=\"button\" name=\"button\" value=\"修改数量\" onClick=\"return xiu_gai_shu_liang(" + z_id + ");\" class=sub>";

            ssn_return[0] += "</div>";

            ssn_return[0] += "<div class=\"gwd_l_b_shu_liang2\">￥" + dt.Rows[i]["xian_jia"].ToString() + "</div>";
            ssn_return[0] += "<div class=\"gwd_l_b_shu_liang2\">￥" + dt.Rows[i]["yuan_jia"].ToString() + "</div>"; 
            ssn_return[0] += "<div class=\"gwd_l_b_cao_zuo2\"><a href=\"?xing_wei=shang_chu&gou_wu_dai_id=" + dt.Rows[i]["id"].ToString() + "\">删除</a></div>";

			ssn_return[0] += "</div>";

            z_id++;
            ssn_return[0] += "</td></tr>";

        }//for
        dt.Dispose();
        gou_wu_dai.OleDbHelper19.Close();

        ssn_return[0] += "</table>";
        if (geng_xin_cis > yao_xian_shi_ji_tiao)
        {
            ssn_return[1] += "<div class=\"dian_pin_fen_ye\">";
            ssn_return[1] += fen_ye_lan(n, yao_xian_shi_ji_tiao, geng_xin_cis, fen_ye_url, 8);
            ssn_return[1] += "</div>";
        }
        return ssn_return;   

    }//方法    
    #endregion


    /// <summary>
    /// 筛选做url,因为页面上筛选大类、品牌、子类、功效、展开子类、品牌更多、子类更多、功效更多、排序都需要用到
    /// 所以需要此方法
    /// </summary>

    #region 筛选做url
    public string zhi_zuo_url(string dang_qian_biao_qian, string zhi)
    {
        String s = "?";
        String fu_hao = "";
        if ((dang_qian_biao_qian != "da_lei") && da_lei != "0") { s = s + fu_hao + "da_lei=" + da_lei; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "zi_lei") && zi_lei != "0") { s = s + fu_hao + "zi_lei=" + zi_lei; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "pin_pai") && pin_pai != "0") { s = s + fu_hao + "pin_pai=" + pin_pai; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "gong_xiao") && gong_xiao != "0") { s = s + fu_hao + "gong_xiao=" + gong_xiao; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "zhan_kai_zi_lei") && zhan_kai_zi_lei != "0") { s = s + fu_hao + "zhan_kai_zi_lei=" + zhan_kai_zi_lei; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "zi_lei_geng_duo") && zi_lei_geng_duo != "0") { s = s + fu_hao + "zi_lei_geng_duo=" + zi_lei_geng_duo; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "pin_pai_geng_duo") && pin_pai_geng_duo != "0") { s = s + fu_hao + "pin_pai_geng_duo=" + pin_pai_geng_duo; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "gong_xiao_geng_duo") && gong_xiao_geng_duo != "0") { s = s + fu_hao + "gong_xiao_geng_duo=" + gong_xiao_geng_duo; fu_hao = "&"; }
        if ((dang_qian_biao_qian != "pai_xu") && pai_xu != "0") { s = s + fu_hao + "pai_xu=" + pai_xu; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "ye")) { s = s + fu_hao + "ye=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "da_lei")) { s = s + fu_hao + "da_lei=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "zi_lei")) { s = s + fu_hao + "zi_lei=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "pin_pai")) { s = s + fu_hao + "pin_pai=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "gong_xiao")) { s = s + fu_hao + "gong_xiao=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "gong_xiao")) { s = s + fu_hao + "gong_xiao=" + zhi; fu_hao = "&"; }
        if ((dang_qian_biao_qian == "pai_xu")) { s = s + fu_hao + "pai_xu=" + zhi; fu_hao = "&"; }
        return s;
    }
    #endregion



    /// <summary>
    /// 首要生成
    /// </summary>
    #region 首要生成
    public string shou_ye()
    {
        pageStr = fo.readOneFile("\\mo_ban\\", "tou.html");
        pageStr += fo.readOneFile("\\mo_ban\\yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao\\", "Default.html");
        pageStr += fo.readOneFile("\\mo_ban\\", "wei.html");

        //取传过来的值
        da_lei = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("da_lei", "0"));
        zi_lei = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zi_lei", "0"));
        pin_pai = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pin_pai", "0"));
        gong_xiao = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("gong_xiao", "0"));
        ye = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("ye", "0"));
        zhan_kai_zi_lei = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zhan_kai_zi_lei", "0"));
        zi_lei_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("zi_lei_geng_duo", "0"));
        pin_pai_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pin_pai_geng_duo", "0"));
        gong_xiao_geng_duo = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("gong_xiao_geng_duo", "0"));
        pai_xu = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pai_xu", "0"));

        ping_dao_mu_lu_ming = "yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao";
        ping_dao_ming = "成功提交";


        String a = set_or_get_ip_admin("", "get");
        a=set_or_get_ip_admin("", "get");




        String yong_hu_ming;
        String mi_ma;
        String zhuang_tai;
        String wen_ti;
        String da_an;
        String xing_ming;
        String qq;
        String Email;
        String shou_ji;
        String gu_ding_dian_hua;
        String sheng_ri;
        String tou_xiang;
        String xing_bie;
        String shou_huo_di_zhi;
        String you_bian;
        String cheng_shi;
        String ji_fen;
        String shou_huo_shi_jian;
        String zhu_ce_shi_jian;
        String yong_hu_lei_xing;
        String yu_e;
        String zhi_fu_mi_ma;
        String ti_xian_mi_ma;
        String sheng_fen_id;
        String di_qu_id;
        String xian_id;
        String te_shu_shuo_ming;
 
		String zhi_fu_da_lei="";
		String zhi_fu_zi_lei="";
        String yu_e_you_xian_ma;
		
	
		



        sql = "select yu_e_you_xian_ma,zhi_fu_zi_lei,zhi_fu_da_lei,yong_hu_ming,mi_ma,zhuang_tai,wen_ti,da_an,xing_ming,qq,Email,shou_ji,gu_ding_dian_hua,sheng_ri,tou_xiang,xing_bie,shou_huo_di_zhi,you_bian,cheng_shi,ji_fen,shou_huo_shi_jian,zhu_ce_shi_jian,yong_hu_lei_xing,yu_e,zhi_fu_mi_ma,ti_xian_mi_ma,sheng_fen_id,di_qu_id,xian_id,te_shu_shuo_ming from [yong_hu] where id = " + a;
        OleDbDataReader dr = yong_hu.OleDbHelper16.GetDataReader(sql);
        if (dr.Read())
        {
            yong_hu_ming = dr["yong_hu_ming"].ToString();
            mi_ma = dr["mi_ma"].ToString();
            zhuang_tai = dr["zhuang_tai"].ToString();
            wen_ti = dr["wen_ti"].ToString();
            da_an = dr["da_an"].ToString();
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
            zhi_fu_da_lei = dr["zhi_fu_da_lei"].ToString();
            zhi_fu_zi_lei = dr["zhi_fu_zi_lei"].ToString();
            yu_e_you_xian_ma = dr["yu_e_you_xian_ma"].ToString();
        }
        else
        {
            dr.Close();
            yong_hu.OleDbHelper16.Close();
            return "<script> alert('没有此用户名 ！'); </script>" +
                  "<meta http-equiv=refresh content='0;URL=../../../deng_lu/'>";
        }
        dr.Close();
        dr.Dispose();
        yong_hu.OleDbHelper16.Close();


        /************************分界线贴公司信息****************/
        sql = "select gong_si_qu_yu,lian_xi_ren,di_zhi,dian_hua1,dian_hua2,dian_hua3,you_xiang,bie_an,wan_zhan_ming,gong_zuo_shi_jian,yun_fei,mian_yun_fei,tong_ji_dai_ma,fu_wu_fan_wei,qq1,qq2,qq3 from [guang_li_yuan] where id = 1";
        OleDbDataReader dr1 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        dr1.Read();

        pageStr = pageStr.Replace("{$gong_si_qu_yu}", huan_yuan_te_shu_fu_hao(dr1["gong_si_qu_yu"].ToString()));
        pageStr = pageStr.Replace("{$lian_xi_ren}", huan_yuan_te_shu_fu_hao(dr1["lian_xi_ren"].ToString()));
        pageStr = pageStr.Replace("{$di_zhi}", huan_yuan_te_shu_fu_hao(dr1["di_zhi"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua1}", huan_yuan_te_shu_fu_hao(dr1["dian_hua1"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua2}", " - " + huan_yuan_te_shu_fu_hao(dr1["dian_hua2"].ToString()));
        pageStr = pageStr.Replace("{$dian_hua3}", " - " + huan_yuan_te_shu_fu_hao(dr1["dian_hua3"].ToString()));
        pageStr = pageStr.Replace("{$you_xiang}", huan_yuan_te_shu_fu_hao(dr1["you_xiang"].ToString()));
        pageStr = pageStr.Replace("{$bie_an}", huan_yuan_te_shu_fu_hao(dr1["bie_an"].ToString()));

        String wang_zhan_ming = huan_yuan_te_shu_fu_hao(dr1["wan_zhan_ming"].ToString());
        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming );
        pageStr = pageStr.Replace("{$biao_ti}", biao_ti);
        pageStr = pageStr.Replace("{$gong_zuo_shi_jian}", huan_yuan_te_shu_fu_hao(dr1["gong_zuo_shi_jian"].ToString()));
        String yun_fei = dr1["yun_fei"].ToString();
        String mian_yun_fei = dr1["mian_yun_fei"].ToString();
        pageStr = pageStr.Replace("{$yun_fei}", yun_fei);  
        pageStr = pageStr.Replace("{$mian_yun_fei}", mian_yun_fei);  
        pageStr = pageStr.Replace("{$tong_ji_dai_ma}", huan_yuan_te_shu_fu_hao(dr1["tong_ji_dai_ma"].ToString()));


        /*********QQ开始**************/
        String t;
        if (dr1["qq1"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq1}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr1["qq1"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr1["qq1"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        { pageStr = pageStr.Replace("{$qq1}", ""); }
        if (dr1["qq2"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq2}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr1["qq2"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr1["qq2"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        { pageStr = pageStr.Replace("{$qq2}", ""); }
        if (dr1["qq3"].ToString() != "")
        {
            pageStr = pageStr.Replace("{$qq3}", "<a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&#038;uin=" + dr1["qq3"].ToString() + "&#038;site=qq&#038;menu=yes\"><img border=\"0\" src=\"http://wpa.qq.com/pa?p=2:" + dr1["qq3"].ToString() + ":41\" alt=\"点击这里给" + wang_zhan_ming + "发消息\" title=\"点击这里给" + wang_zhan_ming + "发消息\"></a>");
        }
        else
        { pageStr = pageStr.Replace("{$qq3}", ""); }
        /**********QQ结束**************/
        //参数
        // 注：开始 可以用层 
        t = "";
        if (dr1["fu_wu_fan_wei"].ToString() != "")
        {
            t = "<div class=\"di_nei_rong\">服务范围：" + dr1["fu_wu_fan_wei"].ToString() + "</div>";
        }// 注：结束


        pageStr = pageStr.Replace("{$fu_wu_fan_wei}",t);
        pageStr = pageStr.Replace("{$shuo_ming}", dr1["fu_wu_fan_wei"].ToString());


        dr1.Close();
        dr1.Dispose();
        guang_li_yuan.OleDbHelper2.Close();




        /************************分界线贴公司信息****************/

        if (deng_lu_zhuang_tai("qian_tai") == "已登陆")
        {
            pageStr = pageStr.Replace("{$cheng_gong_ti_jiao}", fo.readOneFile("\\mo_ban\\yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao\\", "yi_deng_lu.html"));
			
			
			
		
       	
            String xing_wei;

            xing_wei = get_url_or_form_zhi("xing_wei", "");
			if (xing_wei=="")
			{
				  sql = "select top 1 id,xia_dan_shi_jian,jin_e,zhi_fu,xu_lie_hao from [ding_dan] " +
                        " where yong_hu_id = " + a + " order by id desc";
                OleDbDataReader dr2 = ding_dan.OleDbHelper21.GetDataReader(sql);
                if (!dr2.Read()) { dr2.Close(); ding_dan.OleDbHelper21.Close(); return "<script> alert('您还没有提交订单'); </script><meta http-equiv=refresh content='0;URL=../'>"; }

                String dingdan_id = dr2["id"].ToString();
                String xiadan_shijian = dr2["xia_dan_shi_jian"].ToString();
                String jinE = dr2["jin_e"].ToString();
                String xuliehao = dr2["xu_lie_hao"].ToString();
                dr2.Close();
                dr2.Dispose();
                ding_dan.OleDbHelper21.Close();
				pageStr = pageStr.Replace("{$xu_lie_hao}", xuliehao);
				pageStr = pageStr.Replace("{$zhi_fu_da_lei}", zhi_fu_fang_shi_ming(zhi_fu_da_lei) );
				pageStr = pageStr.Replace("{$zhi_fu_zi_lei}", zhi_fu_fang_shi_ming(zhi_fu_zi_lei) );
				 
				 
                 
				 
				String zhong1 = "您本次购物 合计：￥" + jinE;
				
				if (zhi_fu_da_lei == "" || zhi_fu_da_lei == "0")
				{
		    	    zhong1 = "请在收到商品并验收后，向送货人员交纳货款（现金形式）合计：￥" + jinE;
				}
				
				 pageStr = pageStr.Replace("{$ti_shi}", zhong1);
 
 
			}
             

			
 
        }
        else
        {
            pageStr = pageStr.Replace("{$cheng_gong_ti_jiao}", fo.readOneFile("\\mo_ban\\yong_hu\\gou_wu_dai\\cheng_gong_ti_jiao\\", "wei_deng_lu.html"));
        }


        

        String t1;
        int i;
        String 大类导航条 = "";
        sql = "select id,fen_lei_ming from [da_lei] order by id asc";
        OleDbDataReader dr3 = global::da_lei.OleDbHelper4.GetDataReader(sql);
        i = 0;
        while (dr3.Read())
        {
            if (i == 0)
            {
                if (this.da_lei == "0")
                {
                    大类导航条 += "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div></div>";
                }
                else
                {
                    大类导航条 += "<div class=\"c_d_d_l_yuan_su\"><a href=\"../../../../?da_lei=0\">全部特卖</a></div>";
                }
            }
            if (this.da_lei == dr3["id"].ToString())
            {
                大类导航条 = 大类导航条 + "<div class=\"c_d_d_l_yuan_su2\"><div class=\"c_d_d_l_y_s2_nei\">"
                     + "<a href=\"../../../../?da_lei=" + dr3["id"].ToString() + "\">" + dr3["fen_lei_ming"].ToString() + "</a></div></div>";
            }
            else
            {
                大类导航条 = 大类导航条 + "<div class=\"c_d_d_l_yuan_su\">"
                     + "<a href=\"../../../../?da_lei=" + dr3["id"].ToString() + "\">" + dr3["fen_lei_ming"].ToString() + "</a></div>";
            }
            i++;
        }// while
        dr3.Close();
        dr3.Dispose();
        global::da_lei.OleDbHelper4.Close();
        pageStr = pageStr.Replace("{$da_lei_biao_qian}", 大类导航条);



        String shai_xuan_tiao_jian;
        int da_lei_id;
        int.TryParse(this.da_lei, out da_lei_id);
        shai_xuan_tiao_jian = " where shang_ji_fen_lei_id = " + da_lei_id + " ";
        if (this.da_lei == "0")
        {
            shai_xuan_tiao_jian = " ";
        }
        String zhan_kai_pin_pai = "";
        String zhan_kai_pin_pai_more = "";
        String style1 = "";
        String style2 = "style=\"display: none;\"";
        if (pin_pai_geng_duo == "ok") { style1 = "style=\"display: none;\""; style2 = ""; }
        t1 = "";
        t1 += "<div class=\"c_d_z_l_hang1\" id=\"pp_a1\" " + style1 + ">";
        t1 += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        t1 += "<div class=\"c_d_z_l_h_zhong\">";

        zhan_kai_pin_pai += "<div class=\"c_d_z_l_hang1\" id=\"pp_b1\" " + style2 + ">";
        zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zuo\">按品牌筛选</div>";
        zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zhong\">";

        String zi_fu_chuan = "";
        String zi_fu_chuan1 = "";
        int geng_duo_zhao_biao = 0;
        sql = "select id,fen_lei_ming from [pin_pai]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader dr4 = global::pin_pai.OleDbHelper6.GetDataReader(sql);
        while (dr4.Read())
        {
            if (zi_fu_chuan.Length < 52)
            {
                if (this.pin_pai == dr4["id"].ToString())
                {
                    t1 = t1 + "<div class=\"c_d_z_l_h_bei_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + dr4["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + dr4["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    t1 = t1 + "<div class=\"c_d_z_l_h_dai_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + dr4["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + dr4["fen_lei_ming"].ToString() + "</a></div>";
                }
            }// if
            else
            {
                zhan_kai_pin_pai_more = "ok";
            }

            if (this.pin_pai == dr4["id"].ToString())
            {
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_bei_dian\">"
                     + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + dr4["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                     + dr4["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_dai_dian\">"
                   + "<a href=\"../../../../?da_lei=" + this.da_lei + "&pin_pai=" + dr4["id"].ToString() + "&pin_pai_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                   + dr4["fen_lei_ming"].ToString() + "</a></div>";
            }
            if ((zi_fu_chuan1.Length > 52) && (geng_duo_zhao_biao == 0))
            {
                geng_duo_zhao_biao++;
                zi_fu_chuan1 = "";
                zhan_kai_pin_pai += "</div>";
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zi_fu_chuan1.Length > 62)
            {
                zi_fu_chuan1 = "";
                zhan_kai_pin_pai += "</div>";
                zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            zi_fu_chuan = zi_fu_chuan + dr4["fen_lei_ming"].ToString();
            zi_fu_chuan1 = zi_fu_chuan1 + dr4["fen_lei_ming"].ToString();
        }// while
        dr4.Close();
        dr4.Dispose();
        global::pin_pai.OleDbHelper6.Close();
        t1 += "</div>";
        if (zhan_kai_pin_pai_more == "ok")
        {
            t1 += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('1');\"  target=_top>查看更多</a></div>";
        }
        t1 += "</div>";
        zhan_kai_pin_pai += "</div>";
        zhan_kai_pin_pai += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('1');\" target=_top>收起更多</a></div>";
        zhan_kai_pin_pai += "</div>";
        pageStr = pageStr.Replace("{$pin_pai_biao_qian}", t1 + zhan_kai_pin_pai);

        //---------------------------------
        String zhan_kai_zi_lei1 = "";
        String zhan_kai_zi_lei_more = "";
        String style3 = "";
        String style4 = "style=\"display: none;\"";
        if (zi_lei_geng_duo == "ok") { style3 = "style=\"display: none;\""; style4 = ""; }
        t1 = "";
        t1 += "<div class=\"c_d_z_l_hang1\" id=\"pp_a2\" " + style3 + ">";
        t1 += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        t1 += "<div class=\"c_d_z_l_h_zhong\">";

        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_hang1\" id=\"pp_b2\" " + style4 + ">";
        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zuo\">按子类筛选</div>";
        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zhong\">";

        zi_fu_chuan = "";
        zi_fu_chuan1 = "";
        geng_duo_zhao_biao = 0;
        sql = "select id,fen_lei_ming from [zi_lei]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader dr5 = global::zi_lei.OleDbHelper5.GetDataReader(sql);
        while (dr5.Read())
        {
            if (zi_fu_chuan.Length < 52)
            {
                if (this.zi_lei == dr5["id"].ToString())
                {
                    t1 = t1 + "<div class=\"c_d_z_l_h_bei_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + dr5["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + dr5["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    t1 = t1 + "<div class=\"c_d_z_l_h_dai_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + dr5["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + dr5["fen_lei_ming"].ToString() + "</a></div>";
                }
            }// if
            else
            {
                zhan_kai_zi_lei_more = "ok";
            }

            if (this.zi_lei == dr5["id"].ToString())
            {
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_bei_dian\">"
                     + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + dr5["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                     + dr5["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_dai_dian\">"
                   + "<a href=\"../../../../?da_lei=" + this.da_lei + "&zi_lei=" + dr5["id"].ToString() + "&zi_lei_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                   + dr5["fen_lei_ming"].ToString() + "</a></div>";
            }
            if ((zi_fu_chuan1.Length > 52) && (geng_duo_zhao_biao == 0))
            {
                geng_duo_zhao_biao++;
                zi_fu_chuan1 = "";
                zhan_kai_zi_lei1 += "</div>";
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zi_fu_chuan1.Length > 62)
            {
                zi_fu_chuan1 = "";
                zhan_kai_zi_lei1 += "</div>";
                zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            zi_fu_chuan = zi_fu_chuan + dr5["fen_lei_ming"].ToString();
            zi_fu_chuan1 = zi_fu_chuan1 + dr5["fen_lei_ming"].ToString();
        }// while
        dr5.Close();
        dr5.Dispose();
        global::zi_lei.OleDbHelper5.Close();
        t1 += "</div>";
        if (zhan_kai_zi_lei_more == "ok")
        {
            t1 += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('2');\"  target=_top>查看更多</a></div>";
        }
        t1 += "</div>";
        zhan_kai_zi_lei1 += "</div>";
        zhan_kai_zi_lei1 += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('2');\" target=_top>收起更多</a></div>";
        zhan_kai_zi_lei1 += "</div>";
        pageStr = pageStr.Replace("{$zi_lei_biao_qian}", t1 + zhan_kai_zi_lei1);

        //-------------------------------
        String zhan_kai_gong_xiao1 = "";
        String zhan_kai_gong_xiao_more = "";
        String style5 = "";
        String style6 = "style=\"display: none;\"";
        if (gong_xiao_geng_duo == "ok") { style5 = "style=\"display: none;\""; style6 = ""; }
        t1 = "";
        t1 += "<div class=\"c_d_z_l_hang1\" id=\"pp_a3\" " + style5 + ">";
        t1 += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        t1 += "<div class=\"c_d_z_l_h_zhong\">";

        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_hang1\" id=\"pp_b3\" " + style6 + ">";
        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zuo\">按功效筛选</div>";
        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zhong\">";

        zi_fu_chuan = "";
        zi_fu_chuan1 = "";
        geng_duo_zhao_biao = 0;
        sql = "select id,fen_lei_ming from [gong_xiao]" + shai_xuan_tiao_jian + "order by id asc";
        OleDbDataReader dr6 = global::gong_xiao.OleDbHelper7.GetDataReader(sql);
        while (dr6.Read())
        {
            if (zi_fu_chuan.Length < 52)
            {
                if (this.gong_xiao == dr6["id"].ToString())
                {
                    t1 = t1 + "<div class=\"c_d_z_l_h_bei_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + dr6["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + dr6["fen_lei_ming"].ToString() + "</a></div>";
                }
                else
                {
                    t1 = t1 + "<div class=\"c_d_z_l_h_dai_dian\">"
                         + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + dr6["id"].ToString() + "&zhan_kai_zi_lei=ok\">"
                         + dr6["fen_lei_ming"].ToString() + "</a></div>";
                }
            }// if
            else
            {
                zhan_kai_gong_xiao_more = "ok";
            }

            if (this.gong_xiao == dr6["id"].ToString())
            {
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_bei_dian\">"
                     + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + dr6["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                     + dr6["fen_lei_ming"].ToString() + "</a></div>";
            }
            else
            {
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_dai_dian\">"
                   + "<a href=\"../../../../?da_lei=" + this.da_lei + "&gong_xiao=" + dr6["id"].ToString() + "&gong_xiao_geng_duo=ok&zhan_kai_zi_lei=ok\">"
                   + dr6["fen_lei_ming"].ToString() + "</a></div>";
            }
            if ((zi_fu_chuan1.Length > 52) && (geng_duo_zhao_biao == 0))
            {
                geng_duo_zhao_biao++;
                zi_fu_chuan1 = "";
                zhan_kai_gong_xiao1 += "</div>";
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }
            if (zi_fu_chuan1.Length > 62)
            {
                zi_fu_chuan1 = "";
                zhan_kai_gong_xiao1 += "</div>";
                zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_zhong2\">";
            }


            zi_fu_chuan = zi_fu_chuan + dr6["fen_lei_ming"].ToString();
            zi_fu_chuan1 = zi_fu_chuan1 + dr6["fen_lei_ming"].ToString();
        }// while
        dr6.Close();
        dr6.Dispose();
        global::gong_xiao.OleDbHelper7.Close();
        t1 += "</div>";
        if (zhan_kai_gong_xiao_more == "ok")
        {
            t1 += "<div class=\"c_d_z_l_h_you1\"><a href=\"javascript:dian_ji_pin_pai('3');\"  target=_top>查看更多</a></div>";
        }
        t1 += "</div>";
        zhan_kai_gong_xiao1 += "</div>";
        zhan_kai_gong_xiao1 += "<div class=\"c_d_z_l_h_you2\"><a href=\"javascript:dian_ji_pin_pai('3');\" target=_top>收起更多</a></div>";
        zhan_kai_gong_xiao1 += "</div>";
        pageStr = pageStr.Replace("{$gong_xiao_biao_qian}", t1 + zhan_kai_gong_xiao1);



        String bianliang;
        bianliang = "";
        if (zhan_kai_zi_lei == "ok")//这个是刷新网页用的
        {
            bianliang += "<script language=\"javascript\">";
            bianliang += "var obj1 = document.getElementById(\"a1007\");";
            bianliang += "var obj2 = document.getElementById(\"b1007\");";
            bianliang += "var obj3 = document.getElementById(\"c1007\");";
            bianliang += "if(obj1.style.display==\"\")";
            bianliang += "{";
            bianliang += "obj1.style.display = \"none\";";
            bianliang += "obj2.style.display = \"\";";
            bianliang += "obj3.style.display = \"\";";
            bianliang += "}";
            bianliang += "else{";
            bianliang += "obj1.style.display = \"\";";
            bianliang += "obj2.style.display = \"none\";";
            bianliang += "obj3.style.display = \"none\";";
            bianliang += "}";
            bianliang += "</script>";
        }
        pageStr = pageStr.Replace("{$zhan_kai_zi_lei_biao_qian}", bianliang);





        


        /*****给分页做链接*********/
       
        string cha_xun_tiao_jian;
        cha_xun_tiao_jian = " where zhuang_tai = 0 and yong_hu_id = " + a + " ";
        pai_xu = System.Web.HttpUtility.UrlEncode(get_url_or_form_zhi("pai_xu", "0"));
      
        if (cha_xun_tiao_jian == "")
        {
            cha_xun_tiao_jian = shai_xuan_tiao_jian;
        }
        
        String an_zhao_shen_me_pai_xu = "id";
        String pai_xu_fang_shi = "desc";

        string[] ssn = xin_xi_lie_biao_fen_ye(cha_xun_tiao_jian, an_zhao_shen_me_pai_xu, pai_xu_fang_shi, zhi_zuo_url("ye", "{$di_ji_ye}"));
        pageStr = pageStr.Replace("{$xin_xi_lie_biao}", ssn[0]);
        pageStr = pageStr.Replace("{$fen_ye_lan}", ssn[1]);



        //生成当前位置
        //-----------------
        String ssn1 = "00";
        pageStr = pageStr.Replace("{$d_d_h_shang}", ding_bu_dao_hang(ssn1));
        //-----------------

        pageStr = pageStr.Replace("{$wang_zhan_ming}", wang_zhan_ming);
        pageStr = pageStr.Replace("{$keywords}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼");
        pageStr = pageStr.Replace("{$shuo_ming}", shuo_ming);
        pageStr = pageStr.Replace("{$biao_ti}", "化妆品|美白护肤|彩妆|美妆|保湿|唇彩|睫毛膏|假睫毛|眼影|粉饼" );


        //友情链接生成 start
        //--------------------
        sql = "select top 30 link_ming,link_url from [link] where lian_jie_lei_xing = 0";
        OleDbDataReader dr7 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        if (true)
        {
            String wen_zi_link_hang = "<div class=\"di_nei_rong\">";
            String xian_shi = "";
            int liu_de_deshu = 0;
            while (dr7.Read())
            {
                if (xian_shi.Length > 60)
                {
                    wen_zi_link_hang += "</div><div class=\"di_nei_rong\">";
                    xian_shi = "";
                }
                if (liu_de_deshu == 0)
                {
                    wen_zi_link_hang += "<div class=\"you_qing_link1\">友情链接：";
                }
                else
                {
                    wen_zi_link_hang += "<div class=\"you_qing_link\">";
                }
                xian_shi += dr7["link_ming"].ToString();
                wen_zi_link_hang = wen_zi_link_hang + "<a href=\"" + dr7["link_url"].ToString()
                 + "\" target=\"_blank\">" + dr7["link_ming"].ToString() + "</a></div>";

                liu_de_deshu++;
            }//while
            wen_zi_link_hang += "</div>";
            pageStr = pageStr.Replace("{$wen_zi_link_hang}", wen_zi_link_hang);
        }
        dr7.Close();
        dr7.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        //--------------------
        sql = "select link_ming,link_url,tu_pian_url from [link] where lian_jie_lei_xing = 1";
        OleDbDataReader dr8 = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
        if (true)
        {
            String tu_pian_link_hang = "<div class=\"di_nei_rong\">";
            int liu_de_deshu = 0;
            while (dr8.Read())
            {
                if (liu_de_deshu == 0)
                {
                    tu_pian_link_hang += "<div class=\"you_qing_link1\">";
                }
                else
                {
                    tu_pian_link_hang += "<div class=\"you_qing_link\">";
                }
                if (liu_de_deshu == 9) { break; }

                tu_pian_link_hang = tu_pian_link_hang + "<a href=\"" + dr8["link_url"].ToString()
                 + "\" target=\"_blank\"><img src=\"" + dr8["tu_pian_url"].ToString() + "\" width=\"88\" height=\"31\" border=\"0\" alt=\"" + dr8["link_ming"].ToString()
                 + "\"></a></div>";


                liu_de_deshu++;
            }//while
            tu_pian_link_hang += "</div>";
            pageStr = pageStr.Replace("{$tu_pian_link_hang}", tu_pian_link_hang);
        }
        dr8.Close();
        dr8.Dispose();
        guang_li_yuan.OleDbHelper2.Close();
        //友情链接生成 end

        pageStr = pageStr.Replace("<div class=\"di_nei_rong\"></div>", "");


        //底部帮助栏目生成 start
        //--------------------
        String ssn2;

        ssn2 = "";
        sql = "select top 5 id,biao_ti from [shi_yong_bang_zu]  order by id asc";
        OleDbDataReader dr9 = shi_yong_bang_zu.OleDbHelper10.GetDataReader(sql);
        while (dr9.Read())
        {
            ssn2 += "<div class=\"di_h_y_l_hang\">";
            ssn2 = ssn2 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../sybz/n" + dr9["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(dr9["biao_ti"].ToString(), 10) + "</a>";
            ssn2 += "</div>";
        }//while dr  
        dr9.Close();
        dr9.Dispose();
        shi_yong_bang_zu.OleDbHelper10.Close();
        pageStr = pageStr.Replace("{$shi_yong_bang_zu_biao_qian}", ssn2);

        //--------------------

        ssn2 = "";
        sql = "select top 5 id,biao_ti from [shou_hou_fu_wu]  order by id asc";
        OleDbDataReader dr10 = shou_hou_fu_wu.OleDbHelper11.GetDataReader(sql);
        while (dr10.Read())
        {
            ssn2 += "<div class=\"di_h_y_l_hang\">";
            ssn2 = ssn2 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../shfw/n" + dr10["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(dr10["biao_ti"].ToString(), 10) + "</a>";
            ssn2 += "</div>";
        }//while dr    
        dr10.Close();
        dr10.Dispose();
        shou_hou_fu_wu.OleDbHelper11.Close();
        pageStr = pageStr.Replace("{$shou_hou_fu_wu_biao_qian}", ssn2);

        //--------------------

        ssn2 = "";
        sql = "select top 5 id,biao_ti from [huo_qu_geng_xin]  order by id asc";
        OleDbDataReader dr11 = huo_qu_geng_xin.OleDbHelper12.GetDataReader(sql);
        while (dr11.Read())
        {
            ssn2 += "<div class=\"di_h_y_l_hang\">";
            ssn2 = ssn2 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../hqgx/n" + dr11["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(dr11["biao_ti"].ToString(), 10) + "</a>";
            ssn2 += "</div>";
        }//while dr    
        dr11.Close();
        dr11.Dispose();
        huo_qu_geng_xin.OleDbHelper12.Close();
        pageStr = pageStr.Replace("{$huo_qu_geng_xin_biao_qian}", ssn2);

        //--------------------

        ssn2 = "";
        sql = "select top 5 id,biao_ti from [guan_yu_wo_men]  order by id asc";
        OleDbDataReader dr12 = guan_yu_wo_men.OleDbHelper14.GetDataReader(sql);
        while (dr12.Read())
        {
            ssn2 += "<div class=\"di_h_y_l_hang\">";
            ssn2 = ssn2 + "<img src=\"../../../../tu_pian/di/d.gif\" width=\"16\" height=\"11\" border=\"0\" alt=\"红色斑点\"><a href=\"../../../../gywm/n" + dr12["id"].ToString()
               + "\" target=\"_blank\">" + ti_qu_zi_fu(dr12["biao_ti"].ToString(), 10) + "</a>";
            ssn2 += "</div>";
        }//while dr    
        dr12.Close();
        dr12.Dispose();
        guan_yu_wo_men.OleDbHelper14.Close();
        pageStr = pageStr.Replace("{$guan_yu_wo_men_biao_qian}", ssn2);
        //底部帮助栏目生成 end

        return pageStr;
    }
    #endregion




}
