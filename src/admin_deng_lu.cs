/*
 * Handles an admin sign-in request and returns an HTML fragment for the caller to write out. The
 * action value picks the branch: empty shows the sign-in form, "tui_chu" signs out, and "ti_jiao"
 * checks the yan_zheng_ma and then the submitted name and password against one stored row. Every
 * base session call passes the same "hou_tai" key, so signing in, signing out and the status check
 * all act on one login state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;
using System.Data.OleDb;
using CBF.Common;
public class admin_deng_lu : PublicClass, IRequiresSessionState
{
    /// <summary>
    /// The cast throws InvalidCastException if the context's profile is not a DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    public string deng_lu()
    {
        #region 读载入的地址和要赋值的内容

        string xing_wei;
        xing_wei = Request.QueryString["xing_wei"];//要进行什么行为
        // A non-empty query string value wins, so the form is read only when the query string
        // gives nothing.
        if (xing_wei == null || xing_wei == "")
        {
            xing_wei = Request.Form["xing_wei"];//要进行什么行为
            if (xing_wei == null || xing_wei == "")
            {
                // Null becomes empty, so a request with no action falls into the switch's "" case
                // and gets the form.
                xing_wei = "";
            }
        }

        #endregion

        #region 根据"行为"进入的不同逻辑

        //根据"行为"进入的不同逻辑
        switch (xing_wei)
        {
            case "": //默认就是初次登录 显示表单让用户填写
                FileOper fileOperObj = new FileOper();//构造通用文件操作类
                // The page file's contents are returned as they are read, with no changes.
                return fileOperObj.readOneFile("\\admin\\", "deng_lu.html");

            case "tui_chu"://退出并跳转
                base.tui_chu_deng_lu("hou_tai");
                return "<meta http-equiv=refresh content='0;URL=../../../../admin/Default.aspx'>";

            case "ti_jiao"://提交登录信息
                #region 验证码
                string yan_zheng_ma;
                yan_zheng_ma = Request.Form["yan_zheng_ma"];
                if (yan_zheng_ma == null) { yan_zheng_ma = "无"; }//如果是从浏览器地址栏访问loging.aspx 验证码就为空 则设定错误
                if (yan_zheng_ma_zheng_que(yan_zheng_ma))//检查验证码是否正确
                {
                    #endregion
                    #region 检查数据库用户名密码
                    string yong_hu;//用户填写的用户名
                    string mi_ma;//用户填写的密码
                    yong_hu = Request.Form["yong_hu"];
                    mi_ma = Request.Form["mi_ma"];
                    if (yong_hu != null && yong_hu != "" && mi_ma != null && mi_ma != "")
                    {
                        if (yong_hu != null && yong_hu != "" && mi_ma != null && mi_ma != "")
                        {

                            // Only the row with id 1 is read, so just that one account can sign
                            // in.
                            string sql = "select yong_hu_ming,mi_ma from [guang_li_yuan] where id = 1";
                            OleDbDataReader read = guang_li_yuan.OleDbHelper2.GetDataReader(sql);
                            read.Read();
                            // The name check ignores case, so a stored "Admin" matches a typed
                            // "ADMIN"; the password goes through mi_ma_xiang_fu rather than plain
                            // string equality.
                            if (read["yong_hu_ming"].ToString().ToLower() == yong_hu.ToLower() && mi_ma_xiang_fu(mi_ma, read["mi_ma"].ToString()))//用户名不区分大小写, 密码比较散列
                            {

                                #region 创建登录

                                base.chuang_jian_deng_lu("hou_tai");

                                #endregion
                                return "<script> alert('登录成功(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../admin/Default.aspx'>";
                            }
                            else
                            {
                                return "<script> alert('用户名或者密码错误(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../admin/Default.aspx'>";
                            }

                        }
                    }
                    else
                    {
                        return "<script> alert('用户名或者密码错误(*^__^*)'); </script><meta http-equiv=refresh content='0;URL=../../../../admin/Default.aspx'>";
                    }

                    #endregion
                }
                else
                {
                    // Unlike the other replies, this one sends the browser back to the address
                    // from lai_yuan_ye().
                    return "<script> alert('验证码输入错误请 重新填写'); </script><meta http-equiv=refresh content='0;URL=" + lai_yuan_ye() + "'>";
                }
                break;
            default:
                break;
        }


        #endregion
        #region 判断是否登录跳转

        // Reached when the action matches none of the cases above; an already signed-in user is
        // sent on to the admin home page.
        if (base.deng_lu_zhuang_tai("hou_tai") == "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../admin/Default.aspx'>";
        }

        #endregion

        return "";
    }
}
