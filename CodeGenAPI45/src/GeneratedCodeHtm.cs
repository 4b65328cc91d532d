/*
 * Writes an HTML page to the given file that lists, in a two-column table, the code files and
 * stored procedures a generation run produced, with a feature description beside each category.
 * All of the work happens during construction. The constructor stores its arguments, picks the
 * file extension and colour pair, and then calls Generate, which builds the whole page in a
 * StringBuilder and writes it in one go. Generate calls WriteLinks or WriteStoredProcLinks once
 * per category, and each brackets its list between GenerateTagsBeforeLinks and
 * GenerateTagsAfterLinks. The row shading is carried between categories in one field, so the order
 * of those calls decides which rows are shaded.
 */
#region

using System;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using CodeGenAPI45.Enum;
using CodeGenAPI45.Code.Enum;

#endregion

namespace CodeGenAPI45
{
    /// <summary>
    /// This is the class that generates the cs(VB).htm page that executes after the CodeGenHelper is clicked
    /// </summary>
    public class GeneratedCodeHtm
    {
        // private instance members
        private string _fullFileNamePath;
        /// <summary>
        /// Product name placed as given, without HTML encoding, into both the page title and the
        /// greeting line.
        /// </summary>
        private string _appTitle;
        /// <summary>
        /// Enumerated once per category; each Table supplies its Name, Columns and the flags that
        /// decide which entries it receives.
        /// </summary>
        private Tables _selectedTables;
        private DataTable _referencedTables;
        /// <summary>
        /// ".cs" when the language is C#, ".vb" for any other Language value; appended to every
        /// listed file name, so table Customer with an empty type word becomes Customer.cs.
        /// </summary>
        private string _fileExtension;
        /// <summary>
        /// Base of every link target outside ASP.NET 4.5 output; it is concatenated directly with
        /// folder and file names, so any path separators must already be in this value or in the
        /// folder constants.
        /// </summary>
        private string _directory;
        private Language _language;
        /// <summary>
        /// Chooses between the stored procedure section and the dynamic SQL section; it is only
        /// consulted when the version is not Express.
        /// </summary>
        private bool _isUseStoredProcedure;
        /// <summary>
        /// This and the prefix and suffix below are passed unchanged to Functions.GetStoredProcName
        /// and GetStoredProcNameBy to build every listed procedure name.
        /// </summary>
        private int _spPrefixSuffixIndex;
        private string _storedProcPrefix;
        private string _storedProcSuffix;
        /// <summary>
        /// When Tables, each table gets the full set of procedure entries; any other value lists
        /// only one SelectAll entry per table.
        /// </summary>
        private DatabaseObjectToGenerateFrom _generateFrom;
        /// <summary>
        /// Flipped by every GenerateTagsBeforeLinks call; it starts false, so the first category's
        /// content row uses _alternateBackgroundColor, the second white, the third the alternate
        /// colour again, and so on.
        /// </summary>
        private bool _isAlternateColor;
        /// <summary>
        /// Express drops the SQL wording from the greeting and omits both the stored procedure or
        /// dynamic SQL section and the helper section.
        /// </summary>
        private ApplicationVersion _appVersion;

        /// <summary>
        /// When false, Functions is left out of the helper links and out of the helper feature
        /// list.
        /// </summary>
        private bool _isFormsGenProduct;
        /// <summary>
        /// ASPNET45 lists plain file names instead of links, adds the App_code note, adds extra
        /// stored procedure entries and switches the colour pair.
        /// </summary>
        private ApplicationType _appType;
        /// <summary>
        /// Background of every category header row, chosen in the constructor from _appType.
        /// </summary>
        private string _categoryTitleBackgroundColor;
        /// <summary>
        /// Shade for every other content row; the rows in between are white.
        /// </summary>
        private string _alternateBackgroundColor;

        /// <summary>
        /// this constructor is private so that developers are forced to use the constructor that has the full path, filename, and other properties
        /// </summary>
        private GeneratedCodeHtm() { }

