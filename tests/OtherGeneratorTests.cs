/*
 * Drives the VB-side generators against the sample database. The constructor reads every base
 * table through sp_tables into a Tables collection loaded for VB and .NET Framework 4, and picks
 * out Products. Each test creates the output subfolders it needs, constructs generator objects
 * whose construction alone leaves files under the temporary folder, and then checks those files.
 * AssertWritten only requires each expected file to exist and be non-empty. Other tests read the
 * code back and match strings or regular expressions. Tests that alter a Column change only this
 * instance's loaded tables, which xUnit rebuilds for every test.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CodeGenAPI45;
using CodeGenAPI45.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's public generators that the window does not call (the ASP.NET MVC VB set,
    /// XTemplate and the older VB set), each called for a table of the sample database served by
    /// the SQL Server stand-in, into the folders its MyConstants names.
    /// </summary>
    public class OtherGeneratorTests : IDisposable
    {
        private const string _connectionString = TestHelpers.ConnectionString;
        /// <summary>
        /// Passed to the generators both as the website name and, where asked, as the namespace.
        /// </summary>
        private const string _websiteName = "SampleSite";
        private readonly string _path = Path.Combine(Path.GetTempPath(), "OtherGeneratorTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept for the instance's lifetime: the constructor lists the tables through it, and tests
        /// ask it for the foreign-key table.
        /// </summary>
        private readonly Dbase _dbase = new Dbase(_connectionString);
        /// <summary>
        /// Holds every base table so that generators needing related tables, such as the Suppliers
        /// foreign key of Employees, can find them.
        /// </summary>
        private readonly Tables _tables = new Tables();
        private readonly Table _products;

        public OtherGeneratorTests()
        {
            // The sp_tables type parameter is a list of quoted type names, here only 'TABLE', so
            // views are left out. Passing false makes a failed query throw rather than return
            // null.
            foreach (DataRow dataRow in _dbase.GetDataSet("EXEC sp_tables @table_type = \"'TABLE'\"", false).Tables[0].Rows)
            {
                // Each table is loaded for VB and .NET Framework 4 and given this instance's
                // folder as its output path.
                _tables.Add(new Table(dataRow, _connectionString, TargetFramework.DotNetFramework4, Language.VB, _path, false));
            }
            // Single throws if Products is missing or appears twice, so setup fails before any
            // test runs.
            _products = _tables.Single(t => t.Name == "Products");
        }

        public void Dispose()
        {
            Directory.Delete(_path, true);
        }

        [Fact]
        public void MvcVBGenerators_WriteTheModelsViewModelsAndViews()
        {
            // The generators receive only the base path, so every subfolder they write into is
            // created first, including the Products folder under the views directory.
            CreateFolders(MyConstants.DirectoryModel, MyConstants.DirectoryModelBase, MyConstants.DirectoryViewModel, MyConstants.DirectoryViewModelBase, MyConstants.DirectoryViewShared, MyConstants.DirectoryView + "Products\\");

            new ModelBaseVB(_products, _path, _websiteName);
            new ModelVB(_products, _path, _websiteName);
            new ViewModelBaseVB(_products, _tables, _websiteName, _path, _websiteName, ApplicationVersion.ProfessionalPlus);
            new ViewModelVB(_products, _path, _websiteName);
            // The last argument names the view, so "Add" produces Products\Add.vbhtml.
            new AddOrUpdateViewVB(_products, _path, "Add");
            new DetailsViewVB(_products, _tables, _path, _websiteName, "Details", ApplicationVersion.ProfessionalPlus);
            new AddEditPartialViewVB(_products, _tables, _path, _websiteName, AppendAddEditRecordContentType.AddEditPartialView);
            // Called a second time with the Unbound content type and an explicit view name. That
            // call writes Products\Unbound.vbhtml beside the shared _AddEditProductsPartial.vbhtml
            // from the call above.
            new AddEditPartialViewVB(_products, _tables, _path, _websiteName, AppendAddEditRecordContentType.Unbound, "Unbound");
            // The _ViewStart writer takes the views folder itself, not the base path.
            new ViewStartFile(_path + MyConstants.DirectoryView, Language.VB);

            AssertWritten(
                MyConstants.DirectoryModelBase + "ProductsModelBase.vb",
                MyConstants.DirectoryModel + "ProductsModel.vb",
                MyConstants.DirectoryViewModelBase + "ProductsViewModelBase.vb",
                MyConstants.DirectoryViewModel + "ProductsViewModel.vb",
                MyConstants.DirectoryView + "Products\\Add.vbhtml",
                MyConstants.DirectoryView + "Products\\Details.vbhtml",
                MyConstants.DirectoryViewShared + "_AddEditProductsPartial.vbhtml",
                MyConstants.DirectoryView + "Products\\Unbound.vbhtml",
                MyConstants.DirectoryView + "_ViewStart.vbhtml");
        }

        [Fact]
        public void ModelBaseVB_PropertiesReadTheFieldsDeclared()
        {
            CreateFolders(MyConstants.DirectoryModelBase);
            // A column named like a C# keyword, and a nullable bit (the sample database has neither).
            Column weight = _products.Columns.Single(c => c.Name == "Weight");
            // The shared Column object is renamed before generation, so the generator sees a
            // column named Fixed with camel name fixed.
            weight.Name = "Fixed";
            weight.NameCamelStyle = "fixed";
            _products.Columns.Single(c => c.Name == "Discontinued").IsNullable = true;

            new ModelBaseVB(_products, _path, _websiteName);

            string code = File.ReadAllText(_path + MyConstants.DirectoryModelBase + "ProductsModelBase.vb");
            // The renamed column's getter returns a field built from the camel name with a Value
            // suffix.
            Assert.Contains("Return _fixedValue", code);
            // Each "Return _name" capture must have a matching "Private _name As " declaration.
            // For example, Return _fixedValue requires Private _fixedValue As somewhere in the
            // file.
            Assert.All(Regex.Matches(code, @"Return (_\w+)").Cast<Match>(), m => Assert.Contains("Private " + m.Groups[1].Value + " As ", code));
            // The Boolean property stays plain, so its field must too, or a new model's getter throws.
            Assert.Contains("Private _discontinued As Boolean", code);
        }

        [Fact]
        public void XTemplate_WritesTheWebFormAndItsCodeBehind()
        {
            // The folder string starts and ends with a separator because it is appended to _path
            // and then used as a full folder path.
            CreateFolders("\\XTemplate\\");

            // Unlike the other generators, XTemplate gets the full output folder, the code-behind
            // extension and the language name as separate arguments.
            new XTemplate(_products, _tables, _dbase.GetReferencedTables("SampleDb"), ".vb", _websiteName, _path + "\\XTemplate\\", Language.VB, "vb", TargetFramework.DotNetFramework4);

            // The template's bodies are empty by design: it only lays down the two files.
            Assert.True(File.Exists(_path + "\\XTemplate\\ProductsGridAddEdit.aspx"));
            Assert.True(File.Exists(_path + "\\XTemplate\\ProductsGridAddEdit.aspx.vb"));
        }

        [Fact]
        public void OldVBGenerators_WriteTheLayersExamplesAndHelpers()
        {
            CreateFolders(MyConstants.DirectoryBusinessObject, MyConstants.DirectoryBusinessObjectBase, MyConstants.DirectoryDataLayerBase, MyConstants.DirectoryExamples, MyConstants.DirectoryHelper);
            // The foreign-key table is read once and passed to the three generators that take it.
            DataTable referencedTables = _dbase.GetReferencedTables("SampleDb");

            new BusinessObjectBaseVB_Old(_products, _tables, referencedTables, _websiteName, _path, MyConstants.DirectoryBusinessObjectBase, TargetFramework.DotNetFramework4, Language.VB, ".vb");
            new BusinessObjectExpressVB_Old(_products, _tables, _websiteName, _path, MyConstants.DirectoryBusinessObject, TargetFramework.DotNetFramework4, Language.VB, ".vb");
            new CodeExampleVB_Old(_products, _tables, referencedTables, ".vb", _websiteName, _path, MyConstants.DirectoryExamples, TargetFramework.DotNetFramework4, false, _connectionString);
            new DataLayerBaseVB_Old(_products, _tables, referencedTables, _websiteName, _path, MyConstants.DirectoryDataLayerBase, TargetFramework.DotNetFramework4, ".vb", true, 0, "sp_", "");
            // The helper writers keep their constructors private; they are reached by reflection.
            Activator.CreateInstance(typeof(DbaseFileVB_Old), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { ".vb", _websiteName, _path, MyConstants.DirectoryHelper, "127.0.0.1", "SampleDb", "codegen", "codegen" }, null);
            // The argument array must match a private constructor's parameters in count, order and
            // type, or CreateInstance throws MissingMethodException.
            Activator.CreateInstance(typeof(LazyFileVB_Old), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { ".vb", _websiteName, _path, MyConstants.DirectoryHelper, TargetFramework.DotNetFramework4 }, null);

            AssertWritten(
                MyConstants.DirectoryBusinessObjectBase + "ProductsBase.vb",
                MyConstants.DirectoryBusinessObject + "Products.vb",
                MyConstants.DirectoryExamples + "ProductsExample.vb",
                MyConstants.DirectoryDataLayerBase + "ProductsDataLayerBase.vb",
                MyConstants.DirectoryHelper + "Dbase.vb",
                MyConstants.DirectoryHelper + "Lazy.vb");
        }

        [Fact]
        public void OldVBGenerators_HandleAGuidKeyANullableXmlAndAKeywordColumn()
        {
            CreateFolders(MyConstants.DirectoryDataLayerBase, MyConstants.DirectoryExamples);
            DataTable referencedTables = _dbase.GetReferencedTables("SampleDb");
            // Employees is picked for what the assertions below need: a Guid key, the nullable
            // Notes column and a Suppliers foreign key.
            Table employees = _tables.Single(t => t.Name == "Employees");

            new DataLayerBaseVB_Old(employees, _tables, referencedTables, _websiteName, _path, MyConstants.DirectoryDataLayerBase, TargetFramework.DotNetFramework4, ".vb", true, 0, "sp_", "");
            // This example alone is written for .NET Framework 2.0, which the new Guid check
            // further down relies on.
            new CodeExampleVB_Old(employees, _tables, referencedTables, ".vb", _websiteName, _path, MyConstants.DirectoryExamples, TargetFramework.DotNetFramework20, false, _connectionString);
            // The view is loaded separately because _tables holds base tables only. Its example
            // file is EmployeesViewExample.vb.
            new CodeExampleVB_Old(TestHelpers.LoadTable("VIEW", "EmployeesView", Language.VB, _path), _tables, referencedTables, ".vb", _websiteName, _path, MyConstants.DirectoryExamples, TargetFramework.DotNetFramework4, false, _connectionString);

            // An unset Notes is sent as DBNull, not as DBNull's empty text.
            string dataLayer = File.ReadAllText(_path + MyConstants.DirectoryDataLayerBase + "EmployeesDataLayerBase.vb");
            Assert.Contains("command.Parameters.AddWithValue(\"@notes\", notes)", dataLayer);
            // Suppliers is not taken for a repeat of PreferredSuppliers.
            Assert.Contains("Public Shared Function SelectEmployeesCollectionBySuppliers(", dataLayer);
            // Every method closes its connection in a Finally block.
            Assert.Equal(4, Regex.Matches(dataLayer, @"(?m)^\s*Finally\s+command\.Dispose\(\)\s+connection\.Close\(\)").Count);
            Assert.Equal(4, Regex.Matches(dataLayer, @"connection\.Close\(\)").Count);
            // Guid.Parse came with framework 4.
            Assert.Contains("= Employees.SelectByPrimaryKey(new Guid(\"", File.ReadAllText(_path + MyConstants.DirectoryExamples + "EmployeesExample.vb"));
            // Resume is a VB keyword.
            string view = File.ReadAllText(_path + MyConstants.DirectoryExamples + "EmployeesViewExample.vb");
            // Because the bare name is reserved, the variable takes a Value suffix and must never
            // appear as plain resume.
            Assert.Contains("Dim resumeValue As ", view);
            Assert.DoesNotContain("Dim resume As ", view);
        }

        /// <summary>
        /// Each folder string begins with a separator and is appended to _path. CreateDirectory
        /// also makes _path and any missing parents, and does nothing for a folder that already
        /// exists.
        /// </summary>
        private void CreateFolders(params string[] folders)
        {
            foreach (string folder in folders)
            {
                Directory.CreateDirectory(_path + folder);
            }
        }

        /// <summary>
        /// Paths are relative to _path. The message names the missing file, and a zero-length file
        /// fails the second assertion.
        /// </summary>
        private void AssertWritten(params string[] files)
        {
            foreach (string file in files)
            {
                Assert.True(File.Exists(_path + file), file + " was not written");
                Assert.NotEqual(0, new FileInfo(_path + file).Length);
            }
        }
    }
}
