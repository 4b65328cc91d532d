using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace CodeGenAPI45
{
  /// <summary>
  /// Creates code examples for a C# project based on the table chosen
  /// </summary>
  public class CodeExample
  {
    #region **** Private Members *****

    private const string _fileExtension = ".cs";
    private const Enum.Language _language = Enum.Language.CSharp;
    private Table _table = null;
    private Tables _selectedTables;
    private DataTable _referencedTables;
    private string _nameSpace = null;
    private string _directory = null;
    private string _path = null;
    private TargetFramework _targetFramework;
    private bool _isTesting = false;
    private string _classAccessablity = "public";
    private string _methodAccessablity = "private";
    private Dbase _dbase;
    private DatabaseObjectToGenerateFrom _generateFrom;
    private ApplicationType _appType;

    #endregion

    #region *** Public Methods ***

    /// <summary>
    /// Parameterless constructor
    /// </summary>
    public CodeExample()
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    public CodeExample(Table table, Tables selectedTables, DataTable referencedTables, string nameSpace, string path, TargetFramework targetFramework, bool isTesting, string connectionString, DatabaseObjectToGenerateFrom generateFrom, ApplicationType appType = ApplicationType.ASPNET)
    {
      _table = table;
      _selectedTables = selectedTables;
      _referencedTables = referencedTables;
      _nameSpace = nameSpace;
      _directory = path + MyConstants.DirectoryExamples;
      _path = path;
      _targetFramework = targetFramework;
      _isTesting = isTesting;
      _dbase = new Dbase(connectionString, _path);
      _generateFrom = generateFrom;
      _appType = appType;
      this.Generate();
    }

    /// <summary>
    /// Constructs the required C# code
    /// </summary>
    private void Generate()
    {
      // Testing mode makes every example method "public static" so a test project can call them;
      // otherwise they stay private, as the emitted class summary says.
      if (_isTesting)
      {
        _classAccessablity = "public";
        _methodAccessablity = "public static";
      }

      // Output file is the examples directory plus the table name plus the example word plus
      // ".cs"; the writer overwrites any existing file of that name, and the whole class is built
      // in memory before one write at the end.
      using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_directory + _table.Name + MyConstants.WordExample + _fileExtension))
      {
        StringBuilder sb = new StringBuilder();

        //========================================
        // include all necessary namespace pointers
        //========================================
        sb.AppendLine("using System;");
        sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
        sb.AppendLine("using System.Web.UI.WebControls;");
        sb.AppendLine("// using System.Windows.Forms;    // Note: remove comment when using with windows forms");
        sb.AppendLine("");

        //========================================
        // write the comment summary for the class
        //========================================
        sb.AppendLine("/// <summary>");
        sb.AppendLine("/// These are data-centric code examples for the " + _table.Name + " table.");
        sb.AppendLine("/// You can cut and paste the respective codes into your application");
        sb.AppendLine("/// by changing the sample values assigned from these examples.");
        sb.AppendLine("/// NOTE: This class contains private methods because they're");
        sb.AppendLine("/// not meant to be called by an outside client.  Each method contains");
        sb.AppendLine("/// code for the respective example being shown");
        sb.AppendLine("/// </summary>");

        //================================
        // write the class declaration
        //================================
        sb.AppendLine(_classAccessablity + " sealed class " + _table.Name + MyConstants.WordExample);
        sb.AppendLine("{");
        sb.AppendLine("    private " + _table.Name + MyConstants.WordExample + "()");
        sb.AppendLine("    {");
        sb.AppendLine("    }");

        // first write to stringBuilder
        if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
        {
          // Select All
          this.WriteSelectAllExample(sb);

          // Select By Primary Key
          if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
          {
            this.WriteSelectByPrimaryKeyExample(sb);
          }

          // Select "Collection"By
          this.WriteCollectionByExample(sb);

          // Select DropDownListData
          if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
          {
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

        sb.AppendLine("}");

        // finally write to file
        sw.Write(sb.ToString());
      }
    }

    private void WriteSelectByPrimaryKeyExample(StringBuilder sb)
    {
      // Sample primary key values are built for the Select operation, so Guid keys come out as
      // parsed literals rather than Guid.NewGuid().
      string code = this.GetCommaDelimitedSampleValues(CrudOperation.Select);

      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " void SelectByPrimaryKey()");
      sb.AppendLine("    {");
      sb.AppendLine("        // select a record by primary key(s)");
      // Only the first key's type is checked, so a composite key whose later column is a Guid gets
      // no Guid hint line.
      if (_table.FirstPrimaryKeySystemType == "Guid")
      {
        sb.AppendLine("        // e.g. Guid.Parse(\"" + Guid.NewGuid().ToString() + "\")");
      }
      sb.AppendLine("        " + _table.Name + " " + _table.VariableObjName + " = " + _table.Name + ".SelectByPrimaryKey(" + code + ");");
      sb.AppendLine("");
      sb.AppendLine("        if (" + _table.VariableObjName + " != null)");
      sb.AppendLine("        {");
      sb.AppendLine("            // if record is found, a record is returned");

      string varName;
      foreach (Column c in _table.Columns)
      {
        varName = Functions.GetNoneKeywordVariableName(c.NameCamelStyle, _language);
        sb.AppendLine("            " + c.SystemType + c.NullableChar + " " + varName + " = " + _table.VariableObjName + "." + c.Name + ";");
      }
      this.WriteRelatedTable(sb);

      sb.AppendLine("        }");
      sb.AppendLine("    }");
    }

    private void WriteSelectAllExample(StringBuilder sb)
    {
      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " void SelectAll()");
      sb.AppendLine("    {");
      sb.AppendLine("        // select all records");
      sb.AppendLine("        " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + ".SelectAll();");

      this.WriteSelectAllSharedExample(sb);
    }

    private void WriteCollectionByExample(StringBuilder sb)
    {
      // tempBuilder keeps one "name," entry per method already written; a repeat gets the running
      // counter appended, e.g. two keys to Customer give SelectXCollectionByCustomer and
      // SelectXCollectionByCustomer1, as the business object names them.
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
            methodName += counter.ToString();
          }
          tempBuilder.AppendLine(methodName + ",");

          sb.AppendLine("");
          sb.AppendLine("    /// <summary>");
          sb.AppendLine("    /// Select all records by " + c.ForeignKeyTableName + ", related to column " + c.Name);
          sb.AppendLine("    /// </summary>");
          sb.AppendLine("    " + _methodAccessablity + " void Select" + _table.Name + "CollectionBy" + methodName + "()");
          sb.AppendLine("    {");
          sb.AppendLine("        " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + ".Select" + _table.Name + "CollectionBy" + methodName + "(" + parameters + ");");

          this.WriteSelectAllSharedExample(sb);
        }
      }
    }

    private void WriteSelectAllSharedExample(StringBuilder sb)
    {
      // sorting examples
      string columnToSortBy = string.Empty;
      // The sort example uses the first column that is neither a primary key nor xml (nor binary,
      // which has no comparison in the business object); with no such column the sort examples
      // are skipped, but binding and looping are still written.
      foreach (Column c in _table.Columns)
      {
        if (!c.IsPrimaryKey && c.SQLDataType != SQLType.xml && !c.IsBinaryOrSpatialDataType)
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
        sb.AppendLine("");
        sb.AppendLine("        // Example 1:  you can optionally sort the collection in ascending order by your chosen field  ");
        sb.AppendLine("        " + _table.VariableObjCollectionName + ".Sort(" + _table.Name + ".By" + columnToSortBy + ");");
        sb.AppendLine("");
        sb.AppendLine("        // Example 2:  to sort in descending order, add this line to the Sort code in Example 1");
        sb.AppendLine("        " + _table.VariableObjCollectionName + ".Reverse();");
      }

      //========================================
      // select all examples
      //========================================
      sb.AppendLine("");
      sb.AppendLine("        // Example 3:  directly bind to a GridView");
      sb.AppendLine("        GridView grid = new GridView();");
      sb.AppendLine("        grid.DataSource = " + _table.VariableObjCollectionName + ";");
      sb.AppendLine("        grid.DataBind();");

      sb.AppendLine("");
      sb.AppendLine("        // Example 4:  loop through all the " + _table.Name);
      sb.AppendLine("        foreach (" + _table.Name + " " + _table.VariableObjName + " in " + _table.VariableObjCollectionName + ")");
      sb.AppendLine("        {");
      foreach (Column c in _table.Columns)
      {
        string varName = Functions.GetNoneKeywordVariableName(c.NameCamelStyle, _language);
        sb.AppendLine("            " + c.SystemType + c.NullableChar + " " + varName + " = " + _table.VariableObjName + "." + c.Name + ";");
      }
      this.WriteRelatedTable(sb);

      sb.AppendLine("        }");
      // This method closes the method opened by its caller, so the select-all and collection-by
      // writers must not emit their own closing brace.
      sb.AppendLine("    }");
    }

    private void WriteSelectDropDownListData(StringBuilder sb)
    {
      string toString = ".ToString()";
      string toStringDataText = ".ToString()";

      // ListItem takes strings, so .ToString() is added only to a value or text property whose
      // type is not string; the comparison ignores case.
      if (_table.FirstPrimaryKeySystemType.ToLower() == "string")
      {
        toString = string.Empty;
      }
      if (_table.DataTextFieldSystemType.ToLower() == "string")
      {
        toStringDataText = string.Empty;
      }

      sb.AppendLine("");
      sb.AppendLine("    /// <summary>");
      sb.AppendLine("    /// Selects " + _table.FirstPrimaryKeyName + " and " + _table.DataTextField + " columns for use with a with a Drop Down List, Combo Box, Checked Box List, List View, List Box, etc");
      sb.AppendLine("    /// </summary>");
      sb.AppendLine("    " + _methodAccessablity + " void Select" + _table.Name + MyConstants.WordDropDownListData + "()");
      sb.AppendLine("    {");
      sb.AppendLine("        " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + ".Select" + _table.Name + MyConstants.WordDropDownListData + "();");
      sb.AppendLine("");
      sb.AppendLine("        // Example 1:  directly bind to a drop down list");
      sb.AppendLine("        DropDownList ddl1 = new DropDownList();");
      sb.AppendLine("        ddl1.DataValueField = \"" + _table.FirstPrimaryKeyName + "\";");
      sb.AppendLine("        ddl1.DataTextField = \"" + _table.DataTextField + "\";");
      sb.AppendLine("        ddl1.DataSource = " + _table.VariableObjCollectionName + ";");
      sb.AppendLine("        ddl1.DataBind();");
      sb.AppendLine("");
      sb.AppendLine("        // Example 2:  add each item through a loop");
      sb.AppendLine("        DropDownList ddl2 = new DropDownList();");
      sb.AppendLine("");
      sb.AppendLine("        foreach (" + _table.Name + " " + _table.VariableObjName + " in " + _table.VariableObjCollectionName + ")");
      sb.AppendLine("        {");
      sb.AppendLine("            ddl2.Items.Add(new ListItem(" + _table.VariableObjName + "." + _table.DataTextField + toStringDataText + ", " + _table.VariableObjName + "." + _table.FirstPrimaryKeyName + toString + "));");
      sb.AppendLine("        }");
      sb.AppendLine("");
      // The combo box example is written as comments because the Windows Forms using at the top
      // is commented out as well.
      sb.AppendLine("        // Example 3:  bind to a combo box.  Note: remove comment when using with windows forms");
      sb.AppendLine("        // ComboBox cbx1 = new ComboBox();");
      sb.AppendLine("");
      sb.AppendLine("        // foreach (" + _table.Name + " " + _table.VariableObjName + " in " + _table.VariableObjCollectionName + ")");
      sb.AppendLine("        // {");
      sb.AppendLine("        //     cbx1.Items.Add(new ListItem(" + _table.VariableObjName + "." + _table.DataTextField + toStringDataText + ", " + _table.VariableObjName + "." + _table.FirstPrimaryKeyName + toString + "));");
      sb.AppendLine("        // }");
      sb.AppendLine("    }");
    }

    private void WriteInsertExample(StringBuilder sb)
    {
      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " void Insert()");
      sb.AppendLine("    {");
      sb.AppendLine("        // first instantiate a new " + _table.Name);
      sb.AppendLine("        " + _table.Name + " " + _table.VariableObjName + " = new " + _table.Name + "();");
      sb.AppendLine("");
      sb.AppendLine("        // assign values you want inserted");

      string code;
      foreach (Column c in _table.Columns)
      {

        // Every non-key column is assigned, and so is a key column that is not unique on its own;
        // a column that is a unique key on its own is skipped.
        if (!c.IsPrimaryKey || !c.IsPrimaryKeyUnique)
        {
          // get constant name
          code = this.GetSampleData(c, CrudOperation.Insert);
          sb.AppendLine("        " + _table.VariableObjName + "." + c.Name + " = " + code + ";");
        }
      }

      // finally add the insert code; the business object's Insert returns the newly created
      // primary key unless its return type is void
      string returnType = Functions.GetInsertMethodReturnType(_table);

      if (returnType != "void")
      {
        sb.AppendLine("");
        sb.AppendLine("        // finally, insert a new record");
        sb.AppendLine("        // the insert method returns the newly created primary key");
        sb.AppendLine("        " + returnType + " newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert();");
      }
      else
      {
        sb.AppendLine("");
        sb.AppendLine("        // finally, insert a new record");
        sb.AppendLine("        " + _table.VariableObjName + ".Insert();");
      }

      sb.AppendLine("    }");
    }

    private void WriteUpdateExample(StringBuilder sb)
    {
      string code = string.Empty;

      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " void Update()");
      sb.AppendLine("    {");
      sb.AppendLine("        // first instantiate a new " + _table.Name);
      sb.AppendLine("        " + _table.Name + " " + _table.VariableObjName + " = new " + _table.Name + "();");
      sb.AppendLine("");
      sb.AppendLine("        // assign the existing primary key(s)");
      sb.AppendLine("        // of the record you want updated");
      // The update example sets every primary key column first to identify the record, then every
      // non-key column with values generated for CrudOperation.None.
      foreach (Column c in _table.PrimaryKeyColumns)
      {
        if (c.SystemType == "Guid")
        {
          sb.AppendLine("        // e.g. Guid.Parse(\"" + Guid.NewGuid().ToString() + "\")");
        }

        // get constant name
        code = this.GetSampleData(c, CrudOperation.Update);
        sb.AppendLine("        " + _table.VariableObjName + "." + c.Name + " = " + code + ";");
      }

      sb.AppendLine("");
      sb.AppendLine("        // assign values you want updated");
      foreach (Column c in _table.Columns)
      {
        if (!c.IsPrimaryKey)
        {
          // get constant name
          code = this.GetSampleData(c, CrudOperation.None);
          sb.AppendLine("        " + _table.VariableObjName + "." + c.Name + " = " + code + ";");
        }
      }

      sb.AppendLine("");
      sb.AppendLine("        // finally, update an existing record");
      sb.AppendLine("        " + _table.VariableObjName + ".Update();");

      sb.AppendLine("    }");
    }

    private void WriteDeleteExample(StringBuilder sb)
    {
      string code = this.GetCommaDelimitedSampleValues(CrudOperation.Delete);

      sb.AppendLine("");
      sb.AppendLine("    " + _methodAccessablity + " void Delete()");
      sb.AppendLine("    {");
      sb.AppendLine("        // delete a record by primary key");
      if (_table.FirstPrimaryKeySystemType == "Guid")
      {
        sb.AppendLine("        // e.g. Guid.Parse(\"" + Guid.NewGuid().ToString() + "\")");
      }

      sb.AppendLine("        " + _table.Name + ".Delete(" + code + ");");

      sb.AppendLine("    }");
    }

    /// <summary>
    /// Returns the primary key sample values in column order, separated by ", "; e.g. keys 12 and
    /// "abc" give "12, \n\"abc\"" before the final Trim. With no key columns the result is empty.
    /// </summary>
    private string GetCommaDelimitedSampleValues(CrudOperation operation)
    {
      StringBuilder sb = new StringBuilder();

      string code;
      foreach (Column c in _table.PrimaryKeyColumns)
      {
        code = this.GetSampleData(c, operation);
        // AppendLine leaves line breaks between values, so the emitted call spans lines, and the
        // last comma is stripped below.
        sb.AppendLine(code + ", ");
      }

      // strip final comma
      int lastComma = sb.ToString().LastIndexOf(",");
      // LastIndexOf returns -1 when there are no key columns, so the guard skips the Replace.
      if (lastComma >= 0)
      {
        sb.Replace(",", "", lastComma, 1);
      }

      return sb.ToString().Trim();
    }

    /// <summary>
    /// Columns with sample data get type-shaped literals built from it; those without fall back to
    /// fixed constants from GetConstantValueByType.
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
        // String samples are trimmed, line breaks become spaces and each backslash and quote is
        // escaped, so the value stays a valid one-line C# string literal.
        return "\"" + column.SampleData.Trim().Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
      }
      else if (column.SystemType == "DateTime")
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
      else if (column.SystemType == "int" || column.SystemType == "long" || column.SystemType == "short" || column.SystemType == "byte")
      {
        if (column.IsPrimaryKey && !_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
        {
          // For insert and delete, an integer key of a table that has more than key columns is
          // read from the live database as the largest current value plus one, e.g. a highest id
          // of 41 gives 42.
          if (operation == CrudOperation.Insert || operation == CrudOperation.Delete)
          {
            // get MAX id
            StringBuilder sb = new StringBuilder();
            // Each name is bracketed and QuoteName doubles any ']' inside it, so names with
            // closing brackets still form valid identifiers.
            sb.Append(
              "Select Top 1 [" + this.QuoteName(column.NameOriginal) + "]" +
              " From [" + this.QuoteName(column.TableOwnerOriginal) + "].[" + this.QuoteName(column.TableNameOriginal) + "]" +
              " Order By [" + this.QuoteName(column.NameOriginal) + "] Desc "
            );

            DataSet ds = _dbase.GetDataSet(sb.ToString(), true);
            if (ds != null)
            {
              // An empty table or a null dataset falls back to the column's own sample data.
              if (ds.Tables[0].Rows.Count > 0)
              {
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
      else if (column.SystemType == "double")
      {
        return column.SampleData;
      }
      else if (column.SystemType == "float")
      {
        // a C# float literal needs its suffix
        return column.SampleData + "F";
      }
      else if (column.SystemType == "bool")
      {
        // Only the sample text "1" becomes true; any other sample gives false.
        if (column.SampleData == "1")
        {
          return "true";
        }
        else
        {
          return "false";
        }
      }
      else if (column.SystemType == "decimal")
      {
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
      return "null";
    }

    private string QuoteName(string name)
    {
      return (name ?? string.Empty).Replace("]", "]]");
    }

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
      else if (column.SystemType == "DateTime")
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
      else if (column.SystemType == "int" || column.SystemType == "long" || column.SystemType == "short" || column.SystemType == "byte")
      {
        return "12";
      }
      else if (column.SystemType == "double")
      {
        return "9.4";
      }
      else if (column.SystemType == "float")
      {
        return "2";
      }
      else if (column.SystemType == "bool")
      {
        return "true";
      }
      else if (column.SystemType == "decimal")
      {
        return "52.4m";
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
      return "null";
    }

    /// <summary>
    /// Writes, for framework 4, per foreign key whose referenced table is selected and has one
    /// primary key, code reading the lazily loaded related object without loading it. The related
    /// property is named as the business object names it: the referenced table, numbered when a
    /// second key refers to the same table, or the table plus the column for a self-reference.
    /// </summary>
    private void WriteRelatedTable(StringBuilder sb)
    {
      Table tbl;
      string varObjName;
      string propName;
      StringBuilder tempBuilder = new StringBuilder();
      int counter = 0;
      foreach (Column c in _table.Columns)
      {
        if (c.IsForeignKey)
        {
          tbl = Functions.GetForeignTable(_table, c, _selectedTables);

          if (tbl == null)
          {
            continue;
          }

          propName = c.ForeignKeyTableName;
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
            varObjName = tbl.VariableObjName + "RelatedTo" + c.Name;
            // A self-referencing key would reuse the table's own property name, so the property is
            // suffixed with the column name, e.g. Employee plus ManagerId gives EmployeeManagerId.
            if (_table.Name == tbl.Name)
            {
              // this condition prevents errors when the foreign key table is the same
              // as the table we're querying
              varObjName = _table.VariableObjName + "RelatedTo" + c.Name;
              propName = tbl.Name + c.Name;
            }

            sb.AppendLine("");
            sb.AppendLine("            // optionally get the " + c.ForeignKeyTableName + " related to " + c.Name + ".");
            sb.AppendLine("            // Note this is lazily loaded which means there's no value until you ask for it");

            // Nullable keys are guarded first: strings with IsNullOrEmpty, other types with != null,
            // so an absent key is not looked up.
            if (c.IsNullable)
            {
              // nullable types
              if (c.SystemType.ToLower() == "string")
              {
                sb.AppendLine("            if (!String.IsNullOrEmpty(" + _table.VariableObjName + "." + c.Name + "))");
              }
              else
              {
                sb.AppendLine("            if (" + _table.VariableObjName + "." + c.Name + " != null)");
              }
              sb.AppendLine("            {");
              sb.AppendLine("                " + c.ForeignKeyTableName + " " + varObjName + ";");
              sb.AppendLine("");
              // Value is read only when IsValueCreated is already true, so the example never
              // triggers the lazy load itself.
              sb.AppendLine("                if (" + _table.VariableObjName + "." + propName + ".IsValueCreated)");
              sb.AppendLine("                    " + varObjName + " = " + _table.VariableObjName + "." + propName + ".Value;");
              sb.AppendLine("            }");
            }
            else
            {
              // non nullable
              sb.AppendLine("            " + c.ForeignKeyTableName + " " + varObjName + ";");
              sb.AppendLine("");
              sb.AppendLine("            if (" + _table.VariableObjName + "." + propName + ".IsValueCreated)");
              sb.AppendLine("                " + varObjName + " = " + _table.VariableObjName + "." + propName + ".Value;");
            }
          }
        }
      }
    }

    #endregion
  }
}
