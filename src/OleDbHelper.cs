/*
 * Gives each table class its own database connection for each HTTP request. The connection is kept
 * in HttpContext.Current.Items under the key typeof(T), and every subclass passes itself as T, so
 * each table gets its own key. Command creates that connection from the "shop" connection string
 * on first use and opens it again whenever it is not open. Every public method runs its SQL
 * through Command, and Global closes what is left open at EndRequest.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Web;

/// <summary>
/// 数据库操作类: 每个表的 OleDbHelperN 在每个请求里都有自己的连接(请求结束时由 Global 关闭),
/// 连接字符串在 web.config 的 connectionStrings["shop"]
/// </summary>
public class OleDbHelper<T>
{
    private static OleDbConnection conn
    {
        // This needs a current HTTP request, since HttpContext.Current is null outside one; a
        // missing entry casts to null.
        get { return (OleDbConnection)HttpContext.Current.Items[typeof(T)]; }
        set { HttpContext.Current.Items[typeof(T)] = value; }
    }

    private static OleDbCommand Command(string sql)
    {
        if (conn == null)
        {
            // If the "shop" entry is absent, the indexer returns null and this line throws.
            conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["shop"].ConnectionString);
        }
        // The object is still in Items after Close, so a later call in the same request opens it
        // again.
        if (conn.State != ConnectionState.Open)
        {
            conn.Open();
        }
        return new OleDbCommand(sql, conn);
    }

    public static OleDbDataReader GetDataReader(string sql)
    {
        // The reader is returned open, and its connection stays busy until the caller closes it or
        // the request ends.
        return Command(sql).ExecuteReader();
    }

    public static int ExecuteCmd(string sql)
    {
        return Command(sql).ExecuteNonQuery();
    }

    public static int ExecuteScalar(string sql)
    {
        // A query with no rows gives null, which converts to 0; a DBNull result throws
        // InvalidCastException.
        return Convert.ToInt32(Command(sql).ExecuteScalar());
    }

    public static DataSet GetDataSet(string sql)
    {
        DataSet ds = new DataSet();
        // The connection is already open here, so Fill leaves it open.
        new OleDbDataAdapter(Command(sql)).Fill(ds);
        return ds;
    }

    public static void Close()
    {
        if (conn != null)
        {
            conn.Close();
        }
    }
}

namespace guang_li_yuan { public class OleDbHelper2 : OleDbHelper<OleDbHelper2> { } }
namespace da_lei { public class OleDbHelper4 : OleDbHelper<OleDbHelper4> { } }
namespace zi_lei { public class OleDbHelper5 : OleDbHelper<OleDbHelper5> { } }
namespace pin_pai { public class OleDbHelper6 : OleDbHelper<OleDbHelper6> { } }
namespace gong_xiao { public class OleDbHelper7 : OleDbHelper<OleDbHelper7> { } }
namespace shang_pin { public class OleDbHelper8 : OleDbHelper<OleDbHelper8> { } }
namespace sp_tu_pian { public class OleDbHelper9 : OleDbHelper<OleDbHelper9> { } }
namespace shi_yong_bang_zu { public class OleDbHelper10 : OleDbHelper<OleDbHelper10> { } }
namespace shou_hou_fu_wu { public class OleDbHelper11 : OleDbHelper<OleDbHelper11> { } }
namespace huo_qu_geng_xin { public class OleDbHelper12 : OleDbHelper<OleDbHelper12> { } }
namespace guang_gao { public class OleDbHelper13 : OleDbHelper<OleDbHelper13> { } }
namespace guan_yu_wo_men { public class OleDbHelper14 : OleDbHelper<OleDbHelper14> { } }
namespace dian_ping { public class OleDbHelper15 : OleDbHelper<OleDbHelper15> { } }
namespace yong_hu { public class OleDbHelper16 : OleDbHelper<OleDbHelper16> { } }
namespace gou_wu_da_ren { public class OleDbHelper17 : OleDbHelper<OleDbHelper17> { } }
namespace liu_yan_ban { public class OleDbHelper18 : OleDbHelper<OleDbHelper18> { } }
namespace gou_wu_dai { public class OleDbHelper19 : OleDbHelper<OleDbHelper19> { } }
namespace zhi_fu_fang_shi { public class OleDbHelper20 : OleDbHelper<OleDbHelper20> { } }
namespace ding_dan { public class OleDbHelper21 : OleDbHelper<OleDbHelper21> { } }
