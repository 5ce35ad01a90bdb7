using System.IO;
using System.Text;
using System.Web;

namespace CBF.Common
{
    /// <summary>
    /// 通用文件操作类: 读写网站根目录下的文本文件(UTF-8)
    /// </summary>
    public class FileOper
    {
        /// <summary>
        /// 读取 网站根目录 + mu_lu + wen_jian_ming 的内容, 文件不存在时返回 ""
        /// </summary>
        public string readOneFile(string mu_lu, string wen_jian_ming)
        {
            string lu_jing = HttpRuntime.AppDomainAppPath + mu_lu + wen_jian_ming;
            if (!File.Exists(lu_jing))
            {
                return "";
            }
            return File.ReadAllText(lu_jing, Encoding.UTF8);
        }

        /// <summary>
        /// 写入 网站根目录 + mu_lu + wen_jian_ming, 目录不存在时建立目录
        /// </summary>
        public void writeOneFile(string mu_lu, string wen_jian_ming, string nei_rong)
        {
            Directory.CreateDirectory(HttpRuntime.AppDomainAppPath + mu_lu);
            File.WriteAllText(HttpRuntime.AppDomainAppPath + mu_lu + wen_jian_ming, nei_rong, new UTF8Encoding(false));
        }
    }
}
