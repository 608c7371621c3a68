using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace ASP {
    /// <summary>
    /// User control class for "~/footer.ascx". It builds the footer (logo, copyright, the licence
    /// label that footer sets, the vendor link) on top of footer.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class footer_ascx : global::footer {
        
        private static bool @__initialized;
        
        public footer_ascx() {
            this.AppRelativeVirtualPath = "~/footer.ascx";
            if ((footer_ascx.@__initialized == false)) {
                footer_ascx.@__initialized = true;
            }
        }
        
        private System.Web.UI.WebControls.Label @__BuildControllblLicence() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblLicence = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblLicence";
            return @__ctrl;
        }
        
        private void @__BuildControlTree(footer_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<div id=\"footer\">\r\n    <img src=\"images/logo_small.gif\" alt=\"eStats Xtreme\" /> &copy; 2006-2007 Example Software Co.<br />"));
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllblLicence();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <a href=\"http://www.vendor.example\">www.vendor.example</a>\r\n</div>\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
