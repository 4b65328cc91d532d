using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AspxFormsGen45ProPlus;
using CodeGenAPI45;
using CodeGenAPI45.Enum;

namespace Tests
{
    /// <summary>
    /// What more than one test file needs: the window's fields and handlers, answers to the message
    /// boxes a handler opens, the sample database, and building a generated App_Code folder.
    /// </summary>
    internal static class TestHelpers
    {
        internal const string ConnectionString = "Data Source=127.0.0.1;Initial Catalog=SampleDb;User ID=codegen;Password=codegen";
        private const BindingFlags _nonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        internal static T Get<T>(Default window, string field)
        {
            return (T)typeof(Default).GetField(field, _nonPublic).GetValue(window);
        }

        /// <summary>
        /// Calls a method of the window; a handler gets the window as its sender.
        /// </summary>
        internal static void Call(Default window, string method)
        {
            MethodInfo info = typeof(Default).GetMethod(method, _nonPublic);
            info.Invoke(window, info.GetParameters().Length == 0 ? null : new object[] { window, EventArgs.Empty });
        }

        /// <summary>
        /// Runs act while a timer gives each message box it opens the answer; the boxes' texts go to
        /// boxes. A box whose text holds stopAt is not answered: the timer throws instead, which
        /// ends the box and act.
        /// </summary>
        internal static void Answer(Action act, DialogResult answer, List<string> boxes, string stopAt = null)
        {
            Answer(act, box =>
            {
                string text = MessageText(box);
                boxes.Add(text);
                if (stopAt != null && text.Contains(stopAt))
                {
                    throw new OperationCanceledException(text);
                }
                box.DialogResult = answer;
            });
        }

        internal static void Answer(Action act, Action<Form> respond)
        {
            List<Form> answered = new List<Form>();
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !answered.Contains(f));
                    if (modal != null)
                    {
                        answered.Add(modal);
                        respond(modal);
                    }
                };
                timer.Start();
                try
                {
                    act();
                }
                finally
                {
                    timer.Stop();
                    answered.ForEach(f => f.Dispose());
                }
            }
        }

        internal static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", _nonPublic).GetValue(box);
        }

        /// <summary>
        /// Reads a table or view of the sample database as the window does: from its sp_tables row.
        /// </summary>
        internal static Table LoadTable(string tableType, string name, Language language, string directory, bool isJQueryValidation = false)
        {
            DataSet dataSet = new Dbase(ConnectionString).GetDataSet("EXEC sp_tables @table_type = \"'" + tableType + "'\"", false);
            DataRow dataRow = dataSet.Tables[0].Select("TABLE_NAME = '" + name + "'").Single();
            return new Table(dataRow, ConnectionString, TargetFramework.DotNetFramework4, language, directory, isJQueryValidation);
        }

        /// <summary>
        /// The folders and prefixes of the window's default web form names.
        /// </summary>
        internal static OrganizeWebForm OrganizeWebForm()
        {
            return new OrganizeWebForm
            {
                FolderForCheckedWebFormGridView = "GridView", FolderForCheckedWebFormGridViewAddEdit = "GridViewAddEdit", FolderForCheckedWebFormGridViewReadOnly = "GridViewReadOnly",
                FolderForCheckedWebFormGridViewMoreInfo = "GridViewMoreInfo", FolderForCheckedWebFormGridViewTotals = "GridViewTotals", FolderForCheckedWebFormGridViewGrouping = "GridViewGrouping",
                FolderForCheckedWebFormGridViewFilterBy = "GridViewFilterBy", FolderForCheckedWebFormAddEdit = "AddEdit", FolderForCheckedWebFormRecordDetails = "Detail",
                FolderForCheckedWebFormUnbound = "Unbound", FolderForCheckedWebFormGridViewInline = "GridViewInline", FolderForCheckedWebFormGridViewSearch = "GridViewSearch",
                PrefixForCheckedWebFormGridView = "GridView_", PrefixForCheckedWebFormGridViewAddEdit = "GridViewAddEdit_", PrefixForCheckedWebFormGridViewReadOnly = "GridViewReadOnly_",
                PrefixForCheckedWebFormGridViewMoreInfo = "GridViewMoreInfo_", PrefixForCheckedWebFormGridViewTotals = "GridViewTotals_", PrefixForCheckedWebFormGridViewGrouping = "GridViewGrouping_",
                PrefixForCheckedWebFormGridViewFilterBy = "GridViewFilterBy_", PrefixForCheckedWebFormAddEdit = "AddEdit_", PrefixForCheckedWebFormRecordDetails = "Detail_",
                PrefixForCheckedWebFormUnbound = "Unbound_", PrefixForCheckedWebFormGridViewInline = "GridViewInline_", PrefixForCheckedWebFormGridViewSearch = "GridViewSearch_"
            };
        }

        /// <summary>
        /// Reads several tables or views of the sample database, in the order named.
        /// </summary>
        internal static Tables LoadTables(string tableType, Language language, string directory, bool isJQueryValidation, params string[] names)
        {
            Tables tables = new Tables();
            foreach (string name in names)
            {
                tables.Add(LoadTable(tableType, name, language, directory, isJQueryValidation));
            }
            return tables;
        }

        /// <summary>
        /// Runs sql on the sample database, with name as @name, and returns the first value.
        /// </summary>
        internal static object Execute(string sql, string name = null)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                if (name != null)
                    command.Parameters.AddWithValue("@name", name);

                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Builds the code files under folder as an ASP.NET 4.5 site compiles its App_Code: one
        /// assembly, in the language of projectExtension (".csproj" or ".vbproj"), over the site's
        /// references. BundleConfig is left out: it needs the bundling package that a site's
        /// packages.config brings into its bin, which NuGet does not serve here. Returns the
        /// build's output; exitCode is 0 when it compiled.
        /// </summary>
        internal static string BuildAppCode(string folder, string projectExtension, out int exitCode)
        {
            string project = Path.Combine(folder, "AppCode" + projectExtension);
            File.WriteAllText(project, "<Project Sdk=\"Microsoft.NET.Sdk\"><PropertyGroup><TargetFramework>net48</TargetFramework><RootNamespace></RootNamespace><OptionStrict>Off</OptionStrict></PropertyGroup>"
                + "<ItemGroup><PackageReference Include=\"Microsoft.NETFramework.ReferenceAssemblies.net48\" Version=\"1.0.3\" PrivateAssets=\"all\" /><Compile Remove=\"BundleConfig.*\" /><Import Include=\"Microsoft.VisualBasic\" />"
                + "<Reference Include=\"System.Web\" /><Reference Include=\"System.Web.Extensions\" /><Reference Include=\"System.Data\" /><Reference Include=\"System.Data.Linq\" /><Reference Include=\"System.Xml.Linq\" /><Reference Include=\"System.ComponentModel.DataAnnotations\" /><Reference Include=\"System.Configuration\" /></ItemGroup></Project>");
            Process build = Process.Start(new ProcessStartInfo("dotnet", "build \"" + project + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = build.StandardOutput.ReadToEnd();
            build.WaitForExit();
            exitCode = build.ExitCode;
            return output;
        }
    }
}
