/*
 * Runs the VB data layer, business object, collection and dynamic SQL generators, and some of
 * their C# counterparts, on sample database tables, writing into a temporary App_Code tree, then
 * checks the written text. Most tests construct one generator and search its file for
 * declarations, namespaces or SQL fragments; some first slice one method's text between two
 * markers. One test writes a whole layer for two tables plus helper files and compiles it with
 * dotnet build through TestHelpers.BuildAppCode. Each instance gets its own folder, made in the
 * constructor and deleted in Dispose, and the folders only some generators need are created by the
 * tests that use them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeGenAPI45;
using CodeGenAPI45.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The VB data and business layer generators, called as the window's GenerateFiles calls them,
    /// for tables of the sample database served by the SQL Server stand-in.
    /// </summary>
    public class VBLayerTests : IDisposable
    {
        /// <summary>
        /// Shared with TestHelpers, so the loaded tables and the referenced-table query read one
        /// database.
        /// </summary>
        private const string _connectionString = TestHelpers.ConnectionString;
        private const string _nameSpace = "SampleSite";
        /// <summary>
        /// A new GUID for each instance keeps the folders of separate tests apart, since xUnit
        /// makes an instance for each test.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "VBLayerTests" + Guid.NewGuid().ToString("N"));
        private readonly string _codePath;

        public VBLayerTests()
        {
            // All generators get this path; the file paths below add a folder constant and a file
            // name to it.
            _codePath = _path + "\\App_Code";
            // The five folders most tests write to; the business object base and helper folders
            // are made only by the tests that use them.
            foreach (string directory in new[] { MyConstants.DirectoryDataLayerBase, MyConstants.DirectoryDataLayer, MyConstants.DirectoryBusinessObject, MyConstants.DirectoryBusinessObjectCollection, MyConstants.DirectoryDynamicSQL })
            {
                Directory.CreateDirectory(_codePath + directory);
            }
        }

        public void Dispose()
        {
            // Deletes the tree recursively after each test, including files a failed test left
            // behind.
            Directory.Delete(_path, true);
        }

        [Fact]
        public void DataLayerVB_WritesTheDataLayerClassOverItsBase()
        {
            // The last argument is an empty string here; the MVC test passes a website name in its
            // place.
            new DataLayerVB(TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path), _nameSpace, _codePath, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayer + "ProductsDataLayer.vb");
            Assert.Contains("Namespace SampleSite.DataLayer", code);
            Assert.Contains("Public Class ProductsDataLayer", code);
            // The data layer class is expected to derive from the base class that DataLayerBaseVB
            // writes.
            Assert.Contains("Inherits ProductsDataLayerBase", code);
        }

        [Fact]
        public void DataLayerVB_LeavesAnExistingFileAsItIs()
        {
            string file = _codePath + MyConstants.DirectoryDataLayer + "ProductsDataLayer.vb";
            // A hand-written file placed where the generator would put its own.
            File.WriteAllText(file, "' own code");

            new DataLayerVB(TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path), _nameSpace, _codePath, ApplicationType.ASPNET45, "");

            // The content must stay exactly as written: the test expects the generator to leave an
            // existing data layer class alone.
            Assert.Equal("' own code", File.ReadAllText(file));
        }

        [Fact]
        public void DataLayerBaseVB_CompilesForAnAspNetSite()
        {
            // Folders used only by this test: the business object base and the helpers, Dbase.vb
            // and Functions.vb.
            Directory.CreateDirectory(_codePath + MyConstants.DirectoryBusinessObjectBase);
            Directory.CreateDirectory(_codePath + MyConstants.DirectoryHelper);
            // Categories and Products together, so the key from Products to Categories finds its
            // table within the generated set.
            Tables tables = new Tables { TestHelpers.LoadTable("TABLE", "Categories", Language.VB, _path), TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path) };
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // Every layer is written for both tables, so each file's references to the other
            // table's classes have a declaration to compile against; these calls pass
            // ApplicationType.ASPNET where the other tests pass ASPNET45.
            foreach (Table table in tables)
            {
                new DataLayerBaseVB(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET, "");
                new DataLayerVB(table, _nameSpace, _codePath, ApplicationType.ASPNET, "");
                new BusinessObjectBaseVB(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET, "");
                new BusinessObjectVB(table, _nameSpace, _codePath, ApplicationType.ASPNET, "");
                new BusinessObjectCollectionVB(table, _nameSpace, _codePath, ApplicationType.ASPNET, "");
                new DynamicSqlVB(table, tables, _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET, true, "");
            }
            // Server, database and login here match ConnectionString, so the helper is written for
            // the same database.
            new DbaseFileVB(_codePath + MyConstants.DirectoryHelper + "Dbase.vb", _nameSpace, "127.0.0.1", "SampleDb", "codegen", "codegen", ApplicationType.ASPNET, "");
            new FunctionsFile(_codePath + MyConstants.DirectoryHelper + "Functions.vb", _nameSpace, Language.VB, ApplicationType.ASPNET, "");

            int exitCode;
            // Builds a .vbproj over the App_Code folder, the same folder as _codePath, with every
            // file written above.
            string output = TestHelpers.BuildAppCode(Path.Combine(_path, "App_Code"), ".vbproj", out exitCode);
            // The build's output is the failure message, so compiler errors show in the test
            // result.
            Assert.True(exitCode == 0, output);
        }

        [Fact]
        public void DataLayerBaseVB_WithStoredProceduresPassesOnlyTheColumnsTheProceduresTake()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path);

            // The seventh argument is true here, where the other DataLayerBaseVB calls pass false;
            // the checks below read the output as code that fills stored procedure parameters.
            new DataLayerBaseVB(table, new Tables { table }, new Dbase(_connectionString).GetReferencedTables("SampleDb"), _nameSpace, _codePath, TargetFramework.DotNetFramework4, true, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayerBase + "ProductsDataLayerBase.vb");
            // Takes the text from InsertUpdate up to Sub Delete; a missing marker makes IndexOf
            // return -1 and Substring throw.
            string insertUpdate = code.Substring(code.IndexOf("Function InsertUpdate("), code.IndexOf("Sub Delete(") - code.IndexOf("Function InsertUpdate("));
            // Products_Insert and Products_Update take neither the computed StockWeight nor DateAdded, which getdate() fills.
            Assert.Contains("AddWithValue(\"@weight\", weight)", insertUpdate);
            // Parameter names are the column names with a lower-case first letter, so StockWeight
            // would show as @stockWeight.
            Assert.DoesNotContain("@stockWeight", insertUpdate);
            Assert.DoesNotContain("@dateAdded", insertUpdate);
        }

        [Fact]
        public void BusinessObjectVB_WritesTheBusinessObjectOverItsBase()
        {
            new BusinessObjectVB(TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path), _nameSpace, _codePath, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObject + "Products.vb");
            Assert.Contains("Namespace SampleSite.BusinessObject", code);
            Assert.Contains("Public Class Products", code);
            // Products must derive from ProductsBase, which BusinessObjectBaseVB writes.
            Assert.Contains("Inherits ProductsBase", code);
            // A parameterless constructor is expected in the generated class.
            Assert.Contains("Public Sub New()", code);
        }

        [Fact]
        public void BusinessObjectCollectionVB_WritesAListOfTheBusinessObject()
        {
            new BusinessObjectCollectionVB(TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path), _nameSpace, _codePath, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectCollection + "ProductsCollection.vb");
            Assert.Contains("Namespace SampleSite.BusinessObject", code);
            Assert.Contains("Public Class ProductsCollection", code);
            // The collection is a typed List of the business object, in the same namespace as
            // Products.
            Assert.Contains("Inherits List(Of Products)", code);
        }

        [Fact]
        public void BusinessObjectBaseVB_SkipAndTakeWithoutACountPassesTheEndRow()
        {
            Directory.CreateDirectory(_codePath + MyConstants.DirectoryBusinessObjectBase);
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path);
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // The VB and C# bases are written side by side for the same table; their extensions
            // keep the files apart, and the C# one gets an empty Tables collection.
            new BusinessObjectBaseVB(table, new Tables { table }, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");
            new BusinessObjectBase(TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path), new Tables(), referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            // The data layer takes a start and an end row, as the overload with a total count gives them.
            Assert.Contains("ProductsDataLayer.SelectSkipAndTake(sortByExpression, startRowIndex, startRowIndex + maximumRows)", File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "ProductsBase.vb"));
            // Both languages pass an end row, not a count: startRowIndex 20 with maximumRows 10
            // asks the data layer for rows 20 to 30.
            Assert.Contains("ProductsDataLayer.SelectSkipAndTake(sortByExpression, startRowIndex, startRowIndex + maximumRows);", File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "ProductsBase.cs"));
        }

        [Fact]
        public void BusinessObjectBaseVB_NamesAKeyToATableWhoseNameEndsAnotherAsThatTable()
        {
            Directory.CreateDirectory(_codePath + MyConstants.DirectoryBusinessObjectBase);
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // Both languages write into one folder; the tables are reloaded for each language
            // because each Table is built for one language.
            foreach (Language language in new[] { Language.VB, Language.CSharp })
            {
                // All four tables load before any file is written, so each generator sees every
                // key among them.
                Tables tables = TestHelpers.LoadTables("TABLE", language, _path, false, "Categories", "PreferredSuppliers", "Suppliers", "Employees");
                // A base class is written for each table, so the checks can also read the
                // Suppliers and Categories files.
                foreach (Table table in tables)
                {
                    if (language == Language.VB)
                        new BusinessObjectBaseVB(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");
                    else
                        new BusinessObjectBase(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");
                }
            }

            // Employees keys to PreferredSuppliers and to Suppliers: the second is no repeat of the first.
            string employees = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "EmployeesBase.vb");
            // The property for the key to Suppliers is named Suppliers, not a name built from
            // PreferredSuppliers.
            Assert.Contains("Public ReadOnly Property Suppliers() As Lazy(Of Suppliers)", employees);
            Assert.Contains("Public Shared Function SelectEmployeesCollectionBySuppliers(supplierID As Integer)", employees);
            // The other side of the same key: SuppliersBase calls the Employees method by that
            // same name.
            Assert.Contains("Employees.SelectEmployeesCollectionBySuppliers(value)", File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "SuppliersBase.vb"));
            // Categories gets a SuppliersCollection property, so the key from Suppliers to
            // Categories is also named after Suppliers.
            Assert.Contains("Public ReadOnly Property SuppliersCollection()", File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "CategoriesBase.vb"));
            employees = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "EmployeesBase.cs");
            // No numbered name such as Suppliers1 may appear in the C# base of Employees.
            Assert.DoesNotContain("Suppliers1", employees);
            Assert.Contains("public static EmployeesCollection SelectEmployeesCollectionBySuppliers(int supplierID)", employees);
            Assert.Contains("public Lazy<SuppliersCollection> SuppliersCollection", File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "CategoriesBase.cs"));
        }

        [Fact]
        public void BusinessObjectBaseVB_SearchTakesTheXmlColumnAsItIs()
        {
            Directory.CreateDirectory(_codePath + MyConstants.DirectoryBusinessObjectBase);
            Table table = TestHelpers.LoadTable("TABLE", "Employees", Language.VB, _path);

            // Null referenced tables and true as the eighth argument, where the other calls pass
            // false; the checks read the SelectAllDynamicWhere parameters.
            new BusinessObjectBaseVB(table, new Tables { table }, null, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, true, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");
            new BusinessObjectBase(TestHelpers.LoadTable("TABLE", "Employees", Language.CSharp, _path), new Tables(), null, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, true, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            // XElement is a class: neither Nullable(Of XElement) nor XElement? compiles for .NET 4.
            string vb = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "EmployeesBase.vb");
            // Value-type columns become System.Nullable(Of T), while the String columns and the
            // XElement column keep their own types.
            Assert.Contains("SelectAllDynamicWhere(employeeID As System.Nullable(Of Guid), surname As String, name As String, isActive As System.Nullable(Of Boolean), reportsTo As System.Nullable(Of Guid), preferredSupplierID As System.Nullable(Of Integer), supplierID As System.Nullable(Of Integer), notes As System.Xml.Linq.XElement)", vb);
            Assert.DoesNotContain("Nullable(Of System.Xml.Linq.XElement)", vb);
            string cs = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "EmployeesBase.cs");
            // The C# list matches the VB one, with T? for the value types.
            Assert.Contains("SelectAllDynamicWhere(Guid? employeeID, string surname, string name, bool? isActive, Guid? reportsTo, int? preferredSupplierID, int? supplierID, System.Xml.Linq.XElement notes)", cs);
            Assert.DoesNotContain("XElement?", cs);
        }

        [Fact]
        public void BusinessObjectBaseVB_WritesVisualBasicForFramework2()
        {
            Directory.CreateDirectory(_codePath + MyConstants.DirectoryBusinessObjectBase);
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path);

            // A framework 2.0 target for the VB base class.
            new BusinessObjectBaseVB(table, new Tables { table }, null, _nameSpace, _codePath, TargetFramework.DotNetFramework20, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "ProductsBase.vb");
            Assert.Contains("Public Property ProductName() As String", code);
            // The property form is Property Name() As Type, with Nullable(Of Integer) for the
            // nullable key.
            Assert.Contains("Public Property CategoryID() As System.Nullable(Of Integer)", code);
            // Neither C# doc comments nor statement terminators may appear in the VB output.
            Assert.DoesNotContain("///", code);
            Assert.DoesNotContain(";", code);
        }

        [Fact]
        public void DynamicSqlVB_WritesEveryMethodTheDataLayerBaseCalls()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path);
            Tables tables = new Tables { table };

            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            new DataLayerBaseVB(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");
            new DynamicSqlVB(table, tables, _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45, true, "");

            string dataLayerBase = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayerBase + "ProductsDataLayerBase.vb");
            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsSql.vb");
            // Names of every ProductsSql function the data layer base calls, with duplicates
            // removed.
            string[] calls = Regex.Matches(dataLayerBase, @"ProductsSql\.(\w+)\(").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
            // The VB test expects the method named after the referenced table, where the C# test
            // expects SelectAllByCategoryID; these two checks also keep the list from being empty,
            // since Assert.All passes over no items.
            Assert.Contains("SelectAllByCategories", calls);
            Assert.Contains("SelectSkipAndTakeDynamicWhere", calls);
            // Each called name must be declared as a Friend Shared Function of ProductsSql.
            Assert.All(calls, call => Assert.Contains("Friend Shared Function " + call + "(", sql));
            Assert.Contains("Namespace SampleSite.DataLayer.Base", sql);
        }

        [Fact]
        public void DynamicSqlVB_LeavesTheComputedColumnOutOfInsertAndUpdate()
        {
            new DynamicSqlVB(TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path), new Tables(), _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45, true, "");

            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsSql.vb");
            // Covers everything from Insert up to Delete; a missing marker makes Substring throw.
            string insertAndUpdate = sql.Substring(sql.IndexOf("Function Insert()"), sql.IndexOf("Function Delete()") - sql.IndexOf("Function Insert()"));
            Assert.Contains("[ProductName]", insertAndUpdate);
            // StockWeight must be absent from this span while ProductName is present.
            Assert.DoesNotContain("[StockWeight]", insertAndUpdate);
        }

        /// <summary>
        /// Normal paging takes an end row and the search page takes a count: start 20 and end 30
        /// fetch 30 - 20 = 10 rows, while the search page with start 20 and a count of 10 fetches
        /// 10, or stops at [RowNumber] 30 in the older form.
        /// </summary>
        [Theory]
        [InlineData(true, "OFFSET @start ROWS FETCH NEXT (@end - @start) ROWS ONLY", "OFFSET @start ROWS FETCH NEXT @end ROWS ONLY")]
        [InlineData(false, "[RowNumber] <= @end ", "[RowNumber] <= @start + @end ")]
        public void DynamicSqlVB_PagesByTheServerVersionAndTheSearchPageTakesACount(bool isSqlVersion2012OrHigher, string paging, string searchPaging)
        {
            new DynamicSqlVB(TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path), new Tables(), _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45, isSqlVersion2012OrHigher, "");

            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsSql.vb");
            Assert.Contains(paging, sql);
            Assert.Contains(searchPaging, sql);
        }

        [Fact]
        public void DynamicSqlVB_SelectsByAGuidKeyAndNamesAKeyToATableWhoseNameEndsAnotherAsThatTable()
        {
            new DynamicSqlVB(TestHelpers.LoadTable("TABLE", "Employees", Language.VB, _path), new Tables(), _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45, true, "");

            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "EmployeesSql.vb");
            // The Guid of ReportsTo is written into the SQL as a quoted literal through
            // ToString().
            Assert.Contains("sb.Append(\"WHERE [ReportsTo] = '\" & reportsTo.ToString() & \"'\")", sql);
            // The SupplierID key gives a method named after the Suppliers table, not after
            // PreferredSuppliers.
            Assert.Contains("Friend Shared Function SelectAllBySuppliers(ByVal supplierID As Integer)", sql);
        }

        [Fact]
        public void DynamicSqlVB_WritesOnlySelectAllForAView()
        {
            // A VIEW row, loaded and generated in the Views mode.
            new DynamicSqlVB(TestHelpers.LoadTable("VIEW", "ProductsView", Language.VB, _path), new Tables(), _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Views, ApplicationType.ASPNET45, true, "");

            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsViewSql.vb");
            Assert.Contains("Friend Shared Function SelectAll()", sql);
            // No Insert may be written for a view.
            Assert.DoesNotContain("Function Insert()", sql);
        }

        [Fact]
        public void MvcApplicationTakesTheNamespacesFromTheWebsiteName()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.VB, _path);

            // The website name carries a trailing space; the expected Imports lines below have
            // none.
            new DataLayerVB(table, _nameSpace, _codePath, ApplicationType.ASPNETMVC, "MySite ");
            new BusinessObjectVB(table, _nameSpace, _codePath, ApplicationType.ASPNETMVC, "MySite ");
            new BusinessObjectCollectionVB(table, _nameSpace, _codePath, ApplicationType.ASPNETMVC, "MySite ");
            new DynamicSqlVB(table, new Tables(), _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNETMVC, true, "MySite ");

            string dataLayer = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayer + "ProductsDataLayer.vb");
            string businessObject = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObject + "Products.vb");
            string collection = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectCollection + "ProductsCollection.vb");
            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsSql.vb");
            // Imports carry the website name as their prefix, while the Namespace lines carry no
            // root.
            Assert.Contains("Imports MySite.DataLayer.Base", dataLayer);
            Assert.Contains("Namespace DataLayer", dataLayer);
            Assert.Contains("Imports MySite.BusinessObject.Base", businessObject);
            Assert.Contains("Namespace BusinessObject", businessObject);
            Assert.Contains("Namespace BusinessObject", collection);
            Assert.Contains("Namespace DataLayer.Base", sql);
            // The _nameSpace argument must not appear anywhere in the MVC output.
            Assert.DoesNotContain(_nameSpace, dataLayer + businessObject + collection + sql);
        }
    }
}
