/*
 * Writes the editable {Table}ViewModel VB class, which inherits the generated base class and
 * starts out empty. The file is created only when it does not exist, so code added to it survives
 * regeneration, while ViewModelBaseVB replaces the base class on every run. The constructor stores
 * its arguments and writes the file at once.
 */
using System;
using System.Text;
using System.IO;

namespace CodeGenAPI45
{
    /// <summary>
    /// This file will not be overwritten.  You can put
    /// any custom, metaclass code in this file.
    /// </summary>
    public class ViewModelVB
    {
        private const string _fileExtension = ".vb";

        private Table _table;
        private string _directory;
        private string _websiteName;
        #region    Constructor

        public ViewModelVB(Table table, string path, string websiteName)
        {
            _table = table;
            _directory = path + MyConstants.DirectoryViewModel;
            _websiteName = websiteName.Trim();
            Generate();
        }        

        #endregion

        #region    Generate

        private void Generate()
        {
            string path = _directory + _table.Name + MyConstants.WordViewModel + _fileExtension;
            if (!File.Exists(path))
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("Imports System");
                    // Importing websiteName plus the base namespace lets the Inherits line name
                    // the base class without qualification.
                    sb.AppendLine("Imports " + _websiteName + "." + MyConstants.WordViewModelsDotBase);
                    sb.AppendLine("");
                    sb.AppendLine("Namespace " + MyConstants.WordViewModels);
                    sb.AppendLine("");
                    sb.AppendLine("     ''' <summary>");
                    sb.AppendLine("     ''' This file will not be overwritten.  You can put");
                    sb.AppendLine("     ''' additional " + _table.Name + " View Model code in this class.");
                    sb.AppendLine("     ''' </summary>");
                    sb.AppendLine("     Public Class " + _table.Name + MyConstants.WordViewModel);
                    // This name must match the class that ViewModelBaseVB emits for the same
                    // table: the table name plus the view-model-base word.
                    sb.AppendLine("         Inherits " + _table.Name + MyConstants.WordViewModelBase);
                    sb.AppendLine("     End Class");
                    sb.AppendLine("End Namespace");

                    sw.Write(sb.ToString());
                }
            }
        }

        #endregion
    }
}
