/*
 * Writes a NuGet package list for a generated .NET 4.5 web project. The constructor that takes a
 * path and a flag stores both and at once calls Generate. Generate builds the XML in a
 * StringBuilder and writes it to that path with a single Write. The flag adds or leaves out the
 * two FriendlyUrls entries, while every other entry is fixed. No public member can write the file
 * again, so each file needs a new instance.
 */
using System;
using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public class PackagesConfigFile45
    {
        #region Global Variables
        /// <summary>
        /// Full path of the output file, passed straight to StreamWriter. An existing file there is
        /// overwritten, and a relative path resolves against the process's current directory.
        /// </summary>
        private String _fullFileNamePath;
        /// <summary>
        /// When true, Generate adds the Microsoft.AspNet.FriendlyUrls and FriendlyUrls.Core
        /// entries, placed between jQuery.UI.Combined and Membership.OpenAuth.
        /// </summary>
        private Boolean _isUserFriendlyUrls;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves both fields at their defaults and writes nothing. Generate is private and only
        /// the other constructor calls it, so an instance built this way can never produce a file.
        /// </summary>
        public PackagesConfigFile45() { }

        /// <summary>
        /// The work runs inside the constructor, so a bad path surfaces as an exception from new,
        /// for example DirectoryNotFoundException when the folder is missing, and no object is
        /// returned.
        /// </summary>
        public PackagesConfigFile45(String fullFileNamePath, Boolean isUserFriendlyUrls)
        {
            _fullFileNamePath = fullFileNamePath;
            _isUserFriendlyUrls = isUserFriendlyUrls;
            Generate();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Builds the whole document in memory, then hands it to the writer in one Write. The using
        /// block flushes and closes the stream, so the file is complete once the constructor
        /// returns. With the flag false the list holds 21 package entries, and with it true it
        /// holds 23.
        /// </summary>
        private void Generate()
        {
            // Setup the objects to build the file
            StringBuilder fileData = new StringBuilder();

            // The writer opens, creating or truncating the file, before any content is built.
            // StreamWriter's default UTF-8 encoding, without a byte order mark, matches the
            // encoding named in the XML declaration.
            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                #region Write
                // Verbatim strings are used here, so each doubled quote becomes a single quote
                // character in the output.
                fileData.AppendLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                fileData.AppendLine("<packages>");
                // Every entry carries targetFramework net45 and is written in this fixed order.
                // Each id appears once: jQuery and jQuery UI at the versions of the scripts the
                // master pages load.
                fileData.AppendLine(@"  <package id=""AspNet.ScriptManager.jQuery.UI.Combined"" version=""1.9.2"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""DataAnnotationsExtensions"" version=""1.1.0.0"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""DotNetOpenAuth.AspNet"" version=""4.0.3.12153"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""DotNetOpenAuth.Core"" version=""4.0.3.12153"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""DotNetOpenAuth.OAuth.Consumer"" version=""4.0.3.12153"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""DotNetOpenAuth.OAuth.Core"" version=""4.0.3.12153"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""DotNetOpenAuth.OpenId.Core"" version=""4.0.3.12153"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""DotNetOpenAuth.OpenId.RelyingParty"" version=""4.0.3.12153"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""EntityFramework"" version=""5.0.0"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""jQuery"" version=""1.8.3"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""jQuery.UI.Combined"" version=""1.9.2"" targetFramework=""net45"" />");
                // The two FriendlyUrls entries are added or skipped together and keep their place
                // in the alphabetical sequence.
                if (_isUserFriendlyUrls)
                {
                    fileData.AppendLine(@"  <package id=""Microsoft.AspNet.FriendlyUrls"" version=""1.0.0"" targetFramework=""net45"" />");
                    fileData.AppendLine(@"  <package id=""Microsoft.AspNet.FriendlyUrls.Core"" version=""1.0.0"" targetFramework=""net45"" />");
                }
                fileData.AppendLine(@"  <package id=""Microsoft.AspNet.Membership.OpenAuth"" version=""1.0.0"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Microsoft.AspNet.Providers.Core"" version=""1.1"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Microsoft.AspNet.Providers.LocalDB"" version=""1.1"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Microsoft.AspNet.ScriptManager.MSAjax"" version=""4.5.6"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Microsoft.AspNet.ScriptManager.WebForms"" version=""4.5.6"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Microsoft.AspNet.Web.Optimization"" version=""1.0.0"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Microsoft.AspNet.Web.Optimization.WebForms"" version=""1.0.0"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Microsoft.Web.Infrastructure"" version=""1.0.0.0"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""Modernizr"" version=""2.5.3"" targetFramework=""net45"" />");
                fileData.AppendLine(@"  <package id=""WebGrease"" version=""1.1.0"" targetFramework=""net45"" />");
                // The closing tag must stay last. New entries belong above it to keep the XML well
                // formed.
                fileData.AppendLine("</packages>");
                #endregion

                sw.Write(fileData.ToString());
            }
        }
        #endregion
    }
}
