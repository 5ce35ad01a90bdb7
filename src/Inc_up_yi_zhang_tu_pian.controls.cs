public partial class Inc_up_yi_zhang_tu_pian : PublicClass
{
    /// <summary>
    /// Server controls for the upload form, which ASP.NET assigns from the page markup before event
    /// handlers such as Button1_Click run.
    /// </summary>
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form2;

    /// <summary>
    /// Casts the current request's profile to DefaultProfile, so reading it throws if the
    /// configured profile is of another type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
