using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class admin_Default : PublicClass
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    string pageStr = string.Empty;
   
    public string hou_tai()
    {
        // Any status other than exactly "已登陆" returns a zero-delay meta refresh to deng_lu.aspx
        // instead of the page.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆")
        {
            return "<meta http-equiv=refresh content='0;URL=../../../../admin/deng_lu.aspx'>";
        }
        // The file's text is returned as markup and overwrites pageStr on each call.
        pageStr = fo.readOneFile(@"\admin\", "Default1.htm");
        return pageStr;
    }
}