        /// <summary>
        /// This constructor takes full path/filename and selected tables.  
        /// It will use the passed properties to generate the htm page listing the generated code. 
        /// </summary>
        /// <param name="fullFileNamePath"></param>
        /// <param name="appTitle"></param>
        /// <param name="selectedTables"></param>
        /// <param name="referencedTables"></param>
        /// <param name="language"></param>
        /// <param name="path"></param>
        /// <param name="isUseStoredProcedure"></param>
        /// <param name="spPrefixSuffixIndex"></param>
        /// <param name="storedProcPrefix"></param>
        /// <param name="storedProcSuffix"></param>
        /// <param name="generateFrom"></param>
        /// <param name="appVersion"></param>
        /// <param name="isFormsGenProduct"></param>
        /// <param name="appType"></param>
        public GeneratedCodeHtm(string fullFileNamePath, string appTitle, Tables selectedTables, DataTable referencedTables, Language language, string path,
            bool isUseStoredProcedure, int spPrefixSuffixIndex, string storedProcPrefix, string storedProcSuffix, 
            DatabaseObjectToGenerateFrom generateFrom, ApplicationVersion appVersion, bool isFormsGenProduct = true, ApplicationType appType = ApplicationType.ASPNET)
        {
            _fullFileNamePath = fullFileNamePath;
            _appTitle = appTitle;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _directory = path;
            _language = language;

            // set the file extension
            if (_language == Language.CSharp)
                _fileExtension = ".cs";
            else
                _fileExtension = ".vb";

            // initialize minimal properties
            _isUseStoredProcedure = isUseStoredProcedure;
            _spPrefixSuffixIndex = spPrefixSuffixIndex;
            _storedProcPrefix = storedProcPrefix;
            _storedProcSuffix = storedProcSuffix;
            _generateFrom = generateFrom;
            _appVersion = appVersion;
            _isFormsGenProduct = isFormsGenProduct;
            _appType = appType;

            // The colour pair depends only on the application type: the header colour is applied
            // to every category header, and the alternate colour to the first, third, fifth and
            // later content rows.
            if (_appType == ApplicationType.ASPNET45)
            {
                _categoryTitleBackgroundColor = "#6D00D9";
                _alternateBackgroundColor = "#F2E6FF";
            }
            else
            {
                _categoryTitleBackgroundColor = "#507CD1";
                _alternateBackgroundColor = "#F5F5F5";
            }

            // Every field above must be set before this call, because Generate reads them. Since
            // the file is written here, creating an instance is all a caller does, and any I/O
            // error from opening or writing the file surfaces as an exception from the
            // constructor.
            Generate();
        }


        /// <summary>
        /// The file is opened before any markup is built, and a StreamWriter over a path creates or
        /// truncates that file. An exception while building therefore leaves an empty file, while
        /// success writes the finished page with a single Write.
        /// </summary>
        private void Generate()
        {
            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                StringBuilder sb = new StringBuilder();

                // head
                sb.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
                sb.AppendLine("<head>");
                // The title is concatenated in raw, so any markup characters in _appTitle reach
                // the page unchanged.
                sb.AppendLine("    <title>" + _appTitle + " Generated Web Forms</title>");
                sb.AppendLine("    <style type=\"text/css\">");
                sb.AppendLine("        body {");
                sb.AppendLine("	         font-family: Verdana, Arial, Tahoma, Times New Roman;");
                sb.AppendLine("	         font-size: 11px;");
                sb.AppendLine("	         color: #000000;");
                sb.AppendLine("        }");
                sb.AppendLine("");
                sb.AppendLine("        ul {");
                sb.AppendLine("            font-size: 11px;");
                sb.AppendLine("        }");
                sb.AppendLine("    </style>");
                sb.AppendLine("</head>");

                // body
                sb.AppendLine("<body>");
                // The two greetings differ only in mentioning SQL code, which matches Express
                // pages having no SQL sections further down.
                if (_appVersion != ApplicationVersion.Express)
                    sb.AppendLine("    <b>Thank You for using " + _appTitle + ". Listed below are the Middle-Tier, Data-Tier, and SQL code generated by " + _appTitle + ".</b>");
                else
                    sb.AppendLine("    <b>Thank You for using " + _appTitle + ". Listed below are the Middle-Tier and Data-Tier code generated by " + _appTitle + ".</b>");

                // This note goes with the ASP.NET 4.5 output, whose entries are plain names rather
                // than links into _directory.
                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("    <br /><b>All generated code listed here are located in the App_code folder, " +
                                  "except for the Stored Procedures which are directly generated in MS SQL Server.</b>");
                }

