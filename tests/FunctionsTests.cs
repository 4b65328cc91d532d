/*
 * Calls the static Functions helpers directly. They cover stored-procedure naming, renaming
 * identifiers that are language keywords, and lists of key columns for parameters, conversions and
 * query strings. A last test checks the copying of a folder tree. Each test instance makes its own
 * temp folder, which is passed to TestHelpers.LoadTable and holds the trees CopyFolder works on,
 * and Dispose deletes it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using CodeGenAPI45;
using CodeGenAPI45.Code.Enum;
using CodeGenAPI45.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shared helpers of the generators, for tables of the sample database served by the SQL
    /// Server stand-in.
    /// </summary>
    public class FunctionsTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "FunctionsTests" + Guid.NewGuid().ToString("N"));

        public FunctionsTests()
        {
            Directory.CreateDirectory(_path);
        }

        public void Dispose()
        {
            Directory.Delete(_path, true);
        }

        [Fact]
        public void GetStoredProcName_AddsThePrefixOrSuffixTheWindowChose()
        {
            Table table = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path);
            Column categoryID = table.Columns.Single(c => c.Name == "CategoryID");

            // Option 1 adds neither affix, option 2 adds only the prefix (usp_Products_SelectAll),
            // and option 3 adds only the suffix.
            Assert.Equal("Products_SelectAll", Functions.GetStoredProcName(table, StoredProcName.SelectAll, 1, "usp_", "_sp"));
            Assert.Equal("usp_Products_SelectAll", Functions.GetStoredProcName(table, StoredProcName.SelectAll, 2, "usp_", "_sp"));
            // The name is the table name, then SelectAllBy plus the column name, then the suffix:
            // Products_SelectAllByCategoryID_sp.
            Assert.Equal("Products_SelectAllByCategoryID_sp", Functions.GetStoredProcNameBy(table, categoryID, 3, "usp_", "_sp", StoredProcName.SelectAllBy));
        }

        [Fact]
        public void GetNoneKeywordVariableName_RenamesKeywordsOfTheLanguage()
        {
            // C# keywords are case sensitive, VB keywords are not
            Assert.Equal("classValue", Functions.GetNoneKeywordVariableName("class", Language.CSharp));
            Assert.Equal("Class", Functions.GetNoneKeywordVariableName("Class", Language.CSharp));
            // In VB, "date" clashes with the Date keyword regardless of case, so it gets the Value
            // suffix. An ordinary name like unitPrice comes back unchanged.
            Assert.Equal("dateValue", Functions.GetNoneKeywordVariableName("date", Language.VB));
            Assert.Equal("unitPrice", Functions.GetNoneKeywordVariableName("unitPrice", Language.VB));
        }

        [Fact]
        public void KeyLists_ListEveryKeyColumnInKeyOrder()
        {
            Table products = TestHelpers.LoadTable("TABLE", "Products", Language.CSharp, _path);
            Table orderDetails = TestHelpers.LoadTable("TABLE", "OrderDetails", Language.CSharp, _path);

            Assert.Equal("int productID", Functions.GetCommaDelimitedPrimaryKeysAndType(products, Language.CSharp));
            // The composite key of OrderDetails lists orderID before productID, in key order, each
            // with its C# type.
            Assert.Equal("int orderID, int productID", Functions.GetCommaDelimitedPrimaryKeysAndType(orderDetails, Language.CSharp));
            // With the true flag, each key variable is wrapped in Convert.ToInt32 and the list
            // keeps the same key order.
            Assert.Equal("Convert.ToInt32(orderID), Convert.ToInt32(productID)", Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(orderDetails, Language.CSharp, true));
            // Query names are the lower-cased column names, values are binding expressions on
            // Item's properties, and pairs are joined by &.
            Assert.Equal("orderid=<%#: Item.OrderID %>&productid=<%#: Item.ProductID %>", Functions.GetAmpDelimitedItemPrimaryKeys(orderDetails));
        }

        [Fact]
        public void CopyFolder_CopiesTheTreeAndKeepsFilesAlreadyThere()
        {
            string source = Path.Combine(_path, "AppFiles");
            string destination = Path.Combine(_path, "Site");
            Directory.CreateDirectory(Path.Combine(source, "Images"));
            Directory.CreateDirectory(destination);
            File.WriteAllText(Path.Combine(source, "Site.css"), "copied");
            File.WriteAllText(Path.Combine(source, "Images", "Add.gif"), "copied");
            // The destination already holds its own Site.css, which the copy has to leave alone.
            File.WriteAllText(Path.Combine(destination, "Site.css"), "own");

            Functions.CopyFolder(source, destination, ApplicationType.ASPNET45, false, String.Empty);

            // The Images subfolder, missing from the destination, is created and its file is
            // copied in.
            Assert.Equal("copied", File.ReadAllText(Path.Combine(destination, "Images", "Add.gif")));
            Assert.Equal("own", File.ReadAllText(Path.Combine(destination, "Site.css")));
        }
    }
}
