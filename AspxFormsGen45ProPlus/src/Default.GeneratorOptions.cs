/*
 * Gathers this form's generator settings into the values the CodeGenAPI45 library takes, and
 * releases the form's components on disposal. One method copies the stored checkbox states into a
 * new IsCheckedWebForm. Another turns the stored grid style name into a GridViewStyle value. Both
 * read only private fields of the form and change nothing.
 */
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Runtime.InteropServices;
using CodeGenAPI45;

namespace AspxFormsGen45ProPlus
{
    public partial class Default : Form
    {
        /// <summary>
        /// Builds a new IsCheckedWebForm on each call by copying twelve boolean fields one to one,
        /// so it reflects the fields only as they stand at the time of the call.
        /// </summary>
        private IsCheckedWebForm GetIsCheckedWebFormAssignMents()
        {
            IsCheckedWebForm isCheckedWebForm = new IsCheckedWebForm();
            isCheckedWebForm.GridViewRedirect = _isCheckedWebFormGridView;
            isCheckedWebForm.GridViewAddEdit = _isCheckedWebFormGridViewAddEdit;
            isCheckedWebForm.GridViewReadOnly = _isCheckedWebFormGridViewReadOnly;
            isCheckedWebForm.GridViewMoreInfo = _isCheckedWebFormGridViewMoreInfo;
            isCheckedWebForm.GridViewFilterBy = _isCheckedWebFormGridViewFilterBy;
            isCheckedWebForm.GridViewTotals = _isCheckedWebFormGridViewTotals;
            isCheckedWebForm.GridViewGrouping = _isCheckedWebFormGridViewGrouping;
            isCheckedWebForm.AddEdit = _isCheckedWebFormAddEdit;
            isCheckedWebForm.RecordDetails = _isCheckedWebFormRecordDetails;
            isCheckedWebForm.Unbound = _isCheckedWeFormUnbound;
            isCheckedWebForm.GridViewInline = _isCheckedWebFormGridViewInline;
            isCheckedWebForm.GridViewSearch = _isCheckedWebFormGridViewSearch;
            return isCheckedWebForm;
        }

        /// <summary>
        /// Matches _selectedGridViewStyle against the exact display names, case-sensitively. Names
        /// with spaces or "&amp;" map to joined enum names, so "Sand &amp; Sky" gives SandAndSky.
        /// </summary>
        private GridViewStyle GetGridViewStyle()
        {
            switch (_selectedGridViewStyle)
            {
                case "Slate":
                    return GridViewStyle.Slate;
                case "Colorful":
                    return GridViewStyle.Colorful;
                case "Classic":
                    return GridViewStyle.Classic;
                case "Simple":
                    return GridViewStyle.Simple;
                case "Professional":
                    return GridViewStyle.Professional;
                case "Autumn":
                    return GridViewStyle.Autumn;
                case "Oceanica":
                    return GridViewStyle.Oceanica;
                case "Brown Sugar":
                    return GridViewStyle.BrownSugar;
                case "Sand & Sky":
                    return GridViewStyle.SandAndSky;
                case "Rainy Day":
                    return GridViewStyle.RainyDay;
                case "Snow Pine":
                    return GridViewStyle.SnowPine;
                case "Lilacs In Mist":
                    return GridViewStyle.LilacsInMist;
                case "Black & Blue":
                    return GridViewStyle.BlackAndBlue;
                case "Clover Field":
                    return GridViewStyle.CloverField;
                case "Apple Orchard":
                    return GridViewStyle.AppleOrchard;
                case "Mocha":
                    return GridViewStyle.Mocha;
                // A null value, an unknown name or a name with different casing, such as "slate",
                // falls through to Professional.
                default:
                    return GridViewStyle.Professional;
            }
        }

        /// <summary>
        /// Managed components are released only when disposing is true. On the finalizer path they
        /// are skipped, but base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
