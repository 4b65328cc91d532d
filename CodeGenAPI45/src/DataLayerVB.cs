/*
 * Creates a per-table VB data-layer class that inherits the table's DataLayerBase class, and
 * writes it only when the file does not already exist, so changes made to it later are kept. Both
 * constructors set the fields and call Generate at once. The second constructor fixes the
 * extension to .vb and the directory to path + MyConstants.DirectoryDataLayer, and its application
 * type decides which namespaces are written.
 */
using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public class DataLayerVB
    {
        private Table _table;
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        /// <summary>
        /// Not set by the first constructor, so there it keeps the enum's default value and
        /// _websiteName stays null.
        /// </summary>
        private ApplicationType _appType;
        private string _websiteName;

        // constructor
        public DataLayerVB() {}

        // constructor
        public DataLayerVB(Table table, string fileExtension, string nameSpace, string path, string dataLayerDirectory)
        {
            _table = table;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            // Plain concatenation, so path must end with a separator when dataLayerDirectory does
            // not start with one.
            _directory = path + dataLayerDirectory;

            Generate();
        }

        // constructor; writes into path + MyConstants.DirectoryDataLayer, and for ASPNETMVC
        // takes its namespaces from websiteName, as DataLayerBaseVB does
        public DataLayerVB(Table table, string nameSpace, string path, ApplicationType appType, string websiteName)
        {
            _table = table;
            _fileExtension = ".vb";
            _nameSpace = nameSpace;
            _directory = path + MyConstants.DirectoryDataLayer;
            _appType = appType;
            // Trim is called directly, so a null websiteName throws a NullReferenceException here,
            // before anything is written.
            _websiteName = websiteName.Trim();

            Generate();
        }

        // generates physical data-layer file to disk
        private void Generate()
        {
            // E.g. table Customer gives _directory + "Customer" + MyConstants.WordDataLayer +
            // ".vb".
            string pathAndFilename = _directory + _table.Name + MyConstants.WordDataLayer + _fileExtension;

            // write class-file once only if it does not exist
            if (!File.Exists(pathAndFilename))
            {
                // Opened only after the existence check, because StreamWriter would otherwise
                // replace the existing file.
                using (StreamWriter sw = new StreamWriter(pathAndFilename))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Imports System \r\n");

                    // ASP.NET MVC output imports from the website name and uses a relative
                    // "Namespace DataLayer"; any other type writes both under _nameSpace.
                    if (_appType == ApplicationType.ASPNETMVC)
                    {
                        sb.Append("Imports " + _websiteName + ".DataLayer.Base \r\n");
                        sb.Append(" \r\n");
                        sb.Append("Namespace DataLayer \r\n");
                    }
                    else
                    {
                        sb.Append("Imports " + _nameSpace + ".DataLayer.Base \r\n");
                        sb.Append(" \r\n");
                        sb.Append("Namespace " + _nameSpace + ".DataLayer \r\n");
                    }
                    sb.Append(" \r\n");
                    sb.Append("     ''' <summary>\r\n");
                    sb.Append("     ''' This file will not be overwritten.  You can put \r\n");
                    sb.Append("     ''' additional " + _table.Name + " DataLayer code in this class \r\n");
                    sb.Append("     ''' </summary>\r\n");
                    sb.Append("     Public Class " + _table.Name + MyConstants.WordDataLayer + " \r\n");
                    // The base class name is the table name plus a literal "DataLayerBase", not a
                    // MyConstants value.
                    sb.Append("         Inherits " + _table.Name + "DataLayerBase \r\n");
                                       
                    // The only member written is an empty public parameterless constructor.
                    WriteConstructor(sb);

                    sb.Append("     End Class \r\n");
                    sb.Append("End Namespace \r\n");

                    sw.Write(sb.ToString());
                }
            }
        }

        // writes constructor
        private void WriteConstructor(StringBuilder sb)
        {
            sb.Append(" \r\n");
            sb.Append("         ' constructor \r\n");
            sb.Append("         Public Sub New() \r\n");
            sb.Append("         End Sub \r\n");
        }
    }
}
