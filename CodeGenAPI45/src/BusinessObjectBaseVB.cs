/*
 * Writes one Visual Basic source file that holds the base business-object class for one database
 * table. The constructor takes the table, the selected tables, rows describing foreign-key
 * references, and several generation options. It stores them and at once calls Generate, which
 * builds the whole file in one StringBuilder and writes it out in a single call. Generate fixes
 * the order of the class sections: fields, properties, a constructor, data-access methods, then
 * the comparison delegates used for sorting. The application type, target framework and generation
 * source decide which members appear, and helper routines in Functions supply names, parameter
 * lists and the related-table sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Its only public members are the two constructors. All output is a side effect of the full
    /// constructor, so an instance exists only to trigger file generation.
    /// </summary>
    public class BusinessObjectBaseVB
    {
        #region "Private Variables"


        /// <summary>
        /// Appended to every generated file name. The output is Visual Basic whatever
        /// TargetFramework is chosen.
        /// </summary>
        private const string _fileExtension = ".vb";
        /// <summary>
        /// The table whose base class is generated. Its columns drive every per-column loop, and
        /// its name is the prefix of the class, file and data-layer names.
        /// </summary>
        private Table _table;
        /// <summary>
        /// The tables chosen for generation. Foreign keys and child tables outside this set get no
        /// typed fields or lazy properties.
        /// </summary>
        private Tables _selectedTables;
        /// <summary>
        /// Rows describing foreign keys, read by column index in WritePropertiesFor4or35 and also
        /// handed to the related-table helper. The collection-property loop skips the table when it
        /// is null or has no rows.
        /// </summary>
        private DataTable _referencedTables;
        private string _nameSpace;
        /// <summary>
        /// The namespace plus a trailing dot. It prefixes the fully qualified BusinessObject names
        /// inside generated lambdas and Sort calls. It is empty for ASP.NET MVC, so those names
        /// then begin at BusinessObject.
        /// </summary>
        private string _nameSpaceDot;
        /// <summary>
        /// The output folder: the caller's path with the base-class folder constant appended.
        /// Generate appends the file name to it.
        /// </summary>
        private string _directory;
        private TargetFramework _targetFramework;
        /// <summary>
        /// Only the Tables value gives the full method set in WriteMethods. Any other value gives
        /// just the SelectAll and sort methods.
        /// </summary>
        private DatabaseObjectToGenerateFrom _generateFrom;
        /// <summary>
        /// Switches the dynamic-where methods between typed per-column filter parameters and a raw
        /// where-clause string.
        /// </summary>
        private bool _isUseStoredProcedure;
        private ApplicationType _appType;
        private ApplicationVersion _appVersion;
        private string _websiteName;
        /// <summary>
        /// Fixed to VB and passed to each Functions helper that formats names or parameter lists,
        /// so their output follows Visual Basic syntax.
        /// </summary>
        private CodeGenAPI45.Enum.Language _language = CodeGenAPI45.Enum.Language.VB;

        #endregion

        #region "Constructors"


        /// <summary>
        /// Creates an instance with no table and writes nothing. Only the other constructor
        /// triggers generation.
        /// </summary>
        public BusinessObjectBaseVB()
        {
        }

        /// <summary>
        /// Stores the settings and generates the file immediately, so constructing the object is
        /// the whole operation. websiteName is trimmed for every app type and must not be null.
        /// nameSpace is trimmed only for non-MVC types. appType defaults to ASPNET and websiteName
        /// to an empty string.
        /// </summary>
        public BusinessObjectBaseVB(Table table, Tables selectedTables, DataTable referencedTables, string nameSpace, string path, 
            TargetFramework targetFramework, DatabaseObjectToGenerateFrom generateFrom, bool isUseStoredProcedure, ApplicationVersion appVersion, 
            ApplicationType appType = ApplicationType.ASPNET, string websiteName = "")
        {


            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;

            // For MVC the generated namespace has no project prefix, just "BusinessObject.Base".
            // Both namespace fields are emptied, and the website name supplies the import prefixes
            // instead.
            if (appType == ApplicationType.ASPNETMVC)
            {
                _nameSpace = string.Empty;
                _nameSpaceDot = string.Empty;
            }
            else
            {
                _nameSpace = nameSpace.Trim();
                _nameSpaceDot = nameSpace.Trim() + ".";
            } 


            // The folder constant is appended directly to path with no separator added, and
            // Generate appends the file name the same way. Any separator must therefore already be
            // present in path or in the constant.
            _directory = path + MyConstants.DirectoryBusinessObjectBase;
            _targetFramework = targetFramework;
            _generateFrom = generateFrom;
            _appType = appType;
            _appVersion = appVersion;
            _websiteName = websiteName.Trim();
            _isUseStoredProcedure = isUseStoredProcedure;

            // Runs last so every field that Generate reads is already set. Calling it earlier
            // would build the file from unset fields.
            this.Generate();
        }


        #endregion


        #region "Methods"


        /// <summary>
        /// The file is named table name + WordBase + ".vb" inside _directory. A StreamWriter
        /// created from a path alone creates the file or overwrites an existing one. The class text
        /// is built fully in memory before the single Write.
        /// </summary>
        private void Generate()
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_directory + _table.Name + MyConstants.WordBase + _fileExtension))
            {
                StringBuilder sb = new StringBuilder();


                sb.AppendLine("Imports System");
                sb.AppendLine("Imports System.Data");

                // MVC imports are prefixed with the website name and add a Models import, because
                // the generated class inherits a type from Models. Other app types import from the
                // trimmed namespace.
                if (_appType == ApplicationType.ASPNETMVC)
                {
                    sb.AppendLine("Imports " + _websiteName + ".DataLayer");
                    sb.AppendLine("Imports " + _websiteName + ".BusinessObject");
                    sb.AppendLine("Imports " + _websiteName + "." + MyConstants.WordModels);
                }
                else
                {
                    sb.AppendLine("Imports " + _nameSpace + ".DataLayer");
                    sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                }

                sb.AppendLine("Imports System.Web.Script.Serialization");
                // DataAnnotations is imported only for ASPNET45. That is the one app type for
                // which WritePropertiesFor4or35 emits <Required()> attributes.
                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("Imports System.ComponentModel.DataAnnotations");
                }
                sb.AppendLine("Imports System.Runtime.InteropServices");


                sb.AppendLine("");

                if (_appType == ApplicationType.ASPNETMVC)
                {
                    // Matches the empty _nameSpaceDot for MVC, so qualified references such as
                    // BusinessObject.<Table>.By<Column> resolve inside this namespace.
                    sb.AppendLine("Namespace BusinessObject.Base");
                }
                else
                {
                    sb.AppendLine("Namespace " + _nameSpace + ".BusinessObject.Base");
                }
                
                sb.AppendLine("");
                sb.AppendLine("     ''' <summary>");
                sb.AppendLine("     ''' Base class for " + _table.Name + ".  Do not make changes to this class,");
                sb.AppendLine("     ''' instead, put additional code in the " + _table.Name + " class");
                sb.AppendLine("     ''' </summary>");
                // For MVC the class inherits Models.<Table>Model. WritePrivateVariables and
                // WritePropertiesFor4or35 then skip the per-column fields and properties but still
                // write the foreign-key members.
                if (_appType == ApplicationType.ASPNETMVC)
                {
                    sb.AppendLine("     Public Class " + _table.Name + MyConstants.WordBase);
                    sb.AppendLine("         Inherits " + MyConstants.WordModels + "." + _table.Name + MyConstants.WordModel);
                }
                else
                {
                    sb.AppendLine("     Public Class " + _table.Name + MyConstants.WordBase);
                }
                
                // This call order sets the member order in the generated class. Each writer
                // appends to sb after the class header and before End Class.
                this.WritePrivateVariables(sb);
                this.WriteProperties(sb);
                this.WriteConstructor(sb);
                this.WriteMethods(sb);
                this.WriteComparison(sb);

                sb.AppendLine("     End Class");
                sb.AppendLine("End Namespace");


                // The whole text goes out in one Write, and the using block then flushes and
                // closes the file.
                sw.Write(sb.ToString());

            }
        }

        /// <summary>
        /// Writes the generated backing fields. ASPNET and ASPNET45 get one field per column. Every
        /// app type gets one typed field per foreign key whose table is in the selected set.
        /// ASPNET45 adds a decimal total field per money or decimal column, and the related-table
        /// fields come last. sb1 holds the foreign table names already used, so repeats get a
        /// numeric suffix.
        /// </summary>
        private void WritePrivateVariables(StringBuilder sb)
        {
            StringBuilder sb1 = new StringBuilder();

            // One counter shared by all foreign tables in this method, not reset per table.
            // Example: keys to Customer, Customer, Address, Address give the names Customer,
            // Customer1, Address, Address2 before camel-casing.
            int numberWithSameFKTable = 0;

            sb.AppendLine("         ' private members");

            foreach (Column column in _table.Columns)
            {
                // Built the same way in WritePropertiesFor4or35, so the generated property Get and
                // Set refer to this exact field name.
                string variableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
                string systemType = column.SystemType;

                // A nullable column becomes System.Nullable(Of T) unless it is a string, Binary,
                // object or XElement, or a primary key. Example: a nullable Int32 non-key column
                // gives "System.Nullable(Of Int32)", while a nullable String stays "String". The
                // property writer repeats this test, so the two copies must stay identical for
                // field and property types to agree.
                if (column.IsNullable && column.SystemType.ToLower() != "string" && column.SystemType != "System.Data.Linq.Binary" && 
                    column.SystemType != "object" && column.SystemType != "System.Xml.Linq.XElement" && !column.IsPrimaryKey)
                {
                    systemType = "System.Nullable(Of " + column.SystemType + ")";
                }

                // MVC output gets no per-column fields here.
                if (_appType == ApplicationType.ASPNET || _appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("         Private _" + variableName + " As " + systemType);
                }


                //column might be a foreign key that has no relation to the selected tables.
                if (column.IsForeignKey)
                {
                    // Matching joins owner and name with a dot. A table with the same name under a
                    // different owner does not match, and the column then gets no typed field.
                    Table tableFK = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);

                    if (tableFK != null)
                    {
                        string fkTableName = column.ForeignKeyTableName;
                        // The list is searched for ",Name," so a table name that ends another
                        // name (e.g. "Order" and "SubOrder") is not taken for a repeat.
                        if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                        {
                            // Only a repeat increments the counter, so the first reference to a
                            // table keeps the bare name.
                            numberWithSameFKTable++;
                            fkTableName = fkTableName + numberWithSameFKTable.ToString();
                        }
                        // The suffix is added before this call, so the final name, e.g.
                        // "Customer1", is the one checked.
                        fkTableName = Functions.GetNoneKeywordVariableName(fkTableName, _language);
                        string fkVariableName = Functions.ConvertToCamel(fkTableName);


                        // The field type is the plain foreign table name. Only the field name
                        // carries the suffix.
                        sb.AppendLine("         Private _" + fkVariableName + " As " + column.ForeignKeyTableName);

                        // Recorded after the field is written, so a table's first occurrence is
                        // never seen as a repeat. Only tables found in the selected set are
                        // recorded.
                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }

                // The field is named <column> + WordTotal. WritePropertiesFor4or35 exposes it
                // under the same condition.
                if (_appType == ApplicationType.ASPNET45 && column.IsMoneyOrDecimalField)
                {
                    sb.AppendLine("         Private _" + variableName + MyConstants.WordTotal + " As Decimal");
                }

            }

            //Related tables' private members
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWritePrivateMembers,
                _selectedTables, _referencedTables, _targetFramework, _language);

            sb.AppendLine("");
        }

        /// <summary>
        /// Frameworks 4 and 3.5 share one writer. Every other TargetFramework value goes to the 2.0
        /// writer, which also writes its own private fields.
        /// </summary>
        private void WriteProperties(StringBuilder sb)
        {
            if (_targetFramework == TargetFramework.DotNetFramework4 || _targetFramework == TargetFramework.DotNetFramework35)
            {
                WritePropertiesFor4or35(sb);
            }
            else
            {
                WritePropertiesFor2(sb);
            }
        }

        /// <summary>
        /// Writes, in order: column properties (ASPNET and ASPNET45 only), lazy foreign-object
        /// properties (framework 4 only, single-key foreign tables only), lazy child-collection
        /// properties for a single-key table, and the helper's related-table properties. sb1 first
        /// tracks foreign table names and then, after clearing, child table names.
        /// </summary>
        private void WritePropertiesFor4or35(StringBuilder sb)
        {
            //Properties for .Net Framework 4.0 or 3.5
            StringBuilder sb1 = new StringBuilder();

            // Uses the same suffix scheme as WritePrivateVariables. Lazy property names follow the
            // same numbering as the fields there whenever both loops find the same foreign tables.
            int numberWithSameFKTable = 0;

            if (_appType == ApplicationType.ASPNET || _appType == ApplicationType.ASPNET45)
            {
                foreach (Column column in _table.Columns)
                {
                    string variableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
                    string systemType = column.SystemType;

                    if (column.IsNullable && column.SystemType.ToLower() != "string" && column.SystemType != "System.Data.Linq.Binary" &&
                        column.SystemType != "object" && column.SystemType != "System.Xml.Linq.XElement" && !column.IsPrimaryKey)
                    {
                        systemType = "System.Nullable(Of " + column.SystemType + ")";
                    }


                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Gets or Sets " + column.Name);
                    sb.AppendLine("         ''' </summary>");

                    // For ASPNET45, a primary-key column that is not unique always gets
                    // <Required()>. Any other column gets it only when it is neither nullable nor
                    // a unique primary key. Example: a non-nullable Name column gets it, a unique
                    // key does not, and a nullable Notes column does not.
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        if (column.IsPrimaryKey && !column.IsPrimaryKeyUnique)
                        {
                            sb.AppendLine("         <Required()> _");
                        }
                        else if (!column.IsPrimaryKey || (column.IsPrimaryKey && column.IsPrimaryKeyUnique))
                        {
                            if (!column.IsNullable && !column.IsPrimaryKeyUnique)
                            {
                                sb.AppendLine("         <Required()> _");
                            }
                        }
                    }

                    // Get and Set use the field written by WritePrivateVariables with the same
                    // name and type. Changes to naming or to the nullable rule must be made in
                    // both writers.
                    sb.AppendLine("         Public Property " + column.Name + "() As " + systemType);
                    sb.AppendLine("             Get");
                    sb.AppendLine("                 Return _" + variableName);
                    sb.AppendLine("             End Get");
                    sb.AppendLine("             Set(ByVal value As " + systemType + ")");
                    sb.AppendLine("                 _" + variableName + " = value");
                    sb.AppendLine("             End Set");
                    sb.AppendLine("         End Property");
                    sb.AppendLine("");

                    // Exposes the decimal total field from WritePrivateVariables. The condition
                    // matches the one used there.
                    if (_appType == ApplicationType.ASPNET45 && column.IsMoneyOrDecimalField)
                    {
                        sb.AppendLine("         ''' <summary>");
                        sb.AppendLine("         ''' Gets or Sets " + column.Name + MyConstants.WordTotal);
                        sb.AppendLine("         ''' </summary>");
                        sb.AppendLine("         Public Property " + column.Name + MyConstants.WordTotal + "() As Decimal");
                        sb.AppendLine("             Get");
                        sb.AppendLine("                 Return _" + variableName + MyConstants.WordTotal);
                        sb.AppendLine("             End Get");
                        sb.AppendLine("             Set(ByVal value As Decimal)");
                        sb.AppendLine("                 _" + variableName + MyConstants.WordTotal + " = value");
                        sb.AppendLine("             End Set");
                        sb.AppendLine("         End Property");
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
                    // Found through GetForeignTable here, while WritePrivateVariables searches
                    // _selectedTables directly. A null result skips the column and leaves it out
                    // of sb1.
                    Table tableFK = Functions.GetForeignTable(_table, column, _selectedTables);

                    if (tableFK != null)
                    {
                        string fkTableName = column.ForeignKeyTableName;
                        if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                        {
                            numberWithSameFKTable++;
                            fkTableName = fkTableName + numberWithSameFKTable.ToString();
                        }
                        fkTableName = Functions.GetNoneKeywordVariableName(fkTableName, _language);
                        // Lazy properties are written only for framework 4. Under 3.5 the table
                        // name is still recorded in sb1, so the numbering still counts it.
                        if (_targetFramework == TargetFramework.DotNetFramework4)
                        {
                            //Lazy Load
                            if (tableFK.PrimaryKeyCount == 1)
                            {
                                sb.AppendLine("         ''' <summary>");
                                sb.AppendLine("         ''' Gets the Related " + column.ForeignKeyTableName + ".  Related to column " + column.Name);
                                sb.AppendLine("         ''' </summary>");
                                sb.AppendLine("         <ScriptIgnore()> _");

                                // A key referencing its own table would give a property named
                                // after the class. Such a property is named table name + column
                                // name instead, e.g. Employee and ManagerID give
                                // EmployeeManagerID.
                                if (_table.Name == tableFK.Name)
                                {
                                    sb.AppendLine("         Public ReadOnly Property " + tableFK.Name + column.Name + "() As Lazy(Of " + column.ForeignKeyTableName + ")");
                                }
                                else
                                {
                                    sb.AppendLine("         Public ReadOnly Property " + fkTableName + "() As Lazy(Of " + column.ForeignKeyTableName + ")");
                                }
                                sb.AppendLine("             Get");

                                // The converted key expression, used only in the non-nullable
                                // branch below.
                                string fkVariable = Functions.GetForeignKeyVariableWithConvert(tableFK, column);

                                if (column.IsNullable)
                                {
                                    // For a nullable string key, the generated getter returns
                                    // Nothing when the column is null or empty. Otherwise it
                                    // returns a Lazy whose lambda calls SelectByPrimaryKey with
                                    // the column, and nothing loads until Value is read.
                                    if (column.SystemType.ToLower() == "string")
                                    {
                                        sb.AppendLine("                 If Not String.IsNullOrEmpty(" + column.Name + ") Then");
                                        sb.AppendLine("                     Return New Lazy(Of " + column.ForeignKeyTableName + ")(Function()" + _nameSpaceDot + MyConstants.WordBusinessObject + "." + column.ForeignKeyTableName + ".SelectByPrimaryKey(" + column.Name + "))");
                                        sb.AppendLine("                 Else");
                                        sb.AppendLine("                     Return Nothing");
                                        sb.AppendLine("                 End If");
                                    }
                                    else
                                    {
                                        // For a nullable value key, the generated getter parses
                                        // the column's ToString() with the native type's TryParse.
                                        // A Nullable without a value gives "" from ToString, the
                                        // parse fails, and the getter returns Nothing. Example:
                                        // ManagerID 7 parses to 7, and the lambda calls
                                        // SelectByPrimaryKey(7).
                                        sb.AppendLine("                 Dim value As " + column.SystemType);
                                        sb.AppendLine("                 Dim hasValue As Boolean = " + column.SystemTypeNative + ".TryParse(" + column.Name + ".ToString(), value)");
                                        sb.AppendLine("");
                                        sb.AppendLine("                 If hasValue Then");
                                        sb.AppendLine("                     Return New Lazy(Of " + column.ForeignKeyTableName + ")(Function()" + _nameSpaceDot + MyConstants.WordBusinessObject + "." + column.ForeignKeyTableName + ".SelectByPrimaryKey(value))");
                                        sb.AppendLine("                 Else");
                                        sb.AppendLine("                     Return Nothing");
                                        sb.AppendLine("                 End If");
                                    }
                                }
                                else
                                {
                                    // A non-nullable key always yields a Lazy, built from the
                                    // converted key expression.
                                    sb.AppendLine("                 Return New Lazy(Of " + column.ForeignKeyTableName + ")(Function()" + _nameSpaceDot + MyConstants.WordBusinessObject + "." + column.ForeignKeyTableName + ".SelectByPrimaryKey(" + fkVariable + "))");
                                }


                                sb.AppendLine("             End Get");
                                sb.AppendLine("         End Property");
                                sb.AppendLine("");
                            }
                        }

                        // Appended for every found foreign table, whether or not a lazy property
                        // was written. The numbering thus counts every found table, as
                        // WritePrivateVariables does.
                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }
            }

            // Cleared so foreign table names from the loop above do not suppress a
            // child-collection property for a table of the same name. numberWithSameFKTable is
            // left as is and is not used below.
            sb1.Clear();

            //Collection for related tables
            if (_table.PrimaryKeyCount == 1)
            {
                
                // The whole collection section is skipped when no reference rows are given.
                if (_referencedTables != null && _referencedTables.Rows.Count > 0)
                {
                    // Each row describes one FK column; columns 4 and 5 hold the referenced
                    // owner and table, 1 and 2 the referencing owner and table, and 6 the
                    // referenced column, a column of this table.
                    foreach (DataRow row in _referencedTables.Rows)
                    {
                        //[001]FK_CommentPost_Comment,Comment,CommentPost,Comment,dbo,Post,UserID
                        if (_table.OwnerOriginal == row[4].ToString() && _table.NameOriginal == row[5].ToString())
                        {
                            // Row values are Pascal-cased before the lookup and before use in
                            // generated names. The property is named <child table> +
                            // WordCollection.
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
                                // A child table outside the selected set gets no property and is
                                // not recorded, so a later row naming it is looked up again.
                                Table fkTable = Functions.GetTableFromSelectedTables(fkTableOwner, fkTableName, _selectedTables);
                                
                                if (fkTable != null)
                                {
                                    string primaryKeyVariable = Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, _language, false);

                                    sb.AppendLine("         ''' <summary>");
                                    sb.AppendLine("         ''' Gets the related " + fkTableName + "(s) by " + fkName);
                                    sb.AppendLine("         ''' </summary>");
                                    // Here ScriptIgnore depends on the framework, unlike the lazy
                                    // foreign-key property, which is only written for framework 4.
                                    if (_targetFramework == TargetFramework.DotNetFramework4)
                                    {
                                        sb.AppendLine("         <ScriptIgnore()> _");
                                    }
                                    // Each child table gets at most one property. If several keys
                                    // in that table reference this one, only the first matching
                                    // row's column appears in the summary and the parse.
                                    sb.AppendLine("         Public ReadOnly Property " + fkTableName + MyConstants.WordCollection + "() As Lazy(Of " + fkTableName + MyConstants.WordCollection + ")");
                                    sb.AppendLine("             Get");

                                    // The key value comes from this table's first primary key for
                                    // string keys, but from the referenced column for other types.
                                    if (_table.FirstPrimaryKeySystemType.ToLower() == "string")
                                    {
                                        // For a string key, the generated getter passes this
                                        // table's first key to Select<Child>CollectionBy<Table>. A
                                        // null or empty key returns Nothing.
                                        sb.AppendLine("                 If Not String.IsNullOrEmpty(" + _table.FirstPrimaryKeyName + ") Then");
                                        sb.AppendLine("                     Return New Lazy(Of " + fkTable.Name + MyConstants.WordCollection + ")(Function() " + _nameSpaceDot + MyConstants.WordBusinessObject + "." + fkTable.Name + ".Select" + fkTable.Name + MyConstants.WordCollection + "By" + _table.Name + "(" + _table.FirstPrimaryKeyName + "))");
                                        sb.AppendLine("                 Else");
                                        sb.AppendLine("                     Return Nothing");
                                        sb.AppendLine("                 End If");
                                    }
                                    else
                                    {
                                        // For a non-string key, the generated getter parses the
                                        // referenced column's value with TryParse. Empty or
                                        // unparsable input returns Nothing. Example: a value of 42
                                        // in that column leads to
                                        // Select<Child>CollectionBy<Table>(42).
                                        sb.AppendLine("                 Dim value As " + _table.FirstPrimaryKeySystemType);
                                        sb.AppendLine("                 Dim hasValue As Boolean = " + _table.FirstPrimaryKeySystemTypeNative + ".TryParse(" + fkName + ".ToString(), value)");
                                        sb.AppendLine("");
                                        sb.AppendLine("                 If hasValue Then");
                                        sb.AppendLine("                     Return New Lazy(Of " + fkTable.Name + MyConstants.WordCollection + ")(Function() " + _nameSpaceDot + MyConstants.WordBusinessObject + "." + fkTable.Name + ".Select" + fkTable.Name + MyConstants.WordCollection + "By" + _table.Name + "(value))");
                                        sb.AppendLine("                 Else");
                                        sb.AppendLine("                     Return Nothing");
                                        sb.AppendLine("                 End If");
                                    }
                                    sb.AppendLine("             End Get");
                                    sb.AppendLine("         End Property");
                                    sb.AppendLine("");

                                    // Records the child name so further rows for the same child
                                    // table are skipped.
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

            sb.AppendLine("");
        }

        /// <summary>
        /// The framework 2.0 writer. It writes its own fields, then plain read-write properties
        /// with no lazy loading, and foreign objects become ordinary properties backed by fields.
        /// Field names use NameCamelStyle directly, without the keyword adjustment used by the
        /// other writers.
        /// </summary>
        private void WritePropertiesFor2(StringBuilder sb)
        {
            //Properties for .net Framework 2.0
            StringBuilder sb1 = new StringBuilder();
            // Counter and sb1 are reset before the property loop, so the property names restart
            // the same numbering as the fields.
            int numberWithSameFKTable = 0;

            //Private Members
            foreach (Column column in _table.Columns)
            {
                // Nullable value types are written as System.Nullable(Of T), as elsewhere in this file.
                string systemType = column.NullableChar == "?" ? "System.Nullable(Of " + column.SystemType + ")" : column.SystemType;

                // Names the field from NameCamelStyle alone. The property below returns and
                // assigns this same name.
                sb.AppendLine("         Private _" + column.NameCamelStyle + " As " + systemType);

                //column might be a foreign key that has no relation to the selected tables.
                if (column.IsForeignKey)
                {
                    // Same owner-and-name match as in WritePrivateVariables. Keys to unselected
                    // tables get no typed field.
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

                        // The field type is the unsuffixed foreign table name. The suffix appears
                        // only in the field name.
                        sb.AppendLine("         Private _" + Functions.ConvertToCamel(fkTableName) + " As " + column.ForeignKeyTableName);

                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }
            }

            //Related tables' private members
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWritePrivateMembers,
                _selectedTables, _referencedTables, _targetFramework, _language);

            sb1.Clear();
            // Both pieces of state are reset so the property loop numbers repeats from the start
            // again.
            numberWithSameFKTable = 0;
            sb.AppendLine("");

            //Public Members
            string propertyType;

            foreach (Column column in _table.Columns)
            {
                // Uses the same NullableChar test as the field loop, so property and field types
                // match.
                propertyType = column.NullableChar == "?" ? "System.Nullable(Of " + column.SystemType + ")" : column.SystemType;

                sb.AppendLine("         ''' <summary>");
                sb.AppendLine("         ''' Gets or Sets " + column.Name);
                sb.AppendLine("         ''' </summary>");

                sb.AppendLine("         Public Property " + column.Name + "() As " + propertyType);
                sb.AppendLine("             Get");
                sb.AppendLine("                 Return _" + column.NameCamelStyle);
                sb.AppendLine("             End Get");
                sb.AppendLine("             Set(ByVal value As " + propertyType + ")");
                sb.AppendLine("                 _" + column.NameCamelStyle + " = value");
                sb.AppendLine("             End Set");
                sb.AppendLine("         End Property");
                sb.AppendLine("");


                //column might be a foreign key that has no relation to the selected tables.
                if (column.IsForeignKey)
                {
                    // The same lookup as in the field loop, so the same columns get a
                    // foreign-object property as got a field.
                    Table tableFK = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);

                    if (tableFK != null)
                    {
                        string fkCamel = Functions.ConvertToCamel(column.ForeignKeyTableName);
                        string fkName = column.ForeignKeyTableName;

                        // fkName and fkCamel get the same suffix. Example: the second key to
                        // Customer gives property Customer1, backed by ConvertToCamel("Customer")
                        // + "1".
                        if (Functions.IsInCommaDelimitedList(sb1, column.ForeignKeyTableName))
                        {
                            numberWithSameFKTable++;
                            fkName = fkName + numberWithSameFKTable.ToString();
                            fkCamel = fkCamel + numberWithSameFKTable.ToString();
                        }

                        sb.AppendLine("         ''' <summary>");
                        sb.AppendLine("         ''' Gets or Sets " + fkName + ".  Related to column " + column.Name);
                        sb.AppendLine("         ''' </summary>");
                        
                        sb.AppendLine("         Public Property " + fkName + "() As " + column.ForeignKeyTableName);
                        sb.AppendLine("             Get");
                        sb.AppendLine("                 Return _" + fkCamel);
                        sb.AppendLine("             End Get");
                        sb.AppendLine("             Set(ByVal value As " + column.ForeignKeyTableName + ")");
                        sb.AppendLine("                 _" + fkCamel + " = value");
                        sb.AppendLine("             End Set");
                        sb.AppendLine("         End Property");
                        sb.AppendLine("");

                        sb1.Append(column.ForeignKeyTableName + ",");
                    }
                }
            }

            //Related tables' properties
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWriteProperties,
                _selectedTables, _referencedTables, _targetFramework, _language);
        }

        /// <summary>
        /// The generated parameterless constructor is declared explicitly and has an empty body.
        /// </summary>
        private void WriteConstructor(StringBuilder sb)
        {
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Constructor");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Sub New()");
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// The full method set is written only when generating from tables. Any other source gets
        /// just SelectAll, its sorted overload and SortByExpression. A table whose columns are all
        /// key columns skips SelectByPrimaryKey and Update. The ASPNET45 paging and count methods
        /// come right after SelectByPrimaryKey.
        /// </summary>
        private void WriteMethods(StringBuilder sb)
        {
            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    this.WriteSelectByPrimaryKeyMethod(sb);
                }

                if (_appType == ApplicationType.ASPNET45)
                {
                    WriteGetRecordCountMethod(sb);
                    WriteGetRecordByCountMethods(sb);
                    WriteGetRecordCountDynamicWhere(sb);
                    WriteSelectSkipAndTakeMethod(sb);
                    WriteSelectSkipAndTakeNoTotalRowCountMethod(sb);
                    WriteSelectSkipAndTakeByMethods(sb);
                    WriteSelectSkipAndTakeDynamicWhereMethod(sb);

                    if (_table.IsContainsMoneyOrDecimalField)
                    {
                        //Selects the totals for GridView Control Example: Sports Store App's Product.SelectTotals method
                        WriteSelectTotalsMethod(sb);
                    }
                }

                this.WriteSelectAllMethod(sb);
                this.WriteSelectAllWithSortExpressionMethod(sb);
                // The Windows application version gets no dynamic-where methods.
                if (_appVersion != ApplicationVersion.Windows)
                {
                    this.WriteSelectAllDynamicWhereMethod(sb);
                    this.WriteSelectAllDynamicWhereWithSortExpressionMethod(sb);
                }
                this.WriteCollectionByMethods(sb);

                // Drop-down data is written only for a single-key table that has columns other
                // than key columns.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
                {
                    this.WriteSelectDropDownListData(sb);
                }

                // Written for both sources, because every sorted overload calls SortByExpression.
                WriteSortByExpressionMethod(sb);
                this.WriteInsertMethod(sb);

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    this.WriteUpdateMethod(sb);
                }
                
                this.WriteDeleteMethod(sb);
            }
            else
            {
                WriteSelectAllMethod(sb);
                WriteSelectAllWithSortExpressionMethod(sb);
                WriteSortByExpressionMethod(sb);
            }
        }

        /// <summary>
        /// The generated method forwards straight to &lt;Table&gt;DataLayer.GetRecordCount.
        /// </summary>
        private void WriteGetRecordCountMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the total number of records in the " + _table.Name + " table");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function GetRecordCount() As Integer");
            sb.AppendLine("             Return " + _table.Name + "DataLayer.GetRecordCount()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Writes one count method per foreign-key column, named by the column, so two keys to the
        /// same table do not clash and no numbering is needed. Unlike the property writers, this
        /// does not check the selected tables.
        /// </summary>
        private void WriteGetRecordByCountMethods(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Gets the total number of records in the " + _table.Name + " table by " + column.Name);
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function GetRecordCountBy" + column.Name + "(" + column.NameCamelStyle + " As " + column.SystemType + ") As Integer");
                    sb.AppendLine("             Return " + _table.Name + "DataLayer.GetRecordCountBy" + column.Name + "(" + column.NameCamelStyle + ")");
                    sb.AppendLine("         End Function");
                }
            }
        }

        /// <summary>
        /// The parameter declarations and the argument list come from two helpers, which must list
        /// the same columns in the same order.
        /// </summary>
        private void WriteGetRecordCountDynamicWhere(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the total number of records in the " + _table.Name + " table based on search parameters");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ") As Integer");
            sb.AppendLine("             Return " + _table.Name + "DataLayer.GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ")");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// The generated method fills totalRowCount from GetRecordCount before reading the page. An
        /// empty or null sort expression defaults to the first key column's name.
        /// </summary>
        private void WriteSelectSkipAndTakeMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects records as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
            sb.AppendLine("         ''' </summary>");

            sb.AppendLine("         Public Shared Function SelectSkipAndTake(maximumRows As Integer, startRowIndex As Integer, <Out()> ByRef totalRowCount As Integer, sortByExpression As String) As " + _table.Name + MyConstants.WordCollection);
            // Generated paging passes an end index of start + maximumRows to the data layer, e.g.
            // start 20, size 10 gives 30; the no-total overload below does the same.
            sb.AppendLine("             totalRowCount = GetRecordCount()");
            // Computed in the generated code, so the paging arithmetic runs at run time, not here.
            sb.AppendLine("             Dim ending As Integer = startRowIndex + maximumRows");
            sb.AppendLine("");
            sb.AppendLine("             If [String].IsNullOrEmpty(sortByExpression) Then");
            sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\"");
            sb.AppendLine("             End If");
            sb.AppendLine("");
            sb.AppendLine("             Return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTake(sortByExpression, startRowIndex, ending)");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// This overload has no out parameter and skips the count query.
        /// </summary>
        private void WriteSelectSkipAndTakeNoTotalRowCountMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects records as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex.  Use for non model-binded gridview control.  Does not return total row count.");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectSkipAndTake(maximumRows As Integer, startRowIndex  As Integer, sortByExpression As String) As " + _table.Name + MyConstants.WordCollection);
            sb.AppendLine("             If String.IsNullOrEmpty(sortByExpression) Then");
            sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\"");
            sb.AppendLine("             End If");
            sb.AppendLine("");
            sb.AppendLine("             Return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTake(sortByExpression, startRowIndex, startRowIndex + maximumRows)");
            sb.AppendLine("         End Function");

        }

        /// <summary>
        /// Writes a paging method for each foreign-key column. totalRowCount is counted with the
        /// same key value that filters the page, so the count matches the filtered rows.
        /// </summary>
        private void WriteSelectSkipAndTakeByMethods(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Selects records by " + column.Name + " as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function SelectSkipAndTakeBy" + column.Name + "(maximumRows As Integer, startRowIndex  As Integer, <Out()> ByRef totalRowCount As Integer, sortByExpression  As String, " + column.NameCamelStyle + " As " + column.SystemType + ") As " + _table.Name + MyConstants.WordCollection);

                    sb.AppendLine("             totalRowCount = " + _table.Name + MyConstants.WordDataLayer + ".GetRecordCountBy" + column.Name + "(" + column.NameCamelStyle + ")");
                    sb.AppendLine("             Dim ending As Integer = startRowIndex + maximumRows");
                    sb.AppendLine("");
                    sb.AppendLine("             If [String].IsNullOrEmpty(sortByExpression) Then");
                    sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\"");
                    sb.AppendLine("             End If");
                    sb.AppendLine("");

                    sb.AppendLine("             Return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTakeBy" + column.Name + "(sortByExpression, startRowIndex, ending, " + column.NameCamelStyle + ")");
                    sb.AppendLine("         End Function");
                }
            }
        }

        /// <summary>
        /// Search parameters come first, then the paging parameters. The count and page calls
        /// receive the same search arguments from the same helper.
        /// </summary>
        private void WriteSelectSkipAndTakeDynamicWhereMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects records as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex, based on the search parameters");
            sb.AppendLine("         ''' </summary>");

            sb.AppendLine("         Public Shared Function SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ", maximumRows As Integer, startRowIndex As Integer, <Out()> ByRef totalRowCount As Integer, sortByExpression  As String) As " + _table.Name + MyConstants.WordCollection);
            sb.AppendLine("             totalRowCount = GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ")");
            sb.AppendLine("");
            sb.AppendLine("             If [String].IsNullOrEmpty(sortByExpression) Then");
            sb.AppendLine("                 sortByExpression = \"" + _table.FirstPrimaryKeyName + "\"");
            sb.AppendLine("             End If");
            sb.AppendLine("");
            sb.AppendLine("             Return " + _table.Name + MyConstants.WordDataLayer + ".SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ", sortByExpression, startRowIndex, maximumRows)");
            sb.AppendLine("         End Function");

        }

        /// <summary>
        /// The summary text is built from every column name followed by WordTotal. The generated
        /// method forwards to &lt;Table&gt;DataLayer.SelectTotals, which returns one &lt;Table&gt;
        /// object.
        /// </summary>
        private void WriteSelectTotalsMethod(StringBuilder sb)
        {
            StringBuilder sb1 = new StringBuilder();
            foreach (Column column in _table.Columns)
            {
                sb1.Append(column.Name + MyConstants.WordTotal + ",");
            }

            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the grand total or sum of fields with a money of decimal data type.  E.g. " + Functions.RemoveLastComma(sb1.ToString()));
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectTotals() As " + _table.Name);
            sb.AppendLine("             Return " + _table.Name + "DataLayer.SelectTotals()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Parameters and arguments come from the same helper pair that WriteDeleteMethod uses, so
        /// both methods take the keys in the same order.
        /// </summary>
        private void WriteSelectByPrimaryKeyMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects a record by primary key(s)");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ") As " + _table.Name);
            sb.AppendLine("             Return " + _table.Name + "DataLayer.SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ")");
            sb.AppendLine("         End Function");
        }

        private void WriteSelectAllMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects all records as a collection (List) of " + _table.Name);
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectAll() As " + _table.Name + MyConstants.WordCollection);
            sb.AppendLine("             return " + _table.Name + "DataLayer.SelectAll()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// The generated overload loads every row and sorts in memory through the generated
        /// SortByExpression.
        /// </summary>
        private void WriteSelectAllWithSortExpressionMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects all records as a collection (List) of Products sorted by the sort expression");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectAll(sortExpression As String) As " + _table.Name + MyConstants.WordCollection);
            sb.AppendLine("             Dim " + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + " = " + _table.Name + MyConstants.WordDataLayer + ".SelectAll()");
            sb.AppendLine("             Return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression)");
            sb.AppendLine("         End Function");
        }

#region Search Methods

        /// <summary>
        /// In stored-procedure mode the generated method takes one filter per column, skipping
        /// binary and spatial columns. Reference types keep their declared type, and value types
        /// become System.Nullable(Of T). Otherwise it takes one raw where-clause string, which is
        /// passed to the data layer unchanged.
        /// </summary>
        private void WriteSelectAllDynamicWhereMethod(StringBuilder sb)
        {
            sb.AppendLine("");

            if (_isUseStoredProcedure)
            {
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();


                // Example: an Int32 column adds "<camel name> As System.Nullable(Of Int32), " to
                // sb1 and "<camel name>, " to sb2. The trailing separator is removed when the text
                // is used.
                foreach (Column column in _table.Columns)
                {
                    if (!column.IsBinaryOrSpatialDataType)
                    {
                        if (!Functions.IsValueType(column))
                        {
                            sb1.Append(column.NameCamelStyle + " As " + column.SystemType + ", ");
                        }
                        else
                        {
                            sb1.Append(column.NameCamelStyle + " As System.Nullable(Of " + column.SystemType + "), ");
                        }

                        sb2.Append(column.NameCamelStyle + ", ");
                    }
                }


                sb.AppendLine("         ''' <summary>");
                sb.AppendLine("         ''' Selects records based on the passed filters as a collection (List) of " + _table.Name + ".");
                sb.AppendLine("         ''' </summary>");
                sb.AppendLine("         Public Shared Function SelectAllDynamicWhere(" + Functions.RemoveLastComma(sb1.ToString()) + ") As " + _table.Name + MyConstants.WordCollection);
                sb.AppendLine("             Return " + _table.Name + "DataLayer.SelectAllDynamicWhere(" + Functions.RemoveLastComma(sb2.ToString()) + ")");
                sb.AppendLine("         End Function");
            }
            else
            {
                sb.AppendLine("         ''' <summary>");
                sb.AppendLine("         ''' Selects records based on the passed filters as a collection (List) of " + _table.Name + ".");
                sb.AppendLine("         ''' Pass in the where clause, you don't need to pass the WHERE keyword,");
                sb.AppendLine("         ''' e.g. \"ProductID = 1 AND ProductName LIKE '%steak%'\"");
                sb.AppendLine("         ''' </summary>");
                sb.AppendLine("         Public Shared Function SelectAllDynamicWhere(whereSql As String) As " + _table.Name + MyConstants.WordCollection);
                sb.AppendLine("             Return " + _table.Name + "DataLayer.SelectAllDynamicWhere(whereSql)");
                sb.AppendLine("         End Function");
            }
        }

        private void WriteSelectAllDynamicWhereWithSortExpressionMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            // The parameter list is built exactly as in WriteSelectAllDynamicWhereMethod, so both
            // overloads take the same filters, followed here by sortExpression.
            if (_isUseStoredProcedure)
            {
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();


                foreach (Column column in _table.Columns)
                {
                    if (!column.IsBinaryOrSpatialDataType)
                    {
                        if (!Functions.IsValueType(column))
                        {
                            sb1.Append(column.NameCamelStyle + " As " + column.SystemType + ", ");
                        }
                        else
                        {
                            sb1.Append(column.NameCamelStyle + " As System.Nullable(Of " + column.SystemType + "), ");
                        }

                        sb2.Append(column.NameCamelStyle + ", ");
                    }
                }

                sb.AppendLine("         ''' <summary>");
                sb.AppendLine("         ''' Selects records based on the passed filters as a collection (List) of " + _table.Name + " sorted by the sort expression.");
                sb.AppendLine("         ''' </summary>");
                // sb1 keeps its trailing ", " because sortExpression follows it. sb2 is trimmed
                // for the data-layer call.
                sb.AppendLine("         Public Shared Function SelectAllDynamicWhere(" + sb1.ToString() + "sortExpression As String) As " + _table.Name + MyConstants.WordCollection);
                sb.AppendLine("             Dim " + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + " = " + _table.Name + "DataLayer.SelectAllDynamicWhere(" + Functions.RemoveLastComma(sb2.ToString()) + ")");
                sb.AppendLine("             Return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression)");
                sb.AppendLine("         End Function");
            }
            else
            {
                sb.AppendLine("         ''' <summary>");
                sb.AppendLine("         ''' Selects records based on the passed filters as a collection (List) of " + _table.Name + " sorted by the sort expression.");
                sb.AppendLine("         ''' Pass in the where clause, you don't need to pass the WHERE keyword,");
                sb.AppendLine("         ''' e.g. \"ProductID = 1 AND ProductName LIKE '%steak%'\"");
                sb.AppendLine("         ''' </summary>");
                sb.AppendLine("         Public Shared Function SelectAllDynamicWhere(whereSql As String, sortExpression As String) As " + _table.Name + MyConstants.WordCollection);
                sb.AppendLine("             Dim " + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + " = " + _table.Name + "DataLayer.SelectAllDynamicWhere(whereSql)");
                sb.AppendLine("             Return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression)");
                sb.AppendLine("         End Function");
            }
        }

#endregion


        /// <summary>
        /// Writes two methods per foreign-key column, one plain and one sorted. Repeated foreign
        /// table names get a suffix from a counter shared across all tables. Example: keys to
        /// Customer, Customer, Address, Address give the suffixes "", "1", "", "2". Every
        /// foreign-key column is included, whether or not its table is selected.
        /// </summary>
        private void WriteCollectionByMethods(StringBuilder sb)
        {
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
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Selects all " + _table.Name + " by " + column.ForeignKeyTableName + ", related to column " + column.Name);
                    sb.AppendLine("         ''' </summary> ");
                    // The parameter takes the referenced column's camel name and type, not this
                    // column's. The generated call expects a data-layer method with the same
                    // numbered name.
                    sb.AppendLine("         Public Shared Function Select" + _table.Name + "CollectionBy" + fkTableName + "(" + column.ForeignKeyColumnNameCamelStyle + " As " + column.ForeignKeySystemType + ") As " + _table.Name + MyConstants.WordCollection);
                    sb.AppendLine("             Return " + _table.Name + "DataLayer.Select" + _table.Name + "CollectionBy" + fkTableName + "(" + column.ForeignKeyColumnNameCamelStyle + ")");
                    sb.AppendLine("         End Function");

                    sb.AppendLine("         ");

                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Selects all " + _table.Name + " by " + column.ForeignKeyTableName + ", related to column " + column.Name + ", sorted by the sort expression");
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function Select" + _table.Name + "CollectionBy" + fkTableName + "(" + column.ForeignKeyColumnNameCamelStyle + " As " + column.ForeignKeySystemType + ", sortExpression As String) As " + _table.Name + MyConstants.WordCollection);
                    sb.AppendLine("             Dim " + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + " = " + _table.Name + "DataLayer.Select" + _table.Name + "CollectionBy" + fkTableName + "(" + column.ForeignKeyColumnNameCamelStyle + ")");
                    sb.AppendLine("             Return SortByExpression(" + _table.VariableObjCollectionName + ", sortExpression)");
                    sb.AppendLine("         End Function");

                    // Recorded after both methods are written, so only the second and later keys
                    // to a table get numbered.
                    sb1.Append(column.ForeignKeyTableName + ",");
                }
            }
        }

        /// <summary>
        /// The generated method returns a collection from the data layer. Its summary names the
        /// first key and the table's DataTextField.
        /// </summary>
        private void WriteSelectDropDownListData(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects " + _table.FirstPrimaryKeyName + " and " + _table.DataTextField + " columns for use with a DropDownList web control, ComboBox, CheckedBoxList, ListView, ListBox, etc");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function Select" + _table.Name + MyConstants.WordDropDownListData + "() As " + _table.Name + MyConstants.WordCollection);
            sb.AppendLine("             Return " + _table.Name + "DataLayer.Select" + _table.Name + MyConstants.WordDropDownListData + "()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// The generated method detects " desc" case-insensitively and strips the direction word.
        /// It then sorts with the matching By&lt;Column&gt; comparison and reverses the list for
        /// descending order. Example: "Price DESC" becomes "Price", sorts by ByPrice, then
        /// reverses. A name with no Case falls to Case Else, so the order is unchanged, or reversed
        /// when descending.
        /// </summary>
        private void WriteSortByExpressionMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Sorts the " + _table.Name + MyConstants.WordCollection + " by sort expression");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SortByExpression(" + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + ", sortExpression As String) As " + _table.Name + MyConstants.WordCollection);
            sb.AppendLine("             Dim isSortDescending As Boolean = sortExpression.ToLower().Contains(\" desc\")");
            sb.AppendLine("");
            sb.AppendLine("             If isSortDescending Then");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" DESC\", \"\")");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" desc\", \"\")");
            sb.AppendLine("             Else");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" ASC\", \"\")");
            sb.AppendLine("                 sortExpression = sortExpression.Replace(\" asc\", \"\")");
            sb.AppendLine("             End If");
            sb.AppendLine("");
            sb.AppendLine("             Select Case sortExpression");


            foreach (Column column in _table.Columns)
            {
                // XElement and Binary columns are skipped here and in WriteComparison, since no comparison
                // for them is generated and each Case must have a matching By field.
                if (column.SystemType != "System.Xml.Linq.XElement" && column.SystemType != "System.Data.Linq.Binary")
                {
                    // Case labels are exact column names, so a sort expression must use the
                    // column's exact name.
                    sb.AppendLine("                 Case \"" + column.Name + "\"");
                    sb.AppendLine("                     " + _table.VariableObjCollectionName + ".Sort(" + _nameSpaceDot + MyConstants.WordBusinessObject + "." + _table.Name + ".By" + column.Name + ")");
                    sb.AppendLine("                     Exit Select");
                }
            }

            sb.AppendLine("                 Case Else");
            sb.AppendLine("                     Exit Select");
            sb.AppendLine("             End Select");
            sb.AppendLine("");

            sb.AppendLine("             If isSortDescending Then");
            sb.AppendLine("                 " + _table.VariableObjCollectionName + ".Reverse()");
            sb.AppendLine("             End If");
            sb.AppendLine("");
            sb.AppendLine("             Return " + _table.VariableObjCollectionName);
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// The return type comes from a helper, and "void" in any case produces a Sub. The
        /// generated DirectCast requires the running object to be the derived &lt;Table&gt; class,
        /// and an instance of the base type alone throws InvalidCastException.
        /// </summary>
        private void WriteInsertMethod(StringBuilder sb)
        {
            string returnType = Functions.GetInsertMethodReturnType(_table);

            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Inserts a record");
            sb.AppendLine("         ''' </summary>");
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         Public Sub Insert()");
            }
            else
            {
                sb.AppendLine("         Public Function Insert() As " + returnType);
            }
            sb.AppendLine("             Dim " + _table.VariableObjName + " As " + _table.Name + " = DirectCast(Me, " + _table.Name + ")");
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("              " + _table.Name + "DataLayer.Insert(" + _table.VariableObjName + ")");
                sb.AppendLine("         End Sub");
            }
            else
            {
                sb.AppendLine("             Return " + _table.Name + "DataLayer.Insert(" + _table.VariableObjName + ")");
                sb.AppendLine("         End Function");
            }
        }

        /// <summary>
        /// Uses the same cast as Insert. WriteMethods skips Update for a table whose columns are
        /// all key columns.
        /// </summary>
        private void WriteUpdateMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Updates a record");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Sub Update()");
            sb.AppendLine("             Dim " + _table.VariableObjName + " As " + _table.Name + " = DirectCast(Me, " + _table.Name + ")");
            sb.AppendLine("             " + _table.Name + "DataLayer.Update(" + _table.VariableObjName + ")");
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// The generated method is Shared and needs only key values, unlike Insert and Update,
        /// which act on the current instance.
        /// </summary>
        private void WriteDeleteMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Deletes a record based on primary key(s)");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Sub Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
            sb.AppendLine("             " + _table.Name + "DataLayer.Delete(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ")");
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// Writes one Shared Comparison(Of &lt;Table&gt;) field named By&lt;Column&gt; for each
        /// column except XElement and Binary. SortByExpression refers to these names.
        /// </summary>
        private void WriteComparison(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.SystemType != "System.Xml.Linq.XElement" && column.SystemType != "System.Data.Linq.Binary")
                {
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Compares " + column.Name + " used for sorting");
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared By" + column.Name + " As Comparison(Of " + _table.Name + ") =");
                    sb.AppendLine("         Function(ByVal x As " + _table.Name + ", ByVal y As " + _table.Name + ")");


                    // The generated string comparison replaces Nothing with String.Empty, so null
                    // and empty strings compare equal. String.CompareTo uses the current culture.
                    if (column.SystemType.ToLower() == "string")
                    {
                        sb.AppendLine("             Dim value1 As String = If(x." + column.Name + ", String.Empty)");
                        sb.AppendLine("             Dim value2 As String = If(y." + column.Name + ", String.Empty)");
                        sb.AppendLine("             Return value1.CompareTo(value2)");
                    }
                    else
                    {
                        // Nullable values use Nullable.Compare, which orders Nothing before any
                        // value. For MVC, nullable Boolean columns call CompareTo directly
                        // instead.
                        if (column.IsNullable)
                        {
                            if (_appType == ApplicationType.ASPNETMVC && column.SystemType.ToLower() == "boolean")
                            {
                                sb.AppendLine("             Return x." + column.Name + ".CompareTo(y." + column.Name + ")");
                            }
                            else
                            {
                                sb.AppendLine("             Return Nullable.Compare(x." + column.Name + ", y." + column.Name + ")");
                            }
                        }
                        else
                        {
                            // A non-nullable column compares through its own CompareTo.
                            sb.AppendLine("             Return x." + column.Name + ".CompareTo(y." + column.Name + ")");
                        }
                    }

                    sb.AppendLine("         End Function");
                }
            }
            sb.AppendLine("");
        }

#endregion


    }
}
