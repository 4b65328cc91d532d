/*
 * Checks the schema model against the sample database. Each test loads tables or views through
 * TestHelpers.LoadTable into its own temporary folder. It then asserts on column order, SQL types,
 * key and foreign-key flags, derived names and the language-specific code strings that Table and
 * Column expose. The Dbase tests connect with the shared connection string, read the database's
 * foreign-key list and exercise both failure modes of GetDataSet. xUnit builds a new instance for
 * each test, so the constructor makes a fresh folder and Dispose removes it with everything
 * written into it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using CodeGenAPI45;
using CodeGenAPI45.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The schema model (Dbase, Table, Column) read from the sample database through the SQL
    /// Server stand-in, with the sp_tables rows the window builds its tables from.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// Taken from TestHelpers so these tests open the same database as the other test classes.
        /// </summary>
        private const string _connectionString = TestHelpers.ConnectionString;
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no dashes) gives each instance its own folder
        /// name, so instances do not write into each other's output.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "ModelTests" + Guid.NewGuid().ToString("N"));

        public ModelTests()
        {
            // Tests pass this folder as the output path, and the error-log test expects
            // ErrorLog.txt to appear directly inside it.
            Directory.CreateDirectory(_path);
        }

        public void Dispose()
        {
            // The recursive flag lets the folder go together with any files written into it;
            // without it Directory.Delete throws on a non-empty folder.
            Directory.Delete(_path, true);
        }

        [Fact]
        public void Table_ReadsColumnsInOrderWithTypesKeysIdentityAndComputedColumns()
        {
            // The expected arrays are compared element by element, so Columns must keep the
            // table's column order. The SQL types are compared through ToString(), which is why
            // they read "integer" and "floatnumber".
            Table products = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path);

            Assert.Equal(new[] { "ProductID", "ProductName", "CategoryID", "UnitPrice", "UnitsInStock", "Discontinued", "DateAdded", "Unit Name", "Weight", "StockWeight" },
                products.Columns.Select(c => c.NameOriginal));
            Assert.Equal(new[] { "integer", "nvarchar", "integer", "money", "smallint", "bit", "datetime", "nvarchar", "floatnumber", "floatnumber" },
                products.Columns.Select(c => c.SQLDataType.ToString()));
            // There is one key column, and it is an identity, matching the auto-filled count of 1
            // on the next lines.
            Assert.Equal(new[] { "ProductID" }, products.PrimaryKeyColumns.Select(c => c.Name));
            Assert.True(products.PrimaryKeyColumns[0].IsIdentity);
            Assert.Equal(1, products.PrimaryKeyAutoFilledCount);
            Assert.True(products.Columns.Single(c => c.Name == "StockWeight").IsComputed);
            Assert.True(products.Columns.Single(c => c.Name == "DateAdded").IsDateWithGetDate);
            Assert.Equal("ProductName", products.DataTextField);

            // Two-column key that the database does not fill in.
            Table orderDetails = TestHelpers.LoadTable("TABLE", "OrderDetails", Language.CSharp, _path);
            // Key names are joined with a comma and no space, in key order: OrderID then ProductID
            // gives "OrderID,ProductID".
            Assert.Equal("OrderID,ProductID", orderDetails.DataKeyNames);
            Assert.Equal(2, orderDetails.PrimaryKeyCount);
            Assert.Equal(0, orderDetails.PrimaryKeyAutoFilledCount);
            // Neither key column is an identity or unique on its own, consistent with the
            // auto-filled count of 0 just above.
            Assert.False(orderDetails.PrimaryKeyColumns.Any(c => c.IsIdentity || c.IsPrimaryKeyUnique));
            Assert.True(orderDetails.Columns.Single(c => c.Name == "RowGuid").IsUniqueIdWithNewId);
            Assert.True(orderDetails.Columns.Single(c => c.Name == "Notes").IsBinaryOrSpatialDataType);
        }

        [Fact]
        public void Table_ForeignKeysNameTheReferencedTableAsItIsLoaded()
        {
            Table categories = TestHelpers.LoadTable("TABLE", "Categories", Language.CSharp, _path);
            // Orders is loaded so that its Owner and Name can be compared with the referenced
            // table that OrderDetails records for its OrderID column.
            Table orders = TestHelpers.LoadTable("TABLE", "Orders", Language.CSharp, _path);
            Table orderDetails = TestHelpers.LoadTable("TABLE", "OrderDetails", Language.CSharp, _path);

            Column orderId = orderDetails.Columns.Single(c => c.Name == "OrderID");
            Assert.True(orderId.IsForeignKey && orderId.IsPrimaryKey);
            // Owner and name are joined with a dot on both sides, so one assertion checks both
            // parts.
            Assert.Equal(orders.Owner + "." + orders.Name, orderId.ForeignKeyTableOwner + "." + orderId.ForeignKeyTableName);
            Assert.Equal("OrderID", orderId.ForeignKeyColumnName);
            // The count of 2 matches OrderID and ProductID, each of which is asserted here to be a
            // foreign key.
            Assert.Equal(2, orderDetails.ForeignKeyCount);
            Assert.True(orderDetails.Columns.Single(c => c.Name == "ProductID").IsForeignKey);
            Assert.Equal(0, categories.ForeignKeyCount);
            // False because OrderDetails also has non-key columns, such as RowGuid and Notes.
            Assert.False(orderDetails.IsContainsPrimaryAndForeignKeyColumnsOnly);
        }

        [Fact]
        public void Table_OfAViewHasColumnsButNoPrimaryKey()
        {
            // Loaded with the "VIEW" type. With no key, FirstPrimaryKeyName must be an empty
            // string, not null.
            Table view = TestHelpers.LoadTable("VIEW", "ProductsView", Language.CSharp, _path);

            Assert.Equal("ProductsView", view.Name);
            Assert.Equal(0, view.PrimaryKeyCount);
            Assert.Empty(view.PrimaryKeyColumns);
            Assert.Equal(string.Empty, view.FirstPrimaryKeyName);
            Assert.Equal(new[] { "ProductID", "ProductName", "CategoryName", "UnitPrice", "Discontinued" }, view.Columns.Select(c => c.Name));
        }

        [Fact]
        public void Column_NameWithASpaceIsUsedAsAnIdentifierAndKeptAsStored()
        {
            // Selected by NameOriginal because Name has already lost the space.
            Column unitName = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path).Columns.Single(c => c.NameOriginal == "Unit Name");

            // The space is removed ("Unit Name" becomes "UnitName"), WebControlID prefixes Txt to
            // that name, and TableNameOriginal still names the owning table.
            Assert.Equal("UnitName", unitName.Name);
            Assert.Equal("TxtUnitName", unitName.WebControlID);
            Assert.Equal("Products", unitName.TableNameOriginal);
        }

        [Theory]
        [InlineData(Language.CSharp, "decimal", "objProducts.UnitPrice = Convert.ToDecimal(TxtUnitPrice.Text);", "decimal? unitPrice = null;", "CbxDiscontinued.Checked = false;")]
        [InlineData(Language.VB, "Decimal", "objProducts.UnitPrice = Convert.ToDecimal(TxtUnitPrice.Text)", "Dim unitPrice As Decimal? = Nothing", "CbxDiscontinued.Checked = False")]
        public void Column_WritesCodeInTheTablesLanguage(Language language, string systemType, string fieldAssignment, string searchVariable, string clearCheckBox)
        {
            // The language is fixed when the table is loaded, and it decides the syntax of every
            // string asserted below.
            Table products = TestHelpers.LoadTable("TABLE", "Products", language, _path);
            Column unitPrice = products.Columns.Single(c => c.Name == "UnitPrice");

            // SystemType follows the language's spelling (C# decimal, VB Decimal), while
            // SystemTypeNative is the framework name in both languages, and NullableChar is "?"
            // for both.
            Assert.Equal(systemType, unitPrice.SystemType);
            Assert.Equal("Decimal", unitPrice.SystemTypeNative);
            Assert.Equal("?", unitPrice.NullableChar);
            Assert.Equal(fieldAssignment, unitPrice.WebControlFieldAssignment);
            Assert.Equal(searchVariable, unitPrice.VariableFieldAssignmentClearValues);
            // Discontinued is a bit column, so clearing it unchecks its check box: C# writes
            // false, VB writes False.
            Assert.Equal(clearCheckBox, products.Columns.Single(c => c.Name == "Discontinued").WebControlFieldAssignmentReverseClearValues);
        }

        [Fact]
        public void Dbase_ConnectsAndReadsTheForeignKeysOfTheDatabase()
        {
            Dbase dbase = new Dbase(_connectionString);

            Assert.True(dbase.CanConnectToDatabase());
            Assert.True(dbase.IsSqlVersion2012OrHigher);
            // Only the password differs from the working string, so CanConnectToDatabase must
            // report the failed login as false rather than throw.
            Assert.False(new Dbase(_connectionString.Replace("Password=codegen", "Password=wrong")).CanConnectToDatabase());

            // Each row has seven columns. Skipping the first leaves owner, table and column of the
            // referencing side, then owner, table and column of the referenced side. Single finds
            // the one row whose third column is Products: CategoryID pointing to
            // Categories.CategoryID. The whole database holds 8 rows.
            DataTable referencedTables = dbase.GetReferencedTables("SampleDb");
            DataRow row = referencedTables.Rows.Cast<DataRow>().Single(r => r[2].ToString() == "Products");
            Assert.Equal(8, referencedTables.Rows.Count);
            Assert.Equal(new object[] { "dbo", "Products", "CategoryID", "dbo", "Categories", "CategoryID" }, row.ItemArray.Skip(1));
        }

        [Fact]
        public void Dbase_GetDataSet_LogsAFailureOnlyWhenAskedTo()
        {
            // The table does not exist, so SQL Server fails the query.
            string sql = "SELECT * FROM dbo.NoSuchTable";
            Dbase dbase = new Dbase(_connectionString, _path);

            // With false the SqlException reaches the caller and no log is written. With true the
            // same failure returns null and leaves an ErrorLog.txt, containing the SQL text, in
            // the folder given to the constructor.
            Assert.Throws<SqlException>(() => dbase.GetDataSet(sql, false));
            Assert.False(File.Exists(_path + "\\ErrorLog.txt"));

            Assert.Null(dbase.GetDataSet(sql, true));
            Assert.Contains(sql, File.ReadAllText(_path + "\\ErrorLog.txt"));
        }
    }
}
