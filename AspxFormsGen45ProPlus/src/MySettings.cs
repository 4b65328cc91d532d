using System.Drawing;
using CodeGenAPI45;

namespace AspxFormsGen45ProPlus
{
    /// <summary>
    /// This program's edition and fixed values: an ASP.NET 4.5 web forms generator, Professional Plus.
    /// </summary>
    internal static class MySettings
    {
        internal const ApplicationType AppType = ApplicationType.ASPNET45;
        internal const ApplicationVersion AppVersion = ApplicationVersion.ProfessionalPlus;
        internal const string AppTitle = "AspxFormsGen 4.5 Professional Plus";

        /// <summary>
        /// The minor part of the version: About shows "4.5. 1" and the update check sends "1".
        /// </summary>
        internal const string AppVersionNumber = "1";

        /// <summary>
        /// The file beside the program that holds "serial number: ..." and "activation code: ..." lines.
        /// </summary>
        internal const string SerialNumberFileName = "SerialNumber.txt";

        internal const bool IsCreateStoredProcInDbase = true;
        internal const string ProductEditionID = "AspxFormsGen45ProPlus";

        /// <summary>
        /// A blank placeholder icon.
        /// </summary>
        internal static readonly Icon AppIcon = Icon.FromHandle(new Bitmap(16, 16).GetHicon());
    }
}
