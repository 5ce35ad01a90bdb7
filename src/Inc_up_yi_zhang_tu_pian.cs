/*
 * Handles an image upload for a back-office page. The handler redirects users who are not logged
 * in and accepts only four image content types. It names the file from the current time, records
 * that name in a text file through fo, and then saves the upload under ImgUpload unless that name
 * is already taken. Label1 reports the outcome.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Inc_up_yi_zhang_tu_pian : PublicClass
{
    CBF.Common.FileOper fo = new CBF.Common.FileOper();
    private string pageStr = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
     
    }
    
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Response.Redirect with a single argument ends the response, so nothing below runs for a
        // user who is not logged in.
        if (deng_lu_zhuang_tai("hou_tai") != "已登陆") Response.Redirect("../../../admin/deng_lu.aspx");
        if (FileUpload1.HasFile == true)  //判断是否有选择要上传的文件  
        {
           
            
            string fileContentType = FileUpload1.PostedFile.ContentType;   //获取要上传的文件类型  
            // The type checked is the one sent with the posted file.
            if (fileContentType == "image/bmp" || fileContentType == "image/gif" || fileContentType == "image/pjpeg" || fileContentType == "image/jpeg")
            {
                DateTime myDate = DateTime.Now;
                //按文件类型确定后缀名 
                string fileExtension = fileContentType == "image/bmp" ? "bmp" : (fileContentType == "image/gif" ? "gif" : "jpg");
                // The default DateTime text depends on the current culture, and removing its
                // separators leaves a run of digits. Two uploads in the same second get the same
                // name.
                string file_type_name = myDate.ToString().Replace("-", "").Replace(" ", "").Replace(":", "").Replace("/", "") + "." + fileExtension;
                // The name is recorded before saving, so it is written even when the save fails or
                // the file already exists.
                fo.writeOneFile("\\admin\\guang_gao_guang_li\\up\\gif_ming\\", "wen_jian_ming.txt", file_type_name);
                // MapPath resolves ImgUpload relative to this page's directory.
                string svPath = Server.MapPath("ImgUpload/" + file_type_name);  //设置文件服务器端保存路径  
                if (!System.IO.File.Exists(svPath))  //判断文件保存路径是否已存在  
                {
                    try
                    {
                        FileUpload1.SaveAs(svPath);
                        Label1.Text = "文件上传成功";
                    }
                    catch (Exception exp)
                    {
                        Label1.Text = "上传失败," + exp.Message;
                    }
                }
                else
                {
                    // An existing file is never overwritten, and that includes one from a
                    // same-second earlier upload.
                    Label1.Text = "文件已经存在";
                }
            }
            else
            {
                Label1.Text = "文件类型不符";
            }
        }
    }
}
