/*
 * Generates the main VB.NET business object class for one table, named after the table itself, and
 * writes it from the constructor. It follows the same steps as the base generator: fields,
 * properties, constructor, then data methods. Every generated method body is Throw New
 * NotImplementedException(), and collections are plain List(Of <Table>). Foreign key fields are
 * declared for every target framework, but foreign key properties are emitted only for
 * DotNetFramework4 and DotNetFramework35.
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
	public class BusinessObjectExpressVB_Old
	{
		/// <summary>
		/// All of these fields are set only by the full constructor; the blank one leaves them null
		/// and writes nothing.
		/// </summary>
		private Table _table;
		private Tables _selectedTables;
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
		public BusinessObjectExpressVB_Old()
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
		/// <param name="nameSpace"></param>
		/// <param name="path"></param>
		/// <param name="businessObjectDirectory"></param>
		/// <param name="targetFramework"></param>
		/// <param name="language"></param>
		/// <param name="fileExtension"></param>
		public BusinessObjectExpressVB_Old(
			Table table,
			Tables selectedTables,
			string nameSpace,
			string path,
			string businessObjectDirectory,
			TargetFramework targetFramework,
			Language language,
			string fileExtension
			)
		{
			_table = table;
			_selectedTables = selectedTables;
			_fileExtension = fileExtension;
			_nameSpace = nameSpace;
			// The two strings are joined as they are, so the separator between them and the one at
			// the end must already be in the strings.
			_directory = path + businessObjectDirectory;
			_language = language;
			_targetFramework = targetFramework;

			// Runs after every field is set, and the file is written before the constructor
			// returns.
			Generate();

		}


		private void Generate()
		{
			// The file name is just <Table> + extension, with no suffix, and StreamWriter
			// overwrites any existing file.
			using (StreamWriter sw = new StreamWriter(_directory + _table.Name + _fileExtension))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Imports System \r\n");
				sb.Append("Imports System.Data \r\n");
				sb.Append("Imports System.Collections.Generic \r\n");
				sb.Append(" \r\n");
				// There is no DataLayer import, because none of the emitted methods call one.
				sb.Append("Namespace " + _nameSpace + ".BusinessObject \r\n");
				sb.Append(" \r\n");
				sb.Append("     Public Class " + _table.Name + "\r\n");

				WritePrivateVariables(sb);
				WriteProperties(sb);
				WriteConstructor(sb);
				WriteMethods(sb);

				sb.Append("     End Class \r\n");
				sb.Append("End Namespace \r\n");

				sw.Write(sb.ToString());
			}
		}

		private void WritePrivateVariables(StringBuilder sb)
		{
			// The name of each referenced table is recorded in sbRelated after its field is
			// written, and later references to it take the shared counter. For example, if BillTo
			// and ShipTo both point to a selected Address table, the fields are the camel forms of
			// Address and Address1, as long as neither is a keyword.
			StringBuilder sbRelated = new StringBuilder();
			int numberWithSameFKTable = 0;

			sb.Append("         ' private members \r\n");
			string backingVariableName;
			string relatedVariableName;
			string relatedVariableNameCamelStyle;
			Table tableReferenced;
			foreach (Column column in _table.Columns)
			{
				backingVariableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
				sb.Append("         Private _" + backingVariableName + " As " + column.SystemType + " \r\n");

				// add the foreign key table variables
				if (column.IsForeignKey)
				{
					// A foreign key whose owner-qualified table is not among the selected tables
					// gets no field and is not recorded, so it takes no number.
					tableReferenced = _selectedTables.Find(t => t.Owner + "." + t.Name == column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);
					if (tableReferenced != null)
					{
						relatedVariableName = column.ForeignKeyTableName;
						if (Functions.IsInCommaDelimitedList(sbRelated, column.ForeignKeyTableName))
						{
							// these2 lines was added for when you have two columns that are keys from 
							// the same table
							numberWithSameFKTable++;
							relatedVariableName += numberWithSameFKTable.ToString();
						}

                        relatedVariableName = Functions.GetNoneKeywordVariableName(relatedVariableName, _language);
						
						relatedVariableNameCamelStyle = Functions.ConvertToCamel(relatedVariableName);

                        sb.Append("         Private _" + relatedVariableNameCamelStyle + " As " + column.ForeignKeyTableName + " \r\n");
						sbRelated.Append(column.ForeignKeyTableName + ",");
					}
				}
			}
			sb.Append(" \r\n"); 

		}

		/// <summary>
		/// Only DotNetFramework4 and DotNetFramework35 get foreign key properties; any other value,
		/// including DotNetFramework20, gets column properties only, so the related-table fields
		/// declared above have no property there.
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
		/// Must walk the columns with the same filter, duplicate check and naming steps as
		/// WritePrivateVariables, so that each Get and Set refers to a field that was declared.
		/// </summary>
		private void WritePropertiesFor4or35(StringBuilder sb)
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
						if (Functions.IsInCommaDelimitedList(sbRelated, column.ForeignKeyTableName))
						{
							// these2 lines was added for when you have two columns that are keys from 
							// the same table
							numberWithSameFKTable++;
							relatedVariableName += numberWithSameFKTable.ToString();
						}

						// if column matches language keyword, add suffix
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

			sb.Append(" \r\n");
		}

		/// <summary>
		/// Writes column properties only, and unlike the other property writer it appends no
		/// trailing blank line.
		/// </summary>
		private void WritePropertiesFor2(StringBuilder sb)
		{
			string backingVariableName;
			foreach (Column column in _table.Columns)
			{
				backingVariableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, _language);
				sb.Append("         ''' <summary>\r\n");
				sb.Append("         ''' Gets or Sets " + column.Name + "  \r\n");
				sb.Append("         ''' </summary> \r\n");
				sb.Append("         Public Property " + column.Name + "() As " + column.SystemType + " \r\n");
				sb.Append("             Get \r\n");
				sb.Append("                 Return _" + backingVariableName + " \r\n");
				sb.Append("             End Get \r\n");
				sb.Append("             Set(ByVal value As " + column.SystemType + ") \r\n");
				sb.Append("                 _" + backingVariableName + " = value \r\n");
				sb.Append("             End Set \r\n");
				sb.Append("         End Property \r\n");
				sb.Append("\r\n");
			}
		}


		private void WriteConstructor(StringBuilder sb)
		{
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Constructor \r\n");
			sb.Append("         ''' </summary> \r\n");
			sb.Append("         Public Sub New() \r\n");
			sb.Append("         End Sub \r\n");
		}

		/// <summary>
		/// Same choice as the base generator: SelectByPrimaryKey and Update are skipped when the
		/// table has only primary and foreign key columns.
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

		private void WriteSelectByPrimaryKeyMethod(StringBuilder sb)
		{
			sb.Append(" \r\n");
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Selects a record by primary key(s) \r\n");
			sb.Append("         ''' </summary>\r\n");
			// Only the signature is derived from the key columns; the body is a stub.
			sb.Append("         Public Shared Function SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ") As " + _table.Name + " \r\n");
			sb.Append("             Throw New NotImplementedException() \r\n");
			sb.Append("         End Function \r\n");
		}

		private void WriteSelectAllMethod(StringBuilder sb)
		{
			sb.Append(" \r\n");
			sb.Append("         ''' <summary> \r\n");
			sb.Append("         ''' Selects all records as a collection (List) of " + _table.Name + " \r\n");
			sb.Append("         ''' </summary> \r\n");
			// Returns List(Of <Table>) directly rather than the generated collection class.
			sb.Append("         Public Shared Function SelectAll() As  List(Of " + _table.Name + ") \r\n");
			sb.Append("             Throw New NotImplementedException() \r\n");
			sb.Append("         End Function \r\n");
		}

		/// <summary>
		/// One stub selector per foreign key column. It counts every foreign key column, selected
		/// or not, and applies no keyword handling, so its suffixes can differ from the field and
		/// property names when some referenced tables are not selected.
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
					sb.Append("         Public Shared Function Select" + _table.Name + "CollectionBy" + relatedVariableName + "(ByVal " + column.ForeignKeyColumnNameCamelStyle + " As " + column.ForeignKeySystemType + ") As List(Of " + _table.Name + ") \r\n");
					sb.Append("             Throw New NotImplementedException() \r\n");
					sb.Append("         End Function \r\n");
					sbRelated.Append(column.ForeignKeyTableName + ",");
				}
			}
		}


		/// <summary>
		/// A return type of "void" in any letter case gives a Sub, and anything else a Function of
		/// that type; the second test picks the matching End keyword so the stub stays well formed.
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

			sb.Append("             Throw New NotImplementedException() \r\n");

			if (identityColumnSystemType.ToLower() == "void")
				sb.Append("         End Sub \r\n");
			else
				sb.Append("         End Function \r\n");

		}

		private void WriteUpdateMethod(StringBuilder sb)
		{
			sb.Append(" \r\n");
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Updates a record \r\n");
			sb.Append("         ''' </summary> \r\n");
			sb.Append("         Public Sub Update() \r\n");
			sb.Append("             Throw New NotImplementedException() \r\n");
			sb.Append("         End Sub \r\n");
		}


		private void WriteDeleteMethod(StringBuilder sb)
		{	
			sb.Append(" \r\n");
			sb.Append("         ''' <summary>\r\n");
			sb.Append("         ''' Deletes a record based on primary key(s) \r\n");
			sb.Append("         ''' </summary>\r\n");
			// The parameters come from the primary key columns, the same way as in
			// SelectByPrimaryKey.
			sb.Append("         Public Shared Sub Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ") \r\n");
			sb.Append("             Throw New NotImplementedException() \r\n");
			sb.Append("         End Sub \r\n");
		}
	}
}
