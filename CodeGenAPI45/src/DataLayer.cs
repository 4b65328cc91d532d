using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes the C# data layer class of one table, which derives from the data layer base class
    /// that DataLayerBase writes.  The file is written once only, so code added to it is kept.
    /// </summary>
    public class DataLayer
    {
        #region Variables

        private const string _fileExtension = ".cs";

        private Table _table;
        private string _nameSpace;
        private string _directory;

        #endregion

        #region Constructors

        public DataLayer()
        {
        }

        public DataLayer(Table table, string nameSpace, string path)
        {
            _table = table;
            _nameSpace = nameSpace;
            _directory = path + MyConstants.DirectoryDataLayer;

            Generate();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Generates the physical data layer file to disk
        /// </summary>
        private void Generate()
        {
            // file name will be [TableName]DataLayer.cs
            string pathAndFilename = _directory + _table.Name + MyConstants.WordDataLayer + _fileExtension;

            // write class-file once only if it does not exist
            if (!File.Exists(pathAndFilename))
            {
                using (StreamWriter sw = new StreamWriter(pathAndFilename))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("using System;");
                    sb.AppendLine("using " + _nameSpace + ".DataLayer.Base;");
                    sb.AppendLine("");
                    sb.AppendLine("namespace " + _nameSpace + ".DataLayer");
                    sb.AppendLine("{");
                    sb.AppendLine("     /// <summary>");
                    sb.AppendLine("     /// This file will not be overwritten.  You can put");
                    sb.AppendLine("     /// additional " + _table.Name + " DataLayer code in this class");
                    sb.AppendLine("     /// </summary>");
                    sb.AppendLine("     public class " + _table.Name + MyConstants.WordDataLayer + " : " + _table.Name + MyConstants.WordDataLayerBase);
                    sb.AppendLine("     {");

                    WriteConstructor(sb);

                    sb.AppendLine("     }");
                    sb.AppendLine("}");

                    sw.Write(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the class constructor
        /// </summary>
        private void WriteConstructor(StringBuilder sb)
        {
            sb.AppendLine("         // constructor");
            sb.AppendLine("         public " + _table.Name + MyConstants.WordDataLayer + "()");
            sb.AppendLine("         {");
            sb.AppendLine("         }");
        }

        #endregion
    }
}
