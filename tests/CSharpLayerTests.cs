/*
 * Runs the C# generators against tables loaded through TestHelpers.LoadTable, then reads the
 * written files back and looks for key lines of generated code. These are the data layer, business
 * object and collection generators and the Dbase and Functions helpers, with VB counterparts in a
 * few checks. Each generator is only constructed and then dropped, so the tests depend on
 * construction alone writing the file. Every test instance gets its own temp tree with the
 * App_Code subfolders made in the constructor, and Dispose deletes the whole tree. The theory
 * writes a full App_Code for four tables and compiles every .cs file in it as one assembly,
 * failing on errors but not on warnings.
 */
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Linq;
using CodeGenAPI45;
using CodeGenAPI45.Enum;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The C# data and business layer generators and the Dbase helper, called as the window's
    /// GenerateFiles and Generate call them, for tables of the sample database served by the SQL
    /// Server stand-in.
    /// </summary>
    public class CSharpLayerTests : IDisposable
    {
        private const string _connectionString = TestHelpers.ConnectionString;
        private const string _nameSpace = "SampleSite";
        /// <summary>
        /// A new GUID for each test instance (xUnit builds one per test) gives every test its own
        /// folder, so no test reads files written by another.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "CSharpLayerTests" + Guid.NewGuid().ToString("N"));
        private readonly string _codePath;

        public CSharpLayerTests()
        {
            // Every expected path below is _codePath, then a MyConstants directory, then a file
            // name, joined by plain string concatenation; this string and those constants together
            // decide where the tests look.
            _codePath = _path + "\\App_Code";
            // The folders are made before any generator runs. CreateDirectory also creates the
            // missing temp and App_Code parents, and it does nothing for a folder that already
            // exists.
            foreach (string directory in new[] { MyConstants.DirectoryDataLayerBase, MyConstants.DirectoryDataLayer, MyConstants.DirectoryBusinessObjectBase, MyConstants.DirectoryBusinessObject, MyConstants.DirectoryBusinessObjectCollection, MyConstants.DirectoryHelper, MyConstants.DirectoryExamples, MyConstants.DirectoryDynamicSQL })
            {
                Directory.CreateDirectory(_codePath + directory);
            }
        }

        public void Dispose()
        {
            // The recursive delete removes everything the test wrote, down to the AppCode.dll the
            // theory compiles.
            Directory.Delete(_path, true);
        }

        [Fact]
        public void DataLayer_WritesTheDataLayerClassOverItsBase()
        {
            // Nothing is called on the instance, so the file checked below must have been written
            // by the constructor.
            new DataLayer(TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path), _nameSpace, _codePath);

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayer + "ProductsDataLayer.cs");
            Assert.Contains("namespace SampleSite.DataLayer", code);
            // The written class only extends its base, which is named after the table plus
            // DataLayerBase, the file the DataLayerBase tests read.
            Assert.Contains("public class ProductsDataLayer : ProductsDataLayerBase", code);
        }

        [Fact]
        public void DataLayer_LeavesAnExistingFileAsItIs()
        {
            string file = _codePath + MyConstants.DirectoryDataLayer + "ProductsDataLayer.cs";
            // Seeded before generation; the assertion requires an existing DataLayer file to keep
            // its exact text.
            File.WriteAllText(file, "// own code");

            new DataLayer(TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path), _nameSpace, _codePath);

            Assert.Equal("// own code", File.ReadAllText(file));
        }

        [Fact]
        public void BusinessObjectBase_CallsTheDataLayerByForeignKeyColumn()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path);

            // The false after DatabaseObjectToGenerateFrom.Tables sits in the slot the theory
            // fills with isUseStoredProcedure. Only Products is in the Tables list, while the
            // referenced tables are read for the whole database.
            new BusinessObjectBase(table, new Tables { table }, new Dbase(_connectionString).GetReferencedTables("SampleDb"), _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "ProductsBase.cs");
            Assert.Contains("namespace SampleSite.BusinessObject.Base", code);
            Assert.Contains("public class ProductsBase", code);
            // The public method is named after the referenced table (ByCategories), yet it passes
            // categoryID straight to the data layer method named after the foreign-key column
            // (ByCategoryID).
            Assert.Contains("public static ProductsCollection SelectProductsCollectionByCategories(int categoryID)", code);
            Assert.Contains("return ProductsDataLayer.SelectProductsCollectionByCategoryID(categoryID);", code);
        }

        [Fact]
        public void DataLayerBase_WithDynamicSqlGivesTheForeignKeyParameterItsColumnsName()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Suppliers", Language.CSharp, _path);
            // Read once and given to both the C# and VB generators, so the two files are built
            // from the same foreign-key data.
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // The seventh argument is the stored-procedure flag, the one the theory sets from
            // isUseStoredProcedure, so false here selects dynamic SQL.
            new DataLayerBase(table, new Tables { table }, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45);
            // The VB generator gets its own VB-loaded table and an empty Tables list. It writes a
            // .vb file beside the .cs one in the same DataLayerBase folder.
            new DataLayerBaseVB(TestHelpers.LoadTable("TABLE", "Suppliers", Language.VB, _path), new Tables(), referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            // The SQL asks for @mainCategory, and SelectShared binds only the table's own columns.
            Assert.Contains("return SelectShared(sql, \"mainCategory\", categoryID);", File.ReadAllText(_codePath + MyConstants.DirectoryDataLayerBase + "SuppliersDataLayerBase.cs"));
            // The same call in VB form, with Return and no semicolon, holding both languages to
            // the same parameter name.
            Assert.Contains("Return SelectShared(sql, \"mainCategory\", categoryID)", File.ReadAllText(_codePath + MyConstants.DirectoryDataLayerBase + "SuppliersDataLayerBase.vb"));
        }

        [Fact]
        public void DataLayerBase_WithStoredProceduresWritesTheXmlAndGuidColumnsOfEmployees()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Employees", Language.CSharp, _path);
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // Same shape as the dynamic-SQL test above, except that the stored-procedure flag is
            // true.
            new DataLayerBase(table, new Tables { table }, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, true, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45);
            new DataLayerBaseVB(TestHelpers.LoadTable("TABLE", "Employees", Language.VB, _path), new Tables(), referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, true, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayerBase + "EmployeesDataLayerBase.cs");
            string vbCode = File.ReadAllText(_codePath + MyConstants.DirectoryDataLayerBase + "EmployeesDataLayerBase.vb");
            // Notes left empty goes in as NULL, not as the text of DBNull.
            Assert.Contains("command.Parameters.AddWithValue(\"@notes\", notes == System.DBNull.Value ? notes : notes.ToString());", code);
            // The VB form of the same DBNull check uses the If(condition, a, b) operator in place
            // of ?:.
            Assert.Contains("command.Parameters.AddWithValue(\"@notes\", If(notes Is System.DBNull.Value, notes, notes.ToString()))", vbCode);
            // The new key comes back as the Guid it is.
            Assert.Contains("newlyCreatedEmployeeID = (Guid)command.ExecuteScalar();", code);
            // XElement is a class, so the search takes it as it is.
            Assert.Contains(", notes As System.Xml.Linq.XElement)", vbCode);
        }

        [Fact]
        public void BusinessObjectBase_WritesALazyCollectionOfEachReferencingTable()
        {
            // Categories at index 0 is the only table generated. Products is in the list as the
            // table that references it.
            Tables tables = new Tables { TestHelpers.LoadTable("TABLE", "Categories", Language.CSharp, _path), TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path) };
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            new BusinessObjectBase(tables[0], tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "CategoriesBase.cs");
            Assert.Contains("public Lazy<ProductsCollection> ProductsCollection", code);
            // The lazy loader calls the Products ByCategories method checked in the earlier test,
            // with value as its argument.
            Assert.Contains("SampleSite.BusinessObject.Products.SelectProductsCollectionByCategories(value)", code);
        }

        [Fact]
        public void BusinessObjectBase_WritesOnlyReadMethodsForAView()
        {
            // "VIEW" loads a view rather than a table, and the generator below is also told
            // DatabaseObjectToGenerateFrom.Views.
            Table view = TestHelpers.LoadTable("VIEW", "ProductsView", Language.CSharp, _path);

            new BusinessObjectBase(view, new Tables { view }, new Dbase(_connectionString).GetReferencedTables("SampleDb"), _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Views, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectBase + "ProductsViewBase.cs");
            Assert.Contains("public static ProductsViewCollection SelectAll(string sortExpression)", code);
            // The leading space makes this match a method named exactly Insert, not longer names
            // that end in Insert().
            Assert.DoesNotContain(" Insert()", code);
        }

        [Fact]
        public void BusinessObject_WritesTheBusinessObjectOverItsBase()
        {
            new BusinessObject(TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path), _nameSpace, _codePath);

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObject + "Products.cs");
            Assert.Contains("namespace SampleSite.BusinessObject", code);
            Assert.Contains("public class Products : ProductsBase", code);
            // Besides deriving from ProductsBase, the class must declare a public parameterless
            // constructor.
            Assert.Contains("public Products()", code);
        }

        [Fact]
        public void BusinessObjectCollection_WritesAListOfTheBusinessObject()
        {
            new BusinessObjectCollection(TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path), _nameSpace, _codePath);

            string code = File.ReadAllText(_codePath + MyConstants.DirectoryBusinessObjectCollection + "ProductsCollection.cs");
            // The collection is a plain List of the business object, named with the Collection
            // suffix.
            Assert.Contains("public class ProductsCollection : List<Products>", code);
        }

        [Fact]
        public void DbaseFile_WritesTheConnectionHelper()
        {
            // The C# and VB helpers go to the same Helper folder under the WordDbase name and
            // differ only in extension.
            string file = _codePath + MyConstants.DirectoryHelper + MyConstants.WordDbase + ".cs";

            // Arguments are namespace, server, database, user and password; the password holds a
            // double quote to test quote escaping.
            new DbaseFile(file, _nameSpace, ".\\SQLEXPRESS", "SampleDb", "codegen", "se\"cret");
            new DbaseFileVB(_codePath + MyConstants.DirectoryHelper + MyConstants.WordDbase + ".vb", _nameSpace, ".\\SQLEXPRESS", "SampleDb", "codegen", "se\"cret");

            string code = File.ReadAllText(file);
            Assert.Contains("namespace SampleSite.DataLayer", code);
            // A quote in a value is doubled, so it stays inside the string literal.
            Assert.Contains("@\"Data Source=.\\SQLEXPRESS;Initial Catalog=SampleDb;User ID=codegen;Password=se\"\"cret\";", code);
            // The helper also exposes a static method that runs a SqlCommand and returns a
            // DataSet.
            Assert.Contains("public static DataSet GetDbaseDataSet(SqlCommand command)", code);
            // The VB line must end at the closing quote, so Environment.NewLine follows it
            // directly; VB also doubles an embedded quote.
            Assert.Contains("Dim connectionString As String = \"Data Source=.\\SQLEXPRESS;Initial Catalog=SampleDb;User ID=codegen;Password=se\"\"cret\"" + Environment.NewLine, File.ReadAllText(_codePath + MyConstants.DirectoryHelper + MyConstants.WordDbase + ".vb"));
        }

        /// <summary>
        /// Two runs: an ASP.NET 4.5 site with dynamic SQL, and an older ASP.NET site with stored
        /// procedures.
        /// </summary>
        [Theory]
        [InlineData(ApplicationType.ASPNET45, false)]
        [InlineData(ApplicationType.ASPNET, true)]
        public void GeneratedAppCodeCompilesAsOne(ApplicationType appType, bool isUseStoredProcedure)
        {
            // Four related tables, so foreign-key methods and lazy collections in one table's
            // files must find types written for another.
            Tables tables = TestHelpers.LoadTables("TABLE", Language.CSharp, _path, false, "Categories", "Products", "Orders", "OrderDetails");
            DataTable referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");

            // Every generator writes into one shared App_Code for each table, so any name one file
            // uses from another table's files has to compile.
            foreach (Table table in tables)
            {
                new DataLayerBase(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, isUseStoredProcedure, 1, "", "", DatabaseObjectToGenerateFrom.Tables, ApplicationVersion.ProfessionalPlus, appType);
                new DataLayer(table, _nameSpace, _codePath);
                new BusinessObjectBase(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, isUseStoredProcedure, ApplicationVersion.ProfessionalPlus, appType, "");
                new BusinessObject(table, _nameSpace, _codePath);
                new BusinessObjectCollection(table, _nameSpace, _codePath);
                // Only the example generator receives the connection string.
                new CodeExample(table, tables, referencedTables, _nameSpace, _codePath, TargetFramework.DotNetFramework4, false, _connectionString, DatabaseObjectToGenerateFrom.Tables, appType);
                new DynamicSql(table, tables, _nameSpace, _codePath, DatabaseObjectToGenerateFrom.Tables, appType, true);
            }
            // The Dbase and Functions helpers are written once for all tables. Functions always
            // gets ASPNET45, whatever appType is.
            new DbaseFile(_codePath + MyConstants.DirectoryHelper + "Dbase.cs", _nameSpace, "127.0.0.1", "SampleDb", "codegen", "codegen");
            new FunctionsFile(_codePath + MyConstants.DirectoryHelper + "Functions.cs", _nameSpace, Language.CSharp, ApplicationType.ASPNET45, "");

            // These are the framework assemblies the generated code is compiled against. The
            // output lands in the temp root, so Dispose removes it.
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Data.dll", "System.Xml.dll", "System.Configuration.dll", "System.Web.dll", "System.Web.Extensions.dll", "System.ComponentModel.DataAnnotations.dll" }, Path.Combine(_path, "AppCode.dll"));
            // AllDirectories gathers the .cs files of every subfolder, examples and dynamic SQL
            // included, so a type declared twice across files fails too.
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromFile(parameters, Directory.GetFiles(_codePath, "*.cs", SearchOption.AllDirectories));

            // Warnings are dropped. Each error's text becomes a string, so a failing assertion
            // shows the error messages themselves.
            Assert.Empty(results.Errors.Cast<CompilerError>().Where(error => !error.IsWarning).Select(error => error.ToString()));
        }
    }
}
