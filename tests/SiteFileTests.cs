/*
 * Checks that the site-wide files agree with the pages generated for sample tables. Each test
 * writes some pages with the GridView, GridViewAccordion, AddEdit and Detail generators, then
 * writes a shared file such as the master page, skin, stylesheet, Default.htm, Global.asax or a
 * script. It cross-checks the two by pulling names out with regular expressions (placeholders,
 * skin IDs, CSS classes, links, called functions) and comparing them as sets. The constructor
 * makes the folders the shared writers target. Pages land at the root, or in one folder per page
 * kind made by GeneratePages when organized.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using CodeGenAPI45;
using CodeGenAPI45.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The site's shared files, written as the window's Generate writes them, checked against the
    /// pages GridView, GridViewAccordion, AddEdit and Detail write for tables of the sample
    /// database served by the SQL Server stand-in.
    /// </summary>
    public class SiteFileTests : IDisposable
    {
        private const string _connectionString = TestHelpers.ConnectionString;
        private const string _nameSpace = "SampleSite";
        private readonly string _path = Path.Combine(Path.GetTempPath(), "SiteFileTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One OrganizeWebForm from TestHelpers is shared by every page generator and by DefaultHtm
        /// in a test.
        /// </summary>
        private readonly OrganizeWebForm _organizeWebForm = TestHelpers.OrganizeWebForm();

        public SiteFileTests()
        {
            // Only these four folders are created up front; the per-kind page folders of the
            // organized layout are made by GeneratePages.
            foreach (string directory in new[] { "\\App_Code\\App_Start", "\\App_Themes\\Theme1", "\\Styles", "\\Scripts" })
            {
                Directory.CreateDirectory(_path + directory);
            }
        }

        public void Dispose()
        {
            Directory.Delete(_path, true);
        }

        [Fact]
        public void MasterPage_HoldsThePlaceholdersThePagesFillAndItsCodeBehindClass()
        {
            Tables tables = LoadTables("TABLE", "Products");
            // A real AddEdit page is written first so that its placeholders can be compared with
            // the ones the master page declares.
            new AddEdit(tables[0], tables, null, ".cs", _nameSpace, Language.CSharp, "C#", true, _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, false, false);

            // Given its full file path plus the base path, this writes Site.master and its
            // code-behind Site.master.cs to the root.
            new MasterPage(_path + "\\" + MyConstants.WordSite + MyConstants.WordDotMaster, ".cs", _nameSpace, _path, Language.CSharp, "C#", ApplicationType.ASPNET45, "Sample Website");

            string master = Read("Site.master");
            string page = Read("AddEdit_Products.aspx");
            Assert.Contains("MasterPageFile=\"~/Site.master\"", page);
            // NotEmpty guards the next check, since Except on an empty list would pass trivially.
            // Every placeholder the page fills must be declared by the master, which may declare
            // more.
            Assert.NotEmpty(Matches(page, "ContentPlaceHolderID=\"([^\"]+)\""));
            Assert.Empty(Matches(page, "ContentPlaceHolderID=\"([^\"]+)\"").Except(Matches(master, "<asp:ContentPlaceHolder ID=\"([^\"]+)\"")));
            // The Inherits name is the namespace plus SiteMaster, which must match the partial
            // class in the code-behind.
            Assert.Contains("CodeFile=\"Site.master.cs\" Inherits=\"SampleSite.SiteMaster\"", master);
            Assert.Contains("public partial class SiteMaster : System.Web.UI.MasterPage", Read("Site.master.cs"));
        }

        [Fact]
        public void WebConfigAndBundleConfig_AreXmlWithTheThemeTheSortImagesAndTheMasterPagesStyleBundle()
        {
            new WebConfig(_path + "\\" + MyConstants.WordWebDotConfig, ApplicationType.ASPNET45);
            new BundleDotConfigFile(_path + "\\" + MyConstants.WordBundleDotConfig);
            new MasterPage(_path + "\\" + MyConstants.WordSite + MyConstants.WordDotMaster, ".cs", _nameSpace, _path, Language.CSharp, "C#", ApplicationType.ASPNET45, "Sample Website");

            // XmlDocument.LoadXml throws on malformed text, so loading each file is itself the
            // check that it is well-formed XML.
            XmlDocument webConfig = LoadXml(MyConstants.WordWebDotConfig);
            Assert.Equal("Theme1", webConfig.SelectSingleNode("/configuration/system.web/pages/@styleSheetTheme").Value);
            Assert.NotNull(webConfig.SelectSingleNode("/configuration/appSettings/add[@key='ArrowUp']"));
            Assert.NotNull(webConfig.SelectSingleNode("/configuration/appSettings/add[@key='ArrowDown']"));
            // The style bundle path is read from Bundle.config, so the master page reference is
            // checked against whatever value that file holds.
            string stylePath = LoadXml(MyConstants.WordBundleDotConfig).SelectSingleNode("/bundles/styleBundle/@path").Value;
            Assert.Contains("<webopt:BundleReference runat=\"server\" Path=\"" + stylePath + "\" />", Read("Site.master"));
        }

        [Fact]
        public void SkinFileAndGlobalCss_DefineTheSkinIdsAndClassesOfTheGridPages()
        {
            Tables tables = LoadTables("TABLE", "Categories", "Products");
            // The foreign-key table lets the Products grids and the grouping page find Categories.
            // The files read below show that tables[1] is Products and tables[0] is Categories.
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");
            new GridView(GridViewType.Search, GridViewStyle.Mocha, tables[1], tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);
            new GridView(GridViewType.Inline, GridViewStyle.Mocha, tables[1], tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);
            new GridViewAccordion(GridViewStyle.Mocha, tables[0], tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, _organizeWebForm, false, ApplicationType.ASPNET45);

            new SkinFile(_path + "\\App_Themes\\Theme1\\" + MyConstants.WordSkinFileDotSkin, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, GridViewStyle.Mocha);
            new GlobalCss(_path + "\\Styles\\" + MyConstants.WordGlobal + MyConstants.WordDotCSS, "smoothness", true, ApplicationVersion.ProfessionalPlus.ToString(), ApplicationType.ASPNET45);

            string skin = Read("App_Themes\\Theme1\\SkinFile.skin");
            string pages = Read("GridViewSearch_Products.aspx") + Read("GridViewInline_Products.aspx") + Read("GridViewGrouping_ProductsByCategories.aspx");
            // Every SkinID used by the three pages must be defined in the skin file; extra skins
            // in the file are allowed.
            Assert.Empty(Matches(pages, "SkinID=\"([^\"]+)\"").Except(Matches(skin, "SkinID=\"([^\"]+)\"")));
            string css = Read("Styles\\global.css");
            // A class attribute may hold several names separated by spaces, so each name is split
            // out. Names beginning with ui- are skipped because they belong to the jQuery UI
            // stylesheet imported at the top of global.css. Values containing { are excluded by
            // the pattern.
            IEnumerable<string> classes = Matches(pages + skin, "(?:class|CssClass)=\"([^\"{]+)\"").SelectMany(c => c.Split(' ')).Where(c => !c.StartsWith("ui-"));
            // Each class needs a selector followed by a space: CssClass="a b" needs ".a " and ".b
            // " in global.css, and a selector written as ".a{" would not count.
            Assert.Empty(classes.Where(c => !css.Contains("." + c + " ")));
            // The theme name given as the second argument appears in the path of the imported
            // jQuery UI stylesheet.
            Assert.StartsWith("@import url(\"https://ajax.googleapis.com/ajax/libs/jqueryui/1.9.2/themes/smoothness/jquery-ui.css\");", css);
        }

        [Fact]
        public void GlobalCss_StylesTheJQueryValidationMessagesOnlyWhenItIsChosen()
        {
            // The third argument switches the validation-message styles. Both calls write the same
            // path, so the second replaces the first and adds label.error.
            new GlobalCss(_path + "\\Styles\\" + MyConstants.WordGlobal + MyConstants.WordDotCSS, "redmond", false, ApplicationVersion.ProfessionalPlus.ToString(), ApplicationType.ASPNET45);
            Assert.DoesNotContain("label.error", Read("Styles\\global.css"));

            new GlobalCss(_path + "\\Styles\\" + MyConstants.WordGlobal + MyConstants.WordDotCSS, "redmond", true, ApplicationVersion.ProfessionalPlus.ToString(), ApplicationType.ASPNET45);
            Assert.Contains("label.error", Read("Styles\\global.css"));
        }

        [Fact]
        public void DefaultHtm_LinksEveryPageWrittenForEveryTable_Organized()
        {
            // PreferredSuppliers is loaded next to Suppliers so that a table whose name ends in
            // another table's name is covered.
            Tables tables = LoadTables("TABLE", "Categories", "Products", "Orders", "OrderDetails", "PreferredSuppliers", "Suppliers");
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");
            // Organized output puts each page kind in a folder of its own.
            GeneratePages(tables, referencedTables, true);

            new DefaultHtm(_path + "\\" + MyConstants.WordDefaultDotHtm, "Sample Title", tables, Language.CSharp, true, _organizeWebForm, AllChecked(), DatabaseObjectToGenerateFrom.Tables, referencedTables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, false);

            // The capture stops before any query string, so the add link
            // AddEdit/ProductsWeb.aspx?operation=add is compared as AddEdit/ProductsWeb.aspx.
            List<string> links = Matches(Read(MyConstants.WordDefaultDotHtm), "href=\"([^\"?]+\\.aspx)").ToList();
            // Paths are made relative with forward slashes:
            // <folder>\GridViewTotals\ProductsWeb.aspx becomes GridViewTotals/ProductsWeb.aspx,
            // where the +1 drops the separator. Sorting both lists ignores order but still needs
            // the same count of each entry.
            List<string> pages = Directory.GetFiles(_path, "*.aspx", SearchOption.AllDirectories).Select(f => f.Substring(_path.Length + 1).Replace('\\', '/')).ToList();
            Assert.Equal(pages.OrderBy(p => p), links.OrderBy(l => l));
            Assert.Contains("GridViewTotals/ProductsWeb.aspx", links);
            // Suppliers is not taken for PreferredSuppliers, whose name ends in it.
            Assert.Contains("GridViewGrouping/SuppliersByCategoriesWeb.aspx", links);
            // GeneratePages writes a totals grid only for tables with a money or decimal field, so
            // Categories has no totals page to link.
            Assert.DoesNotContain("GridViewTotals/CategoriesWeb.aspx", links);
            Assert.Contains("AddEdit/ProductsWeb.aspx?operation=add", Read(MyConstants.WordDefaultDotHtm));
        }

        [Fact]
        public void DefaultHtm_LinksOnlyTheReadOnlyGridOfAView_NotOrganized()
        {
            Tables views = LoadTables("VIEW", "ProductsView");
            // A view gets only the read-only grid here, with no foreign-key table.
            new GridView(GridViewType.ReadOnly, GridViewStyle.Slate, views[0], views, null, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);

            // Not organized, so the one link is a bare root file name with no folder prefix and no
            // Web suffix.
            new DefaultHtm(_path + "\\" + MyConstants.WordDefaultDotHtm, "Sample Title", views, Language.CSharp, false, _organizeWebForm, AllChecked(), DatabaseObjectToGenerateFrom.Views, null, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, false);

            Assert.Equal(new[] { "GridViewReadOnly_ProductsView.aspx" }, Matches(Read(MyConstants.WordDefaultDotHtm), "href=\"([^\"]+\\.aspx)"));
            Assert.True(File.Exists(_path + "\\GridViewReadOnly_ProductsView.aspx"));
        }

        [Fact]
        public void GlobalAsax_RegistersTheBundlesAndWithFriendlyUrlsTheRoutesOfRouteConfig()
        {
            // The last argument decides whether routing is registered. false keeps RouteConfig out
            // of Global.asax; true adds the RegisterRoutes call.
            new GlobalAsax(_path + "\\" + MyConstants.WordGlobalDotAsax, Language.VB, _nameSpace, "VB", ApplicationType.ASPNET45, false);
            string withoutRoutes = Read(MyConstants.WordGlobalDotAsax);
            Assert.Contains("BundleConfig.RegisterBundles(BundleTable.Bundles)", withoutRoutes);
            Assert.DoesNotContain("RouteConfig", withoutRoutes);

            new GlobalAsax(_path + "\\" + MyConstants.WordGlobalDotAsax, Language.VB, _nameSpace, "VB", ApplicationType.ASPNET45, true);
            // RouteConfig.vb goes under App_Code\App_Start, one of the folders made by the
            // constructor.
            new RouteConfig(_path + "\\App_Code\\App_Start\\" + MyConstants.WordRouteConfig + ".vb", Language.VB);
            Assert.Contains("RouteConfig.RegisterRoutes(RouteTable.Routes)", Read(MyConstants.WordGlobalDotAsax));
            Assert.Contains("Public Shared Sub RegisterRoutes(ByVal routes As RouteCollection)", Read("App_Code\\App_Start\\RouteConfig.vb"));
        }

        [Fact]
        public void SiteMobileMaster_HoldsThePagesPlaceholdersAndTheViewSwitcher()
        {
            new SiteMobileMaster(_path + "\\" + MyConstants.WordSite + MyConstants.WordDotMobile + MyConstants.WordDotMaster, Language.CSharp, ".cs");
            new ViewSwitcherUserControl(_path + "\\" + MyConstants.WordViewSwitcherDotAscx, Language.CSharp, ".cs");

            string mobileMaster = Read("Site.Mobile.master");
            // Exactly these two placeholders, in this order.
            Assert.Equal(new[] { "HeadContent", "MainContent" }, Matches(mobileMaster, "<asp:ContentPlaceHolder ID=\"([^\"]+)\""));
            // The view switcher must be both registered and placed on the mobile master page.
            Assert.Contains("<%@ Register Src=\"~/ViewSwitcher.ascx\" TagPrefix=\"friendlyUrls\" TagName=\"ViewSwitcher\" %>", mobileMaster);
            Assert.Contains("<friendlyUrls:ViewSwitcher runat=\"server\" />", mobileMaster);
            Assert.Contains("GetRouteUrl(switchViewRouteName", Read(MyConstants.WordViewSwitcherDotAscx));
        }

        [Fact]
        public void AddRecordScripts_DefineTheFunctionsTheirPagesCall()
        {
            Tables tables = LoadTables("TABLE", "Orders", "Products", "OrderDetails");
            // The file names checked below show that tables[2] is OrderDetails and tables[1] is
            // Products.
            new GridView(GridViewType.AddEdit, GridViewStyle.Slate, tables[2], tables, null, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);
            // As in GeneratePages, the AddEdit call with true in the next-to-last argument writes
            // the Unbound page; the other call writes AddEdit_Products.aspx.
            new AddEdit(tables[1], tables, null, ".cs", _nameSpace, Language.CSharp, "C#", true, _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, false, true);
            new AddEdit(tables[1], tables, null, ".cs", _nameSpace, Language.CSharp, "C#", true, _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, true, false);

            // The last flag selects the unbound variant, which is written to its own script file.
            new AddRecordScript(_path + "\\Scripts\\" + MyConstants.WordAddRecordScriptDotJs, false, true, false);
            new AddRecordScript(_path + "\\Scripts\\" + MyConstants.WordUnboundAddRecordScriptDotJs, false, true, true);
            new GridViewAddRecordScript(_path + "\\Scripts\\" + MyConstants.WordGridViewAddRecordScriptDotJs, false, true);

            AssertScriptDefinesWhatThePageCalls("GridViewAddEdit_OrderDetails.aspx", MyConstants.WordGridViewAddRecordScriptDotJs, "editItem", "deleteItem", "InitializeAddEditRecord", "InitializeToolTip");
            AssertScriptDefinesWhatThePageCalls("AddEdit_Products.aspx", MyConstants.WordAddRecordScriptDotJs, "InitializeDatePicker", "InitializeValidation");
            AssertScriptDefinesWhatThePageCalls("Unbound_Products.aspx", MyConstants.WordUnboundAddRecordScriptDotJs, "InitializeDatePicker", "InitializeValidation");
            // The grid script finds the dialog by the id divAddEditRecord, so the page must hold a
            // div with that id.
            Assert.Contains("$(\"#divAddEditRecord\")", Read("Scripts\\" + MyConstants.WordGridViewAddRecordScriptDotJs));
            Assert.Contains("<div id=\"divAddEditRecord\"", Read("GridViewAddEdit_OrderDetails.aspx"));
        }

        [Fact]
        public void GeneratedCodeHtm_ListsEachForeignKeyProcedureUnderItsOwnName()
        {
            Tables tables = LoadTables("TABLE", "Products");

            new GeneratedCodeHtm(_path + "\\GeneratedCode.htm", "Sample Title", tables, null, Language.CSharp, _path, true, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45);

            // Each of the three CategoryID foreign-key procedures must be listed exactly once, in
            // this order.
            List<string> procedures = Matches(Read("GeneratedCode.htm"), "<li>(Products_\\w+ByCategoryID)</li>").ToList();
            Assert.Equal(new[] { "Products_GetRecordCountByCategoryID", "Products_SelectAllByCategoryID", "Products_SelectSkipAndTakeByCategoryID" }, procedures);
        }

        [Fact]
        public void PackagesConfig_ListsEachPackageOnce()
        {
            new PackagesConfigFile45(_path + "\\packages.config", true);

            List<string> ids = Matches(Read("packages.config"), "<package id=\"([^\"]+)\"").ToList();
            Assert.Contains("jQuery", ids);
            // A repeated package id would make the Distinct sequence shorter than the list, so the
            // two compare unequal.
            Assert.Equal(ids.Distinct(), ids);
        }

        /// <summary>
        /// The page loads the script, and every function its head script and buttons call is
        /// defined by the page itself or the script; expected names that it must call.
        /// </summary>
        private void AssertScriptDefinesWhatThePageCalls(string pageFile, string scriptFile, params string[] expectedCalls)
        {
            string page = Read(pageFile);
            string script = Read("Scripts\\" + scriptFile);
            // The page must load the script through Scripts.Render, using its path under
            // ~/Scripts/.
            Assert.Contains("Scripts.Render(\"~/Scripts/" + scriptFile + "\")", page);

            // Inline script blocks and OnClientClick handlers (without their javascript: prefix)
            // are joined with ";" into one text to scan.
            string pageScript = string.Join(";", Matches(page, "<script type=\"text/javascript\">([\\s\\S]*?)</script>").Concat(Matches(page, "OnClientClick=\"javascript:([^\"]*)\"")));
            // String literals are emptied first, so words in quotes such as "Save (draft)" are not
            // taken for calls.
            pageScript = Regex.Replace(pageScript, "\"[^\"]*\"|'[^']*'", "\"\"");
            // A call is an identifier followed by "(" that is not preceded by a dot, word
            // character or $. This skips method calls like obj.show( and jQuery's $(. The words
            // function and if also match, so they are removed.
            IEnumerable<string> calls = Matches(pageScript, "(?<![.\\w$])([A-Za-z_]\\w*)\\s*\\(").Except(new[] { "function", "if" });
            // A function counts as defined when it is declared with a named function statement in
            // the page or in the script file.
            IEnumerable<string> defined = Matches(pageScript + script, "function\\s+(\\w+)\\s*\\(");
            // First, every call must be defined; second, each expected name must actually be
            // called.
            Assert.Empty(calls.Except(defined));
            Assert.Empty(expectedCalls.Except(calls));
        }

        /// <summary>
        /// Writes every page kind for each table, as in the organized or flat layout, and skips
        /// tables made only of key columns.
        /// </summary>
        private void GeneratePages(Tables tables, DataTable referencedTables, bool isOrganized)
        {
            foreach (Table table in tables.Where(t => !t.IsContainsPrimaryAndForeignKeyColumnsOnly))
            {
                // Organized output goes to a subfolder named after the page kind. Otherwise
                // everything goes to _path, and creating that again does nothing.
                Func<string, string> folder = f => isOrganized ? _path + "\\" + f : _path;
                foreach (string f in new[] { "GridView", "GridViewAddEdit", "GridViewReadOnly", "GridViewMoreInfo", "GridViewTotals", "GridViewGrouping", "GridViewFilterBy", "AddEdit", "Detail", "Unbound", "GridViewInline", "GridViewSearch" })
                {
                    Directory.CreateDirectory(folder(f));
                }
                // Maps each grid type to its folder; Redirect goes to the plain GridView folder.
                foreach (KeyValuePair<GridViewType, string> grid in new Dictionary<GridViewType, string> { { GridViewType.Redirect, "GridView" }, { GridViewType.AddEdit, "GridViewAddEdit" }, { GridViewType.ReadOnly, "GridViewReadOnly" }, { GridViewType.MoreInfoOnly, "GridViewMoreInfo" }, { GridViewType.FilterBy, "GridViewFilterBy" }, { GridViewType.Totals, "GridViewTotals" }, { GridViewType.Inline, "GridViewInline" }, { GridViewType.Search, "GridViewSearch" } })
                {
                    // The totals grid is written only for tables with a money or decimal field.
                    if (grid.Key != GridViewType.Totals || table.IsContainsMoneyOrDecimalField)
                        new GridView(grid.Key, GridViewStyle.Slate, table, tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", folder(grid.Value), isOrganized, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);
                }
                // The grouping page goes to GridViewGrouping. AddEdit and Unbound use the same
                // generator and differ only in the next-to-last flag and the folder.
                new GridViewAccordion(GridViewStyle.Slate, table, tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", folder("GridViewGrouping"), _organizeWebForm, isOrganized, ApplicationType.ASPNET45);
                new AddEdit(table, tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", true, folder("AddEdit"), isOrganized, _organizeWebForm, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, false, false);
                new Detail(table, tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", folder("Detail"), GridViewStyle.Slate, isOrganized, _organizeWebForm, ApplicationType.ASPNET45, false);
                new AddEdit(table, tables, referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", true, folder("Unbound"), isOrganized, _organizeWebForm, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, true, false);
            }
        }

        private static IsCheckedWebForm AllChecked()
        {
            // All twelve page kinds are switched on, so DefaultHtm is asked to link each kind
            // GeneratePages can write.
            return new IsCheckedWebForm { GridViewRedirect = true, GridViewAddEdit = true, GridViewReadOnly = true, GridViewMoreInfo = true, GridViewFilterBy = true, GridViewTotals = true, GridViewGrouping = true, AddEdit = true, RecordDetails = true, Unbound = true, GridViewInline = true, GridViewSearch = true };
        }

        private Tables LoadTables(string tableType, params string[] names)
        {
            // Always loads for C#, with this instance's folder as the output path.
            return TestHelpers.LoadTables(tableType, Language.CSharp, _path, true, names);
        }

        private string Read(string file)
        {
            // File names are relative to _path and may include backslash subfolders.
            return File.ReadAllText(_path + "\\" + file);
        }

        private XmlDocument LoadXml(string file)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(Read(file));
            return document;
        }

        private static IEnumerable<string> Matches(string text, string pattern)
        {
            // Returns group 1 of each match, built into a list so the regex runs once; every
            // pattern passed here has one capture group.
            return Regex.Matches(text, pattern).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }
    }
}
