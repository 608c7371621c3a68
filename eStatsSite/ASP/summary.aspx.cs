/*
 * Builds the administration summary page's control tree in code. The tree holds a document head
 * with a title, a script tag and a stylesheet link. Below it sits a form with a menu, a month
 * drop-down filled with twelve items, a year drop-down with no items, a Display button, a table
 * holding only a header row, a footer and a validation summary. The first construction fills
 * shared static state: the string resource and the file dependency list. On every request,
 * FrameworkInitialize points the page at that resource, calls the builder methods depth first in
 * markup order, registers the dependencies and turns on request input validation. Each builder
 * creates one control, stores ID'd controls in the inherited fields, sets properties and returns
 * the control to its parent.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace ASP {
    /// <summary>
    /// The fields assigned by the builders (Menu1, ddlMonths, ddlYears, btnDisplay, tblSummary,
    /// Footer1, ValidationSummary1, frmAdminArea) are not declared here, so they come from the base
    /// class frmSummary. IHttpHandler lets the runtime pass a request directly to ProcessRequest.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class summary_aspx : global::frmSummary, System.Web.IHttpHandler {
        /// <summary>
        /// Guards the one-time static setup in the constructor. It is set only after both the
        /// resource and the dependency list are stored, so a failure part way leaves it false and
        /// the next construction retries.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Read once and shared by every instance. FrameworkInitialize hands it to
        /// SetStringResourcePointer before the tree is built, because
        /// CreateResourceBasedLiteralControl slices its text out of this resource.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the six dependency paths, built once and re-registered on each instance
        /// in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs for every request's page instance. Only the first run does the static setup; the
        /// remaining steps are per instance.
        /// </summary>
        public summary_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/summary.aspx";
            // Each check-then-set runs without a lock. Concurrent first requests may each read the
            // resource and build the list, and the last write wins.
            if ((summary_aspx.@__initialized == false)) {
                summary_aspx.@__stringResource = this.ReadStringResource();
                // Covers the markup and code file for the page and for each of the two user
                // controls it embeds (menu and footer). That makes six paths, matching the array
                // size.
                dependencies = new string[6];
                dependencies[0] = "~/summary.aspx";
                dependencies[1] = "~/summary.aspx.cs";
                dependencies[2] = "~/menu.ascx";
                dependencies[3] = "~/menu.ascx.cs";
                dependencies[4] = "~/footer.ascx";
                dependencies[5] = "~/footer.ascx.cs";
                summary_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                summary_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds. At 30,000,000 seconds (about 347 days),
            // requests on this page are effectively never cut off by the timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Title element whose only child is a fixed literal text. control2 places it first inside
        /// the head.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("eStats Xtreme :: Administration"));
            return @__ctrl;
        }
        
        /// <summary>
        /// The href is relative, so the browser resolves styles/main.css against the page's own
        /// URL. The rel and type attributes go out as raw attributes.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "styles/main.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        /// <summary>
        /// Child order here is the output order: the title, then the script tag as plain literal
        /// text, then the stylesheet link. The script is not a server control, so server code
        /// cannot reach it.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script type=\"text/javascript\" src=\"scripts/scripts.js\"></script>\r\n    "));
            System.Web.UI.HtmlControls.HtmlLink @__ctrl2 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// InitializeAsUserControl ties the menu to this page before its ID is set. Turning off
        /// view state means nothing the menu holds is carried in the posted-back page state.
        /// </summary>
        private menu_ascx @__BuildControlMenu1() {
            menu_ascx @__ctrl;
            @__ctrl = new menu_ascx();
            this.Menu1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "Menu1";
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Heading div with a fixed caption. It is added to the form straight after the menu.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "content-title");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                Administration\r\n            "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builders control7 to control18 each create one month item. Value holds the month number
        /// as a string and Text holds the English name, so choosing March posts back "3".
        /// </summary>
        private System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Text = "January";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "February";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "3";
            @__ctrl.Text = "March";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "4";
            @__ctrl.Text = "April";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control11() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "5";
            @__ctrl.Text = "May";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control12() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "6";
            @__ctrl.Text = "June";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control13() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "7";
            @__ctrl.Text = "July";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control14() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "8";
            @__ctrl.Text = "August";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control15() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "9";
            @__ctrl.Text = "September";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control16() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "10";
            @__ctrl.Text = "October";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control17() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "11";
            @__ctrl.Text = "November";
            return @__ctrl;
        }
        
        private System.Web.UI.WebControls.ListItem @__BuildControl__control18() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "12";
            @__ctrl.Text = "December";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the items January to December in order, so an item's index is always its value
        /// minus one: index 0 is "1" and index 11 is "12".
        /// </summary>
        private void @__BuildControl__control6(System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            System.Web.UI.WebControls.ListItem @__ctrl1 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl1);
            System.Web.UI.WebControls.ListItem @__ctrl2 = this.@__BuildControl__control8();
            @__ctrl.Add(@__ctrl2);
            System.Web.UI.WebControls.ListItem @__ctrl3 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl3);
            System.Web.UI.WebControls.ListItem @__ctrl4 = this.@__BuildControl__control10();
            @__ctrl.Add(@__ctrl4);
            System.Web.UI.WebControls.ListItem @__ctrl5 = this.@__BuildControl__control11();
            @__ctrl.Add(@__ctrl5);
            System.Web.UI.WebControls.ListItem @__ctrl6 = this.@__BuildControl__control12();
            @__ctrl.Add(@__ctrl6);
            System.Web.UI.WebControls.ListItem @__ctrl7 = this.@__BuildControl__control13();
            @__ctrl.Add(@__ctrl7);
            System.Web.UI.WebControls.ListItem @__ctrl8 = this.@__BuildControl__control14();
            @__ctrl.Add(@__ctrl8);
            System.Web.UI.WebControls.ListItem @__ctrl9 = this.@__BuildControl__control15();
            @__ctrl.Add(@__ctrl9);
            System.Web.UI.WebControls.ListItem @__ctrl10 = this.@__BuildControl__control16();
            @__ctrl.Add(@__ctrl10);
            System.Web.UI.WebControls.ListItem @__ctrl11 = this.@__BuildControl__control17();
            @__ctrl.Add(@__ctrl11);
            System.Web.UI.WebControls.ListItem @__ctrl12 = this.@__BuildControl__control18();
            @__ctrl.Add(@__ctrl12);
        }
        
        /// <summary>
        /// ApplyStyleSheetSkin(Page) runs first, so any theme skin is applied before the explicit
        /// property settings below it. Those explicit settings win where both set a property. The
        /// list has no AutoPostBack, so changing the month alone does not post the form.
        /// </summary>
        private System.Web.UI.WebControls.DropDownList @__BuildControlddlMonths() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.ddlMonths = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "ddlMonths";
            // Items are filled into the existing Items collection rather than a new one.
            // Re-running this builder on the same control would add a second set of twelve.
            this.@__BuildControl__control6(@__ctrl.Items);
            return @__ctrl;
        }
        
        /// <summary>
        /// Created with no items. Anything selectable in the year list must be added after this
        /// builder runs.
        /// </summary>
        private System.Web.UI.WebControls.DropDownList @__BuildControlddlYears() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.ddlYears = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "ddlYears";
            return @__ctrl;
        }
        
        /// <summary>
        /// The Display button is the only control built here with a server-side event. Its Click is
        /// wired to btnDisplay_Click, which is inherited because it is not declared in this class.
        /// </summary>
        private System.Web.UI.WebControls.Button @__BuildControlbtnDisplay() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnDisplay = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "btnDisplay";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-bottom: 5px");
            @__ctrl.CssClass = "cbtn";
            // The fixed height and width render as a 22 by 70 pixel button. The CssClass and
            // inline margin style are emitted beside them.
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(22D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Text = "Display";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(70D, System.Web.UI.WebControls.UnitType.Pixel);
            // Wiring happens on every construction, since each request gets a new page instance. A
            // post back from the button therefore always finds the handler attached.
            @__ctrl.Click += new System.EventHandler(this.btnDisplay_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// First header cell with no inline style, so "Day" keeps the default alignment. The other
        /// three header cells are right aligned.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control22() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Day"));
            return @__ctrl;
        }
        
        /// <summary>
        /// This cell and the next two share the same right alignment and 10px right padding.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control23() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: right; padding-right: 10px");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("No of Domains"));
            return @__ctrl;
        }
        
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control24() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: right; padding-right: 10px");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("No of Logs"));
            return @__ctrl;
        }
        
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control25() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: right; padding-right: 10px");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Time Taken"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the four header cells in column order: Day, No of Domains, No of Logs, Time Taken.
        /// Any row added to the table later lines up with this order.
        /// </summary>
        private void @__BuildControl__control21(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control22();
            @__ctrl.Add(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl2 = this.@__BuildControl__control23();
            @__ctrl.Add(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl3 = this.@__BuildControl__control24();
            @__ctrl.Add(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl4 = this.@__BuildControl__control25();
            @__ctrl.Add(@__ctrl4);
        }
        
        /// <summary>
        /// The header row carries the class "header" for styling, and control21 fills its cells.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control20() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "header");
            this.@__BuildControl__control21(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds exactly one row, the header. The summary table starts with no data rows.
        /// </summary>
        private void @__BuildControl__control19(System.Web.UI.HtmlControls.HtmlTableRowCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl1 = this.@__BuildControl__control20();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// tblSummary is an HtmlTable with the class "tabular". Its Rows collection is filled only
        /// with the header by control19.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlTable @__BuildControltblSummary() {
            System.Web.UI.HtmlControls.HtmlTable @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTable();
            this.tblSummary = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tabular");
            @__ctrl.ID = "tblSummary";
            this.@__BuildControl__control19(@__ctrl.Rows);
            return @__ctrl;
        }
        
        /// <summary>
        /// Built the same way as the menu: it joins the page first, then its ID is set and view
        /// state is turned off.
        /// </summary>
        private footer_ascx @__BuildControlFooter1() {
            footer_ascx @__ctrl;
            @__ctrl = new footer_ascx();
            this.Footer1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "Footer1";
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// With ShowMessageBox true and ShowSummary false, validation messages appear only in a
        /// browser alert box and never inline on the page.
        /// </summary>
        private System.Web.UI.WebControls.ValidationSummary @__BuildControlValidationSummary1() {
            System.Web.UI.WebControls.ValidationSummary @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ValidationSummary();
            this.ValidationSummary1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(Page);
            @__ctrl.ID = "ValidationSummary1";
            @__ctrl.ShowMessageBox = true;
            @__ctrl.ShowSummary = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Assembles the form body in markup order. The order is menu, heading, a literal cut from
        /// the string resource, then the months, years and Display controls. After those come the
        /// summary table, the footer and the validation summary, with literal whitespace and
        /// closing tags between them.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmAdminArea() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmAdminArea = @__ctrl;
            @__ctrl.ID = "frmAdminArea";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            menu_ascx @__ctrl1 = this.@__BuildControlMenu1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div id=\"contents\">\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Takes 279 characters starting at offset 6568 of the shared string resource. It
            // cannot work unless SetStringResourcePointer has already run in FrameworkInitialize.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(6568, 279, true));
            System.Web.UI.WebControls.DropDownList @__ctrl3 = this.@__BuildControlddlMonths();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.DropDownList @__ctrl4 = this.@__BuildControlddlYears();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Button @__ctrl5 = this.@__BuildControlbtnDisplay();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</div>\r\n                    "));
            System.Web.UI.HtmlControls.HtmlTable @__ctrl6 = this.@__BuildControltblSummary();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n            </div>\r\n        </div>\r\n        "));
            footer_ascx @__ctrl7 = this.@__BuildControlFooter1();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            System.Web.UI.WebControls.ValidationSummary @__ctrl8 = this.@__BuildControlValidationSummary1();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// InitializeCulture is called before any control is created, so culture settings apply to
        /// everything built after it. The page's direct children are then the doctype and html
        /// opening literal, the head, the body opening, the form, and the closing tags.
        /// </summary>
        private void @__BuildControlTree(summary_aspx @__ctrl) {
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w" +
                        "3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.or" +
                        "g/1999/xhtml\">\r\n"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlfrmAdminArea();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>"));
        }
        
        /// <summary>
        /// The order matters. The resource pointer must be set before the tree is built, because
        /// the form's resource-based literal reads from it. Dependencies and input validation
        /// follow once the tree exists.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(summary_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(summary_aspx.@__fileDependencies);
            // ValidateInput makes later reads of the request's form, query string and cookie
            // collections subject to validation. Input judged potentially dangerous raises
            // HttpRequestValidationException at the moment of access.
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return -1995864902;
        }
        
        /// <summary>
        /// Delegates to the base page, which runs the full page life cycle for this request,
        /// including the button's click handling on post back.
        /// </summary>
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
