/*
 * Creates two files in _directory for one table, a web form and its code-behind. Both are named
 * from the table name, MyConstants.WordGridAddEdit and MyConstants.WordDotAspx, and the
 * code-behind adds _fileExtension. Each file is written from a StringBuilder in one call. The
 * constructor writes them straight away: the web form first, then the C# or VB file chosen by
 * _language.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public class XTemplate
    {
        private Table _table;
        private Tables _selectedTables;
        private DataTable _referencedTables;
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private CodeGenAPI45.Enum.Language _language;
        private string _languageAbbreviation;
        private TargetFramework _targetFramework;

        public XTemplate() { }

        /// <summary>
        /// All work happens here; an instance made with the parameterless constructor writes
        /// nothing.
        /// </summary>
        public XTemplate(Table table, Tables selectedTables, DataTable referencedTables, string fileExtension, string nameSpace, string directory, CodeGenAPI45.Enum.Language language, string languageAbbreviation, TargetFramework targetFramework)
        {
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _directory = directory;
            _language = language;
            _languageAbbreviation = languageAbbreviation;
            _targetFramework = targetFramework;

            GenerateWebForm();
            if (_language == Enum.Language.CSharp)
            {
                GenerateCodeCS();
            }
            else
            {
                GenerateCodeVB();
            }
        }

        private void GenerateWebForm()
        {
            // StreamWriter creates the file or replaces an existing one of the same name.
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordGridAddEdit + MyConstants.WordDotAspx))
            {
                StringBuilder sb = new StringBuilder();


                sw.Write(sb.ToString());
            }
        }

        private void GenerateCodeCS()
        {

            // GenerateCodeVB builds this same path, so only one of the two runs per instance, as
            // the constructor decides by _language.
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordGridAddEdit + MyConstants.WordDotAspx + _fileExtension))
            {

                StringBuilder sb = new StringBuilder();


                sw.Write(sb.ToString());
            }
        }

        private void GenerateCodeVB()
        {

            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordGridAddEdit + MyConstants.WordDotAspx + _fileExtension))
            {

                StringBuilder sb = new StringBuilder();


                sw.Write(sb.ToString());
            }
        }
    }
}
