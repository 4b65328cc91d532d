/*
 * Generates C# example classes, C# dynamic SQL classes and stored procedures for sample database
 * tables into a temporary App_Code tree, then checks the written text or the database itself. Each
 * test constructs one or more generators and expects their constructors to have written files into
 * the folders this class creates. Some tests compare two generators' output: a regular expression
 * collects the names one file uses, and the test asserts that the other file declares each of
 * them. Tables come from TestHelpers, and Dispose removes the whole tree after each test.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeGenAPI45;
using CodeGenAPI45.Code.Enum;
using CodeGenAPI45.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The C# code example, the C# dynamic SQL and the stored procedure generators, called as the
    /// window's GenerateFiles calls them, for tables of the sample database served by the SQL
    /// Server stand-in.
    /// </summary>
    public class SqlGeneratorTests : IDisposable
    {
        /// <summary>
        /// Same connection string TestHelpers loads tables with, so the generators and the loader
        /// read one database.
        /// </summary>
        private const string _connectionString = TestHelpers.ConnectionString;
        /// <summary>
        /// Root namespace handed to every generator; the asserts look for it in the written code,
        /// e.g. SampleSite.BusinessObject.
        /// </summary>
        private const string _nameSpace = "SampleSite";
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no hyphens) makes the folder unique; xUnit builds
        /// a new instance for each test, so tests do not share output or stale files.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "SqlGeneratorTests" + Guid.NewGuid().ToString("N"));
        private readonly string _codePath;

        public SqlGeneratorTests()
        {
            // Generators get this path and write under it; Dispose deletes its parent, _path.
            _codePath = _path + "\\App_Code";
            // Only the folders most of these generators write to are made here; a test that needs
            // the business object base folder creates it itself.
            foreach (string directory in new[] { MyConstants.DirectoryDataLayerBase, MyConstants.DirectoryExamples, MyConstants.DirectoryDynamicSQL })
            {
                Directory.CreateDirectory(_codePath + directory);
            }
        }

        public void Dispose()
        {
            // Recursive delete removes App_Code, the generated files and any error file, after
            // every test, pass or fail.
            Directory.Delete(_path, true);
        }

        [Fact]
        public void CodeExample_WritesTheExampleClassOverTheBusinessObject()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path);

            // No referenced tables (null) are given; the test relies on the constructor having
            // written ProductsExample.cs into the examples folder.
            new CodeExample(table, new Tables { table }, null, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, _connectionString, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45);

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryExamples + "ProductsExample.cs");
            Assert.Contains("using SampleSite.BusinessObject;", code);
            Assert.Contains("public sealed class ProductsExample", code);
            // The example must call the static SelectAll and the instance Insert that returns the
            // new key as an int.
            Assert.Contains("ProductsCollection objProductsCollection = Products.SelectAll();", code);
            Assert.Contains("int newlyCreatedPrimaryKey = objProducts.Insert();", code);
        }

        [Fact]
        public void CodeExampleVB_ReadsTheRelatedObjectsByTheBusinessObjectsPropertyNames()
        {
            // Employees comes first, so tables[0] is the table whose base class and example are
            // written.
            Tables tables = LoadEmployeesAndTheirSuppliers(Language.VB);
            Directory.CreateDirectory(_codePath + MyConstants.DirectoryBusinessObjectBase);
            // Both generators below get the same referenced tables, so their property names come
            // from one source.
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // The base class is written only so that its property declarations can be compared
            // with what the example reads.
            new BusinessObjectBaseVB(tables[0], tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");
            new CodeExampleVB(tables[0], tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, _connectionString, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45);

            // Employees has a self key and keys to PreferredSuppliers and Suppliers, one name ending the other.
            string businessObject = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "EmployeesBase.vb");
            // Collects each name used before .IsValueCreated, e.g.
            // objEmployees.Suppliers.IsValueCreated gives Suppliers; Distinct drops repeats, since
            // one property may be tested more than once.
            string[] properties = Regex.Matches(File.ReadAllText(_codePath + MyConstants.DirectoryExamples + "EmployeesExample.vb"), @"objEmployees\.(\w+)\.IsValueCreated").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
            // Three distinct names: the self key and the two supplier keys, none merged into
            // another or doubled.
            Assert.Equal(3, properties.Length);
            // Each name must be a Lazy read-only property of EmployeesBase, so the example refers
            // only to members the business object has.
            Assert.All(properties, property => Assert.Contains("Public ReadOnly Property " + property + "() As Lazy(Of ", businessObject));
        }

        [Theory]
        [InlineData(Language.VB, TargetFramework.DotNetFramework4, ".vb", "= Employees.SelectByPrimaryKey(Guid.Parse(\"")]
        [InlineData(Language.VB, TargetFramework.DotNetFramework35, ".vb", "= Employees.SelectByPrimaryKey(new Guid(\"")]
        [InlineData(Language.CSharp, TargetFramework.DotNetFramework35, ".cs", "= Employees.SelectByPrimaryKey(new Guid(\"")]
        public void CodeExample_WritesOnlyWhatTheTargetFrameworkHas(Language language, TargetFramework targetFramework, string extension, string selectByPrimaryKey)
        {
            Tables tables = LoadEmployeesAndTheirSuppliers(language);

            // The VB and C# generators take the same arguments; the theory data picks which one
            // runs and which file extension is read back.
            if (language == Language.VB)
                new CodeExampleVB(tables[0], tables, null, _nameSpace, _codePath, targetFramework, false, _connectionString, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45);
            else
                new CodeExample(tables[0], tables, null, _nameSpace, _codePath, targetFramework, false, _connectionString, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45);

            // Guid.Parse and Lazy, which the related objects are read through, came with framework 4.
            string code = File.ReadAllText(_codePath + MyConstants.DirectoryExamples + "EmployeesExample" + extension);
            // Framework 4 output parses the key with Guid.Parse and framework 3.5 output with new
            // Guid(...); the expected text includes the opening quote of the literal that follows.
            Assert.Contains(selectByPrimaryKey, code);
            // True only for framework 4: a framework 3.5 example must not mention IsValueCreated
            // at all.
            Assert.Equal(targetFramework == TargetFramework.DotNetFramework4, code.Contains("IsValueCreated"));
        }

        [Fact]
        public void DynamicSql_WritesEveryMethodTheDataLayerBaseCalls()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path);
            Tables tables = new Tables { table };

            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // The data layer base is written first so that its calls into ProductsSql can be
            // collected; the final true on DynamicSql is the argument the paging theory below
            // names isSqlVersion2012OrHigher.
            new DataLayerBase(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45);
            new DynamicSql(table, tables, _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45, true);

            string dataLayerBase = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayerBase + "ProductsDataLayerBase.cs");
            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsSql.cs");
            // Names of every ProductsSql method the data layer base calls, e.g.
            // "ProductsSql.SelectAll(" gives SelectAll, with duplicates removed.
            string[] calls = Regex.Matches(dataLayerBase, @"ProductsSql\.(\w+)\(").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
            // These two checks keep the list from being empty, since Assert.All over no items
            // passes.
            Assert.Contains("SelectAllByCategoryID", calls);
            Assert.Contains("SelectSkipAndTakeDynamicWhere", calls);
            // Each called method must exist as an internal static string method, so the data layer
            // base finds every SQL builder it uses.
            Assert.All(calls, call => Assert.Contains("internal static string " + call + "(", sql));
            Assert.Contains("namespace SampleSite.DataLayer.Base", sql);
        }

        [Theory]
        [InlineData(true, "OFFSET @start ROWS FETCH NEXT (@end - @start) ROWS ONLY")]
        [InlineData(false, "WHERE [RowNumber] > @start AND [RowNumber] <= @end")]
        public void DynamicSql_PagesByTheServerVersion(bool isSqlVersion2012OrHigher, string paging)
        {
            // An empty Tables collection is enough here; only the paging text is checked.
            new DynamicSql(TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path), new Tables(), _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45, isSqlVersion2012OrHigher);

            // With OFFSET/FETCH, @end is the end row, so the count is @end - @start: start 20 and
            // end 30 fetch 10 rows; the other form filters a [RowNumber] column between the same
            // two bounds.
            Assert.Contains(paging, File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsSql.cs"));
        }

        [Fact]
        public void DynamicSql_InsertsOnlyTheColumnsTheDataLayerPasses()
        {
            new DynamicSql(TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path), new Tables(), _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, ApplicationType.ASPNET45, true);

            string sql = File.ReadAllText(_codePath + MyConstants.DirectoryDynamicSQL + "ProductsSql.cs");
            // Cuts the Insert method's text up to where Update begins; if either marker is
            // missing, IndexOf returns -1 and Substring throws, so the test fails with an
            // exception.
            string insert = sql.Substring(sql.IndexOf("string Insert()"), sql.IndexOf("string Update()") - sql.IndexOf("string Insert()"));
            Assert.Contains("INSERT INTO [dbo].[Products] ([ProductName], [CategoryID],", insert);
            // The new key is read back through OUTPUT inserted, and the next check asserts Insert
            // takes no key parameter.
            Assert.Contains("OUTPUT inserted.[ProductID]", insert);
            Assert.DoesNotContain("@productID", insert);
        }

        [Fact]
        public void StoredProcedure_CreatesTheProceduresInTheDatabase()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path);
            // Name of one of the procedures to be created, built with the same "test_" prefix that
            // is passed to StoredProcedure below.
            string name = Functions.GetStoredProcNameBy(table, table.Columns.Single(c => c.Name == "CategoryID"), 2, "test_", "", StoredProcName.SelectSkipAndTakeBy);
            // Dropping it first means the check below can only pass if this run created the
            // procedure.
            TestHelpers.Execute("IF OBJECT_ID(N'[dbo].[" + name + "]', N'P') IS NOT NULL DROP PROCEDURE [dbo].[" + name + "]");

            // Errors would go to sprocErrors.txt under _path, the file asserted absent afterwards.
            new StoredProcedure(table, _codePath, _connectionString, true, 2, "test_", "", DatabaseObjectToGenerateFrom.Tables, _path + "\\sprocErrors.txt", ApplicationType.ASPNET45, true);

            // Execute returns the first column of the first row, or null when no procedure has
            // that name.
            Assert.Equal(name, TestHelpers.Execute("SELECT name FROM sys.procedures WHERE name = @name", name));
            Assert.False(File.Exists(_path + "\\sprocErrors.txt"));
        }

        [Fact]
        public void StoredProcedure_AppendsAFailureToTheErrorFile()
        {
            string errorFile = _path + "\\sprocErrors.txt";
            // An earlier line, so the test can check that a failure is added after it and not
            // written over it.
            File.WriteAllText(errorFile, "earlier error" + Environment.NewLine);

            // Renaming the database in the connection string makes connecting fail, so creating
            // the procedures fails.
            new StoredProcedure(TestHelpers.LoadTable("TABLE", "Categories", Language.CSharp, _path), _codePath, _connectionString.Replace("SampleDb", "NoSuchDb"), true, 1, "", "", DatabaseObjectToGenerateFrom.Tables, errorFile, ApplicationType.ASPNET45, true);

            string[] errors = File.ReadAllLines(errorFile);
            Assert.Equal("earlier error", errors[0]);
            // The appended line names the table whose procedures failed.
            Assert.Contains("[dbo].[Categories]", errors[1]);
        }

        private Tables LoadEmployeesAndTheirSuppliers(Language language)
        {
            // Employees first, so tables[0] is Employees; both supplier tables are loaded so its
            // keys to them find their tables.
            return TestHelpers.LoadTables("TABLE", language, _path, false, "Employees", "PreferredSuppliers", "Suppliers");
        }
    }
}
