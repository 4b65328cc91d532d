using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes the editable VB class for a table, which inherits the table's Base class. The file is
    /// created once, and later runs leave it untouched.
    /// </summary>
    public class BusinessObjectVB
    {
        private Table _table;
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private ApplicationType _appType;
        private string _websiteName;

        public BusinessObjectVB()
        {
        }

        /// <summary>
        /// The directory is path and businessObjectDirectory joined with no separator added, so
        /// path must end with one. _appType is not set here and keeps the enum's default value.
        /// </summary>
        public BusinessObjectVB(Table table, string fileExtension,
            string nameSpace, string path, string businessObjectDirectory)
        {
            _table = table;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _directory = path + businessObjectDirectory;
            Generate();
        }

        // writes into path + MyConstants.DirectoryBusinessObject; for ASPNETMVC the namespaces
        // come from websiteName, as in BusinessObjectBaseVB
        public BusinessObjectVB(Table table, string nameSpace, string path,
            ApplicationType appType, string websiteName)
        {
            _table = table;
            _fileExtension = ".vb";
            _nameSpace = nameSpace;
            _directory = path + MyConstants.DirectoryBusinessObject;
            _appType = appType;
            // Trim is called on websiteName, so this constructor needs a non-null website name.
            _websiteName = websiteName.Trim();
            Generate();
        }

        private void Generate()
        {
            string filePath = _directory + _table.Name +
               _fileExtension;
            // An existing file is kept as it is, so code added to it survives regeneration, as the
            // emitted summary promises.
            if (!File.Exists(filePath))
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Imports System \r\n");
                    // For ASPNETMVC the namespace is plain BusinessObject and only the Imports
                    // line carries the website name. Other types put _nameSpace into both lines.
                    if (_appType == ApplicationType.ASPNETMVC)
                    {
                        sb.Append("Imports " + _websiteName +
                           ".BusinessObject.Base \r\n");
                        sb.Append(" \r\n");
                        sb.Append("Namespace BusinessObject \r\n");
                    }
                    else
                    {
                        sb.Append("Imports " + _nameSpace +
                           ".BusinessObject.Base \r\n");
                        sb.Append(" \r\n");
                        sb.Append("Namespace " + _nameSpace +
                           ".BusinessObject \r\n");
                    }
                    sb.Append(" \r\n");
                    sb.Append("     ''' <summary>\r\n");
                    sb.Append("     ''' This file will not be overwritten.  " +
                       "You can put \r\n");
                    sb.Append("     ''' additional " + _table.Name +
                       " Business Layer code in this class. \r\n");
                    sb.Append("     ''' </summary>\r\n");
                    // The class inherits the table name plus "Base", so the base class must be
                    // emitted under exactly that name for this file to compile.
                    sb.Append("     Public Class " + _table.Name + " \r\n");
                    sb.Append("         Inherits " +
                       _table.Name + "Base \r\n");

                    this.WriteConstructor(sb);

                    sb.Append("     End Class \r\n");
                    sb.Append("End Namespace \r\n");
                    sw.Write(sb.ToString());
                }
            }
        }

        private void WriteConstructor(StringBuilder sb)
        {
            sb.Append(" \r\n");
            sb.Append("         ' constructor \r\n");
            // Public like the base class's constructor: the pages, compiled apart from App_Code,
            // create the object with New
            sb.Append("         Public Sub New() \r\n");
            sb.Append("         End Sub \r\n");
        }
    }
}
