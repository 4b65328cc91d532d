/*
 * Drives the four web form generators over tables of the sample database and checks the text they
 * write. Each test loads the named tables through LoadTables and constructs a generator with the
 * language, file extension and flags the case needs. The construction itself writes the .aspx and
 * code-behind files into this instance's temporary folder. Read then loads one of those files so
 * that Assert.Contains can look for an exact line. xUnit builds a new instance for each test, so
 * every test gets its own folder, made in the constructor and deleted with everything in it by
 * Dispose.
 */
using System;
using System.Data;
using System.IO;
using CodeGenAPI45;
using CodeGenAPI45.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The web form generators GridView, GridViewAccordion, AddEdit and Detail, called as the
    /// window's GenerateWebForms calls them, for tables of the sample database served by the SQL
    /// Server stand-in.
    /// </summary>
    public class WebFormTests : IDisposable
    {
        private const string _connectionString = TestHelpers.ConnectionString;
        private const string _nameSpace = "SampleSite";
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so each instance gets a folder
        /// name of its own and no test reads files that another test left behind.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "WebFormTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is filled from the database as each instance is built, before the constructor body
        /// runs; every generator in a test is given this same table for "SampleDb".
        /// </summary>
        private readonly DataTable _referencedTables = new Dbase(_connectionString).GetReferencedTables("SampleDb");
        private readonly OrganizeWebForm _organizeWebForm = TestHelpers.OrganizeWebForm();

        public WebFormTests()
        {
            Directory.CreateDirectory(_path);
        }

        public void Dispose()
        {
            // The recursive delete also removes the subfolders some tests make, such as VB and
            // App_Code; without true it would throw because the folder is not empty.
            Directory.Delete(_path, true);
        }

        [Fact]
        public void AddEditVB_WithFriendlyUrlsOpensThePlainAddPageInAddMode()
        {
            Tables tables = LoadTables(Language.VB, "Products");
            // Only the files this constructor writes into _path are checked; the object itself is
            // not kept.
            new AddEdit(tables[0], tables, _referencedTables, ".vb", _nameSpace, Language.VB, "VB", true, _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, false, true);

            // The segment-count check has an Else for a URL without segments, as in C#.
            string code = Read("AddEdit_Products.aspx.vb");
            // Cuts the code from the segment-count check up to the first "End Sub" in the file; if
            // the check is missing, or an End Sub comes before it, Substring gets a negative value
            // and throws, which fails the test.
            string pageLoad = code.Substring(code.IndexOf("If queryStrings.Count = 2 Then"), code.IndexOf("End Sub") - code.IndexOf("If queryStrings.Count = 2 Then"));
            // The expected text includes the exact indentation and Environment.NewLine, so a
            // change to the generator's whitespace or line endings also breaks this match.
            Assert.Contains("                Else" + Environment.NewLine + "                    ' no query strings, add a record" + Environment.NewLine + "                    PnlPrimaryKey.Visible = False" + Environment.NewLine + "                    BtnUpdateRecord.Visible = False" + Environment.NewLine + "                End If", pageLoad);
        }

        [Fact]
        public void GridView_OrganizedSearchLinksAKeyForeignKeyToTheDetailsFolder()
        {
            Tables tables = LoadTables(Language.CSharp, "Orders", "Products", "OrderDetails");
            // tables[2] is OrderDetails, the third name loaded, so Orders and Products are among
            // the selected tables; this call passes true right after _path where the other
            // GridView calls pass false, and the expected links go into the Detail folder.
            new GridView(GridViewType.Search, GridViewStyle.Slate, tables[2], tables, _referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, true, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);

            string page = Read("OrderDetailsWeb.aspx");
            // Each foreign key column links to its referenced table's page, and the key is put in
            // the query string under a lower-case name.
            Assert.Contains("DataNavigateUrlFormatString=\"~/Detail/OrdersWeb.aspx?orderid={0}\"", page);
            Assert.Contains("DataNavigateUrlFormatString=\"~/Detail/ProductsWeb.aspx?productid={0}\"", page);
        }

        [Fact]
        public void GridView_SearchChecksThatADateIsADate()
        {
            Tables products = LoadTables(Language.CSharp, "Products");
            Tables productsVB = LoadTables(Language.VB, "Products");

            // The C# and VB pages go to the same folder; their code-behind files differ only by
            // extension, so neither overwrites the other.
            new GridView(GridViewType.Search, GridViewStyle.Slate, products[0], products, _referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);
            new GridView(GridViewType.Search, GridViewStyle.Slate, productsVB[0], productsVB, _referencedTables, ".vb", _nameSpace, Language.VB, "VB", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);

            string code = Read("GridViewSearch_Products.aspx.cs");
            // The generated search tries to parse the entered date and adds a line to the error
            // text in sb when parsing fails.
            Assert.Contains("bool isDateAddedValid = DateTime.TryParse(", code);
            Assert.Contains("sb.Append(\"- Date Added is an invalid date<br>\");", code);
            string codeVB = Read("GridViewSearch_Products.aspx.vb");
            Assert.Contains("Dim isDateAddedValid As Boolean = DateTime.TryParse(", codeVB);
            Assert.Contains("sb.Append(\"- Date Added is an invalid date<br>\")", codeVB);
        }

        [Fact]
        public void GridViewInline_ChecksTheEditedRowBeforeTheUpdateAndReadsEachColumnsOwnValue()
        {
            Tables tables = LoadTables(Language.CSharp, "Categories", "Products");
            // tables[1] is Products; Categories is loaded with it so that the inline grid for
            // Products has that table among the selected ones.
            new GridView(GridViewType.Inline, GridViewStyle.Slate, tables[1], tables, _referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);
            Tables tablesVB = LoadTables(Language.VB, "Categories", "Products");
            new GridView(GridViewType.Inline, GridViewStyle.Slate, tablesVB[1], tablesVB, _referencedTables, ".vb", _nameSpace, Language.VB, "VB", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);
            Tables orderDetails = LoadTables(Language.CSharp, "OrderDetails");
            new GridView(GridViewType.Inline, GridViewStyle.Slate, orderDetails[0], orderDetails, _referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);

            // The check can still cancel the update.
            Assert.Contains("OnRowUpdating=\"GridView1_RowUpdating\"", Read("GridViewInline_Products.aspx"));
            // The handler can stop the update by setting e.Cancel, which the page wires up through
            // OnRowUpdating.
            string code = Read("GridViewInline_Products.aspx.cs");
            Assert.Contains("protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)", code);
            Assert.Contains("e.Cancel = true;", code);
            string codeVB = Read("GridViewInline_Products.aspx.vb");
            Assert.Contains("Protected Sub GridView1_RowUpdating(sender As Object, e As GridViewUpdateEventArgs) Handles GridView1.RowUpdating", codeVB);
            Assert.Contains("e.Cancel = True", codeVB);

            // The bit column Discontinued is toggled by an image button and puts no value in
            // e.NewValues, so Weight, the seventh edit box of the row, is entry 6.
            Assert.Contains("string weightValue = (string)e.NewValues[6];", code);
            Assert.Contains("Dim weightValue As String = DirectCast(e.NewValues(6), String)", codeVB);

            // The key columns of OrderDetails, whose tables are not selected, are shown read-only
            // and put no value in e.NewValues; Quantity, the first edit box, is entry 0.
            string orderDetailsCode = Read("GridViewInline_OrderDetails.aspx.cs");
            // Read-only key columns are read from e.Keys by column name and passed through
            // Convert.ToString, not taken from e.NewValues.
            Assert.Contains("string orderIDValue = Convert.ToString(e.Keys[\"OrderID\"]);", orderDetailsCode);
            Assert.Contains("string productIDValue = Convert.ToString(e.Keys[\"ProductID\"]);", orderDetailsCode);
            Assert.Contains("string quantityValue = (string)e.NewValues[0];", orderDetailsCode);
            Assert.Contains("string priceValue = (string)e.NewValues[1];", orderDetailsCode);
        }

        [Fact]
        public void GridViewInline_BindsAForeignKeyNamedUnlikeItsKeyToItsOwnColumn()
        {
            Tables tables = LoadTables(Language.CSharp, "Categories", "Suppliers");
            // tables[1] is Suppliers, whose column MainCategory refers to the key CategoryID of
            // Categories.
            new GridView(GridViewType.Inline, GridViewStyle.Slate, tables[1], tables, _referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);

            string page = Read("GridViewInline_Suppliers.aspx");
            // The dropdown takes its list values and texts from Categories, but binds the selected
            // value to the Suppliers column MainCategory, not to a column named CategoryID.
            Assert.Contains("DataValueField=\"CategoryID\" DataTextField=\"CategoryName\" SelectedValue='<%# BindItem.MainCategory %>'", page);
            // The details page of Categories reads its key as categoryid.
            Assert.Contains("<a href=\"Detail_Categories.aspx?categoryid=<%#: Item.MainCategory %>\">", page);
        }

        /// <summary>
        /// Runs once per language; the last argument is the exact select line the code-behind must
        /// contain.
        /// </summary>
        [Theory]
        [InlineData(Language.CSharp, ".cs", "C#", "Employees objEmployees = Employees.SelectByPrimaryKey(new Guid(ibtn.AlternateText));")]
        [InlineData(Language.VB, ".vb", "VB", "Dim objEmployees As Employees = Employees.SelectByPrimaryKey(New Guid(ibtn.AlternateText))")]
        public void GridViewInline_BitToggleReadsAGuidKey(Language language, string fileExtension, string languageAbbreviation, string select)
        {
            Tables tables = LoadTables(language, "Employees");
            new GridView(GridViewType.Inline, GridViewStyle.Slate, tables[0], tables, _referencedTables, fileExtension, _nameSpace, language, languageAbbreviation, _path, false, _organizeWebForm, ApplicationVersion.ProfessionalPlus, true, ApplicationType.ASPNET45, true, false);

            string code = Read("GridViewInline_Employees.aspx" + fileExtension);
            Assert.Contains(select, code);
            // The key is built with the Guid constructor from the button's AlternateText, and no
            // call to Convert.ToGuid appears anywhere in the generated file.
            Assert.DoesNotContain("Convert.ToGuid", code);
        }

        [Fact]
        public void GridViewAccordion_WritesAPageForEachReferencingTableThatCallsTheBusinessObjectsMethod()
        {
            Tables tables = LoadTables(Language.CSharp, "Categories", "PreferredSuppliers", "Products", "Suppliers");
            // Generates from Categories, tables[0]; a page is written for each loaded table that
            // refers to it, named after the referencing table followed by "By" and the referenced
            // one.
            new GridViewAccordion(GridViewStyle.Slate, tables[0], tables, _referencedTables, ".cs", _nameSpace, Language.CSharp, "C#", _path, _organizeWebForm, false, ApplicationType.ASPNET45);
            Tables tablesVB = LoadTables(Language.VB, "Categories", "Suppliers");
            // The VB pages use the same .aspx names as the C# ones, so they go to a subfolder of
            // their own to avoid overwriting them.
            Directory.CreateDirectory(_path + "\\VB");
            new GridViewAccordion(GridViewStyle.Slate, tablesVB[0], tablesVB, _referencedTables, ".vb", _nameSpace, Language.VB, "VB", _path + "\\VB", _organizeWebForm, false, ApplicationType.ASPNET45);
            // The business object generator writes into App_Code followed by this directory
            // constant, and the folder has to exist first.
            Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryBusinessObjectBase);
            // tables[3] is Suppliers, whose business object holds the select that the page calls.
            new BusinessObjectBase(tables[3], tables, _referencedTables, _nameSpace, _path + "\\App_Code", TargetFramework.DotNetFramework4, DatabaseObjectToGenerateFrom.Tables, false, ApplicationVersion.ProfessionalPlus, ApplicationType.ASPNET45, "");

            // Suppliers is not taken for the PreferredSuppliers processed before it.
            Assert.True(File.Exists(_path + "\\GridViewGrouping_PreferredSuppliersByCategories.aspx"));
            Assert.True(File.Exists(_path + "\\GridViewGrouping_SuppliersByCategories.aspx"));

            // The business object names the select by the referenced table, though the column is
            // MainCategory.
            Assert.Contains("public static SuppliersCollection SelectSuppliersCollectionByCategories(int categoryID)", Read("App_Code" + MyConstants.DirectoryBusinessObjectBase + "SuppliersBase.cs"));
            // The C# page casts the hidden field's value to int, while the VB page converts it
            // with Convert.ToInt32.
            Assert.Contains("return Suppliers.SelectSuppliersCollectionByCategories((int)HfCategoryID.Value);", Read("GridViewGrouping_SuppliersByCategories.aspx.cs"));
            Assert.Contains("Return Suppliers.SelectSuppliersCollectionByCategories(Convert.ToInt32(HfCategoryID.Value))", Read("VB\\GridViewGrouping_SuppliersByCategories.aspx.vb"));
        }

        [Fact]
        public void GridViewAccordionVB_PassesAGuidKeyAsItIs()
        {
            Tables tables = LoadTables(Language.VB, "Employees");
            new GridViewAccordion(GridViewStyle.Slate, tables[0], tables, _referencedTables, ".vb", _nameSpace, Language.VB, "VB", _path, _organizeWebForm, false, ApplicationType.ASPNET45);

            // The page name shows that Employees both refers and is referred to; the hidden
            // field's value goes to the select without any conversion.
            Assert.Contains("Return Employees.SelectEmployeesCollectionByEmployees(HfEmployeeID.Value)", Read("GridViewGrouping_EmployeesByEmployees.aspx.vb"));
        }

        private Tables LoadTables(Language language, params string[] names)
        {
            // Every name is loaded as an object of type "TABLE", with this instance's folder as
            // the path.
            return TestHelpers.LoadTables("TABLE", language, _path, true, names);
        }

        private string Read(string file)
        {
            // Names are joined with a backslash, and callers give subfolders the same way, as
            // "VB\\...".
            return File.ReadAllText(_path + "\\" + file);
        }
    }
}
