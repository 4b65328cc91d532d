/*
 * Writes a VB base model class for one table into the model-base directory, for use in an MVC
 * project. Generate writes the header and then calls WritePrivateVariables followed by
 * WriteProperties, so the class lists its backing fields before the properties that read and write
 * them. Each column becomes a private field and a public property decorated with data-annotation
 * attributes chosen from the column's key status, nullability and SQL type. Both methods derive
 * field names with the same rule, which keeps each getter and setter pointing at its own field.
 */
using System;
using System.Text;

namespace CodeGenAPI45
{
  /// <summary>
  /// Creates a base file for the respective Model
  /// </summary>
  public class ModelBaseVB
  {
    #region **** Private Members *****

    private const Enum.Language _language = Enum.Language.CSharp;
    private const string _fileExtension = ".vb";
    private Table _table = null;
    private string _directory = null;
    private string _websiteName = null;

    #endregion

    #region *** Public Methods ***

    /// <summary>
    /// Constructor
    /// </summary>
    public ModelBaseVB(Table table, string path, string websiteName)
    {
      _table = table;
      // Output goes into a subdirectory of the path, and the file is named table name + model-base
      // word + ".vb".
      _directory = path + MyConstants.DirectoryModelBase;
      _websiteName = websiteName.Trim();
      this.Generate();
    }

