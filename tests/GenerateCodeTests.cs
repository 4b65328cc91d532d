/*
 * Drives the generator window end to end through reflection. The constructor resets the saved
 * settings, builds the window, restores settings through its private method, and fills in the
 * connection, namespace and folder boxes. Each test then sets radio buttons, lists or boxes for
 * its case and calls Generate, which clicks the button, pumps messages until the BackgroundWorker
 * stops, and records every message box text in _boxes. Tests check the single message, the pages
 * linked from Default.htm and the code files named in GeneratedCode.htm, and build App_Code
 * through a project file. Database objects a test creates are dropped in finally blocks. The
 * Window collection keeps these tests from running alongside others in that collection, because
 * the settings are process-wide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AspxFormsGen45ProPlus;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The window's main job, Generate Code, run whole through the window's own handlers as a new
    /// user runs it, for the sample database served by the SQL Server stand-in. The window is
    /// created behind the licence check (its Load is never run) with the saved settings restored,
    /// and a timer answers the message boxes.
    /// </summary>
    [Collection("Window")]
    public class GenerateCodeTests : IDisposable
    {
        /// <summary>
        /// The settings class is reached through the window's assembly and its static Default
        /// property. It is reset here and in Dispose, so one test's saved choices never reach the
        /// next.
        /// </summary>
        private readonly ApplicationSettingsBase _settings = (ApplicationSettingsBase)typeof(Default).Assembly
            .GetType("AspxFormsGen45ProPlus.Properties.Settings").GetProperty("Default").GetValue(null);
        private readonly Default _window;
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "GenerateCodeTests" + Guid.NewGuid().ToString("N"));
        private readonly string _site;
        private readonly List<string> _boxes = new List<string>();

        public GenerateCodeTests()
        {
            _settings.Reset();
            _window = new Default();
            // Runs after Reset, so the controls start from the default settings instead of values
            // an earlier run saved.
            TestHelpers.Call(_window, "GetSavedApplicationSettings");

            _site = Path.Combine(_directory, "Site");
            // The App Files folder the site's scripts and images are copied from.
            string appFiles = Path.Combine(_directory, "AppFiles");
            Directory.CreateDirectory(Path.Combine(appFiles, "Images"));
            // An empty file under Images gives the copy a subfolder and a file to carry into the
            // site.
            File.WriteAllText(Path.Combine(appFiles, "Images", "ArrowUp.png"), "");

            Get<TextBox>("TxtServer").Text = "127.0.0.1";
            Get<TextBox>("TxtDatabase").Text = "SampleDb";
            Get<TextBox>("TxtUserName").Text = "codegen";
            Get<TextBox>("TxtPassword").Text = "codegen";
            Get<TextBox>("TxtNamespace").Text = "SampleSite";
            // The trailing separator matters, because the expected messages read _directory +
            // "\\Site", that is, this text followed by the website name.
            Get<TextBox>("TxtDirectory").Text = _directory + "\\";
            Get<TextBox>("TxtWebsiteName").Text = "Site";
            Get<TextBox>("TxtAppFilesDirectory").Text = appFiles;
        }

        public void Dispose()
        {
            _window.Dispose();
            _settings.Reset();
            Directory.Delete(_directory, true);
        }

        [Fact]
        public void AllTablesInCSharpWithStoredProcedures_OrganisedInFolders()
        {
            // Eight hex characters of a fresh GUID make this run's procedure names unique in the
            // shared database. That lets the regex below pick them out and the finally block drop
            // exactly them.
            string prefix = "gc" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_";
            Get<RadioButton>("RbtnSpPrefix").Checked = true;
            Get<TextBox>("TxtSpPrefix").Text = prefix;

            Generate();

            // Single also requires that exactly one message box appeared during the whole run.
            Assert.Equal("Web Forms, Business Layer, and Data Layer code for all tables have been generated in " + _directory + "\\Site", _boxes.Single());
            string[] pages = AssertListedFilesExist(".cs");
            // With web forms organised into folders, the first path segment of each linked page is
            // its folder, and twelve distinct folders are expected.
            Assert.Equal(new[] { "AddEdit", "Detail", "GridView", "GridViewAddEdit", "GridViewFilterBy", "GridViewGrouping", "GridViewInline", "GridViewMoreInfo", "GridViewReadOnly", "GridViewSearch", "GridViewTotals", "Unbound" },
                pages.Select(p => p.Split('/')[0]).Distinct().OrderBy(f => f));
            AssertAppCodeBuilds(".csproj");

            // Every procedure the data layer calls is in the database.
            string[] procedures = Directory.GetFiles(Path.Combine(_site, "App_Code", "DataLayerBase"))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"(" + prefix + "\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value)).Distinct().ToArray();
            // A known name must be among them, so an empty list can't pass the check below
            // vacuously.
            Assert.Contains(prefix + "Products_SelectAll", procedures);
            try
            {
                // The query returns the name only when a procedure with it exists, so any missing
                // procedure makes the comparison fail.
                Assert.All(procedures, p => Assert.Equal(p, TestHelpers.Execute("SELECT name FROM sys.procedures WHERE name = @name", p)));
            }
            finally
            {
                // The drops run even when an assertion failed. The OBJECT_ID check with type 'P'
                // skips names that were never created.
                foreach (string procedure in procedures)
                {
                    TestHelpers.Execute("IF OBJECT_ID(N'[dbo].[" + procedure + "]', N'P') IS NOT NULL DROP PROCEDURE [dbo].[" + procedure + "]");
                }
            }
        }

        [Fact]
        public void AllTablesInVBWithDynamicSql_NamedByPrefixes()
        {
            // Index 1 is the language whose .vb files and project are checked below.
            Get<ComboBox>("CbxLanguage").SelectedIndex = 1;
            Get<RadioButton>("RbtnUseDyanmicSql").Checked = true;
            // Without folders, pages sit at the site root, named by a kind prefix and an
            // underscore.
            Get<CheckBox>("CbxOrganizeWebForms").Checked = false;

            Generate();

            Assert.Equal("Web Forms, Business Layer, and Data Layer code for all tables have been generated in " + _directory + "\\Site", _boxes.Single());
            string[] pages = AssertListedFilesExist(".vb");
            // Taking each name up to and including its first '_' gives its kind, e.g. AddEdit_
            // from AddEdit_Products.aspx. A name with no underscore yields "", which counts as one
            // more kind.
            Assert.Equal(12, pages.Select(p => p.Substring(0, p.IndexOf('_') + 1)).Distinct().Count());
            Assert.All(pages, p => Assert.DoesNotContain("/", p));
            // The VB code-behind handles the buttons' clicks itself (Handles), so the page must not
            // name the handler too, or each click would run it twice.
            Assert.DoesNotContain("OnClick=\"BtnAddRecord_Click\"", File.ReadAllText(Path.Combine(_site, "AddEdit_Products.aspx")));
            // The VB site's web.config must also reference System.Data.Linq.
            Assert.Contains("System.Data.Linq", File.ReadAllText(Path.Combine(_site, "web.config")));
            AssertAppCodeBuilds(".vbproj");
        }

        [Fact]
        public void SelectedTables_WritesTheTickedTablesOnly()
        {
            Get<RadioButton>("RbtnGenerateFromSelectedTables").Checked = true;
            Call("BtnLoadTables_Click");
            CheckedListBox tables = Get<CheckedListBox>("ClbxTables");
            // Items are lower-case owner.name strings. IndexOf gives -1 for a name not listed, and
            // SetItemChecked then throws.
            tables.SetItemChecked(tables.Items.IndexOf("dbo.categories"), true);
            tables.SetItemChecked(tables.Items.IndexOf("dbo.products"), true);

            Generate();

            Assert.Equal("Web Forms, Business Layer, and Data Layer code for selected tables have been generated in " + _directory + "\\Site", _boxes.Single());
            AssertListedFilesExist(".cs");
            // Default.htm has one h3 heading per generated table, in the order written, and only
            // the two ticked tables appear.
            Assert.Equal(new[] { "Categories", "Products" }, Regex.Matches(File.ReadAllText(Path.Combine(_site, "Default.htm")), "<h3>(\\w+)</h3>").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void SelectedTables_ThatCannotBeGenerated_SayWhyAndGiveTheWindowBack()
        {
            Get<RadioButton>("RbtnGenerateFromSelectedTables").Checked = true;

            // Generate before the tables were loaded into the list.
            TestHelpers.Answer(() => Call("BtnGenerateCode_Click"), DialogResult.OK, _boxes);

            Assert.StartsWith("No tables were found!", _boxes.Single());
            // After the failure the window is enabled again, so the user can fix the input and
            // retry.
            Assert.True(Get<TabControl>("TabControl1").Enabled);
            Assert.True(Get<Button>("BtnGenerateCode").Enabled);

            // A table ticked in the list that has been dropped from the database since: the run
            // stops at its lookup, short of the bar's end.
            _boxes.Clear();
            Call("BtnLoadTables_Click");
            // Added already ticked, as if loaded before the table was dropped.
            Get<CheckedListBox>("ClbxTables").Items.Add("dbo.droppedtable", true);

            // A non-null action turns off Generate's check that the run reached the progress bar's
            // maximum, since this run stops short.
            Generate(progress => { });

            Assert.StartsWith("An error occured while generating code", _boxes.Single());
            Assert.True(Get<TabControl>("TabControl1").Enabled);
        }

        [Fact]
        public void AllViews_NamesTheErrorLogOfAViewThatCannotBeRead()
        {
            Get<RadioButton>("RbtnGenerateFromAllViews").Checked = true;
            // Any view left by an earlier aborted run is dropped first, so the CREATE can't fail;
            // reading the new view raises divide-by-zero.
            TestHelpers.Execute("DROP VIEW IF EXISTS [dbo].[BrokenView]");
            TestHelpers.Execute("CREATE VIEW [dbo].[BrokenView] AS SELECT 1 / 0 AS [Ratio], 1 AS [Number]");
            try
            {
                Generate();
            }
            finally
            {
                TestHelpers.Execute("DROP VIEW IF EXISTS [dbo].[BrokenView]");
            }

            // The message adds a sentence naming ErrorLog.txt, joined with two spaces, after the
            // usual completion text.
            Assert.Equal("Web Forms, Business Layer, and Data Layer code for all views have been generated in " + _directory + "\\Site" +
                "  Some errors were encountered during code generation.  Please look at the " + _directory + "\\Site\\ErrorLog.txt file", _boxes.Single());
            Assert.True(File.Exists(Path.Combine(_site, "ErrorLog.txt")));
            // The view that can't be read still gets its read-only page. The links are sorted
            // because their order isn't checked.
            Assert.Equal(new[] { "GridViewReadOnly/BrokenViewWeb.aspx", "GridViewReadOnly/EmployeesViewWeb.aspx", "GridViewReadOnly/ProductsViewWeb.aspx" }, AssertListedFilesExist(".cs").OrderBy(p => p));
            AssertAppCodeBuilds(".csproj");
        }

        [Fact]
        public void SelectedViews_WritesAReadOnlyGridForTheTickedView()
        {
            Get<RadioButton>("RbtnGenerateFromSelectedViews").Checked = true;
            Call("BtnLoadViews_Click");
            CheckedListBox views = Get<CheckedListBox>("ClbxViews");
            views.SetItemChecked(views.Items.IndexOf("dbo.productsview"), true);

            Generate();

            Assert.Equal("Web Forms, Business Layer, and Data Layer code for selected views have been generated in " + _directory + "\\Site", _boxes.Single());
            // A single ticked view yields exactly one page, in the read-only grid folder.
            Assert.Equal(new[] { "GridViewReadOnly/ProductsViewWeb.aspx" }, AssertListedFilesExist(".cs"));
        }

        [Fact]
        public void Cancel_StopsBetweenTables()
        {
            // The user presses Cancel while the first table's code is being written: steps 1 to 7
            // load the seven tables, step 8 starts the first one's code.
            Generate(progress =>
            {
                // The click runs on the worker's thread, before the window handles step 8, so the
                // cancel request is set while the first table is being written.
                if (progress == 8)
                    Call("BtnCancel_Click");
            });

            Assert.Equal("Code generation was cancelled.", _boxes.Single());
            string[] written = Directory.GetFiles(Path.Combine(_site, "App_Code"), "*.cs", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray();
            // Categories was written before the cancel took effect; Products, the next table, was
            // not. Default.htm, written after all tables, is missing.
            Assert.Contains("CategoriesDataLayerBase.cs", written);
            Assert.DoesNotContain("ProductsDataLayerBase.cs", written);
            Assert.False(File.Exists(Path.Combine(_site, "Default.htm")));
        }

        [Fact]
        public void LoadTablesAndViews_ListOwnerAndNameAndClearUnticksThem()
        {
            CheckedListBox tables = Get<CheckedListBox>("ClbxTables");
            CheckedListBox views = Get<CheckedListBox>("ClbxViews");
            Get<RadioButton>("RbtnGenerateFromSelectedTables").Checked = true;
            Call("BtnLoadTables_Click");
            // The first two tables and the first view are ticked before the clear buttons run, so
            // each clear has something to untick.
            tables.SetItemChecked(0, true);
            tables.SetItemChecked(1, true);
            Get<RadioButton>("RbtnGenerateFromSelectedViews").Checked = true;
            Call("BtnLoadViews_Click");
            views.SetItemChecked(0, true);

            Call("BtnClearSelectedTables_Click");
            Call("BtnClearSelectedViews_Click");

            // Sorted, because the load order isn't part of the check; the clear leaves every name
            // in both lists.
            Assert.Equal(new[] { "dbo.categories", "dbo.employees", "dbo.orderdetails", "dbo.orders", "dbo.preferredsuppliers", "dbo.products", "dbo.suppliers" }, tables.Items.Cast<string>().OrderBy(t => t));
            Assert.Equal(new[] { "dbo.employeesview", "dbo.productsview" }, views.Items.Cast<string>().OrderBy(v => v));
            Assert.Empty(tables.CheckedItems);
            Assert.Empty(views.CheckedItems);
            // With nothing ticked in selected-tables mode, Generate Code stays disabled.
            Assert.False(Get<Button>("BtnGenerateCode").Enabled);
        }

        [Fact]
        public void LoadTables_WithARequiredFieldBlank_ShowsWhatIsMissingAndLoadsNothing()
        {
            Get<RadioButton>("RbtnGenerateFromSelectedTables").Checked = true;
            // Leaving only the password blank makes the message end with the single line about it.
            Get<TextBox>("TxtPassword").Text = "";

            TestHelpers.Answer(() => Call("BtnLoadTables_Click"), DialogResult.OK, _boxes);

            Assert.StartsWith("At least one required field is blank.", _boxes.Single());
            Assert.EndsWith(Environment.NewLine + "- Password is required.", _boxes.Single());
            // Nothing is loaded into the list when validation fails.
            Assert.Empty(Get<CheckedListBox>("ClbxTables").Items);
        }

        /// <summary>
        /// Clicks Generate Code and waits, pumping the window's messages, until the worker has
        /// finished and its completion message has been answered; onProgress sees each step the
        /// worker reports, on the worker's thread, before the window does. A run left alone ends
        /// with its step count at the progress bar's maximum.
        /// </summary>
        private void Generate(Action<int> onProgress = null)
        {
            BackgroundWorker worker = Get<BackgroundWorker>("BackgroundWorker1");
            int progressAtEnd = 0;
            // Installed before the click, because the worker captures the current context when it
            // starts. Its progress and completion callbacks then pass through WindowContext.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowContext(onProgress ?? (p => { })));
            try
            {
                TestHelpers.Answer(() =>
                {
                    Call("BtnGenerateCode_Click");
                    // DoEvents runs the callbacks posted to this thread. The sleep keeps the loop
                    // from spinning at full speed while the worker runs.
                    while (worker.IsBusy)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                }, box =>
                {
                    _boxes.Add(TestHelpers.MessageText(box));
                    // The step counter is read when the completion box appears, after every
                    // progress step has been handled. The box is then closed with OK.
                    progressAtEnd = Get<int>("_progressCtr");
                    box.DialogResult = DialogResult.OK;
                });
            }
            finally
            {
                // Restored in finally so code that runs later on this thread doesn't keep the test
                // context.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Only runs left alone are held to the maximum; runs observed through onProgress may
            // stop early.
            if (onProgress == null)
            {
                Assert.Equal(Get<ProgressBar>("progressBar").Maximum, progressAtEnd);
            }
        }

        /// <summary>
        /// The pages Default.htm links to and the code files GeneratedCode.htm names exist, with
        /// each page's code-behind; returns the pages.
        /// </summary>
        private string[] AssertListedFilesExist(string fileExtension)
        {
            // The capture stops at a quote or '?', which drops query strings. Each page must exist
            // together with its code-behind, the page name plus the extension.
            string[] pages = Regex.Matches(File.ReadAllText(Path.Combine(_site, "Default.htm")), "<a href=\"([^\"?]+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.NotEmpty(pages);
            Assert.All(pages, p => Assert.True(File.Exists(Path.Combine(_site, p)) && File.Exists(Path.Combine(_site, p + fileExtension)), p));

            string[] files = Regex.Matches(File.ReadAllText(Path.Combine(_site, "GeneratedCode.htm")), "<li>([^<]+" + fileExtension + ")</li>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            string[] written = Directory.GetFiles(Path.Combine(_site, "App_Code"), "*" + fileExtension, SearchOption.AllDirectories).Select(Path.GetFileName).ToArray();
            Assert.NotEmpty(files);
            // Every code file listed must have been written somewhere under App_Code; extra
            // written files are allowed, as Except checks one way only.
            Assert.Empty(files.Except(written));
            return pages;
        }

        private void AssertAppCodeBuilds(string projectExtension)
        {
            int exitCode;
            string output = TestHelpers.BuildAppCode(Path.Combine(_site, "App_Code"), projectExtension, out exitCode);
            // A nonzero exit code fails the test, and the build output is shown as the message.
            Assert.True(exitCode == 0, output);
        }

        private T Get<T>(string field)
        {
            return TestHelpers.Get<T>(_window, field);
        }

        private void Call(string method)
        {
            TestHelpers.Call(_window, method);
        }

        /// <summary>
        /// The window's thread's context, as Application.Run installs it, that first shows each
        /// progress step the worker reports to onProgress.
        /// </summary>
        private class WindowContext : SynchronizationContext
        {
            /// <summary>
            /// The inner context does the real marshalling onto this thread's message queue, which
            /// Generate's DoEvents loop drains.
            /// </summary>
            private readonly WindowsFormsSynchronizationContext _window = new WindowsFormsSynchronizationContext();
            private readonly Action<int> _onProgress;

            public WindowContext(Action<int> onProgress)
            {
                _onProgress = onProgress;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Only progress reports are observed. The callback runs before the post is queued,
                // on the reporting thread, and every post, completion included, is passed on
                // unchanged.
                ProgressChangedEventArgs progress = state as ProgressChangedEventArgs;
                if (progress != null)
                    _onProgress(progress.ProgressPercentage);
                _window.Post(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                // Synchronous calls are forwarded without being observed.
                _window.Send(d, state);
            }
        }
    }
}
