using System;
using System.IO;
using System.Windows.Forms;

namespace AspxFormsGen45ProPlus
{
    /// <summary>
    /// The licence check: the serial number beside the program must be confirmed by the product's
    /// web service, or the program closes.
    /// </summary>
    internal static class CheckActivation
    {
        internal static void Run()
        {
            if (!IsActivated())
            {
                MessageBox.Show("This copy of " + MySettings.AppTitle + " is not activated.  The program will now close.", MySettings.AppTitle);
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// True only when the serial-number file exists and the web service confirms its serial
        /// number and activation code. A missing file or an unreachable service counts as not
        /// activated.
        /// </summary>
        private static bool IsActivated()
        {
            // Read the same way as Default.GetSerialNumberAndActivationCode: line 1 holds the
            // serial number, line 2 the activation code.
            string serialNumberFile = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + MySettings.SerialNumberFileName;

            if (!File.Exists(serialNumberFile))
            {
                return false;
            }

            string[] lines = File.ReadAllLines(serialNumberFile);

            if (lines.Length < 2)
            {
                return false;
            }

            string serialNumber = lines[0].Replace("serial number: ", "");
            string activationCode = lines[1].Replace("activation code: ", "");

            ProductServiceReference.ProductServiceClient productService = new ProductServiceReference.ProductServiceClient();

            try
            {
                bool isConfirmed = productService.IsConfirmCodeAvailable(MySettings.ProductEditionID, serialNumber, activationCode, Environment.MachineName);
                productService.Close();
                return isConfirmed;
            }
            catch (Exception)
            {
                productService.Abort();
                return false;
            }
        }
    }
}
