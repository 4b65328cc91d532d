/*
 * Generates a VB.NET class named <Table> + WordCollection that inherits List(Of <Table>) and has
 * only an empty constructor, and writes it to disk from inside the constructor. The namespace and
 * Imports depend on the application type: ASPNETMVC uses the trimmed website name, and anything
 * else uses the given namespace.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace CodeGenAPI45
{
	public class BusinessObjectCollectionVB
	{
		private Table _table;
		private string _fileExtension;
		private string _nameSpace;
		private string _directory;
		/// <summary>
		/// Only the second constructor sets _appType and _websiteName; the first leaves _appType at
		/// the enum's default value, and that value decides the branch taken in Generate.
		/// </summary>
		private ApplicationType _appType;
		private string _websiteName;

		/// <summary>
		/// A blank contructor.  Most likely, this was used to generate a business object
		/// for a table that doesn't require links to any other tables, so you don't have to specify
		/// any specific foreign key links.
		/// </summary>
		public BusinessObjectCollectionVB()
		{	
		}

		public BusinessObjectCollectionVB(Table table, string nameSpace, string path, string businessObjectCollectionDirectory, string fileExtension)
		{
			_table = table;
			_fileExtension = fileExtension;
			_nameSpace = nameSpace;
			_directory = path + businessObjectCollectionDirectory;

			Generate();

		}

		/// <summary>
		/// Writes into path + MyConstants.DirectoryBusinessObjectCollection. For ASPNETMVC the
		/// namespaces come from websiteName, as in BusinessObjectBaseVB.
		/// </summary>
		public BusinessObjectCollectionVB(Table table, string nameSpace, string path, ApplicationType appType, string websiteName)
		{
			_table = table;
			_fileExtension = ".vb";
			_nameSpace = nameSpace;
			_directory = path + MyConstants.DirectoryBusinessObjectCollection;
			_appType = appType;
			// Trim throws NullReferenceException on a null websiteName, before any file is opened.
			_websiteName = websiteName.Trim();

			Generate();
		}


		private void Generate()
		{
			// StreamWriter overwrites any existing file of that name, and the directory must
			// already exist.
			using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordCollection + _fileExtension))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Imports System \r\n");
				sb.Append("Imports System.Collections.Generic \r\n");
				// The Namespace line here is the bare BusinessObject, so the full namespace
				// depends on the VB project's root namespace.
				if (_appType == ApplicationType.ASPNETMVC)
				{
					sb.Append("Imports " + _websiteName + ".BusinessObject \r\n");
					sb.Append(" \r\n");
					sb.Append("Namespace BusinessObject \r\n");
				}
				else
				{
					sb.Append("Imports " + _nameSpace + ".BusinessObject \r\n");
					sb.Append(" \r\n");
					sb.Append("Namespace " + _nameSpace + ".BusinessObject \r\n");
				}
				sb.Append("     ''' <summary>\r\n");
				sb.Append("     ''' This class inherits from the Generic List of " + _table.Name + ". \r\n");
				sb.Append("     ''' It's used so that you can iterate through the list or collection of the \r\n");
				sb.Append("     ''' " + _table.Name + " class.  You don't need to add any code to this helper class. \r\n");
				sb.Append("     ''' </summary>\r\n");
				sb.Append("     Public Class " + _table.Name + MyConstants.WordCollection + "\r\n");
				sb.Append("         Inherits List(Of " + _table.Name + ") \r\n");

				WriteConstructor(sb);

                sb.Append("     End Class \r\n");
				sb.Append("End Namespace \r\n");

				sw.Write(sb.ToString());
			}
		}

		private void WriteConstructor(StringBuilder sb)
		{
			sb.Append(" \r\n");
			sb.Append("         ' constructor \r\n");
			sb.Append("         Public Sub New() \r\n");
			sb.Append("         End Sub \r\n");
		}

	}
}
