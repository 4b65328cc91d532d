/*
 * Generates the C# source of one table's business-object base class and writes it to
 * [TableName]Base.cs. The constructor stores its settings and then calls Generate. Generate writes
 * the usings, the namespace and the class header, then runs the section writers in a fixed order:
 * private fields, properties, constructor, methods and comparisons. Every writer appends to one
 * StringBuilder, and the whole text goes to the file in a single Write at the end. Most generated
 * members are thin wrappers that forward to static methods of [TableName]DataLayer. The output
 * changes with the application type, the target framework, whether the source is tables or views,
 * stored-procedure use and the edition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes one C# business object base class file for a single table; the constructor does all
    /// the work, so creating an instance with the full constructor creates or overwrites the file on
    /// disk.
    /// </summary>
    public class BusinessObjectBase
    {
        #region Variables

        /// <summary>
        /// The extension is appended after the table name and WordBase, so the file name always
        /// matches the generated class name.
        /// </summary>
        private const string _fileExtension = ".cs";
        /// <summary>
        /// The language is fixed to C#. It is passed to the Functions helpers that make
        /// keyword-safe names and build parameter lists, so every generated name is checked against
        /// C# rules only.
        /// </summary>
        private const Language _language = Language.CSharp;

        /// <summary>
        /// Supplies the columns, name, primary-key details and flags that decide which sections and
        /// methods the generated class gets.
        /// </summary>
        private Table _table;
        /// <summary>
        /// Foreign-key members are written only when the referenced table is in this set, looked up
        /// by owner and name.
        /// </summary>
        private Tables _selectedTables;
        /// <summary>
        /// Holds the relationship rows read by column index in WritePropertiesFor4or35. It may be
        /// null; that method checks for null before reading rows.
        /// </summary>
        private DataTable _referencedTables;
        private string _nameSpace;
        /// <summary>
        /// Placed in front of fully qualified BusinessObject references in the lazy loaders and in
        /// the sort switch. For MVC it is empty, so those references start at BusinessObject.
        /// </summary>
        private string _nameSpaceDot;
        /// <summary>
        /// The file name is concatenated onto this value with no separator added. The path argument
        /// plus DirectoryBusinessObjectBase must therefore form a directory prefix that ends in a
        /// separator.
        /// </summary>
        private string _directory;
        /// <summary>
        /// Decides which property writer runs, and whether Lazy foreign-key properties and
        /// ScriptIgnore attributes are written.
        /// </summary>
        private TargetFramework _targetFramework;
        /// <summary>
        /// When this is Tables, the full CRUD, paging and search set is written. Any other value
        /// gets only SelectAll, the sorted SelectAll and SortByExpression.
        /// </summary>
        private DatabaseObjectToGenerateFrom _generateFrom;
        /// <summary>
        /// When true, the dynamic-where search methods take typed per-column parameters instead of
        /// a raw where string.
        /// </summary>
        private bool _isUseStoredProcedure;
        /// <summary>
        /// Branches usings, the namespace, the base type, the field and property writing, the
        /// paging methods and the nullable-bool comparison.
        /// </summary>
        private ApplicationType _appType;
        /// <summary>
        /// The Windows edition skips both dynamic-where search methods; every other edition gets
        /// them.
        /// </summary>
        private ApplicationVersion _appVersion;
        /// <summary>
        /// Used only for MVC output, as the root of the DataLayer, BusinessObject and Models
        /// usings.
        /// </summary>
        private string _websiteName;

        #endregion

        #region Constructors

        /// <summary>
        /// Writes nothing; only the full constructor produces a file.
        /// </summary>
        public BusinessObjectBase()
        {
        }

        /// <summary>
        /// The namespace argument is ignored for ASPNETMVC, where the usings and the namespace are
        /// built from websiteName instead, so websiteName must be non-null because it is trimmed
        /// unconditionally.
        /// </summary>
        public BusinessObjectBase(Table table, Tables selectedTables, DataTable referencedTables, string nameSpace, string path,
            TargetFramework targetFramework, DatabaseObjectToGenerateFrom generateFrom, bool isUseStoredProcedure, ApplicationVersion appVersion,
            ApplicationType appType = ApplicationType.ASPNET, string websiteName = "")
        {
            // Every field is assigned before Generate runs, because each section writer reads
            // these fields rather than taking parameters.
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;

            // The MVC namespace fields are blanked so that generated references begin at
            // BusinessObject, which matches the bare BusinessObject.Base namespace written for
            // MVC.
            if (appType == ApplicationType.ASPNETMVC)
            {
                _nameSpace = string.Empty;
                _nameSpaceDot = string.Empty;
            }
            else
            {
                // For non-MVC types nameSpace must not be null, since it is trimmed here. A value
                // of "Acme" (an illustrative name) gives "Acme" and "Acme." in the two fields.
                _nameSpace = nameSpace.Trim();
                _nameSpaceDot = nameSpace.Trim() + ".";
            }

            // The output directory is the caller's path plus the fixed business-object-base
            // subfolder constant.
            _directory = path + MyConstants.DirectoryBusinessObjectBase;
            _targetFramework = targetFramework;
            _generateFrom = generateFrom;
            _isUseStoredProcedure = isUseStoredProcedure;
            _appVersion = appVersion;
            _appType = appType;
            _websiteName = websiteName.Trim();

            // Generate runs last, so the file is written during construction. Any I/O exception
            // leaves the constructor, and the instance is never returned to the caller.
            Generate();
        }

        #endregion

        #region Methods

        #region General Methods

        /// <summary>
        /// Main method.  Generates the whole class: private members, properties, constructor,
        /// methods and the comparisons used for sorting
        /// </summary>
        private void Generate()
        {
            // file name will be [TableName]Base.cs, the same as the class name written below
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordBase + _fileExtension))
            {
                // The StreamWriter has already created or truncated the file at this point. The
                // text is assembled in memory and written once, so an exception in a section
                // writer leaves the file empty.
                StringBuilder sb = new StringBuilder();

                // System covers String, Nullable, Comparison and Lazy, which the generated bodies
                // use; System.Data is emitted as well.
                sb.AppendLine("using System;");
                sb.AppendLine("using System.Data;");

                // MVC output also uses the Models namespace because the generated class
                // inherits from a model class there.
                if (_appType == ApplicationType.ASPNETMVC)
                {
                    // MVC usings are rooted at the website name, because the namespace fields are
                    // empty for MVC.
                    sb.AppendLine("using " + _websiteName + ".DataLayer;");
                    sb.AppendLine("using " + _websiteName + ".BusinessObject;");
                    sb.AppendLine("using " + _websiteName + "." + MyConstants.WordModels + ";");
                }
                else
                {
                    // For the other application types the usings sit under the trimmed namespace,
                    // matching the namespace line written below.
                    sb.AppendLine("using " + _nameSpace + ".DataLayer;");
                    sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                }

                // ScriptIgnoreAttribute lives in this namespace. The using is always emitted,
                // although the attribute itself is written only for framework 4.
                sb.AppendLine("using System.Web.Script.Serialization;");

                // DataAnnotations is only needed when Required attributes are written, which
                // happens only for ASPNET45.
                if (_appType == ApplicationType.ASPNET45)
                    sb.AppendLine("using System.ComponentModel.DataAnnotations;");

                // A blank line separates the usings from the namespace declaration.
                sb.AppendLine("");

                // For MVC the namespace carries no prefix. That agrees with the empty
                // _nameSpaceDot, so BusinessObject.[Table] references resolve from the root.
                if (_appType == ApplicationType.ASPNETMVC)
                    sb.AppendLine("namespace BusinessObject.Base");
                else
                    sb.AppendLine("namespace " + _nameSpace + ".BusinessObject.Base");

                // The generated doc comment tells users to edit the derived class, because each
                // run of this generator overwrites this file.
                sb.AppendLine("{");
                sb.AppendLine("     /// <summary>");
                sb.AppendLine("     /// Base class for " + _table.Name + ".  Do not make changes to this class,");
                sb.AppendLine("     /// instead, put additional code in the " + _table.Name + " class");
                sb.AppendLine("     /// </summary>");

                // In MVC the base class inherits its table's model, which is why no private fields
                // or column properties are written for MVC below; the model supplies them.
                if (_appType == ApplicationType.ASPNETMVC)
                    sb.AppendLine("     public class " + _table.Name + MyConstants.WordBase + " : " + MyConstants.WordModels + "." + _table.Name + MyConstants.WordModel);
                else
                    sb.AppendLine("     public class " + _table.Name + MyConstants.WordBase);

                // The class body is filled by the writers below, in the same order as the sections
                // appear in the output file.
                sb.AppendLine("     {");

                // For ASPNET and ASPNET45 this writes the backing fields that the properties from
                // WriteProperties read and assign, so the names from both calls must agree.
                WritePrivateVariables(sb);
                WriteProperties(sb);
                // The constructor written here is public and parameterless, so the derived table
                // class that BusinessObject writes can call it implicitly.
                WriteConstructor(sb);
                WriteMethods(sb);
                // Supplies the By[Column] delegates that the generated SortByExpression switch
                // passes to Sort, so the columns it skips must match the skipped sort cases.
                WriteComparison(sb);

                // end of class
                sb.AppendLine("     }");

                // end of namespace
                sb.AppendLine("}");

                sw.Write(sb.ToString());
            }
        }

        #endregion

        #region Private Variables and Properties

        /// <summary>
        /// Writes backing fields for each column, one field per related foreign-key table object,
        /// and a decimal total field for money or decimal columns under ASPNET45.
        /// </summary>
        private void WritePrivateVariables(StringBuilder sb)
        {
            // sb1 records each foreign-key table name already used. The counter runs across the
            // whole table, not per target. With FKs CreatedBy→LoginMaster, UpdatedBy→LoginMaster,
            // A→Customer and B→Customer, and a membership check on the list, the fields are
            // _loginMaster, _loginMaster1, _customer and _customer2.
            StringBuilder sb1 = new StringBuilder();
            int numberWithSameFKTable = 0;

            sb.AppendLine("         // private members");

            // Walks every column once. Each column can give a plain field, a related-object field
            // and a total field, in that order.
            foreach (Column column in _table.Columns)
            {
                // This is the same name transformation the 4/3.5 property writer applies, so the
                // field name and the property's get/set body refer to one identifier.
                string variableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
                string systemType = column.SystemType;

                // Value types become nullable when the column allows nulls; strings, binary,
                // object and XElement are already reference types, and primary keys are never
                // wrapped.
                if (column.IsNullable && column.SystemType.ToLower() != "string" && column.SystemType != "System.Data.Linq.Binary" &&
                    column.SystemType != "byte[]" && column.SystemType != "object" && column.SystemType != "System.Xml.Linq.XElement" && !column.IsPrimaryKey)
                {
                    // For example, a nullable int column that is not a key becomes "int?". A
                    // nullable nvarchar stays "string", because strings already accept null.
                    systemType = column.SystemType + "?";
                }

                // MVC gets no column fields here; only ASPNET and ASPNET45 do.
                if (_appType == ApplicationType.ASPNET || _appType == ApplicationType.ASPNET45)
                    sb.AppendLine("         private " + systemType + " _" + variableName + ";");

                //column might be a foreign key that has no relation to the selected tables.
                if (column.IsForeignKey)
                {
                    // The match is on owner plus name, so tables with the same name under
                    // different owners are not confused. A target that is not selected gives null
                    // and no field.
                    Table tableFK = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);

                    if (tableFK != null)
                    {
                        string fkTableName = column.ForeignKeyTableName;

                        // A repeated target table gets the next counter value appended, so the
                        // second field for one table does not clash with the first.
                        if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                        {
                            numberWithSameFKTable++;
                            fkTableName = fkTableName + numberWithSameFKTable.ToString();
                        }

                        // The keyword check runs after numbering, so it sees the final name
                        // including any suffix.
                        fkTableName = Functions.GetNoneKeywordVariableName(fkTableName, _language);
                        // Only the variable name carries the number. The field's type is still the
                        // unnumbered foreign-key table class.
                        string fkVariableName = Functions.ConvertToCamel(fkTableName);

                        sb.AppendLine("         private " + column.ForeignKeyTableName + " _" + fkVariableName + ";");

                        // The name is recorded only after its field is written, so the first
                        // occurrence keeps the plain name and only later ones are numbered.
                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }

                // The total field holds a summed amount for grid footers and exists only for
                // ASPNET45, matching the SelectTotals method written later.
                if (_appType == ApplicationType.ASPNET45 && column.IsMoneyOrDecimalField)
                    sb.AppendLine("         private decimal _" + variableName + MyConstants.WordTotal + ";");
            }

            //Related tables' private members
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWritePrivateMembers,
                _selectedTables, _referencedTables, _targetFramework, _language);

            // A blank line separates the fields from the properties that follow.
            sb.AppendLine("");
        }

        /// <summary>
        /// Framework 4 and 3.5 share one property writer; any other target falls through to the
        /// 2.0 writer.
        /// </summary>
        private void WriteProperties(StringBuilder sb)
        {
            if (_targetFramework == TargetFramework.DotNetFramework4 || _targetFramework == TargetFramework.DotNetFramework35)
                WritePropertiesFor4or35(sb);
            else
                WritePropertiesFor2(sb);
        }

        /// <summary>
        /// Writes up to three groups. First, get/set column properties for ASPNET and ASPNET45.
        /// Second, lazy related-object properties for single-key foreign tables under framework 4.
        /// Third, lazy child collections when this table has exactly one primary key. Related-table
        /// members from Functions are written last.
        /// </summary>
        private void WritePropertiesFor4or35(StringBuilder sb)
        {
            //Properties for .Net Framework 4.0 or 3.5
            StringBuilder sb1 = new StringBuilder();

            // Restarts the numbering here so the suffixes repeat the order of foreign-key fields
            // written by WritePrivateVariables.
            int numberWithSameFKTable = 0;

            // MVC skips column properties here, because its model base class already declares
            // them.
            if (_appType == ApplicationType.ASPNET || _appType == ApplicationType.ASPNET45)
            {
                foreach (Column column in _table.Columns)
                {
                    string variableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
                    string systemType = column.SystemType;

                    // Applies the same nullable rule as the field writer, so each property type
                    // matches its backing field's type.
                    if (column.IsNullable && column.SystemType.ToLower() != "string" && column.SystemType != "System.Data.Linq.Binary" &&
                        column.SystemType != "byte[]" && column.SystemType != "object" && column.SystemType != "System.Xml.Linq.XElement" && !column.IsPrimaryKey)
                    {
                        systemType = column.SystemType + "?";
                    }

                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Gets or Sets " + column.Name);
                    sb.AppendLine("         /// </summary>");

                    // Required attributes are emitted only for ASPNET45, which is also the only
                    // type that gets the DataAnnotations using.
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        // A composite primary key part is always Required; a single-column unique
                        // key is left unmarked, and other non-nullable columns are Required.
                        if (column.IsPrimaryKey && !column.IsPrimaryKeyUnique)
                        {
                            sb.AppendLine("         [Required]");
                        }
                        else if (!column.IsPrimaryKey || (column.IsPrimaryKey && column.IsPrimaryKeyUnique))
                        {
                            // Worked cases: an OrderID single unique key gets no attribute; a NOT
                            // NULL Name gets Required; a nullable Notes gets none; each part of a
                            // composite key gets Required through the branch above.
                            if (!column.IsNullable && !column.IsPrimaryKeyUnique)
                                sb.AppendLine("         [Required]");
                        }
                    }

                    // The property takes the exact column name. The sort switch cases, the By
                    // delegates and the Lazy key arguments all refer to it by that name.
                    sb.AppendLine("         public " + systemType + " " + column.Name);
                    sb.AppendLine("         {");
                    sb.AppendLine("             get { return _" + variableName + "; }");
                    sb.AppendLine("             set { _" + variableName + " = value; }");
                    sb.AppendLine("         }");
                    sb.AppendLine("");

                    // Adds a [Column]+WordTotal decimal property over the field from
                    // WritePrivateVariables. Both are limited to ASPNET45 money or decimal
                    // columns.
                    if (_appType == ApplicationType.ASPNET45 && column.IsMoneyOrDecimalField)
                    {
                        sb.AppendLine("         /// <summary>");
                        sb.AppendLine("         /// Gets or Sets " + column.Name + MyConstants.WordTotal);
                        sb.AppendLine("         /// </summary>");
                        sb.AppendLine("         public decimal " + column.Name + MyConstants.WordTotal);
                        sb.AppendLine("         {");
                        sb.AppendLine("             get { return _" + variableName + MyConstants.WordTotal + "; }");
                        sb.AppendLine("             set { _" + variableName + MyConstants.WordTotal + " = value; }");
                        sb.AppendLine("         }");
                        sb.AppendLine("");
                    }
                }
            }

            //Related properties for this object
            foreach (Column column in _table.Columns)
            {
                //column might be a foreign key that has no relation to the selected tables.
                if (column.IsForeignKey)
                {
                    // The target is resolved through GetForeignTable. A null result means it is
                    // not among the selected tables, so nothing is written and the name is not
                    // recorded.
                    Table tableFK = Functions.GetForeignTable(_table, column, _selectedTables);

                    if (tableFK != null)
                    {
                        string fkTableName = column.ForeignKeyTableName;

                        if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                        {
                            numberWithSameFKTable++;
                            fkTableName = fkTableName + numberWithSameFKTable.ToString();
                        }

                        // Numbering and keyword-checking happen before the framework check, so the
                        // counter advances the same way whether or not a property is written.
                        fkTableName = Functions.GetNoneKeywordVariableName(fkTableName, _language);

                        // Lazy<T> exists only from framework 4, so under 3.5 no related-object
                        // property is written, yet sb1 is still updated below to keep numbering
                        // consistent.
                        if (_targetFramework == TargetFramework.DotNetFramework4)
                        {
                            //Lazy Load
                            if (tableFK.PrimaryKeyCount == 1)
                            {
                                // Only targets with exactly one primary key get a lazy property,
                                // since the generated call passes a single key to
                                // SelectByPrimaryKey. Composite-key targets are still recorded at
                                // 711.
                                sb.AppendLine("         /// <summary>");
                                sb.AppendLine("         /// Gets the Related " + column.ForeignKeyTableName + ".  Related to column " + column.Name);
                                sb.AppendLine("         /// </summary>");
                                // ScriptIgnore makes JavaScriptSerializer skip this property, so
                                // serializing an object does not trigger lazy database lookups.
                                sb.AppendLine("         [ScriptIgnore]");

                                // A self-reference is named table plus column, for example
                                // Employee.ManagerID → EmployeeManagerID. A member named Employee
                                // would equal its enclosing class name, which C# rejects.
                                if (_table.Name == tableFK.Name)
                                    sb.AppendLine("         public Lazy<" + column.ForeignKeyTableName + "> " + tableFK.Name + column.Name);
                                else
                                    sb.AppendLine("         public Lazy<" + column.ForeignKeyTableName + "> " + fkTableName);

                                sb.AppendLine("         {");
                                sb.AppendLine("             get");
                                sb.AppendLine("             {");

                                // The key expression from GetForeignKeyVariableWithConvert is used
                                // only in the non-nullable branch. The nullable branches pass the
                                // column or the parsed value instead.
                                string fkVariable = Functions.GetForeignKeyVariableWithConvert(tableFK, column);

                                if (column.IsNullable)
                                {
                                    // Empty strings are treated like null, so no lookup is made
                                    // for a blank key and null is returned.
                                    if (column.SystemType.ToLower() == "string")
                                    {
                                        // For a nullable string key, the lookup targets the
                                        // foreign table's generated SelectByPrimaryKey through the
                                        // qualified BusinessObject name.
                                        sb.AppendLine("                 if (!String.IsNullOrEmpty(" + column.Name + "))");
                                        sb.AppendLine("                     return new Lazy<" + column.ForeignKeyTableName + ">(() => " + _nameSpaceDot + MyConstants.WordBusinessObject + "." + column.ForeignKeyTableName + ".SelectByPrimaryKey(" + column.Name + "));");
                                        sb.AppendLine("                 else");
                                        sb.AppendLine("                     return null;");
                                    }
                                    else
                                    {
                                        // TryParse on the ToString() of a nullable gives false for
                                        // a null value, because null prints as an empty string;
                                        // that is how a missing key yields null rather than an
                                        // exception.
                                        sb.AppendLine("                 " + column.SystemType + " value;");
                                        sb.AppendLine("                 bool hasValue = " + column.SystemTypeNative + ".TryParse(" + column.Name + ".ToString(), out value);");
                                        sb.AppendLine("");
                                        sb.AppendLine("                 if (hasValue)");
                                        // The lambda captures the parsed local. No query runs
                                        // until the returned Lazy's Value is first read, and then
                                        // it runs once.
                                        sb.AppendLine("                     return new Lazy<" + column.ForeignKeyTableName + ">(() => " + _nameSpaceDot + MyConstants.WordBusinessObject + "." + column.ForeignKeyTableName + ".SelectByPrimaryKey(value));");
                                        sb.AppendLine("                 else");
                                        sb.AppendLine("                     return null;");
                                    }
                                }
                                else
                                {
                                    // A non-nullable key always yields a Lazy. There is no null
                                    // return, so callers can read Value directly.
                                    sb.AppendLine("                 return new Lazy<" + column.ForeignKeyTableName + ">(() => " + _nameSpaceDot + MyConstants.WordBusinessObject + "." + column.ForeignKeyTableName + ".SelectByPrimaryKey(" + fkVariable + "));");
                                }

                                sb.AppendLine("             }");
                                sb.AppendLine("         }");
                                sb.AppendLine("");
                            }
                        }

                        // Recorded for every selected target, including composite-key ones and
                        // those under 3.5 that got no property. This keeps later numbering aligned
                        // with the fields.
                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }
            }

            // Cleared so the child-collection pass below keeps its own list of child tables
            // already given a collection.
            sb1.Clear();

            //Collection for related tables
            if (_table.PrimaryKeyCount == 1)
            {
                // A null or empty relationship table writes no collection properties, and no row
                // reads happen.
                if (_referencedTables != null && _referencedTables.Rows.Count > 0)
                {
                    // Each row describes one FK column; columns 4 and 5 hold the referenced
                    // owner and table, 1 and 2 the referencing owner and table, and 6 the
                    // referenced column, a column of this table.
                    foreach (DataRow row in _referencedTables.Rows)
                    {
                        // Rows hold raw database names, so they are compared with the original
                        // owner and name rather than the converted ones.
                        if (_table.OwnerOriginal == row[4].ToString() && _table.NameOriginal == row[5].ToString())
                        {
                            // The child's owner and table name are converted to Pascal case to
                            // match the names stored in the selected Tables.
                            string fkTableOwner = Functions.ConvertToPascal(row[1].ToString());
                            string fkTableName = Functions.ConvertToPascal(row[2].ToString());
                            string fkName = Functions.ConvertToPascal(row[6].ToString());

                            //To avoid duplication.  Some tables may have relationship with same table name multiple times.
                            //For example the Framework Database...LoginMaster (PK: LoginID) some columns are ForeignKeys
                            //from LoginID such as UpdatedBy and CreatedBy...
                            //These tables have 2 FK relationship: LoginMaster to UpdatedBy and LoginMaster to CreatedBy.
                            //If we don't check for duplication we'll get a compile error.
                            if (!Functions.IsInCommaDelimitedList(sb1, fkTableName))
                            {
                                // The child table must also be among the selected tables, since
                                // the generated getter calls a collection method on its business
                                // object.
                                Table fkTable = Functions.GetTableFromSelectedTables(fkTableOwner, fkTableName, _selectedTables);

                                // Unselected child tables are skipped and not recorded, so a later
                                // row for a selected table of the same name can still produce the
                                // property.
                                if (fkTable != null)
                                {
                                    sb.AppendLine("         /// <summary>");
                                    sb.AppendLine("         /// Gets the related " + fkTableName + "(s) by " + fkName);
                                    sb.AppendLine("         /// </summary>");

                                    if (_targetFramework == TargetFramework.DotNetFramework4)
                                        sb.AppendLine("         [ScriptIgnore]");

                                    // The property is named from the child table name plus
                                    // WordCollection. That is why each child table may appear only
                                    // once per class.
                                    sb.AppendLine("         public Lazy<" + fkTableName + MyConstants.WordCollection + "> " + fkTableName + MyConstants.WordCollection);
                                    sb.AppendLine("         {");
                                    sb.AppendLine("             get");
                                    sb.AppendLine("             {");

                                    // The key value comes from this table's first primary key for
                                    // string keys, but from the referenced column for other types.
                                    if (_table.FirstPrimaryKeySystemType.ToLower() == "string")
                                    {
                                        sb.AppendLine("                 if (!String.IsNullOrEmpty(" + _table.FirstPrimaryKeyName + "))");
                                        // This calls the child's
                                        // Select[Child]CollectionBy[ThisTable].
                                        // WriteCollectionByMethods gives that unnumbered name to
                                        // the child's first FK column pointing here, in column
                                        // order.
                                        sb.AppendLine("                     return new Lazy<" + fkTable.Name + MyConstants.WordCollection + ">(() => " + _nameSpaceDot + MyConstants.WordBusinessObject + "." + fkTable.Name + ".Select" + fkTable.Name + MyConstants.WordCollection + "By" + _table.Name + "(" + _table.FirstPrimaryKeyName + "));");
                                        sb.AppendLine("                 else");
                                        sb.AppendLine("                     return null;");
                                    }
                                    else
                                    {
                                        // For non-string keys, the referenced column's value is
                                        // parsed into a local of this table's first-key type. A
                                        // failed parse, as for a null value, returns null.
                                        sb.AppendLine("                 " + _table.FirstPrimaryKeySystemType + " value;");
                                        sb.AppendLine("                 bool hasValue = " + _table.FirstPrimaryKeySystemTypeNative + ".TryParse(" + fkName + ".ToString(), out value);");
                                        sb.AppendLine("");
                                        sb.AppendLine("                 if (hasValue)");
                                        sb.AppendLine("                     return new Lazy<" + fkTable.Name + MyConstants.WordCollection + ">(() => " + _nameSpaceDot + MyConstants.WordBusinessObject + "." + fkTable.Name + ".Select" + fkTable.Name + MyConstants.WordCollection + "By" + _table.Name + "(value));");
                                        sb.AppendLine("                 else");
                                        sb.AppendLine("                     return null;");
                                    }

                                    sb.AppendLine("             }");
                                    sb.AppendLine("         }");
                                    sb.AppendLine("");

                                    // The child name is recorded only once a property is written,
                                    // so duplicate relationship rows for the same child are
                                    // ignored.
                                    sb1.Append(fkTableName + ",");
                                }
                            }
                        }
                    }
                }
            }

            //Related tables' properties
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWriteProperties,
                _selectedTables, _referencedTables, _targetFramework, _language);

            // A blank line separates the properties from the constructor.
            sb.AppendLine("");
        }

        /// <summary>
        /// Writes its own private fields and then plain get/set properties. The nullable suffix
        /// comes from column.NullableChar, and foreign-key objects are simple settable properties
        /// rather than lazy loaders.
        /// </summary>
        private void WritePropertiesFor2(StringBuilder sb)
        {
            //Properties for .net Framework 2.0
            StringBuilder sb1 = new StringBuilder();
            int numberWithSameFKTable = 0;

            //Private Members
            foreach (Column column in _table.Columns)
            {
                // Column fields take the camel-style name directly, without the keyword adjustment
                // used by the other writer.
                sb.AppendLine("         private " + column.SystemType + column.NullableChar + " _" + column.NameCamelStyle + ";");

                //column might be a foreign key that has no relation to the selected tables.
                if (column.IsForeignKey)
                {
                    // As elsewhere, only foreign keys whose target is among the selected tables
                    // get an object field.
                    Table tableFK = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);

                    if (tableFK != null)
                    {
                        string fkTableName = column.ForeignKeyTableName;

                        if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                        {
                            numberWithSameFKTable++;
                            fkTableName = fkTableName + numberWithSameFKTable.ToString();
                        }

                        fkTableName = Functions.GetNoneKeywordVariableName(fkTableName, _language);

                        // The field is named after the camel form of the possibly numbered,
                        // keyword-adjusted table name, while its type stays the target class.
                        sb.AppendLine("         private " + column.ForeignKeyTableName + " _" + Functions.ConvertToCamel(fkTableName) + ";");

                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }
            }

            //Related tables' private members
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWritePrivateMembers,
                _selectedTables, _referencedTables, _targetFramework, _language);

            // Both the list and the counter are reset so the property pass numbers repeated
            // targets in the same sequence. For example, the second LoginMaster property reads the
            // _loginMaster1 field.
            sb1.Clear();
            numberWithSameFKTable = 0;
            sb.AppendLine("");

            //Public Members
            string nullableChar;

            foreach (Column column in _table.Columns)
            {
                // The same NullableChar as the field is used, so each property's type equals its
                // backing field's type.
                nullableChar = column.NullableChar;

                sb.AppendLine("         /// <summary>");
                sb.AppendLine("         /// Gets or Sets " + column.Name);
                sb.AppendLine("         /// </summary>");
                sb.AppendLine("         public " + column.SystemType + nullableChar + " " + column.Name);
                sb.AppendLine("         {");
                sb.AppendLine("             get { return _" + column.NameCamelStyle + "; }");
                sb.AppendLine("             set { _" + column.NameCamelStyle + " = value; }");
                sb.AppendLine("         }");
                sb.AppendLine("");

                //column might be a foreign key that has no relation to the selected tables.
                if (column.IsForeignKey)
                {
                    Table tableFK = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);

                    if (tableFK != null)
                    {
                        // Here the number is appended after camel conversion, to both the property
                        // name and the field it reads.
                        string fkCamel = Functions.ConvertToCamel(column.ForeignKeyTableName);
                        string fkName = column.ForeignKeyTableName;

                        if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                        {
                            numberWithSameFKTable++;
                            fkName = fkName + numberWithSameFKTable.ToString();
                            fkCamel = fkCamel + numberWithSameFKTable.ToString();
                        }

                        sb.AppendLine("         /// <summary>");
                        sb.AppendLine("         /// Gets or Sets " + fkName + ".  Related to column " + column.Name);
                        sb.AppendLine("         /// </summary>");
                        // The property is named after the numbered table name, for example
                        // LoginMaster and LoginMaster1, and typed as the unnumbered target class.
                        sb.AppendLine("         public " + column.ForeignKeyTableName + " " + fkName);
                        sb.AppendLine("         {");
                        sb.AppendLine("             get { return _" + fkCamel + "; }");
                        sb.AppendLine("             set { _" + fkCamel + " = value; }");
                        sb.AppendLine("         }");
                        sb.AppendLine("");

                        // The name is recorded after writing, so only second and later references
                        // to the same table are numbered.
                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }
            }

            //Related tables' properties
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWriteProperties,
                _selectedTables, _referencedTables, _targetFramework, _language);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Writes the class constructor
        /// </summary>
        private void WriteConstructor(StringBuilder sb)
        {
            // The constructor is public and parameterless. The derived class's constructor from
            // BusinessObject calls it implicitly.
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Constructor");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public " + _table.Name + MyConstants.WordBase + "()");
            sb.AppendLine("         {");
            sb.AppendLine("         }");
        }

        #endregion

        #region Writing BLL Methods

        /// <summary>
        /// Full CRUD and search methods exist only when generating from tables; views get read and
        /// sort methods only.
        /// </summary>
        private void WriteMethods(StringBuilder sb)
        {
            // Only table generation gets keyed reads, inserts, updates, deletes, paging and
            // searches. Views get read and sort methods only.
            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {
                // Tables made only of key columns get no SelectByPrimaryKey and no Update, because
                // every column is part of some key.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    WriteSelectByPrimaryKeyMethod(sb);

                // Record counts and skip/take paging exist only for ASPNET45 output.
                if (_appType == ApplicationType.ASPNET45)
                {
                    WriteGetRecordCountMethod(sb);
                    WriteGetRecordByCountMethods(sb);
                    WriteGetRecordCountDynamicWhere(sb);
                    WriteSelectSkipAndTakeMethod(sb);
                    WriteSelectSkipAndTakeNoTotalRowCountMethod(sb);
                    WriteSelectSkipAndTakeByMethods(sb);
                    WriteSelectSkipAndTakeDynamicWhereMethod(sb);

                    // SelectTotals is written only when the table has a money or decimal column,
                    // matching the total fields and properties written earlier.
                    if (_table.IsContainsMoneyOrDecimalField)
                        WriteSelectTotalsMethod(sb);
                }

                // SelectAll and its sorted overload are written for every table, after the
                // ASPNET45 paging block.
                WriteSelectAllMethod(sb);
                WriteSelectAllWithSortExpressionMethod(sb);

                // Every edition except Windows gets the dynamic-where searches.
                if (_appVersion != ApplicationVersion.Windows)
                {
                    WriteSelectAllDynamicWhereMethod(sb);
                    WriteSelectAllDynamicWhereWithSortExpressionMethod(sb);
                }

                // One pair of select-by methods is written for each foreign-key column, whether or
                // not its target table is selected.
                WriteCollectionByMethods(sb);

                // The drop-down data method needs exactly one primary key to act as the value
                // field.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
                    WriteSelectDropDownListData(sb);

                // Always written, because the sorted SelectAll and SelectAllDynamicWhere overloads
                // and the collection-by overloads call SortByExpression.
                WriteSortByExpressionMethod(sb);
                WriteInsertMethod(sb);

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    WriteUpdateMethod(sb);

                // Delete is written for every table, including tables made only of key columns.
                WriteDeleteMethod(sb);
            }
            else
            {
                // View output gets SelectAll, the sorted SelectAll and the SortByExpression they
                // need.
                WriteSelectAllMethod(sb);
                WriteSelectAllWithSortExpressionMethod(sb);
                WriteSortByExpressionMethod(sb);
            }
        }

        private void WriteGetRecordCountMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static int GetRecordCount()");
            sb.AppendLine("         {");
            // Every generated data method forwards to the static [Table]+WordDataLayer class,
            // which must declare a matching method.
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".GetRecordCount();");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// One count method is written for each foreign-key column. Its parameter takes the
        /// column's own type with no nullable suffix.
        /// </summary>
        private void WriteGetRecordByCountMethods(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table by " + column.Name);
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static int GetRecordCountBy" + column.Name + "(" + column.SystemType + " " + column.NameCamelStyle + ")");
                    sb.AppendLine("         {");
                    sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".GetRecordCountBy" + column.Name + "(" + column.NameCamelStyle + ");");
                    sb.AppendLine("         }");
                }
            }
        }

        private void WriteGetRecordCountDynamicWhere(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table based on search parameters");
            sb.AppendLine("         /// </summary>");
            // GetCommaDelimitedParamsForSearchMethod builds the parameter list, and
            // GetCommaDelimitedParamsForPassingToSearchMethod builds the matching argument list.
            // Both come from the same table, so they line up.
            sb.AppendLine("         public static int GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ")");
            sb.AppendLine("         {");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ");");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// The total comes from a separate GetRecordCount call. The returned page is fetched
        /// afterwards by sort expression and index range.
        /// </summary>
        private void WriteSelectSkipAndTakeMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects records as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTake(int maximumRows, int startRowIndex, out int totalRowCount, string sortByExpression)");
            sb.AppendLine("         {");
            // Paging passes an end index of start + maximumRows to the data layer, e.g. start 20,
            // size 10 gives 30; the no-total overload below does the same.
            sb.AppendLine("             totalRowCount = GetRecordCount();");
            sb.AppendLine("             int ending = startRowIndex + maximumRows;");
            sb.AppendLine("");
            sb.AppendLine("             if (String.IsNullOrEmpty(sortByExpression))");
            // An empty sort expression falls back to the first primary key's name, so the data
            // layer always receives a column to order by.
            sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\";");
            sb.AppendLine("");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTake(sortByExpression, startRowIndex, ending);");
            sb.AppendLine("         }");
        }

        private void WriteSelectSkipAndTakeNoTotalRowCountMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects records as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex.  Use for non model-binded gridview control.  Does not return total row count.");
            sb.AppendLine("         /// </summary>");
            // Has the same name as the paged overload above, without the out parameter. The two
            // signatures differ, so both compile in one class.
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTake(int maximumRows, int startRowIndex, string sortByExpression)");
            sb.AppendLine("         {");
            sb.AppendLine("             if (String.IsNullOrEmpty(sortByExpression))");
            sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\";");
            sb.AppendLine("");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTake(sortByExpression, startRowIndex, startRowIndex + maximumRows);");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes one paged overload per foreign-key column. The total row count comes from
        /// GetRecordCountBy[Column] for the same value.
        /// </summary>
        private void WriteSelectSkipAndTakeByMethods(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Selects records by " + column.Name + " as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTakeBy" + column.Name + "(int maximumRows, int startRowIndex, out int totalRowCount, string sortByExpression, " + column.SystemType + " " + column.NameCamelStyle + ")");
                    sb.AppendLine("         {");
                    // The total counts only rows that match this foreign-key value, not the whole
                    // table.
                    sb.AppendLine("             totalRowCount = " + _table.Name + MyConstants.WordDataLayer + ".GetRecordCountBy" + column.Name + "(" + column.NameCamelStyle + ");");
                    sb.AppendLine("             int ending = startRowIndex + maximumRows;");
                    sb.AppendLine("");
                    sb.AppendLine("             if (String.IsNullOrEmpty(sortByExpression))");
                    sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\";");
                    sb.AppendLine("");
                    sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTakeBy" + column.Name + "(sortByExpression, startRowIndex, ending, " + column.NameCamelStyle + ");");
                    sb.AppendLine("         }");
                }
            }
        }

        /// <summary>
        /// The total is computed by calling the generated GetRecordCountDynamicWhere with the same
        /// filter arguments as the page query.
        /// </summary>
        private void WriteSelectSkipAndTakeDynamicWhereMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects records as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex, based on the search parameters");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ", int maximumRows, int startRowIndex, out int totalRowCount, string sortByExpression)");
            sb.AppendLine("         {");
            sb.AppendLine("             totalRowCount = GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ");");
            sb.AppendLine("");
            sb.AppendLine("             if (String.IsNullOrEmpty(sortByExpression))");
            sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\";");
            sb.AppendLine("");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ", sortByExpression, startRowIndex, maximumRows);");
            sb.AppendLine("         }");
        }

        private void WriteSelectTotalsMethod(StringBuilder sb)
        {
            StringBuilder sb1 = new StringBuilder();

            foreach (Column column in _table.Columns)
            {
                // This list feeds only the example text in the generated doc comment;
                // RemoveLastComma drops its trailing separator.
                sb1.Append(column.Name + MyConstants.WordTotal + ",");
            }

            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the grand total or sum of fields with a money of decimal data type.  E.g. " + Functions.RemoveLastComma(sb1.ToString()));
            sb.AppendLine("         /// </summary>");
            // Returns a single table object rather than a collection, so the sums can travel in
            // its [Column]Total properties.
            sb.AppendLine("         public static " + _table.Name + " SelectTotals()");
            sb.AppendLine("         {");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectTotals();");
            sb.AppendLine("         }");
        }

        private void WriteSelectByPrimaryKeyMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects a record by primary key(s)");
            sb.AppendLine("         /// </summary>");
            // GetCommaDelimitedPrimaryKeysAndType writes the typed parameters, and
            // GetCommaDelimitedPrimaryKeys writes the same keys as arguments. Composite keys
            // therefore pass through in a consistent order.
            sb.AppendLine("         public static " + _table.Name + " SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
            sb.AppendLine("         {");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ");");
            sb.AppendLine("         }");
        }

        private void WriteSelectAllMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects all records as a collection (List) of " + _table.Name);
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAll()");
            sb.AppendLine("         {");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectAll();");
            sb.AppendLine("         }");
        }

        private void WriteSelectAllWithSortExpressionMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects all records as a collection (List) of " + _table.Name + " sorted by the sort expression");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAll(string sortExpression)");
            sb.AppendLine("         {");
            // Loads every record through the data layer and then sorts the list in memory with
            // SortByExpression.
            sb.AppendLine("             " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + MyConstants.WordDataLayer + ".SelectAll();");
            sb.AppendLine("             return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression);");
            sb.AppendLine("         }");
        }

        #region Search Methods

        /// <summary>
        /// With stored procedures, or for ASP.NET 4.5 as the data layer base has it, the search
        /// takes one typed parameter per column; otherwise it takes a raw where clause that the
        /// data layer concatenates.
        /// </summary>
        private void WriteSelectAllDynamicWhereMethod(StringBuilder sb)
        {
            sb.AppendLine("");

            if (_isUseStoredProcedure || _appType == ApplicationType.ASPNET45)
            {
                // sb1 collects the typed parameter declarations and sb2 collects the bare argument
                // names. Both are built in one loop, so positions match.
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();

                foreach (Column column in _table.Columns)
                {
                    // Binary and spatial columns are left out of both lists, so they cannot be
                    // used as filters.
                    if (!column.IsBinaryOrSpatialDataType)
                    {
                        // Value types are nullable so a caller can pass null to mean no filter
                        // on that column; strings, XElement and object already take null.
                        if (!Functions.IsValueType(column))
                            sb1.Append(column.SystemType + " " + column.NameCamelStyle + ", ");
                        else
                            sb1.Append(column.SystemType + "? " + column.NameCamelStyle + ", ");

                        sb2.Append(column.NameCamelStyle + ", ");
                    }
                }

                sb.AppendLine("         /// <summary>");
                sb.AppendLine("         /// Selects records based on the passed filters as a collection (List) of " + _table.Name + ".");
                sb.AppendLine("         /// </summary>");
                // RemoveLastComma trims the trailing separator after the last parameter and after
                // the last argument.
                sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAllDynamicWhere(" + Functions.RemoveLastComma(sb1.ToString()) + ")");
                sb.AppendLine("         {");
                sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectAllDynamicWhere(" + Functions.RemoveLastComma(sb2.ToString()) + ");");
                sb.AppendLine("         }");
            }
            else
            {
                sb.AppendLine("         /// <summary>");
                sb.AppendLine("         /// Selects records based on the passed filters as a collection (List) of " + _table.Name + ".");
                sb.AppendLine("         /// Pass in the where clause, you don't need to pass the WHERE keyword,");
                sb.AppendLine("         /// e.g. \"ProductID = 1 AND ProductName LIKE '%steak%'\"");
                sb.AppendLine("         /// </summary>");
                sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAllDynamicWhere(string whereSql)");
                sb.AppendLine("         {");
                sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".SelectAllDynamicWhere(whereSql);");
                sb.AppendLine("         }");
            }
        }

        private void WriteSelectAllDynamicWhereWithSortExpressionMethod(StringBuilder sb)
        {
            sb.AppendLine("");

            if (_isUseStoredProcedure || _appType == ApplicationType.ASPNET45)
            {
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();

                foreach (Column column in _table.Columns)
                {
                    if (!column.IsBinaryOrSpatialDataType)
                    {
                        if (!Functions.IsValueType(column))
                            sb1.Append(column.SystemType + " " + column.NameCamelStyle + ", ");
                        else
                            sb1.Append(column.SystemType + "? " + column.NameCamelStyle + ", ");

                        sb2.Append(column.NameCamelStyle + ", ");
                    }
                }

                sb.AppendLine("         /// <summary>");
                sb.AppendLine("         /// Selects records based on the passed filters as a collection (List) of " + _table.Name + " sorted by the sort expression.");
                sb.AppendLine("         /// </summary>");
                // sb1 is left untrimmed here because its trailing separator comes before the sort
                // parameter, for example "int? orderID, string name, string sortExpression".
                sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAllDynamicWhere(" + sb1.ToString() + "string sortExpression)");
                sb.AppendLine("         {");
                // Filters through the data layer first and then sorts the returned list in memory.
                sb.AppendLine("             " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + MyConstants.WordDataLayer + ".SelectAllDynamicWhere(" + Functions.RemoveLastComma(sb2.ToString()) + ");");
                sb.AppendLine("             return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression);");
                sb.AppendLine("         }");
            }
            else
            {
                sb.AppendLine("         /// <summary>");
                sb.AppendLine("         /// Selects records based on the passed filters as a collection (List) of " + _table.Name + " sorted by the sort expression.");
                sb.AppendLine("         /// Pass in the where clause, you don't need to pass the WHERE keyword,");
                sb.AppendLine("         /// e.g. \"ProductID = 1 AND ProductName LIKE '%steak%'\"");
                sb.AppendLine("         /// </summary>");
                sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAllDynamicWhere(string whereSql, string sortExpression)");
                sb.AppendLine("         {");
                // The raw where string goes to the data layer unchanged, and the result is sorted
                // in memory.
                sb.AppendLine("             " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + MyConstants.WordDataLayer + ".SelectAllDynamicWhere(whereSql);");
                sb.AppendLine("             return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression);");
                sb.AppendLine("         }");
            }
        }

        #endregion

        /// <summary>
        /// Writes two overloads per FK column, plain and sorted, named after the related table;
        /// repeated FK tables get a numbered name (LoginMaster, LoginMaster1) so the overloads do
        /// not collide.  The data layer base names its methods after the FK column.
        /// </summary>
        private void WriteCollectionByMethods(StringBuilder sb)
        {
            // sb1 and the counter number repeated target tables so that the overload names differ.
            StringBuilder sb1 = new StringBuilder();
            int numberWithSameFKTable = 0;

            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    string fkTableName = column.ForeignKeyTableName;

                    //To avoid duplication.  Some tables may have relationship with same table name multiple times.
                    //For example the Framework Database...LoginMaster (PK: LoginID) some columns are ForeignKeys
                    //from LoginID such as UpdatedBy and CreatedBy...
                    //These tables have 2 FK relationship: LoginMaster to UpdatedBy and LoginMaster to CreatedBy.
                    //If we don't check for duplication we'll get a compile error.
                    if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                    {
                        numberWithSameFKTable++;
                        fkTableName = fkTableName + numberWithSameFKTable.ToString();
                    }

                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Selects all " + _table.Name + " by " + column.ForeignKeyTableName + ", related to column " + column.Name);
                    sb.AppendLine("         /// </summary>");
                    // The public name uses the possibly numbered table name, while the data-layer
                    // call uses the column name. For example, CreatedBy then UpdatedBy, both
                    // referencing LoginMaster, give ...ByLoginMaster, which calls ...ByCreatedBy,
                    // and ...ByLoginMaster1, which calls ...ByUpdatedBy.
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " Select" + _table.Name + "CollectionBy" + fkTableName + "(" + column.ForeignKeySystemType + " " + column.ForeignKeyColumnNameCamelStyle + ")");
                    sb.AppendLine("         {");
                    sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".Select" + _table.Name + "CollectionBy" + column.Name + "(" + column.ForeignKeyColumnNameCamelStyle + ");");
                    sb.AppendLine("         }");
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Selects all " + _table.Name + " by " + column.ForeignKeyTableName + ", related to column " + column.Name + ", sorted by the sort expression");
                    sb.AppendLine("         /// </summary>");
                    // The sorted overload differs from the plain one only by the extra
                    // sortExpression parameter.
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " Select" + _table.Name + "CollectionBy" + fkTableName + "(" + column.ForeignKeySystemType + " " + column.ForeignKeyColumnNameCamelStyle + ", string sortExpression)");
                    sb.AppendLine("         {");
                    sb.AppendLine("             " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + MyConstants.WordDataLayer + ".Select" + _table.Name + "CollectionBy" + column.Name + "(" + column.ForeignKeyColumnNameCamelStyle + ");");
                    sb.AppendLine("             return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression);");
                    sb.AppendLine("         }");

                    // Every foreign-key column is recorded here, selected target or not. Numbering
                    // here can therefore differ from the property writers, which record only
                    // selected targets.
                    sb1.Append(column.ForeignKeyTableName + ",");
                }
            }
        }

        private void WriteSelectDropDownListData(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            // The generated doc comment names the first key and the table's DataTextField as the
            // columns the data layer is expected to return.
            sb.AppendLine("         /// Selects " + _table.FirstPrimaryKeyName + " and " + _table.DataTextField + " columns for use with a DropDownList web control, ComboBox, CheckedBoxList, ListView, ListBox, etc");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " Select" + _table.Name + MyConstants.WordDropDownListData + "()");
            sb.AppendLine("         {");
            sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".Select" + _table.Name + MyConstants.WordDropDownListData + "();");
            sb.AppendLine("         }");
        }

        private void WriteSortByExpressionMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Sorts the " + _table.Name + MyConstants.WordCollection + " by sort expression");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SortByExpression(" + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + ", string sortExpression)");
            sb.AppendLine("         {");
            // Detection is case-insensitive, but only " DESC" and " desc" are stripped. A value of
            // "Name DESC" becomes "Name", is sorted ascending and is then reversed.
            sb.AppendLine("             bool isSortDescending = sortExpression.ToLower().Contains(\" desc\");");
            sb.AppendLine("");
            sb.AppendLine("             if (isSortDescending)");
            sb.AppendLine("             {");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" DESC\", \"\");");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" desc\", \"\");");
            sb.AppendLine("             }");
            sb.AppendLine("             else");
            sb.AppendLine("             {");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" ASC\", \"\");");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" asc\", \"\");");
            sb.AppendLine("             }");
            sb.AppendLine("");
            // The generated switch compares exact column names. An unknown name reaches default
            // and leaves the list order unchanged, though a descending flag still reverses it.
            sb.AppendLine("             switch (sortExpression)");
            sb.AppendLine("             {");

            foreach (Column column in _table.Columns)
            {
                // XElement and binary columns are skipped here and in WriteComparison, since no
                // comparison for them is written and each case must have a matching By field.
                if (column.SystemType != "System.Xml.Linq.XElement" && !column.IsBinaryOrSpatialDataType)
                {
                    sb.AppendLine("                 case \"" + column.Name + "\":");
                    // The delegate is reached through the derived class name. The inherited static
                    // By field is accessible from there.
                    sb.AppendLine("                     " + _table.VariableObjCollectionName + ".Sort(" + _nameSpaceDot + MyConstants.WordBusinessObject + "." + _table.Name + ".By" + column.Name + ");");
                    sb.AppendLine("                     break;");
                }
            }

            sb.AppendLine("                 default:");
            sb.AppendLine("                     break;");
            sb.AppendLine("             }");
            sb.AppendLine("");
            sb.AppendLine("             if (isSortDescending)");
            // Sorting ascending and then calling Reverse gives the descending order; no separate
            // descending comparisons exist.
            sb.AppendLine("                 " + _table.VariableObjCollectionName + ".Reverse();");
            sb.AppendLine("");
            sb.AppendLine("             return " + _table.VariableObjCollectionName + ";");
            sb.AppendLine("         }");
        }

        private void WriteInsertMethod(StringBuilder sb)
        {
            // The data layer's insert return type decides whether Insert returns nothing or a
            // value, typically the new key.
            string returnType = Functions.GetInsertMethodReturnType(_table);

            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Inserts a record");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public " + returnType + " Insert()");
            sb.AppendLine("         {");

            // The cast to the derived class works because the base is only used through its
            // derived table class.
            sb.AppendLine("             " + _table.Name + " " + _table.VariableObjName + " = (" + _table.Name + ")this;");

            // The return type is compared case-insensitively. A void insert just forwards the
            // object, and any other type returns the data layer's result.
            if (returnType.ToLower() == "void")
                sb.AppendLine("             " + _table.Name + MyConstants.WordDataLayer + ".Insert(" + _table.VariableObjName + ");");
            else
                sb.AppendLine("             return " + _table.Name + MyConstants.WordDataLayer + ".Insert(" + _table.VariableObjName + ");");

            sb.AppendLine("         }");
        }

        private void WriteUpdateMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Updates a record");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public void Update()");
            sb.AppendLine("         {");
            // As in Insert, the object is cast to the derived table class because the data layer
            // takes that type.
            sb.AppendLine("             " + _table.Name + " " + _table.VariableObjName + " = (" + _table.Name + ")this;");
            sb.AppendLine("             " + _table.Name + MyConstants.WordDataLayer + ".Update(" + _table.VariableObjName + ");");
            sb.AppendLine("         }");
        }

        private void WriteDeleteMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Deletes a record based on primary key(s)");
            sb.AppendLine("         /// </summary>");
            // Delete is static and keyed only on the primary-key parameters, so no loaded instance
            // is needed.
            sb.AppendLine("         public static void Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
            sb.AppendLine("         {");
            sb.AppendLine("             " + _table.Name + MyConstants.WordDataLayer + ".Delete(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ");");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes one static Comparison field per sortable column. List.Sort accepts them directly,
        /// and SortByExpression relies on them existing.
        /// </summary>
        private void WriteComparison(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.SystemType != "System.Xml.Linq.XElement" && !column.IsBinaryOrSpatialDataType)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Compares " + column.Name + " used for sorting");
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static Comparison<" + _table.Name + "> By" + column.Name + " = delegate(" + _table.Name + " x, " + _table.Name + " y)");
                    sb.AppendLine("         {");

                    if (column.SystemType.ToLower() == "string")
                    {
                        // Null strings are treated as empty, so CompareTo is never called on null
                        // and nulls sort together with empty values.
                        sb.AppendLine("             string value1 = x." + column.Name + " ?? String.Empty;");
                        sb.AppendLine("             string value2 = y." + column.Name + " ?? String.Empty;");
                        sb.AppendLine("             return value1.CompareTo(value2);");
                    }
                    else
                    {
                        if (column.IsNullable)
                        {
                            // For MVC nullable bools CompareTo is used instead of
                            // Nullable.Compare, relying on how the model declares that property.
                            if (_appType == ApplicationType.ASPNETMVC && column.SystemType.ToLower() == "bool")
                                sb.AppendLine("             return x." + column.Name + ".CompareTo(y." + column.Name + ");");
                            else
                                sb.AppendLine("             return Nullable.Compare(x." + column.Name + ", y." + column.Name + ");");
                        }
                        else
                        {
                            // Non-nullable value types compare directly with their own CompareTo.
                            sb.AppendLine("             return x." + column.Name + ".CompareTo(y." + column.Name + ");");
                        }
                    }

                    sb.AppendLine("         };");
                }
            }

            sb.AppendLine("");
        }

        #endregion

        #endregion
    }
}
