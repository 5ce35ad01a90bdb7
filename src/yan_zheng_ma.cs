/*
 * Page_Load picks a random four-digit code, draws it as seven-segment digits over light noise on a
 * 60×22 bitmap, stores the code in Session and sends the PNG bytes uncached.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// 验证码页: 生成 4 位随机数字存入 Session["yan_zheng_ma"], 画成一张小图片(PNG) 显示:
/// 七段数码样式的数字, 每个数字的位置随机错开, 再加浅色的干扰点和干扰线, 页面里没有数字的文字
/// 注册、登录、后台登录、放入购物袋和确认付款的表单都显示这张图片
/// </summary>
public class yan_zheng_ma : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private static readonly Random sui_ji = new Random();

    // 七段(a 上, b 右上, c 右下, d 下, e 左下, f 左上, g 中): 相对数字左上角的 x, y, 宽, 高
    private static readonly int[,] duan = { { 1, 0, 6, 2 }, { 7, 1, 2, 6 }, { 7, 8, 2, 6 }, { 1, 14, 6, 2 }, { 0, 8, 2, 6 }, { 0, 1, 2, 6 }, { 1, 7, 6, 2 } };

    // 数字 0-9 各亮哪几段
    private static readonly string[] shu_zi_duan = { "abcdef", "bc", "abdeg", "abcdg", "bcfg", "acdfg", "acdefg", "abc", "abcdefg", "abcdfg" };

    protected void Page_Load(object sender, EventArgs e)
    {
        string ma;
        MemoryStream png = new MemoryStream();
        using (Bitmap tu = new Bitmap(60, 22))
        using (Graphics hua = Graphics.FromImage(tu))
        using (Pen gan_rao_xian = new Pen(Color.FromArgb(0xbb, 0xbb, 0xdd)))
        using (Brush shu_zi_se = new SolidBrush(Color.FromArgb(0x33, 0x33, 0x66)))
        {
            hua.Clear(Color.FromArgb(0xee, 0xee, 0xff));
            // Random is not thread-safe, and the shared instance serves concurrent requests, so
            // every draw from it happens under this lock.
            lock (sui_ji)
            {
                // The upper bound is exclusive, so the code is 1000–9999: always four digits,
                // never a leading zero.
                ma = sui_ji.Next(1000, 10000).ToString();
                for (int n = 0; n < 30; n++)
                {
                    tu.SetPixel(sui_ji.Next(60), sui_ji.Next(22), Color.FromArgb(0xaa, 0xaa, 0xdd));
                }
                for (int n = 0; n < 3; n++)
                {
                    hua.DrawLine(gan_rao_xian, sui_ji.Next(60), sui_ji.Next(22), sui_ji.Next(60), sui_ji.Next(22));
                }
                for (int n = 0; n < ma.Length; n++)
                {
                    // Each digit cell is 14 px wide with 0–2 px jitter. The last digit starts at x
                    // ≤ 47 and its widest segment ends by 56. The tallest segment ends by y 20,
                    // inside 60×22.
                    int x = 3 + n * 14 + sui_ji.Next(3), y = 2 + sui_ji.Next(3);
                    // ma[n] - '0' turns the character into 0–9, and d - 'a' picks the matching row
                    // of duan.
                    foreach (char d in shu_zi_duan[ma[n] - '0'])
                    {
                        int k = d - 'a';
                        hua.FillRectangle(shu_zi_se, x + duan[k, 0], y + duan[k, 1], duan[k, 2], duan[k, 3]);
                    }
                }
            }
            tu.Save(png, ImageFormat.Png);
        }
        // Each image request overwrites the code, so an earlier image's digits no longer match it.
        Session["yan_zheng_ma"] = ma;

        Response.ContentType = "image/png";
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        Response.BinaryWrite(png.ToArray());
    }
}
