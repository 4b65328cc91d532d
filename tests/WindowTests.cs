/*
 * Tests the program's start-up and the handlers of its main window, Default. The constructor
 * resets the settings store before building a new window, and Dispose disposes the window and
 * resets the store again, so nothing one test saves reaches the next. Private controls and
 * handlers are reached by name through TestHelpers, using Get and Call. Answer runs a handler
 * while the helper replies to the boxes it opens and records their text in _boxes. The start-up
 * test runs the program as a separate mono process and closes its refusal window through X11 with
 * XWindow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AspxFormsGen45ProPlus;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's start, and the jobs of its window. The window's tests create the window
    /// themselves and call its handlers; they never run its Load, which runs the licence check.
    /// A timer answers the message boxes and dialogs a handler opens.
    /// </summary>
    [Collection("Window")]
    public class WindowTests : IDisposable
    {
        private const string _appTitle = "AspxFormsGen 4.5 Professional Plus";
        /// <summary>
        /// These flags find the window's private instance fields and methods by name.
        /// </summary>
        private const BindingFlags _nonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The settings class is not reachable from the tests, so it is found by its full name and
        /// its static Default property is read through reflection; this is the same store the
        /// window reads and writes.
        /// </summary>
        private readonly ApplicationSettingsBase _settings = (ApplicationSettingsBase)typeof(Default).Assembly
            .GetType("AspxFormsGen45ProPlus.Properties.Settings").GetProperty("Default").GetValue(null);
        private readonly Default _window;
        /// <summary>
        /// Each message box text that Answer reports is added here in the order the boxes appear,
        /// so _boxes[0] is the first box shown.
        /// </summary>
        private readonly List<string> _boxes = new List<string>();

        public WindowTests()
        {
            // Resetting happens before the window is built, so its controls start from the default
            // settings.
            _settings.Reset();
            _window = new Default();
        }

        public void Dispose()
        {
            _window.Dispose();
            _settings.Reset();
        }

        [Fact]
        public void Start_RefusesTheCopyThatIsNotActivatedAndEnds()
        {
            // The shell is not used because EnvironmentVariables can only be applied to a process
            // started with UseShellExecute set to false.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Default).Assembly.Location + "\"") { UseShellExecute = false };
            // MONO_IOMAP=all makes mono resolve file paths without regard to case or to backslash
            // and slash separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (Process program = Process.Start(start))
            {
                try
                {
                    // The refusal is the first window titled with the program's name; closing it ends the program.
                    Stopwatch waited = Stopwatch.StartNew();
                    // Polls every 250 ms for up to 60 seconds; Close returns false until a
                    // top-level window with exactly this title exists.
                    while (!XWindow.Close(_appTitle) && waited.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        System.Threading.Thread.Sleep(250);
                    }

                    Assert.True(program.WaitForExit(20000));
                    // After its window is closed the program must end within 20 seconds with exit
                    // code 1.
                    Assert.Equal(1, program.ExitCode);
                }
                finally
                {
                    // When an assertion fails first, the child process is killed so it does not
                    // outlive the test.
                    if (!program.HasExited)
                    {
                        program.Kill();
                    }
                }
            }
        }

        [Fact]
        public void Window_HasEveryControlOnItsSixTabsAndRestoresTheSettings()
        {
            ToolTip toolTip = Get<ToolTip>("toolTip1");
            // DeclaredOnly limits the check to controls declared on Default itself; each one must
            // belong to this form, and every PictureBox must carry a non-empty tooltip.
            foreach (FieldInfo field in typeof(Default).GetFields(_nonPublic | BindingFlags.DeclaredOnly).Where(f => typeof(Control).IsAssignableFrom(f.FieldType)))
            {
                Control control = (Control)field.GetValue(_window);
                Assert.Same(_window, control.FindForm());
                if (control is PictureBox)
                {
                    Assert.NotEmpty(toolTip.GetToolTip(control));
                }
            }
            TabControl tabs = Get<TabControl>("TabControl1");
            Assert.Equal(new[] { "TabSelectedTables", "TabSelectedViews", "TabDatabase", "TabGeneratedCode", "TabUISettings", "TabAppSettings" },
                tabs.TabPages.Cast<TabPage>().Select(t => t.Name));

            // The store was just reset, so the values restored here are the defaults, starting on
            // tab 2, TabDatabase.
            Call("GetSavedApplicationSettings");

            Assert.Equal(2, tabs.SelectedIndex);
            Assert.Equal("localhost", Get<TextBox>("TxtServer").Text);
            Assert.Equal("C#", Get<ComboBox>("CbxLanguage").SelectedItem);
            Assert.Equal("Professional", Get<ComboBox>("CbxGridViewTheme").SelectedItem);
            Assert.Equal(13, Get<ComboBox>("CbxJQueryUITheme").SelectedIndex);
        }

        [Fact]
        public void About_ShowsTheProductAndItsVersion()
        {
            // The About button opens one box, which is answered OK; Single fails if there is none
            // or more than one.
            Answer(() => Call("BtnAbout_Click"), DialogResult.OK);

            Assert.Contains("Product: " + _appTitle, _boxes.Single());
            // The expected version text must match exactly, including the space after "4.5.".
            Assert.Contains("Version: 4.5. 1, ProfessionalPlus", _boxes.Single());
        }

        [Fact]
        public void CheckForUpdates_RemovesTheSerialFileOfAnUnlicensedCopy()
        {
            string serialFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SerialNumber.txt");
            // These serial and activation values do not activate the copy, so the handler treats
            // it as unlicensed.
            File.WriteAllLines(serialFile, new[] { "serial number: 1111-2222", "activation code: 3333" });
            try
            {
                // The unlicensed message is followed by the licence check, whose refusal ends the
                // program; the run is stopped at that refusal so that the test runner goes on.
                Assert.Throws<TargetInvocationException>(() => Answer(() => Call("BtnCheckForUpdates_Click"), DialogResult.OK, "is not activated"));

                Assert.False(File.Exists(serialFile));
                Assert.Contains("may be unlicensed", _boxes[0]);
                Assert.Contains("is not activated", _boxes[1]);
            }
            finally
            {
                // This runs even if an assertion fails; File.Delete does not throw when the
                // handler has already removed the file.
                File.Delete(serialFile);
            }
        }

        [Fact]
        public void CheckForUpdates_DownloadThatFails_SaysSoAndStartsNothing()
        {
            string download = Path.Combine(Path.GetTempPath(), "WindowTests" + Guid.NewGuid().ToString("N") + ".exe");
            // Points the private download path at a unique temporary name that is never created.
            typeof(Default).GetField("_softwareDownloadDirectoryAndName", _nonPublic).SetValue(_window, download);
            MethodInfo completed = typeof(Default).GetMethod("SoftwareDownloadCompleted", _nonPublic);

            // Calls the completion handler directly with a WebException in the event arguments, as
            // a failed WebClient download reports it, so no network is used; the download is not
            // marked as cancelled.
            Answer(() => completed.Invoke(_window, new object[] { new WebClient(), new AsyncCompletedEventArgs(new WebException("The remote server returned an error: (404) Not Found."), false, null) }), DialogResult.OK);

            // The expected text is matched exactly as the program writes it.
            Assert.Contains("An error occured while download the software update.", _boxes.Single());
        }

        [Fact]
        public void RestoreAllSettings_PutsTheDefaultsBackAndForgetsThePassword()
        {
            Get<TextBox>("TxtServer").Text = "db-host";
            Get<TextBox>("TxtPassword").Text = "secret";

            // Answering Yes to the confirmation lets the restore go ahead.
            Answer(() => Call("BtnRestoreAllSettings_Click"), DialogResult.Yes);

            Assert.Contains("restore all settings", _boxes.Single());
            Assert.Equal("localhost", Get<TextBox>("TxtServer").Text);
            Assert.Equal("", Get<TextBox>("TxtPassword").Text);
        }

        [Fact]
        public void Close_SavesTheSettingsThatTheNextWindowRestores()
        {
            // Shows the window without running Load, so the close handler works on a visible
            // window that skips the licence check.
            ShowWithoutLoad();
            Get<TextBox>("TxtServer").Text = "db-host";

            Call("BtnClose_Click");
            // Reload reads the store back from what was saved, so the next window sees the saved
            // values, not ones only held in memory.
            _settings.Reload();

            // A second window restores from the saved store and is disposed here; _window is
            // disposed in Dispose.
            using (Default next = new Default())
            {
                Call("GetSavedApplicationSettings", next);
                Assert.Equal("db-host", Get<TextBox>("TxtServer", next).Text);
            }
        }

        [Fact]
        public void Close_KeepsThePrefixesOfTheModeItDidNotSave()
        {
            // As at a first start: no user.config yet (Mono's settings provider names its path), and
            // organise ticked, the default.
            File.Delete((string)Type.GetType("System.Configuration.CustomizableFileSettingsProvider, System")
                .GetProperty("UserLocalFullPath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            // Reloading after the file is deleted gives the in-memory store the defaults of a
            // first start.
            _settings.Reload();
            ShowWithoutLoad();

            Call("BtnClose_Click");
            _settings.Reload();

            using (Default next = new Default())
            {
                Call("GetSavedApplicationSettings", next);
                // Unticking organise after the restore must switch the redirect box to the prefix
                // for the other mode, "GridView_", which Close must not have overwritten.
                Get<CheckBox>("CbxOrganizeWebForms", next).Checked = false;
                Assert.Equal("GridView_", Get<TextBox>("TxtGridViewRedirect", next).Text);
            }
        }

        [Fact]
        public void Close_WithRememberPasswordUnticked_ForgetsThePasswordSavedBefore()
        {
            ShowWithoutLoad();
            Get<TextBox>("TxtPassword").Text = "secret";
            CheckBox remember = Get<CheckBox>("CbxRememberPassword");
            remember.Checked = true;
            // Saved with the password remembered, as a run of Generate Code saves it.
            Call("RememberSettings");
            remember.Checked = false;

            Call("BtnClose_Click");
            _settings.Reload();

            // Although the box still held the password, closing with remember unticked saves an
            // empty password.
            Assert.Equal("", _settings["Password"]);
        }

        [Fact]
        public void RememberPassword_ShowsThePasswordOnlyWhileChecked()
        {
            CheckBox remember = Get<CheckBox>("CbxRememberPassword");

            remember.Checked = true;
            // '\0' means the box shows the text unmasked.
            Assert.Equal('\0', Get<TextBox>("TxtPassword").PasswordChar);
            remember.Checked = false;
            Assert.Equal('*', Get<TextBox>("TxtPassword").PasswordChar);
        }

        [Fact]
        public void BrowseButtons_PutTheChosenFolderWithABackslashInTheirBoxes()
        {
            foreach (string name in new[] { "CodeDirectory", "AppDirectory" })
            {
                // For each Browse button, the callback selects the "/" node under the first top
                // node of the folder dialog and clicks its OK button.
                TestHelpers.Answer(() => Call("BtnBrowse" + name + "_Click"), dialog =>
                {
                    TreeView folders = dialog.Controls.OfType<TreeView>().Single();
                    folders.SelectedNode = folders.Nodes[0].Nodes.Cast<TreeNode>().Single(n => "/".Equals(n.Tag));
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
            }

            // The chosen folder "/" gets a backslash added to it, which gives "/\".
            Assert.Equal("/\\", Get<TextBox>("TxtDirectory").Text);
            Assert.Equal("/\\", Get<TextBox>("TxtAppFilesDirectory").Text);
        }

        [Fact]
        public void Tabs_MoveTheFocusToTheirFirstBox()
        {
            ShowWithoutLoad();
            TabControl tabs = Get<TabControl>("TabControl1");

            // Maps each tab index to the box that must have focus after it is selected; tabs 0 and
            // 1 are not checked.
            foreach (KeyValuePair<int, string> tab in new Dictionary<int, string> { { 2, "TxtServer" }, { 3, "TxtWebsiteName" }, { 4, "TxtGridViewRedirect" }, { 5, "TxtAppFilesDirectory" } })
            {
                tabs.SelectedIndex = tab.Key;
                // DoEvents lets the tab change and its focus move be processed before Focused is
                // read.
                Application.DoEvents();
                Assert.True(Get<TextBox>(tab.Value).Focused, tab.Value);
            }
        }

        private T Get<T>(string field, Default window = null)
        {
            // With no window given, the test's own _window is used.
            return TestHelpers.Get<T>(window ?? _window, field);
        }

        private void Call(string method, Default window = null)
        {
            TestHelpers.Call(window ?? _window, method);
        }

        /// <summary>
        /// Shows the window without its Load handler, which runs the licence check.
        /// </summary>
        private void ShowWithoutLoad()
        {
            // A delegate built from the same target and method equals the one attached to Load, so
            // -= removes it; otherwise Show would raise Load and run the licence check.
            _window.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), _window, typeof(Default).GetMethod("Default_Load", _nonPublic));
            _window.Show();
            // Processes the messages queued by showing the window, so its controls are created and
            // visible before the test uses them.
            Application.DoEvents();
        }

        private void Answer(Action act, DialogResult answer, string stopAt = null)
        {
            TestHelpers.Answer(act, answer, _boxes, stopAt);
        }

        /// <summary>
        /// Closes another program's window as a window manager's close button does (Xlib).
        /// </summary>
        private static class XWindow
        {
            [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
            [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
            [DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
            [DllImport("libX11.so.6")] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
            [DllImport("libX11.so.6")] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
            [DllImport("libX11.so.6")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
            /// <summary>
            /// The event is passed as 24 longs, the size of Xlib's XEvent union, with each field of
            /// the client message taking one slot on a 64-bit system.
            /// </summary>
            [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);

            public static bool Close(string title)
            {
                // A null display name makes Xlib open the display named by the DISPLAY environment
                // variable.
                IntPtr display = XOpenDisplay(IntPtr.Zero), root, parent, children, name;
                int count;
                try
                {
                    // Only the direct children of the root window are searched; children points to
                    // an array of count window ids.
                    XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
                    for (int i = 0; i < count; i++)
                    {
                        // Each window id is read at its own offset, one pointer size apart.
                        IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                        // XFetchName returns 0 when a window has no name, so unnamed windows are
                        // skipped like ones with another title.
                        if (XFetchName(display, window, out name) == 0 || Marshal.PtrToStringAnsi(name) != title)
                        {
                            continue;
                        }
                        // A ClientMessage (33) of WM_PROTOCOLS, format 32, carrying WM_DELETE_WINDOW.
                        long[] message = new long[24];
                        message[0] = 33;
                        // The slots follow the client message layout: type, serial, send_event,
                        // display, then the window, the message type, the format and the first
                        // data long.
                        message[4] = (long)window;
                        message[5] = (long)XInternAtom(display, "WM_PROTOCOLS", false);
                        message[6] = 32;
                        message[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", false);
                        // With an empty event mask, the event is sent to the client that created
                        // the target window.
                        XSendEvent(display, window, false, IntPtr.Zero, message);
                        // Returns true after the first matching window, whether or not the program
                        // acts on the close.
                        return true;
                    }
                    return false;
                }
                finally
                {
                    // The display is opened and closed on each call, so every 250 ms poll opens a
                    // new connection.
                    XCloseDisplay(display);
                }
            }
        }
    }
}
