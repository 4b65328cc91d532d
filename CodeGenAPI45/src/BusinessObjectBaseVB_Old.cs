/*
 * Generates a VB.NET base class for one table and writes it to disk as soon as the full
 * constructor runs, so building the object is the whole job. Generate collects the text in one
 * StringBuilder in a fixed order: fields, properties, constructor, data methods, then sort
 * comparisons. It writes the text to the file once. The field and property writers must name
 * foreign key members the same way, because each generated property reads a field that the other
 * pass declared. The data methods forward to a generated <Table>DataLayer class, and SelectAll
 * returns the <Table> collection type that BusinessObjectCollectionVB emits as a List(Of <Table>).
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
	/// <summary>
	/// This class takes in a table name, then looks through all
	/// the tables that were selected to look for foreign key relationships.
	/// That's done so you don't have to worry about coding all those.
	/// </summary>
	public class BusinessObjectBaseVB_Old
	{
		
		/// <summary>
		/// All of these fields are set only by the full constructor; with the blank constructor
		/// they stay null, Generate never runs and no file is written.
		/// </summary>
		private Table _table;
		private Tables _selectedTables;
		/// <summary>
		/// Only handed on to Functions.WriteRelatedTableStringBuilder; this class never reads its
		/// rows itself.
		/// </summary>
		private System.Data.DataTable _referencedTables;
		private string _fileExtension;
		private string _nameSpace;
		private string _directory;
		private Language _language;
		private TargetFramework _targetFramework;

		/// <summary>
		/// A blank contructor.  Most likely, this was used to generate a business object
		/// for a table that doesn't require links to any other tables, so you don't have to specify
		/// any specific foreign key links.
		/// </summary>
		public BusinessObjectBaseVB_Old()
		{	
		}

		/// <summary>
		/// This class takes in a table name and a Tables collection,
		/// then looks through all the tables to look for foreign key
		/// relationships.  That's done so you don't have to worry about 
		/// coding all those.  This constructor will create Foreign Key methods.  
		/// If you'd rather not have those creates, then call the other constructor 
		/// </summary>
		/// <param name="table"></param>
		/// <param name="selectedTables"></param>
        /// <param name="referencedTables"></param>
		/// <param name="nameSpace"></param>
		/// <param name="path"></param>
		/// <param name="businessObjectBaseDirectory"></param>
		/// <param name="targetFramework"></param>
		/// <param name="language"></param>
		/// <param name="fileExtension"></param>
        public BusinessObjectBaseVB_Old(
            Table table,
            Tables selectedTables,
            System.Data.DataTable referencedTables,
            string nameSpace,
            string path,
            string businessObjectBaseDirectory,
            TargetFramework targetFramework,
            Language language,
            string fileExtension
            )
		{
			_table = table;
			_selectedTables = selectedTables;
			_referencedTables = referencedTables; 
			_fileExtension = fileExtension;
			_nameSpace = nameSpace;
			// The two strings are joined as they are, so the separators must already be in them,
			// including a trailing one, because Generate appends the file name directly: "Gen\" +
			// "Base\" gives "Gen\Base\Order" + WordBase + ".vb".
			_directory = path + businessObjectBaseDirectory;
			_language = language;
			_targetFramework = targetFramework;

			// Generation runs inside the constructor, so every field above must be assigned first,
			// and any IO failure surfaces as an exception from the constructor call.
			Generate();

		}


		private void Generate()
		{
			// StreamWriter(string) creates the file or overwrites it, and throws if the directory
			// does not exist. The file name is the table name + WordBase + extension, which
			// matches the Public Class name written below.
			using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordBase + _fileExtension))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Imports System \r\n");
				sb.Append("Imports System.Data \r\n");
				// The generated methods call <Table>DataLayer and return <Table> and its
				// collection type, which is why these two namespaces are imported.
				sb.Append("Imports " + _nameSpace + ".DataLayer \r\n");
				sb.Append("Imports " + _nameSpace + ".BusinessObject \r\n");
				sb.Append(" \r\n");
				// Base classes go in the child namespace .BusinessObject.Base, while the generated
				// comment tells users to put their own code in the <Table> class that Insert and
				// Update cast to.
				sb.Append("Namespace " + _nameSpace + ".BusinessObject.Base \r\n");
				sb.Append(" \r\n");
				sb.Append("     ''' <summary>\r\n");
				sb.Append("     ''' Base class for " + _table.Name + ".  Do not make changes to this class,\r\n");
				sb.Append("     ''' instead, put additional code in the " + _table.Name + " class \r\n");
				sb.Append("     ''' </summary>\r\n");
				sb.Append("     Public Class " + _table.Name + MyConstants.WordBase + "\r\n");

				// Each writer only appends members and none of them closes the class, so the End
				// Class after WriteComparison must stay last.
				WritePrivateVariables(sb);
				WriteProperties(sb);
				WriteConstructor(sb);
				WriteMethods(sb);
                WriteComparison(sb);
                
                sb.Append("     End Class \r\n");
                sb.Append("End Namespace \r\n");

                sw.Write(sb.ToString());
			}

		}

		/// <summary>
		/// Declares one Private backing field per column, then one field per foreign key whose
		/// referenced table is among the selected tables. sbRelated and the counter are local, so
		/// numbering starts over on every call, and WriteProperties repeats the same steps in the
		/// same column order so that its Get/Set bodies name these exact fields.
		/// </summary>
		private void WritePrivateVariables(StringBuilder sb)
		{
			StringBuilder sbRelated = new StringBuilder();
			int numberWithSameFKTable = 0;

			sb.Append("         ' private members \r\n");
			string backingVariableName;
			string relatedVariableName;
			string relatedVariableNameCamelStyle;
			Table tableReferenced;
			foreach (Column column in _table.Columns)
			{
				// Keyword handling is applied to the camel-case column name, and WriteProperties
				// makes the same call, so a renamed field still matches its property.
				backingVariableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
				sb.Append("         Private _" + backingVariableName + " As " + column.SystemType + " \r\n");

				// add the foreign key table variables
				if (column.IsForeignKey)
				{
					// The table is matched on owner and name together, so same-named tables under
					// different owners stay apart; a foreign key to an unselected table gets no
					// field and is not recorded in sbRelated.
					tableReferenced = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);
					if (tableReferenced != null)
					{
						relatedVariableName = column.ForeignKeyTableName;
						// sbRelated records each referenced table name followed by a comma. A
						// repeat reference gets the shared counter as a suffix. For example, two
						// columns pointing to Person, then two pointing to Address, give Person,
						// Person1, Address and Address2, because the counter is never reset per table.
						if (Functions.IsInCommaDelimitedList(sbRelated, column.ForeignKeyTableName))
						{
							// these2 lines was added for when you have two columns that are keys from 
							// the same table
							numberWithSameFKTable++;
							relatedVariableName += numberWithSameFKTable.ToString();
						}


                        // Keyword handling runs after the numeric suffix is added, so it sees the
                        // final name, and before camel-casing, which produces the field name.
                        relatedVariableName = Functions.GetNoneKeywordVariableName(relatedVariableName, _language);
						
						relatedVariableNameCamelStyle = Functions.ConvertToCamel(relatedVariableName);

                        // The field's type is the referenced table's class name, not the type of
                        // the key column.
                        sb.Append("         Private _" + relatedVariableNameCamelStyle + " As " + column.ForeignKeyTableName + " \r\n");
						// The name is recorded only after its field is written, so the first
						// reference to a table stays unnumbered and only later ones take a suffix.
						sbRelated.Append(column.ForeignKeyTableName + ",");
					}
				}
			}

			// this writes out the variable code if the related table is on the referenced tables list
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWritePrivateMembers, _selectedTables, _referencedTables, _targetFramework, _language);

			sb.Append(" \r\n"); 

		}

		/// <summary>
		/// Emits a read/write property for each column over its backing field, then a property for
		/// each selected foreign key table. The property takes the suffixed, keyword-adjusted name
		/// and reads the camel form of it, which must equal what WritePrivateVariables declared.
		/// </summary>
		private void WriteProperties(StringBuilder sb)
		{
			StringBuilder sbRelated = new StringBuilder();
			int numberWithSameFKTable = 0;

			string backingVariableName;
			string relatedVariableName;
			string relatedVariableNameCamelStyle;
			Table tableReferenced;
			foreach (Column column in _table.Columns)
			{
				backingVariableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
				// create the property
				sb.Append("         ''' <summary>\r\n");
				sb.Append("         ''' Gets or Sets " + column.Name + " \r\n");
				sb.Append("         ''' </summary> \r\n");
				// The property keeps the raw column name; only the backing field goes through
				// keyword handling and camel-casing.
				sb.Append("         Public Property " + column.Name + "() As " + column.SystemType + " \r\n");
				sb.Append("             Get \r\n");
				sb.Append("                 Return _" + backingVariableName + " \r\n");
				sb.Append("             End Get \r\n");
				sb.Append("             Set(ByVal value As " + column.SystemType + ") \r\n");
				sb.Append("                 _" + backingVariableName + " = value \r\n");
				sb.Append("             End Set \r\n");
				sb.Append("         End Property \r\n");
				sb.Append("\r\n");

				// add the foreign key table property
				if (column.IsForeignKey)
				{
					tableReferenced = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);
					if (tableReferenced != null)
					{
						relatedVariableName = column.ForeignKeyTableName;
						// This uses the same duplicate check and the same counter rule as
						// WritePrivateVariables, and the loops visit columns in the same order, so
						// the suffixes agree.
						if (Functions.IsInCommaDelimitedList(sbRelated, column.ForeignKeyTableName))
						{
							// these2 lines was added for when you have two columns that are keys from 
							// the same table
							numberWithSameFKTable++;
							relatedVariableName += numberWithSameFKTable.ToString();
						}
						
						relatedVariableName = Functions.GetNoneKeywordVariableName(relatedVariableName, _language);

						relatedVariableNameCamelStyle = Functions.ConvertToCamel(relatedVariableName);

						// create the property
						sb.Append(" \r\n");
						sb.Append("         ''' <summary>\r\n");
						sb.Append("         ''' Gets or Sets " + relatedVariableName + ".  Related to column " + column.Name + "  \r\n");
						sb.Append("         ''' </summary> \r\n");
                        sb.Append("         Public Property " + relatedVariableName + "() As " + column.ForeignKeyTableName + " \r\n");
						sb.Append("             Get \r\n");
                        sb.Append("                 Return _" + relatedVariableNameCamelStyle + " \r\n");
						sb.Append("             End Get \r\n");
                        sb.Append("             Set(ByVal value As " + column.ForeignKeyTableName + ") \r\n");
                        sb.Append("                 _" + relatedVariableNameCamelStyle + " = value \r\n");
						sb.Append("             End Set \r\n");
						sb.Append("         End Property \r\n");
						sb.Append("\r\n");
                        sbRelated.Append(column.ForeignKeyTableName + ",");
					}
				}
			}

			// this writes out the property code if the related table is on the referenced tables list
			Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.BusinessObjectBaseWriteProperties, _selectedTables, _referencedTables, _targetFramework, _language);

			sb.Append(" \r\n");

		}


		private void WriteConstructor(StringBuilder sb)
		{
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Constructor \r\n");
			sb.Append("         ''' </summary> \r\n");
			sb.Append("         Public Sub New()\r\n");
			sb.Append("         End Sub \r\n");
		}

		/// <summary>
		/// SelectAll, the foreign key selectors, Insert and Delete are always emitted;
		/// SelectByPrimaryKey and Update are left out for a table whose columns are all primary or
		/// foreign keys.
		/// </summary>
		private void WriteMethods(StringBuilder sb)
		{
            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                WriteSelectByPrimaryKeyMethod(sb);
            }

			WriteSelectAllMethod(sb);
			WriteCollectionByMethods(sb);
			WriteInsertMethod(sb); 
			
            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                WriteUpdateMethod(sb);
            }

			WriteDeleteMethod(sb); 
		}

	
		/// <summary>
		/// The parameter list and the argument list come from two helpers that must list the
		/// primary keys in the same order, or the DataLayer call would pass values to the wrong
		/// parameters.
		/// </summary>
		private void WriteSelectByPrimaryKeyMethod(StringBuilder sb)
		{
			sb.Append(" \r\n");
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Selects a record by primary key(s) \r\n");
			sb.Append("         ''' </summary>\r\n");
			sb.Append("         Public Shared Function SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ") As " + _table.Name + " \r\n");
			sb.Append("             Return " + _table.Name + "DataLayer.SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ") \r\n");
			sb.Append("         End Function \r\n");
		}

		private void WriteSelectAllMethod(StringBuilder sb)
		{
			sb.Append(" \r\n");
			sb.Append("         ''' <summary> \r\n");
			sb.Append("         ''' Selects all records as a collection (List) of " + _table.Name + " \r\n");
			sb.Append("         ''' </summary> \r\n");
			// The return type is <Table> + WordCollection, the List(Of <Table>) subclass that
			// BusinessObjectCollectionVB generates, so both generators must use the same constant.
			sb.Append("         Public Shared Function SelectAll() As " + _table.Name + MyConstants.WordCollection + " \r\n");
			sb.Append("             return " + _table.Name + "DataLayer.SelectAll() \r\n");
			sb.Append("         End Function \r\n");
		}

		/// <summary>
		/// Emits one shared selector per foreign key column. Unlike the field and property passes,
		/// every foreign key column counts here whether or not its table was selected. No keyword
		/// handling is applied, so the names come only from ForeignKeyTableName and the counter.
		/// </summary>
		private void WriteCollectionByMethods(StringBuilder sb)
		{
			StringBuilder sbRelated = new StringBuilder();
			int numberWithSameFKTable = 0;
			string relatedVariableName;

			foreach (Column column in _table.Columns)
			{
				if (column.IsForeignKey)
				{
					relatedVariableName = column.ForeignKeyTableName;
					if (Functions.IsInCommaDelimitedList(sbRelated, column.ForeignKeyTableName))
					{
						// these2 lines was added for when you have two columns that are keys from 
						// the same table
						numberWithSameFKTable++;
						relatedVariableName += numberWithSameFKTable.ToString();
					}				
					
					sb.Append(" \r\n");
					sb.Append("         ''' <summary>\r\n");
					sb.Append("         ''' Selects all " + _table.Name + " by " + column.ForeignKeyTableName + ", related to column " + column.Name + " \r\n");
					sb.Append("         ''' </summary> \r\n");
					// For example, a table Order with a foreign key column to Customer gives
					// SelectOrderCollectionByCustomer, which takes one parameter named and typed
					// after the referenced key column; a second column to Customer gives
					// SelectOrderCollectionByCustomer1.
					sb.Append("         Public Shared Function Select" + _table.Name + "CollectionBy" + relatedVariableName + "(ByVal " + column.ForeignKeyColumnNameCamelStyle + " As " + column.ForeignKeySystemType + ") As " + _table.Name + MyConstants.WordCollection + " \r\n");
					sb.Append("             return " + _table.Name + "DataLayer.Select" + _table.Name + "CollectionBy" + relatedVariableName + "(" + column.ForeignKeyColumnNameCamelStyle + ") \r\n");
					sb.Append("         End Function \r\n");

                    sbRelated.Append(column.ForeignKeyTableName + ",");
				}
			}
		}


		/// <summary>
		/// The value from GetInsertMethodReturnType decides the shape: "void" in any letter case
		/// gives a Sub with no return, and anything else gives a Function returning that type name.
		/// </summary>
		private void WriteInsertMethod(StringBuilder sb)
		{
			string identityColumnSystemType = Functions.GetInsertMethodReturnType(_table);

			sb.Append(" \r\n");
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Inserts a record \r\n");
			sb.Append("         ''' </summary> \r\n");
			if (identityColumnSystemType.ToLower() == "void")
				sb.Append("         Public Sub Insert() \r\n");
			else
                sb.Append("         Public Function Insert() As " + identityColumnSystemType + " \r\n");

			// DirectCast(Me, <Table>) converts the base instance to the derived <Table> class that
			// DataLayer.Insert expects; at run time it throws InvalidCastException unless the
			// object really is a <Table>.
			sb.Append("             Dim " + _table.VariableObjName + " As " + _table.Name + " = DirectCast(Me, " + _table.Name + ") \r\n");

			// The same test is repeated so that the body and the closing keyword match the header
			// chosen above.
			if (identityColumnSystemType.ToLower() == "void")
			{
				sb.Append("              " + _table.Name + "DataLayer.Insert(" + _table.VariableObjName + ") \r\n");
				sb.Append("         End Sub \r\n");
			}
			else
			{
				sb.Append("             Return " + _table.Name + "DataLayer.Insert(" + _table.VariableObjName + ") \r\n");
				sb.Append("         End Function \r\n");
			}

		}

		private void WriteUpdateMethod(StringBuilder sb)
		{
			sb.Append(" \r\n");
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Updates a record \r\n");
			sb.Append("         ''' </summary> \r\n");
			sb.Append("         Public Sub Update() \r\n");
			sb.Append("             Dim " + _table.VariableObjName + " As " + _table.Name + " = DirectCast(Me, " + _table.Name + ") \r\n");
			sb.Append("             " + _table.Name + "DataLayer.Update(" + _table.VariableObjName + ") \r\n");
			sb.Append("         End Sub \r\n");
		}

		
		/// <summary>
		/// Built from the same two key helpers as SelectByPrimaryKey, and Shared, so a record is
		/// deleted by its key values rather than through the current instance.
		/// </summary>
		private void WriteDeleteMethod(StringBuilder sb)
		{	
			sb.Append(" \r\n");
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Deletes a record based on primary key(s) \r\n");
			sb.Append("         ''' </summary>\r\n");
			sb.Append("         Public Shared Sub Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ") \r\n");
			sb.Append("             " + _table.Name + "DataLayer.Delete(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ") \r\n");
			sb.Append("         End Sub \r\n");
		}

		/// <summary>
		/// Emits one sort comparer per column and skips XElement columns entirely. For
		/// DotNetFramework4 each comparer is a shared Comparison(Of &lt;Table&gt;) field holding a
		/// multi-line lambda; every other target gets a shared Function. Both forms close with the
		/// single End Function below.
		/// </summary>
		private void WriteComparison(StringBuilder sb)
		{
            foreach (Column column in _table.Columns)
            {
                if (column.SystemType != "System.Xml.Linq.XElement")
                {
                    sb.Append(" \r\n");
                    sb.Append("         ''' <summary> \r\n");
                    sb.Append("         ''' Compares " + column.Name + " used for sorting \r\n");
                    sb.Append("         ''' </summary> \r\n");

                    if (_targetFramework == TargetFramework.DotNetFramework4)
                    {
                        sb.Append("         Public Shared By" + column.Name + " As Comparison(Of " + _table.Name + ") = \r\n");
                        sb.Append("         Function(ByVal x As " + _table.Name + ", ByVal y As " + _table.Name + ") \r\n");
                    }
                    else
                    {
                        sb.Append("         Public Shared Function By" + column.Name + "(ByVal x As " + _table.Name + ", ByVal y As " + _table.Name + ") As Integer  \r\n");
                    }

                    // Only a type name equal to "string", ignoring case, takes this path; both
                    // values default to String.Empty so that CompareTo is never called on Nothing.
                    if (column.SystemType.ToLower() == "string")
                    {

                        // DotNetFramework35 and DotNetFramework20 get explicit If blocks; every
                        // other target uses the two-argument If operator, which returns
                        // String.Empty when the property is Nothing.
                        if (_targetFramework == TargetFramework.DotNetFramework35 || _targetFramework == TargetFramework.DotNetFramework20)
                        {
                            sb.Append("             Dim value1 As String = String.Empty \r\n");
                            sb.Append("             Dim value2 As String = String.Empty \r\n");
                            sb.Append(" \r\n");
                            sb.Append("             If Not String.IsNullOrEmpty(x." + column.Name + ") Then \r\n");
                            sb.Append("                 value1 = x." + column.Name + " \r\n");
                            sb.Append("             End If \r\n");
                            sb.Append(" \r\n");
                            sb.Append("             If Not String.IsNullOrEmpty(y." + column.Name + ") Then \r\n");
                            sb.Append("                 value2 = y." + column.Name + " \r\n");
                            sb.Append("             End If \r\n");
                            sb.Append(" \r\n");
                        }
                        else
                        {	// set default if null

                            sb.Append("             Dim value1 As String = If(x." + column.Name + ", String.Empty) \r\n");
                            sb.Append("             Dim value2 As String = If(y." + column.Name + ", String.Empty) \r\n");
                        }

                        sb.Append("             Return value1.CompareTo(value2) \r\n");

                    }
                    else
                    {

                        // Any other type calls CompareTo on x's value directly, so an Integer
                        // column Id gives x.Id.CompareTo(y.Id).
                        sb.Append("             Return x." + column.Name + ".CompareTo(y." + column.Name + ") \r\n");

                    }
                    
                    sb.Append("         End Function \r\n");
                }
            }

			sb.Append(" \r\n");
		}

	}
}
