/*
 * Accepts one bmp, gif or jpeg upload and saves it under a folder below the site root. Each load
 * passes a fixed relative folder and the numbers 1 and 4 to the inherited
 * shan_chu_zhi_ding_shi_jian_qian_de_wen_jian. On click, the file must pass a content-type check
 * and an extension check and is named from the current time. That name and the query-string id are
 * recorded in a text file before the image is saved and previewed in Label1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public class fa_bu_shang_pin_yi_zhang_tu_pian : PublicClass
{
    protected Label Label1;
    protected FileUpload FileUpload1;
    protected Button Button1;
    protected HtmlForm form2;

    string _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing;
    CBF.Common.FileOper fo = new CBF.Common.FileOper();

    string pageStr = string.Empty;

    public string bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing
    {
        get { return _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing; }
        set { _bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, postbacks included, so any value given through the property is
        // replaced before use.
        this._bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing = "\\admin\\shang_pin\\fa_bu_shang_pin\\up\\gif_ming\\";
        this.shan_chu_zhi_ding_shi_jian_qian_de_wen_jian(1, 4, this._bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing);
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        if (this.FileUpload1.HasFile)
        {
            // The client-declared type is checked here, and the extension check below must also
            // pass.
            string sFileType = this.FileUpload1.PostedFile.ContentType;	//取得文件格式				
            switch (sFileType)
            {
                case "image/bmp"://*.bmp;
                    break;
                case "image/gif"://*.gif;
                    break;
                case "image/pjpeg"://*.jpg和*.jpeg
                case "image/jpeg":
                    break;
                default:
                    this.Label1.Text = "文件类型不符";
                    return;
            }

            string sFilename = this.FileUpload1.PostedFile.FileName;	//完整路径
            System.DateTime dt = System.DateTime.Now;//当前时间

            // A missing id is null, and concatenating null yields an empty string, so the record
            // gets "name*" with nothing after the star.
            string id = Request.QueryString["id"];

            FileInfo fi = new FileInfo(sFilename);			//取得文件信息对象 
            string fileName = fi.Name;						//取得文件名称   
            string[] str = fileName.Split('.');	//取得文件扩展名
            // "Photo.JPG" gives "jpg" and passes; a name without a dot gives "" and is rejected,
            // which keeps the later str index valid.
            string kuo_zhan_ming = str.Length > 1 ? str[str.Length - 1].ToLowerInvariant() : "";
            switch (kuo_zhan_ming)
            {
                case "bmp":
                case "gif":
                case "jpg":
                case "jpeg":
                    break;
                default:
                    this.Label1.Text = "文件类型不符";
                    return;
            }

            // The extension keeps its original case, so "Photo.JPG" yields a name ending in
            // ".JPG".
            string upFile = dt.ToString().Replace("-", "")
                .Replace(" ", "")
                .Replace(":", "") + "." + str[str.Length - 1]; //文件名（时间）

            //记录此次执行的上传文件名
            string loginIP = this.set_or_get_ip_admin("", "get") + ".txt";
            string txtPost = this.fo.readOneFile(_bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, loginIP);
            //先取出此登陆用户之前上传过的图片名,再追加上传的图片名
            string tu_pian_ming = "";

            tu_pian_ming = upFile + "*" + id;
            // Earlier entries are kept only when the file text is longer than 8 characters;
            // otherwise only this "name*id" entry is written.
            if (txtPost.Length > 8)
                tu_pian_ming = txtPost + "," + upFile + "*" + id;
            this.fo.writeOneFile(_bao_cun_tu_pian_ming_txt_wen_jian_de_lu_jing, loginIP, tu_pian_ming);


            // Each "/" becomes two backslashes; the preview markup turns those pairs back into
            // "/".
            string wen_jian_mu_lu = "\\sp\\tu_pian" + this.shi_jian_mu_lu(dt.ToString()).Replace("/", "\\\\");	// 文件所在目录

            //物理位置
            string path = Server.MapPath("~") + wen_jian_mu_lu;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            //物理位置+文件名
            string file = path + upFile;

            // Two uploads whose time text matches share a name, and the second is refused.
            if (!File.Exists(file))   //文件名是否重复
            {
                try
                {
                    this.FileUpload1.SaveAs(file); //文件另存路径
                    this.Label1.Text = "<a href=\"../../../../../.." + wen_jian_mu_lu.Replace("\\\\", "/") + upFile + "\" target=\"_blank\"><img src=\"../../../../.." + wen_jian_mu_lu.Replace("\\\\", "/") + upFile + "\" border=\"0\" height=\"80\" width=\"330\"></a>";
                    // With both controls hidden after a save, only one upload can be made per page
                    // view.
                    this.Button1.Visible = false;
                    this.FileUpload1.Visible = false;

                }
                catch (Exception e1)
                {
                    this.Label1.Text = "上传失败," + e1.Message;
                }
            }
            else
            {
                this.Label1.Text = "文件已经存在";
                return;
            }
        }
    }
}