                sb.AppendLine("    <br /><br />");


                // A single table holds every category. Each WriteLinks or WriteStoredProcLinks
                // call adds exactly two rows, a header and a content row, and the table must stay
                // open until all of them have run.
                sb.AppendLine("    <table cellspacing=\"0\" cellpadding=\"0\" rules=\"all\" border=\"1\" style=\"color: Black; border-collapse: collapse;\">");


                // These calls fix both section order and shading. Business Object Classes is
                // shaded, Base white, Collection shaded, Data Layer white, Data Layer Base shaded,
                // Code Examples white, the SQL section shaded and Helper white.
                WriteLinks(sb, "Business Object Classes", CodeToGenerateType.BusinessObject);
                WriteLinks(sb, "Business Object Base Classes", CodeToGenerateType.BusinessObjectBase);
                WriteLinks(sb, "Business Object Collection Classes", CodeToGenerateType.BusinessObjectCollection);

                WriteLinks(sb, "Data Layer Classes", CodeToGenerateType.DataLayer);
                WriteLinks(sb, "Data Layer Base Classes", CodeToGenerateType.DataLayerBase);

                WriteLinks(sb, "Code Examples", CodeToGenerateType.CodeExample);

                // Non-Express pages get either stored procedures or dynamic SQL, never both,
                // followed by Helper; an Express page ends after Code Examples.
                if (_appVersion != ApplicationVersion.Express)
                {
                    // stored procedures
                    if (_isUseStoredProcedure)
                        WriteStoredProcLinks(sb, "Stored Procedures");
                    else // dynamic sql
                        WriteLinks(sb, "Dynamic SQL Classes", CodeToGenerateType.DynamicSql);

                    WriteLinks(sb, "Helper Classes", CodeToGenerateType.Helper);
                }

                sb.AppendLine("    </table>");
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");
                // The complete page is written at once, and leaving the using block flushes and
                // closes the file.
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// this method writes the links for SQL, Dynamic SQL, Helper, Stored Procedures
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="title"></param>
        /// <param name="codeToGenerateType"></param>
        private void WriteLinks(StringBuilder sb, string title, CodeToGenerateType codeToGenerateType)
        {
            // generate html tags before links
            GenerateTagsBeforeLinks(sb, title);

            // Helper is not per table: one call with a null table lists the fixed helper files.
            // Every other type gets one entry per selected table, skipping tables whose columns
            // are only primary and foreign keys. With no qualifying tables the section still
            // appears, with an empty list.
            if (codeToGenerateType == CodeToGenerateType.Helper)
            {
                GenerateLinks(sb, codeToGenerateType, null);
            }
            else
            {
                // loop through each table
                foreach (Table table in _selectedTables)
                {
                    // only generate links for tables other than primary key foreign key only
                    if (table.IsContainsPrimaryAndForeignKeyColumnsOnly == false)
                        GenerateLinks(sb, codeToGenerateType, table);
                }
            }
            // generate html tags after links
            GenerateTagsAfterLinks(sb, codeToGenerateType);
        }


