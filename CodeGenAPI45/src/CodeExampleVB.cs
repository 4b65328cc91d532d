/*
 * Writes one VB source file of usage examples for a single table's generated business object. The
 * constructor stores the table and settings and calls Generate at once, so constructing the object
 * creates the file. Generate assembles the whole class in a StringBuilder before writing it out.
 * When generating from tables, it calls one Write method per example, and some examples are
 * skipped depending on the table's keys. Several Write methods open a VB Sub and leave
 * WriteSelectAllSharedExample to close it. Integer primary-key samples for insert and delete may
 * be read from the live database through the Dbase helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace CodeGenAPI45
{
  /// <summary>
  /// Creates code examples for a VB project based on the table chosen
  /// </summary>
  public class CodeExampleVB
  {
    #region **** Private Members *****

    private const string _fileExtension = ".vb";
    private const Enum.Language _language = Enum.Language.VB;
    /// <summary>
    /// Table whose columns, keys and names drive every emitted line; every Write method reads it.
    /// </summary>
    private Table _table = null;
    /// <summary>
    /// Tables chosen for generation; WriteRelatedTable uses them to find each foreign key's
    /// referenced table and skips keys whose table is absent.
    /// </summary>
    private Tables _selectedTables;
    private DataTable _referencedTables;
    private string _nameSpace = null;
    private string _directory = null;
    private string _path = null;
    private TargetFramework _targetFramework;
    /// <summary>
    /// When true, Generate widens the emitted method accessibility so the example methods can be
    /// called from outside the class.
    /// </summary>
    private bool _isTesting = false;
    private string _classAccessablity = "Public";
    /// <summary>
    /// Prefix put before every emitted Sub. Generate replaces it with "Public Shared" in testing
    /// mode.
    /// </summary>
    private string _methodAccessablity = "Private";
    /// <summary>
    /// Used only by GetSampleData, to look up the current highest integer primary key.
    /// </summary>
    private Dbase _dbase;
    private DatabaseObjectToGenerateFrom _generateFrom;
    private ApplicationType _appType;
    private string _websiteName;

    #endregion

    #region *** Public Methods ***

    /// <summary>
    /// Parameterless constructor
    /// </summary>
    public CodeExampleVB()
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    public CodeExampleVB(Table table, Tables selectedTables, DataTable referencedTables, string nameSpace, string path, TargetFramework targetFramework, bool isTesting, string connectionString, DatabaseObjectToGenerateFrom generateFrom, ApplicationType appType = ApplicationType.ASPNET, string websiteName = "")
    {
      _table = table;
      _selectedTables = selectedTables;
      _referencedTables = referencedTables;
      _nameSpace = nameSpace;
      // Example files go into a subdirectory of the output path, so the path is expected to end
      // with a separator.
      _directory = path + MyConstants.DirectoryExamples;
      _path = path;
      _targetFramework = targetFramework;
      _isTesting = isTesting;
      _dbase = new Dbase(connectionString, _path);
      _generateFrom = generateFrom;
      _appType = appType;
      // Trimmed because it becomes the root of the MVC Imports line, where stray spaces would
      // produce an invalid namespace.
      _websiteName = websiteName.Trim();
      // Generation runs inside the constructor, so all fields above must already be assigned
      // before this call.
      this.Generate();
    }

    /// <summary>
    /// Constructs the required vb code
    /// </summary>
    private void Generate()
    {
      // The emitted class is already Public. This only switches the methods from Private to Public
      // Shared so a test can call them without an instance.
      if (_isTesting)
      {
        _classAccessablity = "Public";
        _methodAccessablity = "Public Shared";
      }

      // File name is directory + table name + example word + ".vb". Disposing the writer at the
      // end of the using block flushes the built text to disk.
      using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_directory + _table.Name + MyConstants.WordExample + _fileExtension))
      {
        StringBuilder sb = new StringBuilder();

        //========================================
        // include all necessary namespace pointers
        //========================================
        sb.AppendLine("Imports System");
        // MVC projects import the business objects under the website name; other project types use
        // the configured namespace.
        if (_appType == ApplicationType.ASPNETMVC)
        {
          sb.AppendLine("Imports " + _websiteName + ".BusinessObject");
        }
        else
        {
          sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
        }
        sb.AppendLine("Imports System.Web.UI.WebControls");
        sb.AppendLine("' Imports System.Windows.Forms    ' Note: remove comment when using with windows forms");
        sb.AppendLine("");

        //========================================
        // write the comment summary for the class
        //========================================
        sb.AppendLine("''' <summary>");
        sb.AppendLine("''' These are data-centric code examples for the " + _table.Name + " _table.");
        sb.AppendLine("''' You can cut and paste the respective codes into your application");
        sb.AppendLine("''' by changing the sample values assigned from these examples.");
        sb.AppendLine("''' NOTE: This class contains private methods because they're");
        sb.AppendLine("''' not meant to be called by an outside client.  Each method contains");
        sb.AppendLine("''' code for the respective example being shown");
        sb.AppendLine("''' </summary>");

        //================================
        // write the class declaration
        //================================
        sb.AppendLine(_classAccessablity + " NotInheritable Class " + _table.Name + MyConstants.WordExample);
        sb.AppendLine("");
        // A private constructor makes the emitted class non-instantiable, because its example
        // methods are either Private or Shared.
        sb.AppendLine("    Private Sub New()");
        sb.AppendLine("    End Sub");

        // first write to stringBuilder
        if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
        {
          // Select All
          this.WriteSelectAllExample(sb);

          // Select By Primary Key
          if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
          {
            // Tables made only of key columns get no select-by-key example, and no update example
            // further down.
            this.WriteSelectByPrimaryKeyExample(sb);
          }

          // Select "Collection"By
          this.WriteCollectionByExample(sb);

          // Select DropDownListData
          if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
          {
            // The drop-down example needs exactly one primary key, because it binds a single value
            // field.
            this.WriteSelectDropDownListData(sb);
          }

          // Insert
          this.WriteInsertExample(sb);

          // Update
          if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
          {
            this.WriteUpdateExample(sb);
          }

          // Delete
          this.WriteDeleteExample(sb);
        }
        else
        {
          // Select All
          this.WriteSelectAllExample(sb);
        }

        // Emitted only after all example Subs, each of which closed itself with End Sub.
        sb.AppendLine("End Class");

        // finally write to file
        sw.Write(sb.ToString());
      }
    }

    private void WriteSelectByPrimaryKeyExample(StringBuilder sb)
    {
      // Builds the argument list from the primary-key columns in key order, e.g. "12" for a single
      // integer key.
      string code = this.GetCommaDelimitedSampleValues(CrudOperation.Select);

      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " Sub SelectByPrimaryKey()");
      sb.AppendLine("        ' select a record by primary key(s)");
      // Only the first key's type is checked. A fresh random Guid is produced on each generation
      // purely as a format hint inside a VB comment.
      if (_table.FirstPrimaryKeySystemType == "Guid")
      {
        sb.AppendLine("        ' e.g. Guid.Parse(\"" + Guid.NewGuid().ToString() + "\")");
      }
      sb.AppendLine("        Dim " + _table.VariableObjName + " As " + _table.Name + " = " + _table.Name + ".SelectByPrimaryKey(" + code + ")");
      sb.AppendLine("");
      sb.AppendLine("        If " + _table.VariableObjName + " IsNot Nothing Then");
      sb.AppendLine("            ' if record is found, a record is returned");

      string varName;
      // Every column is read back into a local, with names adjusted by the VB keyword rules so a
      // column such as "Date" cannot produce an invalid identifier.
      foreach (Column c in _table.Columns)
      {
        varName = Functions.GetNoneKeywordVariableName(c.NameCamelStyle, Enum.Language.VB);
        sb.AppendLine("            Dim " + varName + " As " + c.SystemType + " = " + _table.VariableObjName + "." + c.Name);
      }
      // Related-object code is written inside the If block, which is why WriteRelatedTable indents
      // its lines by twelve spaces.
      this.WriteRelatedTable(sb);

      sb.AppendLine("        End If");
      sb.AppendLine("    End Sub");
    }

    private void WriteSelectAllExample(StringBuilder sb)
    {
      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " Sub SelectAll()");
      sb.AppendLine("        ' select all records");
      // This Sub is left open: WriteSelectAllSharedExample appends the sorting, binding and loop
      // examples and then the closing End Sub.
      sb.AppendLine("        Dim " + _table.VariableObjCollectionName + " As " + _table.Name + "Collection = " + _table.Name + ".SelectAll()");

      this.WriteSelectAllSharedExample(sb);
    }

    private void WriteCollectionByExample(StringBuilder sb)
    {
      // Holds one "Name," line per method already written, so repeated referenced tables can be
      // detected within this table.
      StringBuilder tempBuilder = new StringBuilder();
      int counter = 0;
      string parameters, methodName;

      foreach (Column c in _table.Columns)
      {
        if (c.IsForeignKey)
        {
          // generate default parameters
          parameters = this.GetSampleData(c, CrudOperation.Select);

          // generate method name
          methodName = c.ForeignKeyTableName;

          // prevent duplicate methods from being written
          if (("\n" + tempBuilder.ToString()).Contains("\n" + methodName + ","))
          {
            // if two foreign keys reference the same table, we don't want duplicate method signatures
            counter++;
            // The counter is shared across all repeated tables. For example, keys to Customer,
            // Customer, Order, Order give Customer, Customer1, Order, Order2.
            methodName += counter.ToString();
          }
          // The suffixed name is recorded too, so a third key to Customer finds "Customer" again
          // and becomes Customer2.
          tempBuilder.AppendLine(methodName + ",");

          sb.AppendLine("");
          sb.AppendLine("    ''' <summary>");
          sb.AppendLine("    ''' Select all records by " + c.ForeignKeyTableName + ", related to column " + c.Name);
          sb.AppendLine("    ''' </summary> ");
          sb.AppendLine("    " + _methodAccessablity + " Sub Select" + _table.Name + "CollectionBy" + methodName + "()");
          // The Sub is left open here as well and is closed by WriteSelectAllSharedExample below.
          sb.AppendLine("        Dim " + _table.VariableObjCollectionName + " As " + _table.Name + "Collection = " + _table.Name + ".Select" + _table.Name + "CollectionBy" + methodName + "(" + parameters + ")");

          this.WriteSelectAllSharedExample(sb);
        }
      }
    }

    private void WriteSelectAllSharedExample(StringBuilder sb)
    {
      // sorting examples
      string columnToSortBy = string.Empty;
      // Picks the first column that is neither a primary key nor xml. If every column is excluded,
      // the sorting examples are left out entirely.
      foreach (Column c in _table.Columns)
      {
        if (!c.IsPrimaryKey && c.SQLDataType != SQLType.xml)
        {
          columnToSortBy = c.Name;
          break;
        }
      }
      if (!string.IsNullOrEmpty(columnToSortBy))
      {
        //========================================
        // sorting examples
        //========================================
        string addressOf = string.Empty;
        // For framework 2.0 and 3.5 targets the sort comparison is passed with AddressOf; other
        // targets pass the member directly.
        if (_targetFramework == TargetFramework.DotNetFramework35 || _targetFramework == TargetFramework.DotNetFramework20)
        {
          addressOf = "AddressOf ";
        }
        sb.AppendLine("");
        sb.AppendLine("        ' Example 1:  you can optionally sort the collection in ascending order by your chosen field  ");
        sb.AppendLine("        " + _table.VariableObjCollectionName + ".Sort(" + addressOf + _table.Name + ".By" + columnToSortBy + ")");
        sb.AppendLine("");
        sb.AppendLine("        ' Example 2:  to sort in descending order, add this line to the Sort code in Example 1");
        sb.AppendLine("        " + _table.VariableObjCollectionName + ".Reverse()");
      }

      //========================================
      // select all examples
      //========================================
      sb.AppendLine("");
      sb.AppendLine("        ' Example 3:  directly bind to a GridView");
      sb.AppendLine("        Dim grid As GridView = New GridView()");
      sb.AppendLine("        grid.DataSource = " + _table.VariableObjCollectionName);
      sb.AppendLine("        grid.DataBind()");

      sb.AppendLine("");
      sb.AppendLine("        ' Example 4:  loop through all the " + _table.Name);
      sb.AppendLine("        For Each " + _table.VariableObjName + " As " + _table.Name + " In " + _table.VariableObjCollectionName);
      // Same per-column read-back as the select-by-key example, indented for the body of the For
      // Each loop.
      foreach (Column c in _table.Columns)
      {
        string varName = Functions.GetNoneKeywordVariableName(c.NameCamelStyle, Enum.Language.VB);
        sb.AppendLine("            Dim " + varName + " As " + c.SystemType + " = " + _table.VariableObjName + "." + c.Name);
      }
      this.WriteRelatedTable(sb);

      sb.AppendLine("        Next");
      sb.AppendLine("    End Sub");
    }

    private void WriteSelectDropDownListData(StringBuilder sb)
    {
      // ToString is appended so both ListItem arguments are strings. The suffix is dropped when
      // the column is already a String.
      string toString = ".ToString()";
      string toStringDataText = ".ToString()";

      if (_table.FirstPrimaryKeySystemType.ToLower() == "string")
      {
        toString = string.Empty;
      }
      if (_table.DataTextFieldSystemType.ToLower() == "string")
      {
        toStringDataText = string.Empty;
      }

      sb.AppendLine("");
      sb.AppendLine("    ''' <summary>");
      sb.AppendLine("    ''' Selects " + _table.FirstPrimaryKeyName + " and " + _table.DataTextField + " columns for use with a with a Drop Down List, Combo Box, Checked Box List, List View, List Box, etc");
      sb.AppendLine("    ''' </summary>");
      sb.AppendLine("    " + _methodAccessablity + " Sub Select" + _table.Name + MyConstants.WordDropDownListData + "()");
      sb.AppendLine("        Dim " + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + " = " + _table.Name + ".Select" + _table.Name + MyConstants.WordDropDownListData + "()");
      sb.AppendLine("");
      sb.AppendLine("        ' Example 1:  directly bind to a drop down list");
      sb.AppendLine("        Dim ddl1 As DropDownList = New DropDownList()");
      sb.AppendLine("        ddl1.DataValueField = \"" + _table.FirstPrimaryKeyName + "\"");
      sb.AppendLine("        ddl1.DataTextField = \"" + _table.DataTextField + "\"");
      sb.AppendLine("        ddl1.DataSource = " + _table.VariableObjCollectionName);
      sb.AppendLine("        ddl1.DataBind()");
      sb.AppendLine("");
      sb.AppendLine("        ' Example 2:  add each item through a loop");
      sb.AppendLine("        Dim ddl2 As DropDownList = New DropDownList()");
      sb.AppendLine("");
      sb.AppendLine("        For Each " + _table.VariableObjName + " As " + _table.Name + " In " + _table.VariableObjCollectionName);
      // Text comes from the data-text field and the value from the first primary key, matching
      // DataTextField and DataValueField in the first example.
      sb.AppendLine("            ddl2.Items.Add(new ListItem(" + _table.VariableObjName + "." + _table.DataTextField + toStringDataText + ", " + _table.VariableObjName + "." + _table.FirstPrimaryKeyName + toString + "))");
      sb.AppendLine("        Next");
      sb.AppendLine("");
      sb.AppendLine("        ' Example 3:  bind to a combo box.  Note: remove comment when using with windows forms");
      sb.AppendLine("        ' Dim cbx1 As ComboBox = New ComboBox()");
      sb.AppendLine("");
      sb.AppendLine("        ' For Each " + _table.VariableObjName + " As " + _table.Name + " In " + _table.VariableObjCollectionName);
      sb.AppendLine("        '     cbx1.Items.Add(new ListItem(" + _table.VariableObjName + "." + _table.DataTextField + toStringDataText + ", " + _table.VariableObjName + "." + _table.FirstPrimaryKeyName + toString + "))");
      sb.AppendLine("        ' Next");
      sb.AppendLine("    End Sub");
    }

    private void WriteInsertExample(StringBuilder sb)
    {
      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " Sub Insert()");
      sb.AppendLine("        ' first instantiate a new " + _table.Name);
      sb.AppendLine("        Dim " + _table.VariableObjName + " As New " + _table.Name + "()");
      sb.AppendLine("");
      sb.AppendLine("        ' assign values you want inserted");

      string code;
      foreach (Column c in _table.Columns)
      {

        // Skips only columns that are both primary key and unique key. Every member of a composite
        // key is still assigned, because the insert needs it.
        if (!c.IsPrimaryKey || !c.IsPrimaryKeyUnique)
        {
          // get constant name
          code = this.GetSampleData(c, CrudOperation.Insert);
          sb.AppendLine("        " + _table.VariableObjName + "." + c.Name + " = " + code);
        }
      }

      // finally add the insert code
      if (_table.PrimaryKeyCount == 1)
      {
        // With one key, the example captures Insert's return value typed as that key's type;
        // composite keys call Insert without a result.
        sb.AppendLine("");
        sb.AppendLine("        ' finally, insert a new record");
        sb.AppendLine("        ' the insert method returns the newly created primary key");
        sb.AppendLine("        Dim newlyCreatedPrimaryKey As " + _table.FirstPrimaryKeySystemType + " = " + _table.VariableObjName + ".Insert()");
      }
      else
      {
        sb.AppendLine("");
        sb.AppendLine("        ' finally, insert a new record");
        sb.AppendLine("        " + _table.VariableObjName + ".Insert()");
      }

      sb.AppendLine("    End Sub");
    }

    private void WriteUpdateExample(StringBuilder sb)
    {
      string code = string.Empty;

      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " Sub Update()");
      sb.AppendLine("        ' first instantiate a new " + _table.Name);
      sb.AppendLine("        Dim " + _table.VariableObjName + " As New " + _table.Name + "()");
      sb.AppendLine("");
      sb.AppendLine("        ' assign the existing primary key(s)");
      sb.AppendLine("        ' of the record you want updated");
      // Key values use the Update operation, so Guid keys get a parsed sample rather than a new
      // Guid.
      foreach (Column c in _table.PrimaryKeyColumns)
      {
        if (c.SystemType == "Guid")
        {
          sb.AppendLine("        ' e.g. Guid.Parse(\"" + Guid.NewGuid().ToString() + "\")");
        }

        // get constant name
        code = this.GetSampleData(c, CrudOperation.Update);
        sb.AppendLine("        " + _table.VariableObjName + "." + c.Name + " = " + code);
      }

      sb.AppendLine("");
      sb.AppendLine("        ' assign values you want updated");
      // Non-key values use CrudOperation.None, which takes no key-specific branch; a Guid column
      // here gets Guid.NewGuid().
      foreach (Column c in _table.Columns)
      {
        if (!c.IsPrimaryKey)
        {
          // get constant name
          code = this.GetSampleData(c, CrudOperation.None);
          sb.AppendLine("        " + _table.VariableObjName + "." + c.Name + " = " + code);
        }
      }

      sb.AppendLine("");
      sb.AppendLine("        ' finally, update an existing record");
      sb.AppendLine("        " + _table.VariableObjName + ".Update()");

      sb.AppendLine("    End Sub");
    }

    private void WriteDeleteExample(StringBuilder sb)
    {
      // Delete takes the same argument shape as SelectByPrimaryKey, but integer keys are sampled
      // with the Delete operation, which may query the database.
      string code = this.GetCommaDelimitedSampleValues(CrudOperation.Delete);

      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " Sub Delete()");
      sb.AppendLine("        ' delete a record by primary key");
      if (_table.FirstPrimaryKeySystemType == "Guid")
      {
        sb.AppendLine("        ' e.g. Guid.Parse(\"" + Guid.NewGuid().ToString() + "\")");
      }

      sb.AppendLine("        " + _table.Name + ".Delete(" + code + ")");

      sb.AppendLine("    End Sub");
    }

    /// <summary>
    /// Each value is appended as "value, " plus a line break. The last comma is then removed and
    /// the result trimmed, so one key 12 yields "12".
    /// </summary>
    private string GetCommaDelimitedSampleValues(CrudOperation operation)
    {
      StringBuilder sb = new StringBuilder();

      string code;
      foreach (Column c in _table.PrimaryKeyColumns)
      {
        code = this.GetSampleData(c, operation);
        sb.AppendLine(code + ", ");
      }

      // strip final comma
      int lastComma = sb.ToString().LastIndexOf(",");
      // With no primary-key columns there is no comma to strip, and the result is an empty string.
      if (lastComma >= 0)
      {
        // Replaces only the single comma at lastComma, so commas inside the sample values
        // themselves are left alone.
        sb.Replace(",", "", lastComma, 1);
      }

      return sb.ToString().Trim();
    }

    /// <summary>
    /// Returns VB source text for a value of the column's type, built from the column's sample
    /// data. Without sample data it falls back to GetConstantValueByType.
    /// </summary>
    private string GetSampleData(Column column, CrudOperation operation)
    {
      // return a value related to its type
      if (string.IsNullOrEmpty(column.SampleData))
      {
        return this.GetConstantValueByType(column, operation);
      }

      // string
      if (column.SystemType.ToLower() == "string" && column.SQLDataType == SQLType.xml)
      {
        return "\"<root><name>Your Name</name></root>\"";
      }
      else if (column.SystemType.ToLower() == "string")
      {
        // Line breaks become spaces and quotes are doubled so the sample fits one VB string
        // literal, e.g. He said "hi" becomes "He said ""hi""".
        return "\"" + column.SampleData.Trim().Replace(Environment.NewLine, " ").Replace("\"", "\"\"") + "\"";
      }
      else if (column.SystemType == "Date")
      {
        return "DateTime.Now";
      }
      else if (column.SystemType == "TimeSpan")
      {
        return "DateTime.Parse(\"23:59:59\").TimeOfDay";
      }
      else if (column.SystemType == "DateTimeOffset")
      {
        return "DateTimeOffset.Parse(\"1666-09-02 1:00:00+0\")";
      }
      else if (column.SystemType == "Integer" || column.SystemType == "Long" || column.SystemType == "Short" || column.SystemType == "Byte")
      {
        // Only key columns of tables that also have non-key columns take this path; other integer
        // columns return their sample as written.
        if (column.IsPrimaryKey && !_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
        {
          if (operation == CrudOperation.Insert || operation == CrudOperation.Delete)
          {
            // get MAX id
            StringBuilder sb = new StringBuilder();
            // Builds a query for the largest existing key value. QuoteName doubles any closing
            // bracket so each identifier stays inside its brackets.
            sb.Append(
              "Select Top 1 [" + this.QuoteName(column.NameOriginal) + "]" +
              " From [" + this.QuoteName(column.TableOwnerOriginal) + "].[" + this.QuoteName(column.TableNameOriginal) + "]" +
              " Order By [" + this.QuoteName(column.NameOriginal) + "] Desc "
            );

            // If the lookup yields no DataSet or no rows, the raw sample data is used instead of a
            // computed key.
            DataSet ds = _dbase.GetDataSet(sb.ToString(), true);
            if (ds != null)
            {
              if (ds.Tables[0].Rows.Count > 0)
              {
                // The next key is the current maximum plus one, e.g. a largest existing value of
                // 41 gives "42".
                return (Convert.ToInt64(ds.Tables[0].Rows[0][column.NameOriginal]) + 1).ToString();
              }
              else
              {
                return column.SampleData;
              }
            }
            else
            {
              return column.SampleData;
            }
          }
          else
          {
            return column.SampleData;
          }
        }
        else
        {
          return column.SampleData;
        }
      }
      else if (column.SystemType == "Double")
      {
        return column.SampleData;
      }
      else if (column.SystemType == "Single")
      {
        return column.SampleData;
      }
      else if (column.SystemType == "Boolean")
      {
        // Only the exact text "1" maps to true; any other sample text gives false.
        if (column.SampleData == "1")
        {
          return "true";
        }
        else
        {
          return "false";
        }
      }
      else if (column.SystemType == "Decimal")
      {
        // The sample is wrapped in Convert.ToDecimal so the emitted VB gets a Decimal value rather
        // than a Double literal.
        return "Convert.ToDecimal(" + column.SampleData + ")";
      }
      else if (column.SystemType == "System.Xml.Linq.XElement")
      {
        return @"System.Xml.Linq.XElement.Parse(""<root><name>Your Name</name></root>"")";
      }
      else if (column.SystemType == "Guid")
      {
        // when in a select, update or delete, return the sample Guid value
        if (operation == CrudOperation.Select || operation == CrudOperation.Update || operation == CrudOperation.Delete)
        {
          // Guid samples for select, update and delete are parsed from the sample text; insert
          // always emits Guid.NewGuid(). Guid.Parse exists only from framework 4.
          if (_targetFramework == TargetFramework.DotNetFramework35 || _targetFramework == TargetFramework.DotNetFramework20)
          {
            return "new Guid(\"" + column.SampleData + "\")";
          }
          else
          {
            return "Guid.Parse(\"" + column.SampleData + "\")";
          }
        }
        else
        {
          return "Guid.NewGuid()";
        }
      }

      // default
      return "Nothing";
    }

    /// <summary>
    /// Escapes an identifier for use inside square brackets, e.g. a]b becomes a]]b. Null is treated
    /// as an empty name.
    /// </summary>
    private string QuoteName(string name)
    {
      return (name ?? string.Empty).Replace("]", "]]");
    }

    /// <summary>
    /// Fixed per-type literals used when a column has no sample data. It mirrors GetSampleData's
    /// type checks but never queries the database.
    /// </summary>
    private string GetConstantValueByType(Column column, CrudOperation operation)
    {
      // string
      if (column.SystemType.ToLower() == "string" && column.SQLDataType == SQLType.xml)
      {
        return "\"<root><name>Your Name</name></root>\"";
      }
      else if (column.SystemType.ToLower() == "string")
      {
        return "\"abc\"";
      }
      else if (column.SystemType == "Date")
      {
        return "DateTime.Now";
      }
      else if (column.SystemType == "TimeSpan")
      {
        return "DateTime.Parse(\"23:59:59\").TimeOfDay";
      }
      else if (column.SystemType == "DateTimeOffset")
      {
        return "DateTimeOffset.Parse(\"1666-09-02 1:00:00+0\")";
      }
      else if (column.SystemType == "Integer" || column.SystemType == "Long" || column.SystemType == "Short" || column.SystemType == "Byte")
      {
        // All four integer types share the same literal, which fits even a Byte column.
        return "12";
      }
      else if (column.SystemType == "Double")
      {
        return "9.4";
      }
      else if (column.SystemType == "Single")
      {
        return "2";
      }
      else if (column.SystemType == "Boolean")
      {
        return "True";
      }
      else if (column.SystemType == "Decimal")
      {
        return "52.4";
      }
      else if (column.SystemType == "System.Xml.Linq.XElement")
      {
        return @"System.Xml.Linq.XElement.Parse(""<root><name>Your Name</name></root>"")";
      }
      else if (column.SystemType == "Guid")
      {
        // when in the below crud operations, return a sample Guid value
        if (operation == CrudOperation.Select || operation == CrudOperation.Update || operation == CrudOperation.Delete)
        {
          if (_targetFramework == TargetFramework.DotNetFramework35 || _targetFramework == TargetFramework.DotNetFramework20)
          {
            return "new Guid(\"\")";
          }
          else
          {
            return "Guid.Parse(\"\")";
          }
        }
        else
        {
          return "Guid.NewGuid()";
        }
      }

      // default
      return "Nothing";
    }

    /// <summary>
    /// Writes, for framework 4, per foreign key whose referenced table is selected and has one
    /// primary key, code reading the lazily loaded related object without loading it.
    /// </summary>
    private void WriteRelatedTable(StringBuilder sb)
    {
      // tempBuilder and counter track repeated referenced tables, so property names match the
      // suffixes the business object uses.
      Table tbl;
      string varObjName;
      string propName;
      StringBuilder tempBuilder = new StringBuilder();
      int counter = 0;
      foreach (Column c in _table.Columns)
      {
        if (c.IsForeignKey)
        {
          // Returns null when the referenced table is not among the selected tables; such keys are
          // skipped before any name bookkeeping.
          tbl = Functions.GetForeignTable(_table, c, _selectedTables);

          if (tbl == null)
          {
            continue;
          }

          // The property is named as the business object names it: a repeated referenced table
          // gets the running counter, then keyword renaming.
          propName = c.ForeignKeyTableName;
          // Only the unsuffixed table name is recorded. A second key to the same table gets suffix
          // 1, a third gets 2.
          if (Functions.IsInCommaDelimitedList(tempBuilder, c.ForeignKeyTableName))
          {
            counter++;
            propName += counter.ToString();
          }
          tempBuilder.Append(c.ForeignKeyTableName + ",");
          propName = Functions.GetNoneKeywordVariableName(propName, _language);

          // with only one primary key the
          // dual select will not be generated; the business object has the lazily loaded
          // property only from framework 4
          if (tbl.PrimaryKeyCount == 1 && _targetFramework == TargetFramework.DotNetFramework4)
          {
            // The local is named after the referenced object plus the key column, so two keys to
            // one table yield distinct locals.
            varObjName = tbl.VariableObjName + "RelatedTo" + c.Name;
            if (_table.Name == tbl.Name)
            {
              // this condition prevents errors when the foreign key table is the same
              // as the table we're querying
              varObjName = _table.VariableObjName + "RelatedTo" + c.Name;
              // For a self-referencing key, the local and the property name both include the
              // column, so they stay distinct from the row's own variable.
              propName = tbl.Name + c.Name;
            }

            sb.AppendLine("");
            sb.AppendLine("            ' optionally get the " + c.ForeignKeyTableName + " related to " + c.Name + ".");
            sb.AppendLine("            ' Note this is lazily loaded which means there's no value until you ask for it");

            // A nullable key is checked first, with IsNullOrEmpty for strings and IsNot Nothing
            // otherwise, so no related object is read for a missing key.
            if (c.IsNullable)
            {
              // nullable types
              if (c.SystemType.ToLower() == "string")
              {
                sb.AppendLine("            If Not String.IsNullOrEmpty(" + _table.VariableObjName + "." + c.Name + ") Then");
              }
              else
              {
                sb.AppendLine("            If " + _table.VariableObjName + "." + c.Name + " IsNot Nothing Then");
              }
              sb.AppendLine("                Dim " + varObjName + " As " + c.ForeignKeyTableName);
              sb.AppendLine("");
              // IsValueCreated is tested before Value, so reading the example never triggers the
              // lazy load itself.
              sb.AppendLine("                If " + _table.VariableObjName + "." + propName + ".IsValueCreated Then");
              sb.AppendLine("                    " + varObjName + " = " + _table.VariableObjName + "." + propName + ".Value");
              sb.AppendLine("                End If");
              sb.AppendLine("            End If");
            }
            else
            {
              // non nullable
              sb.AppendLine("            Dim " + varObjName + " As " + c.ForeignKeyTableName);
              sb.AppendLine("");
              sb.AppendLine("            If " + _table.VariableObjName + "." + propName + ".IsValueCreated Then");
              sb.AppendLine("                " + varObjName + " = " + _table.VariableObjName + "." + propName + ".Value");
              sb.AppendLine("            End If");
            }
          }
        }
      }
    }

    #endregion
  }
}
