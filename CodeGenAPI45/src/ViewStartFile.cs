/*
 * Writes the Razor view-start page for a generated MVC project, which sets Layout to the shared
 * _Layout view. The public constructor stores the folder and language, picks a .cs or .vb suffix
 * and at once calls the matching generator. Each generator appends html to that suffix, giving
 * .cshtml or .vbhtml for both the output file name and the layout path.
 */
using System;
using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public class ViewStartFile
    {
        #region Global Variables
        private String _path;
        private CodeGenAPI45.Enum.Language _language;
        /// <summary>
        /// Starts as .cs and changes to .vb only on the non-CSharp branch. It is a language suffix,
        /// not the final extension, because html is added after it.
        /// </summary>
        private String _fileExtension = ".cs";
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so an instance can only come from the constructor that writes the file.
        /// </summary>
        private ViewStartFile() { }

        public ViewStartFile(String path, CodeGenAPI45.Enum.Language language)
        {
            _path = path;
            _language = language;

            // Any Language value other than CSharp takes the VB branch. The .vb suffix must be set
            // before GenerateVB runs, because both the file name and the layout path read it.
            if (language == CodeGenAPI45.Enum.Language.CSharp)
            {
                GenerateCS();
            }
            else
            {
                _fileExtension = ".vb";
                GenerateVB();
            }
        }
        #endregion

        #region Functions
        private void GenerateCS()
        {
            // _path is joined to the constant with no separator, so it needs a trailing directory
            // separator. A folder ending in Views\ yields Views\ followed by the constant and
            // .cshtml.
            using (StreamWriter sw = new StreamWriter(_path + MyConstants.WordUnderScoreViewStart + _fileExtension + "html"))
            {
                // Setup the objects to build the file
                StringBuilder fileData = new StringBuilder();

                // Create the file
                fileData.AppendLine("@{");
                // Emits Layout = "~/Views/Shared/_Layout.cshtml"; with a C# semicolon, inside a @{
                // } block.
                fileData.AppendLine("    Layout = \"~/Views/Shared/_Layout" + _fileExtension + "html" + "\";");
                fileData.AppendLine("}");

                sw.Write(fileData.ToString());
            }
        }

        private void GenerateVB()
        {
            using (StreamWriter sw = new StreamWriter(_path + MyConstants.WordUnderScoreViewStart + _fileExtension + "html"))
            {
                // Setup the objects to build the file
                StringBuilder fileData = new StringBuilder();

                // Create the file
                fileData.AppendLine("@Code");
                // VB form: no semicolon, wrapped in @Code and End Code, and pointing at
                // _Layout.vbhtml.
                fileData.AppendLine("    Layout = \"~/Views/Shared/_Layout" + _fileExtension + "html" + "\"");
                fileData.AppendLine("End Code");

                sw.Write(fileData.ToString());
            }
        }
        #endregion
    }
}