        /// <summary>
        /// this method writes links for stored procedures
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="title"></param>
        private void WriteStoredProcLinks(StringBuilder sb, string title)
        {
            // generate html tags before links
            GenerateTagsBeforeLinks(sb, title);

            // loop through each table
            foreach (Table table in _selectedTables)
            {
                // Entries come in a fixed order per table. A non-ASP.NET 4.5 table gets Delete,
                // Insert, SelectAll, SelectByPrimaryKey, SelectDropDownListData and Update, and
                // ASPNET45 adds the count, By, dynamic where, skip/take and totals entries. Unlike
                // WriteLinks, tables with only key columns are not skipped;
                // GenerateStoredProcLinks decides for each procedure.
                if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
                {
                    // Delete is always written first for a table generated from Tables, so that
                    // table's group contains at least one list item before Update is reached.
                    GenerateStoredProcLinks(sb, table, StoredProcName.Delete);

                    // The By variants added below produce one entry per foreign key column, so a
                    // table without foreign keys adds nothing for them.
                    if (_appType == ApplicationType.ASPNET45)
                        GenerateStoredProcLinks(sb, table, StoredProcName.GetRecordCount);

                    if (_appType == ApplicationType.ASPNET45)
                        GenerateStoredProcLinks(sb, table, StoredProcName.GetRecordCountBy);

                    GenerateStoredProcLinks(sb, table, StoredProcName.Insert);
                    GenerateStoredProcLinks(sb, table, StoredProcName.SelectAll);

                    if (_appType == ApplicationType.ASPNET45)
                        GenerateStoredProcLinks(sb, table, StoredProcName.SelectAllBy);

                    if (_appType == ApplicationType.ASPNET45)
                        GenerateStoredProcLinks(sb, table, StoredProcName.SelectAllWhereDynamic);

                    GenerateStoredProcLinks(sb, table, StoredProcName.SelectByPrimaryKey);
                    GenerateStoredProcLinks(sb, table, StoredProcName.SelectDropDownListData);

                    if (_appType == ApplicationType.ASPNET45)
                        GenerateStoredProcLinks(sb, table, StoredProcName.SelectSkipAndTake);

                    if (_appType == ApplicationType.ASPNET45)
                        GenerateStoredProcLinks(sb, table, StoredProcName.SelectSkipAndTakeBy);

                    if (_appType == ApplicationType.ASPNET45)
                    {
                        // Totals are listed only for ASP.NET 4.5 tables that have a money or
                        // decimal field.
                        if (table.IsContainsMoneyOrDecimalField)
                            GenerateStoredProcLinks(sb, table, StoredProcName.SelectTotals);
                    }

                    // Update must stay last for each table, because its entry (or, when it is
                    // withheld, the preceding entry) carries the break pair that separates one
                    // table's group from the next.
                    GenerateStoredProcLinks(sb, table, StoredProcName.Update);
                }
                else
                {
                    // For any source other than Tables, each table contributes just its SelectAll
                    // name.
                    GenerateStoredProcLinks(sb, table, StoredProcName.SelectAll);
                }
            }
            // generate html tags after links
            GenerateTagsAfterLinks(sb, CodeToGenerateType.StoredProcedure);
        }


        /// <summary>
        /// this method generates the html tags before the type 
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="title"></param>
        private void GenerateTagsBeforeLinks(StringBuilder sb, string title)
        {
            // alternate the background color
            string color;
            // Example with the colour pair chosen for non-ASP.NET 4.5 output: the first call finds
            // false, uses #F5F5F5 and sets true; the second finds true, uses white and sets false.
            if (_isAlternateColor == true)
            {
                color = "white";
                _isAlternateColor = false;
            }
            else
            {
                color = _alternateBackgroundColor;
                _isAlternateColor = true;
            }

            // Header row: the category title on the left and a fixed "Features" label over the
            // description column.
            sb.AppendLine("        <tr style=\"color: White; background-color: " + _categoryTitleBackgroundColor + "; font-weight: bold; font-size: 12px; height: 18px; padding: 8px;\">");
            sb.AppendLine("            <td>" + title + "</td>");
            sb.AppendLine("            <td align=\"center\">Features</td>");
            sb.AppendLine("        </tr>");
            // This opens the content row, its first cell and a list that is left open for the link
            // writers. GenerateTagsAfterLinks closes them, so the two methods must always be
            // called as a pair around the links.
            sb.AppendLine("        <tr style=\"background-color: " + color + "; padding: 8px;\">");
            sb.AppendLine("            <td style=\"vertical-align: top;\">");
            sb.AppendLine("                <ul>");
        }

