/*
 * Sets every request thread's culture to one shared zh-CN clone whose short date pattern is
 * yyyy-M-d and long time pattern is H:mm:ss, so months, days and hours print without leading
 * zeros. At the end of each request it closes the database connections left in the request's
 * items.
 */
using System;
using System.Globalization;
using System.Threading;

/// <summary>
/// 每个请求使用网站原来的 zh-CN 日期格式(2011-11-10 9:05:03): 代码按 "-" 和 ":" 拆分日期
/// </summary>
public class Global : System.Web.HttpApplication
{
    private static readonly CultureInfo wen_hua = ri_qi_ge_shi();

    private static CultureInfo ri_qi_ge_shi()
    {
        // The culture from GetCultureInfo is read-only, so changing its patterns without cloning
        // it first would throw.
        CultureInfo c = (CultureInfo)CultureInfo.GetCultureInfo("zh-CN").Clone();
        c.DateTimeFormat.ShortDatePattern = "yyyy-M-d";
        c.DateTimeFormat.LongTimePattern = "H:mm:ss";
        return c;
    }

    protected void Application_BeginRequest(object sender, EventArgs e)
    {
        Thread.CurrentThread.CurrentCulture = wen_hua;
    }

    // 关闭本请求里各 OleDbHelperN 的连接(包括代码没有关闭的读取器)
    protected void Application_EndRequest(object sender, EventArgs e)
    {
        foreach (object o in Context.Items.Values)
        {
            if (o is System.Data.OleDb.OleDbConnection)
            {
                ((System.Data.OleDb.OleDbConnection)o).Close();
            }
        }
    }
}
