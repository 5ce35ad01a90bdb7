/*
 * Returns the admin welcome page HTML, or a login redirect when the back-end session is not logged
 * in.
 */
using CBF.Common;

public partial class hou_tai_welcome : PublicClass
{
    FileOper fo = new FileOper();
    private string pageStr = string.Empty;

    public string welcome()
    {
        //只有管理员在能访问
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            // A meta refresh with zero delay sends the browser straight to the login page.
            return "<meta http-equiv=refresh content='0;URL=../../../../../../../admin/deng_lu.aspx'>";
        }

        //显示后台登录信息
        pageStr = fo.readOneFile("\\admin\\", "welcome.htm");
        return pageStr;
    }
}
