using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace ASP {
    /// <summary>
    /// User control class for "~/menu.ascx". It builds the menu box (title, purchase link, the
    /// link container that ucMenu fills, and the two hidden licence fields) on top of ucMenu.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class menu_ascx : global::ucMenu {
        
        private static bool @__initialized;
        
        public menu_ascx() {
            this.AppRelativeVirtualPath = "~/menu.ascx";
            if ((menu_ascx.@__initialized == false)) {
                menu_ascx.@__initialized = true;
            }
        }
        
        private System.Web.UI.WebControls.HyperLink @__BuildControllnkOrder() {
            System.Web.UI.WebControls.HyperLink @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HyperLink();
            this.lnkOrder = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lnkOrder";
            @__ctrl.Text = "Purchase Licence";
            @__ctrl.NavigateUrl = "javascript:frmAdminArea.action=\'http://www.vendor.example/order.asp\';frmAdminArea.submit()";
            return @__ctrl;
        }
        
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlmenu() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.menu = @__ctrl;
            @__ctrl.ID = "menu";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.HiddenField @__BuildControlclientid() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.clientid = @__ctrl;
            @__ctrl.ID = "clientid";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.HiddenField @__BuildControlresultcode() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.resultcode = @__ctrl;
            @__ctrl.ID = "resultcode";
            return @__ctrl;
        }
        
        private void @__BuildControlTree(menu_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<div class=\"menu\">\r\n    <div class=\"title\">MENU</div>\r\n    "));
            System.Web.UI.WebControls.HyperLink @__ctrl1 = this.@__BuildControllnkOrder();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControlmenu();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</div>\r\n"));
            System.Web.UI.WebControls.HiddenField @__ctrl3 = this.@__BuildControlclientid();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            System.Web.UI.WebControls.HiddenField @__ctrl4 = this.@__BuildControlresultcode();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