    /// <summary>
    /// Constructs the required vb code
    /// </summary>
    private void Generate()
    {
      using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_directory + _table.Name + MyConstants.WordModelBase + _fileExtension))
      {
        StringBuilder sb = new StringBuilder();

        //========================================
        // include all necessary namespace pointers
        //========================================
        sb.AppendLine("Imports System");
        sb.AppendLine("Imports System.ComponentModel.DataAnnotations");
        sb.AppendLine("Imports DataAnnotationsExtensions");
        sb.AppendLine("Imports System.ComponentModel");
        sb.AppendLine("");
        sb.AppendLine("Namespace " + MyConstants.WordModelsDotBase);
        sb.AppendLine("     ''' <summary>");
        sb.AppendLine("     ''' Base class for " + _table.Name + MyConstants.WordModel + ".  Do not make changes to this class,");
        sb.AppendLine("     ''' instead, put additional code in the " + _table.Name + MyConstants.WordModel + " class ");
        sb.AppendLine("     ''' </summary>");
        // The class sits in the models base namespace on its own, with no project namespace
        // prefixed.
        sb.AppendLine("     Public Class " + _table.Name + MyConstants.WordModelBase);

        //========================================
        // private variables
        //========================================
        this.WritePrivateVariables(sb);

        //========================================
        // properties
        //========================================
        this.WriteProperties(sb);

        //========================================
        // last lines of code
        //========================================
        sb.AppendLine("     End Class ");
        sb.AppendLine("End Namespace");

        sw.Write(sb.ToString());
      }
    }

    /// <summary>
    /// Creates the private variables used for the respective properties
    /// </summary>
    private void WritePrivateVariables(StringBuilder sb)
    {
      sb.AppendLine("");
      sb.AppendLine("         ' private members");
      string name, systemType;
      foreach (Column column in _table.Columns)
      {
        // Field names are made non-keyword with the C# rules; the properties below read the
        // same name.
        name = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, Enum.Language.CSharp);
        systemType = column.SystemType;
        // The field takes the property's type: Nullable for a column that has the nullable marker,
        // except Boolean, whose property stays plain, so a Nothing field would throw in its getter.
        if (column.NullableChar == "?" && column.SystemType != "Boolean")
        {
          systemType = "System.Nullable(Of " + column.SystemType + ")";
        }
        // A column Customer Id might give a field such as _customerId, depending on
        // NameCamelStyle.
        sb.AppendLine("         Private _" + name + " As " + systemType);
      }
      sb.AppendLine("");
    }

    /// <summary>
    /// Creates the public properties
    /// </summary>
    private void WriteProperties(StringBuilder sb)
    {
      string name, systemType;
      foreach (Column column in _table.Columns)
      {
        // Must match the name built in WritePrivateVariables exactly, or the getter and setter
        // would refer to a field that does not exist.
        name = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, Enum.Language.CSharp);
        // Type is the system type plus the nullable marker, e.g. Integer with "?" becomes
        // Integer?. Boolean ignores the marker, matching its field.
        systemType = column.SystemType + column.NullableChar;
        if (column.SystemType == "Boolean")
        {
          systemType = column.SystemType;
        }
        sb.AppendLine("         ''' <summary> ");
        sb.AppendLine("         ''' Gets or Sets " + column.Name + " ");
        sb.AppendLine("         ''' </summary> ");
        // Every part of a composite primary key is marked Required.
        if (column.IsPrimaryKey && !column.IsPrimaryKeyUnique)
        {
          // this handles tables with multi-primary keys
          // e.g. BillDetail.BillId and BillDetail.AccountId requires data validation handle the nuances
          // of possibly not inputting a value for BillId at times
          sb.AppendLine("         <Required(ErrorMessage:=\"{0} is required!\")> _");
        }
        else if (!column.IsPrimaryKey || !column.IsPrimaryKeyUnique)
        {
          // Reached only by non-key columns, which become Required when they are not nullable.
          if (!column.IsNullable && !column.IsPrimaryKeyUnique)
          {
            sb.AppendLine("         <Required(ErrorMessage:=\"{0} is required!\")> _");
          }
        }
        if (column.SystemTypeNative == "DateTime")
        {
          // Date and Integer are VB keywords, so the attribute names are bracketed; each attribute
          // line ends in " _" to continue onto the property line.
          sb.AppendLine("         <[Date](ErrorMessage:=\"{0} must be a valid date!\")> _");
        }
        else if (column.SQLDataType == SQLType.integer || column.SQLDataType == SQLType.tinyint || column.SQLDataType == SQLType.smallint)
        {
          // Integer validation is left off key columns.
          if (!column.IsPrimaryKey && !column.IsForeignKey)
          {
            sb.AppendLine("         <[Integer](ErrorMessage:=\"{0} must be an integer!\")> _");
          }
        }
        else if (column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
        {
          // Money and floating types share a pattern allowing an optional sign and at most two
          // decimals, e.g. -12.5 or 3.99.
          sb.AppendLine("         <RegularExpression(\"[-+]?[0-9]*\\.?[0-9]?[0-9]\", ErrorMessage:=\"{0} must be a valid decimal!\")> _");
        }
        else if (column.SQLDataType == SQLType.floatnumber || column.SQLDataType == SQLType.real || column.SQLDataType == SQLType.decimalnumber)
        {
          sb.AppendLine("         <RegularExpression(\"[-+]?[0-9]*\\.?[0-9]?[0-9]\", ErrorMessage:=\"{0} must be a valid decimal!\")> _");
        }
        if (column.SQLDataType == SQLType.character || column.SQLDataType == SQLType.nchar || column.SQLDataType == SQLType.nvarchar || column.SQLDataType == SQLType.varchar || column.SQLDataType == SQLType.nvarcharmax || column.SQLDataType == SQLType.varcharmax)
        {
          // The maximum length comes from the column's Precision value.
          sb.AppendLine("         <StringLength(" + column.Precision + ", ErrorMessage:=\"{0} must be a maximum of {1} characters long!\")> _");
        }
        sb.AppendLine("         <Display(Name:=\"" + column.NameWithSpaces + "\")> _");
        sb.AppendLine("         Public Property " + column.Name + "() As " + systemType);
        sb.AppendLine("             Get");
        sb.AppendLine("                 Return _" + name);
        sb.AppendLine("             End Get");
        sb.AppendLine("             Set(ByVal value As " + systemType + ")");
        sb.AppendLine("                 _" + name + " = value");
        sb.AppendLine("             End Set");
        sb.AppendLine("         End Property");
        sb.AppendLine(" ");
      }
    }

    #endregion
  }
}
