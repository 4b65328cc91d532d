using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes a typed list class for one table, overwriting any existing file. The generated class
    /// needs no code of its own, since List&lt;T&gt; supplies the behaviour.
    /// </summary>
    public class BusinessObjectCollection
    {
        #region Variables

        private const string _fileExtension = ".cs";

        private Table _table;
        private string _nameSpace;
        private string _directory;

        #endregion

        #region Constructors

        public BusinessObjectCollection()
        {
        }

        public BusinessObjectCollection(Table table, string nameSpace, string path)
        {
            _table = table;
            _nameSpace = nameSpace;
            _directory = path + MyConstants.DirectoryBusinessObjectCollection;

            Generate();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Generates the physical collection file to disk
        /// </summary>
        private void Generate()
        {
            // The file name is the table name plus MyConstants.WordCollection plus the extension,
            // which is the same type name the business object base returns from SelectAll.
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordCollection + _fileExtension))
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("using System;");
                sb.AppendLine("using System.Collections.Generic;");
                sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                sb.AppendLine("");
                sb.AppendLine("namespace " + _nameSpace + ".BusinessObject");
                sb.AppendLine("{");
                sb.AppendLine("     /// <summary>");
                sb.AppendLine("     /// This class inherits from the Generic List of " + _table.Name + ".");
                sb.AppendLine("     /// It's used so that you can iterate through the list or collection of the");
                sb.AppendLine("     /// " + _table.Name + " class.  You don't need to add any code to this helper class.");
                sb.AppendLine("     /// </summary>");
                sb.AppendLine("     public class " + _table.Name + MyConstants.WordCollection + " : List<" + _table.Name + ">");
                sb.AppendLine("     {");

                WriteConstructor(sb);

                sb.AppendLine("     }");
                sb.AppendLine("}");

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Writes the class constructor
        /// </summary>
        private void WriteConstructor(StringBuilder sb)
        {
            sb.AppendLine("         // constructor");
            sb.AppendLine("         public " + _table.Name + MyConstants.WordCollection + "()");
            sb.AppendLine("         {");
            sb.AppendLine("         }");
        }

        #endregion
    }
}
