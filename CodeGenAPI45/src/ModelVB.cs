/*
 * Creates a VB.NET model class <Table> + WordModel that does nothing but inherit <Table> +
 * WordModelBase, and writes it from the constructor. The file is written only when it does not
 * already exist, so edits made to it survive later runs.
 */
using System;
using System.Text;
using System.IO;

namespace CodeGenAPI45
{
	public class ModelVB
	{
		private const string _fileExtension = ".vb";

		private Table _table;
		private string _directory;
		private string _websiteName;

		public ModelVB(Table table, string path, string websiteName)
		{
			_table = table;
			_directory = path + MyConstants.DirectoryModel;
			// Trim throws NullReferenceException on a null websiteName.
			_websiteName = websiteName.Trim();

			Generate();
		}


		private void Generate()
		{
			string filePath = _directory + _table.Name + MyConstants.WordModel + _fileExtension;

			// Because of this existence check, an existing file is never refreshed, even when the
			// table changes.
			if (!File.Exists(filePath))
			{
				using (StreamWriter sw = new StreamWriter(filePath))
				{
					StringBuilder sb = new StringBuilder();
					// AppendLine ends lines with Environment.NewLine, not the explicit \r\n the
					// other generators use.
					sb.AppendLine("Imports System");
					sb.AppendLine("Imports " + _websiteName + "." + MyConstants.WordModelsDotBase);
					sb.AppendLine("");
					sb.AppendLine("Namespace "+ MyConstants.WordModels);
					sb.AppendLine("");
					sb.AppendLine("     ''' <summary>");
					sb.AppendLine("     ''' This file will not be overwritten.  You can put");
					sb.AppendLine("     ''' additional " + _table.Name + " Model code in this class.");
					sb.AppendLine("     ''' </summary>");
					sb.AppendLine("     Public Class " + _table.Name + MyConstants.WordModel);
					sb.AppendLine("         Inherits " + _table.Name + MyConstants.WordModelBase);
					sb.AppendLine("     End Class");
					sb.AppendLine("End Namespace");

					sw.Write(sb.ToString());
				}
			}
		}



	}
}
