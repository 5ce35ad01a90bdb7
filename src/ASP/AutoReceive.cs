/*
 * Handles a payment result notification posted to this page: it reads the order, status, amount
 * and currency fields from the request, recomputes an MD5 signature with a merchant key from
 * web.config and compares it with the one sent. A match answers "ok", anything else "error". When
 * the signature matches, the status is "20" and the order number parses as a long, the order row
 * in ding_dan is looked up and its zhi_fu flag goes from "0" to "1".
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// The v_ fields and remarks hold the raw request values for one request; each is null when the
    /// request omits it.
    /// </summary>
    public class AutoReceive : PublicClass, System.Web.SessionState.IRequiresSessionState {
        
        protected string v_oid;
        
        protected string v_pstatus;
        
        protected string v_pstring;
        
        protected string v_pmode;
        
        protected string v_md5str;
        
        protected string v_amount;
        
        protected string v_moneytype;
        
        protected string remark1;
        
        protected string remark2;
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
         
         string key = System.Configuration.ConfigurationManager.AppSettings["wang_yin_mi_yao"];//网银商户密钥, 在 web.config 中设置
         
         v_oid=Request["v_oid"];//商户网站唯一订单号
         v_pstatus=Request["v_pstatus"];//支付结果状态码
         v_pstring=Request["v_pstring"];//支付结果信息
         v_pmode=Request["v_pmode"];//支付方式
         v_md5str=Request["v_md5str"];//MD5校验码（32位大写）
         v_amount=Request["v_amount"];//订单实际支付金额
         v_moneytype=Request["v_moneytype"];//币种
         remark1=Request["remark1"];//备注1
         remark2=Request["remark2"];//备注2
         string md5str;//计算得出的数字签名
         
         // The signature covers only order number, status, amount and currency, in that order,
         // then the key; for v_oid "123", v_pstatus "20", v_amount "10.00" the hashed text starts
         // "1232010.00".
         md5str  = v_oid+v_pstatus+v_amount+v_moneytype+key;
         // The hex digest is upper-cased because the comparison below is case-sensitive against
         // the sent code.
         md5str = FormsAuthentication.HashPasswordForStoringInConfigFile(md5str,"md5").ToUpper();
        // An empty or missing key is rejected outright, so no signature can match without it.
        if(!string.IsNullOrEmpty(key) && md5str == v_md5str)
         {
          Response.Write("ok");

   long orderId;
   // A non-numeric order number is skipped after "ok" is written; only the parsed number, not the
   // raw text, goes into the query.
   if (v_pstatus.Equals("20") && long.TryParse(v_oid, out orderId))
                        {
                         sql = "select top 1 id,xia_dan_shi_jian,jin_e,zhi_fu,xu_lie_hao from [ding_dan]  where id = " + orderId.ToString() + " order by id desc";
                    System.Data.OleDb.OleDbDataReader read = ding_dan.OleDbHelper21.GetDataReader(sql);
                    // With no matching order the reader and connection are closed before
                    // returning.
                    if (!read.Read()) { read.Close(); ding_dan.OleDbHelper21.Close(); return; }
                     
                    string  pay = read["zhi_fu"].ToString(); 

                       

                    read.Close();
                    read.Dispose();
                    ding_dan.OleDbHelper21.Close();
                    // Any zhi_fu value other than "0" leaves the row untouched, so a repeated
                    // notification does not update it again.
                    if (pay == "0")
                    {
                        //修改当前订单状态
                        sql = "update [ding_dan] set zhi_fu = '1' where id = " + orderId.ToString();
                        ding_dan.OleDbHelper21.ExecuteCmd(sql);
                        ding_dan.OleDbHelper21.Close();
                       
                    }
                        }
         
         }
        else{
         Response.Write("error");
        }
        }
        }
}
