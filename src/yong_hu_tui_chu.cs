/// <summary>
/// Implementing IRequiresSessionState gives this page session access; tui_chu calls the inherited
/// tui_chu_deng_lu with "qian_tai", then returns markup that shows an alert and redirects.
/// </summary>
public class yong_hu_tui_chu : PublicClass, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    
    public string tui_chu()
    {
        base.tui_chu_deng_lu("qian_tai");
        // The zero-delay refresh sends the browser to the path four levels above the current URL.
        return "<script> alert('退出成功'); </script><meta http-equiv=refresh content='0;URL=../../../../'>";
    }
}