        /// <summary>
        /// this method generates the html tags after the type to write data
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="codeToGenerateType"></param>
        private void GenerateTagsAfterLinks(StringBuilder sb, CodeToGenerateType codeToGenerateType)
        {
            // Closes the list and cell opened by GenerateTagsBeforeLinks, then fills the second
            // cell of the same row with the feature text for this type.
            sb.AppendLine("                </ul>");
            sb.AppendLine("            </td>");
            sb.AppendLine("            <td style=\"vertical-align: top;\">");

            GenerateFeaturesForCodeToGenerate(sb, codeToGenerateType);

            sb.AppendLine("            </td>");
            sb.AppendLine("        </tr>");
        }

        /// <summary>
        /// this method conditionally generates links based on type
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="codeToGenerateType"></param>
        /// <param name="table"></param>
        private void GenerateLinks(StringBuilder sb, CodeToGenerateType codeToGenerateType, Table table)
        {
            // For Helper the table argument is ignored, which is why WriteLinks can pass null.
            if (codeToGenerateType == CodeToGenerateType.Helper)
            {
                // ASP.NET 4.5 output lists bare file names because its code sits in App_code, as
                // the page states, rather than under _directory.
                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("                    <li>Dbase" + _fileExtension + "</li>");
                    
                    if (_isFormsGenProduct)
                        sb.AppendLine("                    <li>Functions" + _fileExtension + "</li>");
                }
                else
                {
                    // The target is _directory followed by the Helper folder and the file name, so
                    // a _directory of C:\Out gives C:\Out\Helper\Dbase.cs.
                    sb.AppendLine("                    <li><a href=\"" + _directory + "\\Helper\\Dbase" + _fileExtension + "\">Dbase" + _fileExtension + "</a></li>");

                    if (_isFormsGenProduct)
                        sb.AppendLine("                    <li><a href=\"" + _directory + "\\Helper\\Functions" + _fileExtension + "\">Functions" + _fileExtension + "</a></li>");
                }
            }
            else
            {
                // Every non-Helper type needs a non-null table. The file name is the table name,
                // the type word and the extension, e.g. Customer with BusinessObject gives
                // Customer.cs because that word is empty.
                string typeWord = GetWordByCodeToGenerateType(codeToGenerateType);
                string fileName = table.Name + typeWord + _fileExtension;

                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("                    <li>" + fileName + "</li>");
                }
                else
                {
                    // The target is _directory, then the type's folder, then the same file name,
                    // with no separators added here.
                    string folder = GetFolderByCodeToGenerateType(codeToGenerateType);
                    string filePathName = _directory + folder + table.Name + typeWord + _fileExtension;
                    sb.AppendLine("                    <li><a href=\"" + filePathName + "\">" + fileName + "</a></li>");
                }
            }
        }

        /// <summary>
        /// this method generates links just for stored procedures
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="table"></param>
        /// <param name="storedProc"></param>
        private void GenerateStoredProcLinks(StringBuilder sb, Table table, StoredProcName storedProc)
        {
            // select all by
            if (storedProc == StoredProcName.SelectAllBy || storedProc == StoredProcName.SelectSkipAndTakeBy ||  storedProc == StoredProcName.GetRecordCountBy)
            {
                // The By variants produce one entry per foreign key column, named through
                // Functions.GetStoredProcNameBy for that column. A table with no foreign key
                // columns adds nothing to the list.
                StringBuilder sbTables = new StringBuilder();
                int count = 0;
                // attach any foreign key columns first off
                foreach (Column column in table.Columns)
                {
                    if (column.IsForeignKey)
                    {
                        string fkTableName = column.ForeignKeyTableName;
                        // Tracks repeated foreign key tables by searching the accumulated text for
                        // "Name,". Nothing is ever appended to sbTables, so this test is never
                        // true here and count and fkTableName do not affect the output.
                        if (sbTables.ToString().Contains(column.ForeignKeyTableName + ","))
                        {
                            count++;
                            fkTableName += count.ToString();
                        }

                        // Each "By" variant is named through the storedProc passed in, one line
                        // per foreign key column, as StoredProcedure creates them.
                        string sp = Functions.GetStoredProcNameBy(table, column, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix, storedProc);
                        sb.AppendLine("                    <li>" + sp + "</li>");
                    }
                }
            }
            else
            {
                // Every other procedure has exactly one name per table, built once from the table
                // and the naming settings.
                string sp = Functions.GetStoredProcName(table, storedProc, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);
                
                // These three are withheld for tables made only of primary and foreign key
                // columns; every other procedure is always listed.
                if (storedProc == StoredProcName.SelectByPrimaryKey || storedProc == StoredProcName.Update || storedProc == StoredProcName.SelectDropDownListData)
                {
                    // For ordinary tables, the Update entry, the last for the table, ends with two
                    // breaks to set its group apart from the next table's.
                    if (!table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    {
                        // primary key foreign key tables can't call dropdownlist sp
                        if (storedProc == StoredProcName.Update)
                            sb.AppendLine("                    <li>" + sp + "<br/><br/></li>");
                        else
                            sb.AppendLine("                    <li>" + sp + "</li>");
                    }
                    else
                    {
                        // For key-only tables Update is not listed, so the break pair goes on the
                        // last list item already in sb. The replacement is limited to the five
                        // characters at the last "</li>", leaving earlier items untouched. In
                        // non-ASP.NET 4.5 output the break pair lands on that table's SelectAll
                        // entry, because the two entries after it are withheld.
                        if (storedProc == StoredProcName.Update)
                        {
                            sb.Replace("</li>", "<br/><br/></li>", sb.ToString().LastIndexOf("</li>"), 5);
                        }
                    }
                }
                else
                {
                    // Delete, Insert, SelectAll and the other single procedures each add one plain
                    // list entry.
                    sb.AppendLine("                    <li>" + sp + "</li>");
                }
            }
        }


        /// <summary>
        /// this method generates the list of features for each type of generated code
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="codeToGenerateType"></param>
        private void GenerateFeaturesForCodeToGenerate(StringBuilder sb, CodeToGenerateType codeToGenerateType)
        {
            // The description is fixed text per type apart from folder constants, the extension
            // and the Functions line. A type with no case writes nothing and leaves the features
            // cell empty.
            switch (codeToGenerateType)
            {
                case CodeToGenerateType.DataLayerBase:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Used as the base class to the Data Layer class</b></li>");
                    sb.AppendLine("                    <li><b>Do not add or edit code here</b></li>");
                    sb.AppendLine("                    <li>Encapsulates calls to Stored Procedures or Dynamic SQL</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    // The folder named here is the same constant GetFolderByCodeToGenerateType
                    // returns for this type, so the description matches the link targets.
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryDataLayerBase + " folder</li>");
                    sb.AppendLine("                </ul>");

                    break;
                case CodeToGenerateType.DataLayer:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Used as the gateway data layer object the middle tier objects call</b></li>");
                    sb.AppendLine("                    <li>Inherits from the respective DataLayerBase class</li>");
                    sb.AppendLine("                    <li>You can add additional code here (it will not be overwritten by the generator)</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryDataLayer + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
                case CodeToGenerateType.BusinessObjectBase:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Used as the base class to the Business Object class</b></li>");
                    sb.AppendLine("                    <li><b>Do not add or edit code here</b></li>");
                    sb.AppendLine("                    <li>Contains table fields as properties</li>");
                    sb.AppendLine("                    <li>Encapsulates calls to the data layer</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryBusinessObjectBase + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
                case CodeToGenerateType.BusinessObject:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li style=\"color: red;\"><b>Note: The only code you call from your application</b></li>");
                    sb.AppendLine("                    <li><b>Used as the gateway middle layer object the client calls</b></li>");
                    sb.AppendLine("                    <li>Most CRUD calls can be made in one (1) line of code</li>");
                    sb.AppendLine("                    <li>Inherits from the respective BusinessObjectBase class</li>");
                    sb.AppendLine("                    <li>You can add additional code here (it will not be overwritten by the generator)</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryBusinessObject + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
                case CodeToGenerateType.Models:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Inherited by the Business Object Base class</b></li>");
                    sb.AppendLine("                    <li>Inherits from the respective ModelBase class</li>");
                    sb.AppendLine("                    <li>You can add additional code (properties) here (it will not be overwritten by the generator)</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryModels + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
                case CodeToGenerateType.ModelsBase:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Used as the base class to the Models class</b></li>");
                    sb.AppendLine("                    <li><b>Promotes code separation.  Fields are separated from the Business Object Base class and placed here instead.</b></li>");
                    sb.AppendLine("                    <li><b>Do not add or edit code here</b></li>");
                    sb.AppendLine("                    <li>Contains table fields as properties</li>");
                    sb.AppendLine("                    <li>Properties contain Data Annotation attributes used for model validation</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryModelsBase + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
                case CodeToGenerateType.BusinessObjectCollection:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Used as the Collection of the Business Object Class</b></li>");
                    sb.AppendLine("                    <li><b>Do not add or edit code here</b></li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryBusinessObjectCollection + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
                case CodeToGenerateType.CodeExample:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li style=\"color: red;\"><b>Generated solely to show how to use the Generated Code</b></li>");
                    sb.AppendLine("                    <li>Example code can be copied and pasted directly to your client code (ASP.Net web forms, Win Forms, Web Services, etc.)</li>");
                    sb.AppendLine("                    <li>You can delete the whole directory if you don't need it</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryExamples + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
                // This text is static and does not depend on the entries actually listed for each
                // table.
                case CodeToGenerateType.StoredProcedure:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Created in the database and used for CRUD operations</b></li>");
                    sb.AppendLine("                    <li><b>Do not rewrite or edit generated stored procedure, instead, add a new one</b></li>");
                    sb.AppendLine("                    <li>Generated Stored Procedures may include; select all, select by primary key, insert, update, delete, and more operations</li>");
                    sb.AppendLine("                    <li>Generated only when the Stored Procedure option is selected</li>");
                    sb.AppendLine("                    <li>At least 5 Stored Procedures are generated per table (for most tables)</li>");
                    sb.AppendLine("                    <li>Located directly in the database</li>");
                    sb.AppendLine("                </ul>");
                    break;
                case CodeToGenerateType.DynamicSql:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Contains T-SQL CRUD operations in the code</b></li>");
                    sb.AppendLine("                    <li><b>Do not rewrite or edit generated Dynamic SQL, instead, new dynamic sql should be added in the DataLayer class (please see tutorial)</b></li>");
                    sb.AppendLine("                    <li>Generated Dynamic SQL may include; select all, select by primary key, insert, update, delete, and more operations</li>");
                    sb.AppendLine("                    <li>Generated only when the Dynamic SQL option is selected</li>");
                    sb.AppendLine("                    <li>One Class is generated per table</li>");
                    sb.AppendLine("                    <li>Located in the " + MyConstants.DirectoryDynamicSQL + " folder</li>");
                    sb.AppendLine("                </ul>");
                    break;

                // Helper text follows the same _isFormsGenProduct rule as the helper links, so
                // Functions is described only when it is also listed.
                case CodeToGenerateType.Helper:
                    sb.AppendLine("                <ul>");
                    sb.AppendLine("                    <li><b>Contains minimal helper methods</b></li>");
                    sb.AppendLine("                    <li>Dbase" + _fileExtension + " contains static/shared methods/functions that connect to the database</li>");
                    sb.AppendLine("                    <li>Dbase" + _fileExtension + " contains the connection string to the database</li>");
                    if (_isFormsGenProduct)
                        sb.AppendLine("                    <li>Functions" + _fileExtension + " contains static/shared functions/methods used in GridViews</li>");
                    sb.AppendLine("                    <li>Located in the \\Helper\\ folder</li>");
                    sb.AppendLine("                </ul>");
                    break;
            }
        }

        /// <summary>
        /// this method returns the word appended to the file name based upon codeToGenerateType
        /// </summary>
        /// <param name="codeToGenerateType"></param>
        /// <returns></returns>
        private string GetWordByCodeToGenerateType(CodeToGenerateType codeToGenerateType)
        {
            // Returns the suffix placed between table name and extension. BusinessObject and
            // StoredProcedure get an empty suffix. A type with no case returns null, which string
            // concatenation treats as empty; Helper, the only type without a case, is handled in
            // GenerateLinks before this method is reached.
            switch (codeToGenerateType)
            {
                case CodeToGenerateType.DataLayerBase:
                    return MyConstants.WordDataLayerBase;
                case CodeToGenerateType.DataLayer:
                    return MyConstants.WordDataLayer;
                case CodeToGenerateType.BusinessObjectBase:
                    return MyConstants.WordBase;
                case CodeToGenerateType.BusinessObject:
                    return String.Empty;
                case CodeToGenerateType.BusinessObjectCollection:
                    return MyConstants.WordCollection;
                case CodeToGenerateType.CodeExample:
                    return MyConstants.WordExample;
                case CodeToGenerateType.StoredProcedure:
                    return String.Empty;
                case CodeToGenerateType.DynamicSql:
                    return MyConstants.WordSQL;
                case CodeToGenerateType.Models:
                    return MyConstants.WordModel;
                case CodeToGenerateType.ModelsBase:
                    return MyConstants.WordModelBase;
            }
            return null;
        }

        /// <summary>
        /// this method returns the file folder based upon codeToGenerateType
        /// </summary>
        /// <param name="codeToGenerateType"></param>
        /// <returns></returns>
        private string GetFolderByCodeToGenerateType(CodeToGenerateType codeToGenerateType)
        {
            // Returns the folder inserted between _directory and the file name for link targets.
            // StoredProcedure maps to the same folder as DynamicSql, and a type with no case
            // returns null, which concatenates as empty.
            switch (codeToGenerateType)
            {
                case CodeToGenerateType.DataLayerBase:
                    return MyConstants.DirectoryDataLayerBase;
                case CodeToGenerateType.DataLayer:
                    return MyConstants.DirectoryDataLayer;
                case CodeToGenerateType.BusinessObjectBase:
                    return MyConstants.DirectoryBusinessObjectBase;
                case CodeToGenerateType.BusinessObject:
                    return MyConstants.DirectoryBusinessObject;
                case CodeToGenerateType.BusinessObjectCollection:
                    return MyConstants.DirectoryBusinessObjectCollection;
                case CodeToGenerateType.CodeExample:
                    return MyConstants.DirectoryExamples;
                case CodeToGenerateType.StoredProcedure:
                    return MyConstants.DirectoryDynamicSQL;
                case CodeToGenerateType.DynamicSql:
                    return MyConstants.DirectoryDynamicSQL;
                case CodeToGenerateType.Models:
                    return MyConstants.DirectoryModels;
                case CodeToGenerateType.ModelsBase:
                    return MyConstants.DirectoryModelsBase;
            }
            return null;
        }
    }
}
