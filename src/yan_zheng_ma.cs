using System;
using System.Text;

/// <summary>
/// 验证码页: 生成 4 位随机数字存入 Session["yan_zheng_ma"], 以小图片(SVG)显示
/// 注册、登录、后台登录、放入购物袋和确认付款的表单都显示这张图片
/// </summary>
public class yan_zheng_ma : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private static readonly Random sui_ji = new Random();

    protected void Page_Load(object sender, EventArgs e)
    {
        string ma;
        lock (sui_ji)
        {
            ma = sui_ji.Next(1000, 10000).ToString();
        }
        Session["yan_zheng_ma"] = ma;

        StringBuilder tu = new StringBuilder("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"60\" height=\"22\"><rect width=\"60\" height=\"22\" fill=\"#eeeeff\"/>");
        for (int n = 0; n < ma.Length; n++)
        {
            tu.Append("<text x=\"" + (5 + n * 13) + "\" y=\"17\" font-family=\"monospace\" font-size=\"16\" fill=\"#333366\">" + ma[n] + "</text>");
        }
        tu.Append("</svg>");
        Response.ContentType = "image/svg+xml";
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        Response.Write(tu.ToString());
    }
}
