using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes the C# business object class of one table, which derives from the base class that
    /// BusinessObjectBase writes.  The file is written once only, so code added to it is kept.
    /// </summary>
    public class BusinessObject
    {
        #region Variables

        private const string _fileExtension = ".cs";

        private Table _table;
        private string _nameSpace;
        private string _directory;

        #endregion

        #region Constructors

        public BusinessObject()
        {
        }

        public BusinessObject(Table table, string nameSpace, string path)
        {
            _table = table;
            _nameSpace = nameSpace;
            _directory = path + MyConstants.DirectoryBusinessObject;

            Generate();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Generates the physical business object file to disk
        /// </summary>
        private void Generate()
        {
            // file name will be [TableName].cs
            string filePath = _directory + _table.Name + _fileExtension;

            // write class-file once only if it does not exist
            if (!File.Exists(filePath))
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("using System;");
                    sb.AppendLine("using " + _nameSpace + ".BusinessObject.Base;");
                    sb.AppendLine("");
                    sb.AppendLine("namespace " + _nameSpace + ".BusinessObject");
                    sb.AppendLine("{");
                    sb.AppendLine("     /// <summary>");
                    sb.AppendLine("     /// This file will not be overwritten.  You can put");
                    sb.AppendLine("     /// additional " + _table.Name + " Business Layer code in this class.");
                    sb.AppendLine("     /// </summary>");
                    sb.AppendLine("     public class " + _table.Name + " : " + _table.Name + MyConstants.WordBase);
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
            // public like the base class's constructor: the pages, compiled apart from App_Code,
            // create the object with new
            sb.AppendLine("         // constructor");
            sb.AppendLine("         public " + _table.Name + "()");
            sb.AppendLine("         {");
            sb.AppendLine("         }");
        }

        #endregion
    }
}
