/*
 * Builds the server-side control tree for the statistics start page and hands the controls to the
 * frmDefault base so its code can fill them. The first construction loads a string resource block
 * and a six-file dependency list into static fields, and every later instance reuses them.
 * FrameworkInitialize then points the page at that resource and builds the tree: a head with
 * title, script and stylesheet, then a form holding the menu, the domain heading, three graph
 * tables, a monthly summary grid, two more tables, a yearly summary grid and the footer. It also
 * registers the dependencies and turns on request validation. Each builder stores its control in a
 * base member before returning it, and the literal controls between them carry the fixed markup;
 * the order of the AddParsedSubObject calls is the order of the rendered HTML.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// Derives from frmDefault, so every member assigned below (title, Menu1, lblDomainName,
    /// tblGraph, the td cells, Footer1 and so on) is declared there and is what its code reads and
    /// writes. Implementing IHttpHandler lets the runtime hand a request straight to this type, and
    /// ProcessRequest at the end passes it on to the base page pipeline.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class default_aspx : global::frmDefault, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances in the application domain and false until the first constructor
        /// finishes its one-time setup. Once it is true, later constructions skip reading the
        /// string resource and rebuilding the dependency list and use the static fields as they
        /// are.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the block returned by ReadStringResource. FrameworkInitialize passes it to
        /// SetStringResourcePointer, and the resource-based literals in the form read slices of it
        /// by offset and length. It must therefore be filled before any control tree is built.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Holds the wrapped form of the six dependency paths. It is built once in the constructor
        /// and passed to AddWrappedFileDependencies on every request, so every page instance
        /// reports the same set of files.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the page's virtual path on every instance and then runs the static setup only while
        /// __initialized is still false. The script timeout is set on every construction, outside
        /// that guard.
        /// </summary>
        public default_aspx() {
            string[] dependencies;
            // Gives the page the app-relative location that relative URLs resolve against, for
            // example the stylesheet href "styles/main.css" built later.
            this.AppRelativeVirtualPath = "~/default.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                // Six entries: the markup and code file of this page, of the menu control and of
                // the footer control. The array size has to match the number of assignments that
                // follow, or an index error is thrown on the first request.
                dependencies = new string[6];
                dependencies[0] = "~/default.aspx";
                dependencies[1] = "~/default.aspx.cs";
                dependencies[2] = "~/menu.ascx";
                dependencies[3] = "~/menu.ascx.cs";
                dependencies[4] = "~/footer.ascx";
                dependencies[5] = "~/footer.ascx.cs";
                // The wrapped list is computed once and stored statically, and the flag is set
                // only after it. If ReadStringResource or the wrapping throws, the flag stays
                // false and the next construction tries the setup again.
                ASP.default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30,000,000 seconds is about 347 days (30,000,000 /
            // 86,400 ≈ 347.2). Because this runs in every constructor, the value is applied to
            // each request served by a new instance.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Creates the head's title element and stores it in this.title so the base code can change
        /// the text. The literal added as its child is the text shown when nothing else sets it.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControltitle() {

            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();

            this.title = @__ctrl;
            @__ctrl.ID = "title";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("eStats Xtreme :: stats-site.example"));

            return @__ctrl;
        }

        /// <summary>
        /// Creates the stylesheet link. It has no ID and is not stored in any member, so it can be
        /// reached only by walking the head's Controls collection. The rel and type values go in
        /// through Attributes because they are written out as given.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();

            @__ctrl.Href = "styles/main.css";
            @__ctrl.Attributes["rel"] = "stylesheet";
            @__ctrl.Attributes["type"] = "text/css";
            return @__ctrl;
        }

        /// <summary>
        /// Assembles the head in a fixed order: title, then the literal carrying the script tag,
        /// then the stylesheet link. The rendered head keeps this order, so the script element
        /// comes before the stylesheet link in the output.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {

            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;

            // Constructing the head as a server control with the "head" tag name lets the page
            // reach it as Page.Header and lets its children render as controls rather than plain
            // text.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");

            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl1 = this.__BuildControltitle();

            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script type=\"text/javascript\" src=\"scripts/scripts.js\"></script>\r\n    "));

            global::System.Web.UI.HtmlControls.HtmlLink __ctrl2 = this.__BuildControl__control3();

            @__parser.AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }

        /// <summary>
        /// Creates the menu user control and stores it in Menu1. The order matters:
        /// InitializeAsUserControl runs before the ID is set and before the form adds the control.
        /// </summary>
        private global::ASP.menu_ascx @__BuildControlMenu1() {
            global::ASP.menu_ascx @__ctrl;

            @__ctrl = new global::ASP.menu_ascx();

            this.Menu1 = @__ctrl;
            // Binds the control to this page and runs the control's own initialization, so its
            // child controls exist by the time the form adds it to the tree.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "Menu1";
            // With view state off, anything the menu's code sets is not carried across a postback
            // and has to be set again on every request.
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }

        /// <summary>
        /// Builds the domain heading div and stores it in lblDomainName. The literal child is what
        /// renders unless the base code replaces the div's inner content.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblDomainName() {

            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            this.lblDomainName = @__ctrl;
            @__ctrl.Attributes["class"] = "content-title";
            @__ctrl.ID = "lblDomainName";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                stats-site.example"));

            return @__ctrl;
        }

        /// <summary>
        /// Empty title div for the views/sessions panel. It has no child content, so it stays blank
        /// unless the base code writes into lblViews_Sessions. The panel-title class is shared by
        /// every panel header in the form.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblViews_Sessions() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            this.lblViews_Sessions = @__ctrl;
            @__ctrl.Attributes["class"] = "panel-title";
            @__ctrl.ID = "lblViews_Sessions";
            return @__ctrl;
        }

        /// <summary>
        /// Empty table with the graph class, stored in tblGraph. This code adds no rows, so any
        /// rows it shows must be added through that member before rendering.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTable @__BuildControltblGraph() {
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();

            this.tblGraph = @__ctrl;
            @__ctrl.ID = "tblGraph";
            @__ctrl.Attributes["class"] = "graph";
            return @__ctrl;
        }

        /// <summary>
        /// Header div for the second panel. It follows the same pattern as lblViews_Sessions and
        /// starts empty.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblViews_Pages() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            this.lblViews_Pages = @__ctrl;
            @__ctrl.Attributes["class"] = "panel-title";
            @__ctrl.ID = "lblViews_Pages";
            return @__ctrl;
        }

        /// <summary>
        /// Second empty graph table, reachable as tblGraph2. It is placed under lblViews_Pages in
        /// the form.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTable @__BuildControltblGraph2() {
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();

            this.tblGraph2 = @__ctrl;
            @__ctrl.ID = "tblGraph2";
            @__ctrl.Attributes["class"] = "graph";
            return @__ctrl;
        }

        /// <summary>
        /// Header div for the bandwidth panel. The member name is spelled lblViews_Bandwith, and
        /// code that reaches it must use that exact spelling.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblViews_Bandwith() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            this.lblViews_Bandwith = @__ctrl;
            @__ctrl.Attributes["class"] = "panel-title";
            @__ctrl.ID = "lblViews_Bandwith";
            return @__ctrl;
        }

        /// <summary>
        /// Third empty graph table, stored in tblBandwidth and placed under the bandwidth header.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTable @__BuildControltblBandwidth() {
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();

            this.tblBandwidth = @__ctrl;
            @__ctrl.ID = "tblBandwidth";
            @__ctrl.Attributes["class"] = "graph";
            return @__ctrl;
        }

        /// <summary>
        /// Header div for the monthly summary grid that the literal at the next panel opens.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblSummary_Month() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            this.lblSummary_Month = @__ctrl;
            @__ctrl.Attributes["class"] = "panel-title";
            @__ctrl.ID = "lblSummary_Month";
            return @__ctrl;
        }

        /// <summary>
        /// First of the ten monthly value cells (_Mon). Each one is a td with the data class and
        /// its own ID, stored in a member of the same name. The builders differ only in ID and
        /// member and produce no content, so each cell is blank until the base code fills it.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdNoLogs_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdNoLogs_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdNoLogs_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdDataOut_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdDataOut_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdDataOut_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdEntryCount_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdEntryCount_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdEntryCount_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdDataIn_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdDataIn_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdDataIn_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdError_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdError_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdError_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdTotal_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdTotal_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdTotal_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdPage_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdPage_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdPage_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdTime_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdTime_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdTime_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdSessions_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdSessions_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdSessions_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdSize_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdSize_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdSize_Mon";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdSearch_Mon() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdSearch_Mon = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdSearch_Mon";
            return @__ctrl;
        }

        /// <summary>
        /// Table placed after the monthly summary grid, with the graph class, stored in tblYear.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTable @__BuildControltblYear() {
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();

            this.tblYear = @__ctrl;
            @__ctrl.ID = "tblYear";
            @__ctrl.Attributes["class"] = "graph";
            return @__ctrl;
        }

        /// <summary>
        /// Header div for the panel that holds tblMonth.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblViews_Year() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            this.lblViews_Year = @__ctrl;
            @__ctrl.Attributes["class"] = "panel-title";
            @__ctrl.ID = "lblViews_Year";
            return @__ctrl;
        }

        /// <summary>
        /// Unlike the other tables built here, no class attribute is set, so tblMonth gets no graph
        /// class from this code.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTable @__BuildControltblMonth() {
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();

            this.tblMonth = @__ctrl;
            @__ctrl.ID = "tblMonth";
            return @__ctrl;
        }

        /// <summary>
        /// Header div for the yearly summary grid.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllblSummary_Year() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            this.lblSummary_Year = @__ctrl;
            @__ctrl.Attributes["class"] = "panel-title";
            @__ctrl.ID = "lblSummary_Year";
            return @__ctrl;
        }

        /// <summary>
        /// First of the ten yearly value cells (_Yr). They repeat the monthly pattern exactly: data
        /// class, matching ID and member, no content.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdNoLogs_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdNoLogs_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdNoLogs_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdDataOut_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdDataOut_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdDataOut_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdEntryCount_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdEntryCount_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdEntryCount_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdDataIn_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdDataIn_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdDataIn_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdError_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdError_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdError_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdTotal_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdTotal_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdTotal_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdPage_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdPage_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdPage_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdTime_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdTime_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdTime_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdSessions_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdSessions_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdSessions_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdSize_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdSize_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdSize_Yr";
            return @__ctrl;
        }

        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltdSearch_Yr() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");

            this.tdSearch_Yr = @__ctrl;
            @__ctrl.Attributes["class"] = "data";
            @__ctrl.ID = "tdSearch_Yr";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the footer user control in the same way as the menu: it is bound to the page
        /// before its ID is set, and its view state is off.
        /// </summary>
        private global::ASP.footer_ascx @__BuildControlFooter1() {
            global::ASP.footer_ascx @__ctrl;

            @__ctrl = new global::ASP.footer_ascx();

            this.Footer1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "Footer1";
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }

        /// <summary>
        /// Builds the form that holds the visible page, storing it in form1. Each control is
        /// created by its builder and then added right after the literal that precedes it. Moving a
        /// call changes where that control renders relative to the fixed markup.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {

            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));

            global::ASP.menu_ascx __ctrl1 = this.__BuildControlMenu1();

            @__parser.AddParsedSubObject(__ctrl1);

            // Opens the contents div. It stays open through every panel and is closed by the
            // literal added just before the footer.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div id=\"contents\">\r\n            "));

            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2 = this.__BuildControllblDomainName();

            @__parser.AddParsedSubObject(__ctrl2);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div class=\"panel\">\r\n                "));

            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3 = this.__BuildControllblViews_Sessions();

            @__parser.AddParsedSubObject(__ctrl3);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"panel-contents\">\r\n                    "));

            global::System.Web.UI.HtmlControls.HtmlTable __ctrl4 = this.__BuildControltblGraph();

            @__parser.AddParsedSubObject(__ctrl4);

            // Adds a literal read from the string resource at offset 13355 with length 355. The
            // slices used in this method are contiguous: 13355+355=13710, 13710+370=14080,
            // 14080+367=14447, 14447+468=14915, and 14915+293=15208. Changing any offset or length
            // without the matching resource puts the wrong markup between controls.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(13355, 355, true));

            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl5 = this.__BuildControllblViews_Pages();

            @__parser.AddParsedSubObject(__ctrl5);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"panel-contents\">\r\n                    "));

            global::System.Web.UI.HtmlControls.HtmlTable __ctrl6 = this.__BuildControltblGraph2();

            @__parser.AddParsedSubObject(__ctrl6);

            // Adds the next resource slice, which starts where the previous one ended (13710) and
            // is 370 characters long. It sits between tblGraph2 and the bandwidth header.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(13710, 370, true));

            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl7 = this.__BuildControllblViews_Bandwith();

            @__parser.AddParsedSubObject(__ctrl7);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"panel-contents\">\r\n                    "));

            global::System.Web.UI.HtmlControls.HtmlTable __ctrl8 = this.__BuildControltblBandwidth();

            @__parser.AddParsedSubObject(__ctrl8);

            // Adds the slice at 14080 with length 367, which leads from tblBandwidth to the
            // monthly summary header.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(14080, 367, true));

            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl9 = this.__BuildControllblSummary_Month();

            @__parser.AddParsedSubObject(__ctrl9);

            // Opens the monthly grid's table and first row. From here label literals and value
            // cells alternate, two label/value pairs per row, and each row-closing literal starts
            // the next row.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"panel-contents\">\r\n                    <table class=\"tabular\">\r\n                        <tr>\r\n                            <td class=\"label\">Number of Logs:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl10 = this.__BuildControltdNoLogs_Mon();

            @__parser.AddParsedSubObject(__ctrl10);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Data (Outgoing):</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl11 = this.__BuildControltdDataOut_Mon();

            @__parser.AddParsedSubObject(__ctrl11);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Entry Count:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl12 = this.__BuildControltdEntryCount_Mon();

            @__parser.AddParsedSubObject(__ctrl12);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Data (Incoming):</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl13 = this.__BuildControltdDataIn_Mon();

            @__parser.AddParsedSubObject(__ctrl13);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Error Count:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl14 = this.__BuildControltdError_Mon();

            @__parser.AddParsedSubObject(__ctrl14);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Data (Total):</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl15 = this.__BuildControltdTotal_Mon();

            @__parser.AddParsedSubObject(__ctrl15);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Page Count:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl16 = this.__BuildControltdPage_Mon();

            @__parser.AddParsedSubObject(__ctrl16);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Processing Time:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl17 = this.__BuildControltdTime_Mon();

            @__parser.AddParsedSubObject(__ctrl17);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Unique Visitors:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl18 = this.__BuildControltdSessions_Mon();

            @__parser.AddParsedSubObject(__ctrl18);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Log File Size:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl19 = this.__BuildControltdSize_Mon();

            @__parser.AddParsedSubObject(__ctrl19);

            // The search-engine row gets only one label/value pair here. Its second pair comes
            // from the resource slice that follows.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Search Engine Sessions:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl20 = this.__BuildControltdSearch_Mon();

            @__parser.AddParsedSubObject(__ctrl20);

            // Adds the slice at 14447 with length 468. It closes the monthly grid and its panel
            // and leads into tblYear.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(14447, 468, true));

            global::System.Web.UI.HtmlControls.HtmlTable __ctrl22 = this.__BuildControltblYear();

            @__parser.AddParsedSubObject(__ctrl22);

            // Adds the slice at 14915 with length 293, placed between tblYear and the header of
            // the panel that holds tblMonth.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(14915, 293, true));

            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl23 = this.__BuildControllblViews_Year();

            @__parser.AddParsedSubObject(__ctrl23);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"panel-contents\">\r\n                    "));

            global::System.Web.UI.HtmlControls.HtmlTable __ctrl24 = this.__BuildControltblMonth();

            @__parser.AddParsedSubObject(__ctrl24);

            // Adds the last resource slice, at 15208 with length 266, which leads from tblMonth to
            // the yearly summary header.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(15208, 266, true));

            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl25 = this.__BuildControllblSummary_Year();

            @__parser.AddParsedSubObject(__ctrl25);

            // Opens the yearly grid with the same row layout as the monthly one, so the _Yr cells
            // line up under the same labels.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"panel-contents\">\r\n                    <table class=\"tabular\">\r\n                        <tr>\r\n                            <td class=\"label\">Number of Logs:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl26 = this.__BuildControltdNoLogs_Yr();

            @__parser.AddParsedSubObject(__ctrl26);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Data (Outgoing):</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl27 = this.__BuildControltdDataOut_Yr();

            @__parser.AddParsedSubObject(__ctrl27);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Entry Count:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl28 = this.__BuildControltdEntryCount_Yr();

            @__parser.AddParsedSubObject(__ctrl28);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Data (Incoming):</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl29 = this.__BuildControltdDataIn_Yr();

            @__parser.AddParsedSubObject(__ctrl29);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Error Count:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl30 = this.__BuildControltdError_Yr();

            @__parser.AddParsedSubObject(__ctrl30);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Data (Total):</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl31 = this.__BuildControltdTotal_Yr();

            @__parser.AddParsedSubObject(__ctrl31);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Page Count:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl32 = this.__BuildControltdPage_Yr();

            @__parser.AddParsedSubObject(__ctrl32);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Processing Time:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl33 = this.__BuildControltdTime_Yr();

            @__parser.AddParsedSubObject(__ctrl33);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Unique Visitors:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl34 = this.__BuildControltdSessions_Yr();

            @__parser.AddParsedSubObject(__ctrl34);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\">Log File Size:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl35 = this.__BuildControltdSize_Yr();

            @__parser.AddParsedSubObject(__ctrl35);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"label\">Search Engine Sessions:</td>\r\n                            "));

            global::System.Web.UI.HtmlControls.HtmlTableCell __ctrl36 = this.__BuildControltdSearch_Yr();

            @__parser.AddParsedSubObject(__ctrl36);

            // Pads the search row with an empty label cell and an empty data cell so it has four
            // cells like the other rows. It then closes the table, the panel and the contents div.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <td class=\"label\"></td>\r\n                            <td class=\"data\"></td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        "));

            // The footer is added after the contents div has closed but still inside the form.
            global::ASP.footer_ascx __ctrl37 = this.__BuildControlFooter1();

            @__parser.AddParsedSubObject(__ctrl37);

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            return @__ctrl;
        }

        /// <summary>
        /// Fills the page itself. It writes the doctype and html opening literal, the head, the
        /// body opening, the form and then the closing body and html tags, in that order, so the
        /// page's Controls collection mirrors the document.
        /// </summary>
        private void @__BuildControlTree(ASP.default_aspx @__ctrl) {

            // Runs before any child control is created, so culture settings made there are already
            // in effect while the builders run.
            @__ctrl.InitializeCulture();

            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w" +
                    "3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1" +
                    "999/xhtml\">\r\n"));

            global::System.Web.UI.HtmlControls.HtmlHead __ctrl1 = this.__BuildControl__control2();

            @__ctrl.AddParsedSubObject(__ctrl1);

            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));

            global::System.Web.UI.HtmlControls.HtmlForm __ctrl2 = this.__BuildControlform1();

            @__ctrl.AddParsedSubObject(__ctrl2);

            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>"));
        }

        /// <summary>
        /// The order of steps is required. The string resource pointer has to be set before the
        /// tree is built because the resource-based literals read from it. Dependencies and
        /// validation are added once the tree exists.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.default_aspx.@__fileDependencies);
            // Turns on validation for the request collections. A later read of form values, query
            // string or cookies by the base code throws when the input is flagged.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns the same fixed value for every instance, with no computation from the instance.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1326987081;
        }

        /// <summary>
        /// Passes the request unchanged to the base implementation, which runs the page lifecycle
        /// that calls FrameworkInitialize and then the base code.
        /// </summary>
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
