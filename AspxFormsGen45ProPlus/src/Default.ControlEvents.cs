/*
 * Event handlers for the code-generator form keep its controls consistent with the user's choices
 * and copy checkbox and radio states into private fields. Choosing between all or selected tables
 * or views switches the table and view lists, the generate button's label and enabled state, and
 * the per-form settings, with views limited to a read-only grid form. The per-form checkboxes
 * enable their name text boxes, and the organize option refills those boxes from saved folder or
 * prefix settings. The update button asks a web service whether a newer build exists, downloads it
 * asynchronously to the C drive root, shows progress, and starts it once the download completes.
 */
using CodeGenAPI45;
using CodeGenAPI45.Enum;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Windows.Forms;

namespace AspxFormsGen45ProPlus
{
    public partial class Default : Form
    {
       
        #region Database Radio and Checkbox Events

        /// <summary>
        /// Enables the stored-procedure group only when this button becomes checked; unchecking
        /// leaves it alone, so disabling is left to the dynamic SQL handler. It then moves focus to
        /// whichever prefix or suffix box belongs to the checked naming option.
        /// </summary>
        private void RbtnUseStoredProc_CheckedChanged(object sender, EventArgs e)
        {
            if (RbtnUseStoredProc.Checked == true)
            {
                GbxStoredProcedure.Enabled = true;
            }

            if (RbtnSpPrefix.Checked == true)
            {
                TxtSpPrefix.Focus();
            }

            if (RbtnSpSuffix.Checked == true)
            {
                TxtSpSuffix.Focus();
            }
        }

        /// <summary>
        /// Fires for both check and uncheck, but only the check case acts, disabling the
        /// stored-procedure options.
        /// </summary>
        private void RbtnUseDyanmicSql_CheckedChanged(object sender, EventArgs e)
        {
            if (RbtnUseDyanmicSql.Checked == true)
            {
                GbxStoredProcedure.Enabled = false;
            }
        }

        /// <summary>
        /// None of the three naming handlers tests Checked, so each runs on uncheck as well as
        /// check. The value left in _spPrefixSuffixIndex is whatever the last handler to run wrote:
        /// 1 for neither, 2 for prefix, 3 for suffix.
        /// </summary>
        private void RbtnNoPrefixOrSuffix_CheckedChanged(object sender, EventArgs e)
        {
            _spPrefixSuffixIndex = 1;
            TxtSpPrefix.Enabled = false;
            TxtSpSuffix.Enabled = false;
        }

        /// <summary>
        /// Prefix mode: only the prefix box is editable, and it gets focus so the user can type
        /// straight away.
        /// </summary>
        private void RbtnSpPrefix_CheckedChanged(object sender, EventArgs e)
        {
            _spPrefixSuffixIndex = 2;
            TxtSpPrefix.Enabled = true;
            TxtSpSuffix.Enabled = false;
            TxtSpPrefix.Focus();
        }

        /// <summary>
        /// Suffix mode mirrors the prefix handler, with the two text boxes swapped.
        /// </summary>
        private void RbtnSpSuffix_CheckedChanged(object sender, EventArgs e)
        {
            _spPrefixSuffixIndex = 3;
            TxtSpSuffix.Enabled = true;
            TxtSpPrefix.Enabled = false;
            TxtSpSuffix.Focus();
        }

        #endregion

        #region Generate From All Tables or Selected Tables 

        /// <summary>
        /// Generating from every table needs no selection, so the generate button is enabled at
        /// once and both selection lists are locked.
        /// </summary>
        private void RbtnGenerateFromAllTables_CheckedChanged(object sender, EventArgs e)
        {
            if (RbtnGenerateFromAllTables.Checked == true)
            {
                BtnGenerateCode.Enabled = true;
                BtnGenerateCode.Text = "Generate Code for All Tables";
               
                DisableSelectedTablesAndSelectedViews();
                EnableUISettingsForTables();

                // The web-forms group comes back only when the application version is not Trial,
                // so in Trial it stays as it was.
                if (GbxWebFormsToGenerate.Enabled == false && MySettings.AppVersion != ApplicationVersion.Trial)
                    GbxWebFormsToGenerate.Enabled = true;
              
            }
        }

        /// <summary>
        /// Views get only the read-only grid form, so that checkbox is forced on first.
        /// </summary>
        private void RbtnGenerateFromAllViews_CheckedChanged(object sender, EventArgs e)
        {
            if (RbtnGenerateFromAllViews.Checked == true)
            {
                // Ticking this raises its CheckedChanged handler, which sets the read-only flag
                // and enables TxtReadOnlyGridView. DisableUISettingsForViews below then disables
                // that box again, so the two steps must stay in this order or the box ends up
                // enabled.
                CbxReadOnlyGridView.Checked = true;

                BtnGenerateCode.Enabled = true;
                BtnGenerateCode.Text = "Generate Code for All Views";

                DisableSelectedTablesAndSelectedViews();
                DisableUISettingsForViews();
          
                if (GbxWebFormsToGenerate.Enabled == true)
                    GbxWebFormsToGenerate.Enabled = false;
            }
        }

        /// <summary>
        /// Locks both checked lists and their load and clear buttons; used by the all-tables and
        /// all-views modes, where no selection applies.
        /// </summary>
        private void DisableSelectedTablesAndSelectedViews()
        {
            ClbxTables.Enabled = false;
            BtnLoadTables.Enabled = false;
            BtnClearSelectedTables.Enabled = false;

            ClbxViews.Enabled = false;
            BtnLoadViews.Enabled = false;
            BtnClearSelectedViews.Enabled = false;         
        }

        /// <summary>
        /// Only ever enables: a text box is turned on when its checkbox is ticked, and a box whose
        /// checkbox is clear keeps its current state. Checkbox states survive a trip through views
        /// mode, so this restores the boxes the user had before.
        /// </summary>
        private void EnableUISettingsForTables()
        {
            if (GbxThemes.Enabled == false)
                GbxThemes.Enabled = true;

            if (GbxValidation.Enabled == false)
                GbxValidation.Enabled = true;

            if (CbxGridViewRedirect.Checked == true)
                TxtGridViewRedirect.Enabled = true;

            if (CbxAddAndUpdateRecord.Checked == true)
                TxtAddAndUpdateRecord.Enabled = true;

            if (CbxRecordDetails.Checked == true)
                TxtRecordDetails.Enabled = true;

            if (CbxReadOnlyGridView.Checked == true)
                TxtReadOnlyGridView.Enabled = true;

            if (CbxGridViewAddEdit.Checked == true)
                TxtGridViewAddEdit.Enabled = true;

            if (CbxAccordionGridView.Checked == true)
                TxtAccordionGridView.Enabled = true;

            if (CbxGridViewFilterBy.Checked == true)
                TxtGridViewFilterBy.Enabled = true;

            if (CbxGridViewTotals.Checked == true)
                TxtGridViewTotals.Enabled = true;

            if (CbxGridViewMoreInfo.Checked == true)
                TxtGridViewMoreInfo.Enabled = true;

            if (CbxGridViewInline.Checked == true)
                TxtGridViewInline.Enabled = true;

            if (CbxGridViewSearch.Checked == true)
                TxtGridViewSearch.Enabled = true;

            if (CbxUnboundWebForm.Checked == true)
                TxtUnboundWebForm.Enabled = true;
        }

        /// <summary>
        /// Disables every name text box and the themes and validation groups whatever their
        /// checkboxes say, but leaves the checkboxes themselves untouched so tables mode can
        /// restore them.
        /// </summary>
        private void DisableUISettingsForViews()
        {
            if (GbxThemes.Enabled == true)
                GbxThemes.Enabled = false;

            if (GbxValidation.Enabled == true)
                GbxValidation.Enabled = false;

            TxtGridViewRedirect.Enabled = false;
            TxtAddAndUpdateRecord.Enabled = false;
            TxtRecordDetails.Enabled = false;

            TxtReadOnlyGridView.Enabled = false;
            TxtGridViewAddEdit.Enabled = false;
            TxtAccordionGridView.Enabled = false;
            TxtGridViewFilterBy.Enabled = false;
            TxtGridViewTotals.Enabled = false;
            TxtGridViewMoreInfo.Enabled = false;
            TxtGridViewInline.Enabled = false;
            TxtGridViewSearch.Enabled = false;
            TxtUnboundWebForm.Enabled = false;
        }

        /// <summary>
        /// Selected-tables mode unlocks the table list and its load button, then decides the clear
        /// and generate buttons from the current list contents.
        /// </summary>
        private void RbtnGenerateFromSelectedTables_CheckedChanged(object sender, EventArgs e)
        {
            if (RbtnGenerateFromSelectedTables.Checked == true)
            {
                BtnGenerateCode.Text = "Generate Code for Selected Tables Only";

                ClbxTables.Enabled = true;
                BtnLoadTables.Enabled = true;

                // With no items, or items but none checked, there is nothing to generate, so both
                // buttons are disabled. When at least one is checked, only the clear button is
                // set, and the generate button keeps the state it already had.
                if (ClbxTables.Items.Count > 0)
                {
                    if (IsAnyItemChecked(ClbxTables) == true)
                    {
                        BtnClearSelectedTables.Enabled = true;
                    }
                    else
                    {
                        BtnClearSelectedTables.Enabled = false;
                        BtnGenerateCode.Enabled = false;
                    }
                }
                else
                {
                    BtnClearSelectedTables.Enabled = false;
                    BtnGenerateCode.Enabled = false;
                }

                // The view list and its buttons are locked, since only one list can drive
                // generation at a time.
                ClbxViews.Enabled = false;
                BtnLoadViews.Enabled = false;
                BtnClearSelectedViews.Enabled = false;

                EnableUISettingsForTables();

                if (GbxWebFormsToGenerate.Enabled == false && MySettings.AppVersion != ApplicationVersion.Trial)
                    GbxWebFormsToGenerate.Enabled = true;

                // Tab index 0 is opened for tables here, and index 1 for views in the matching
                // views handler.
                if (CbxAutomaticallyOpenTab.Checked == true)
                    TabControl1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same steps as the selected-tables handler, applied to the view list, with views limited
        /// to the read-only grid form.
        /// </summary>
        private void RbtnGenerateFromSelectedViews_CheckedChanged(object sender, EventArgs e)
        {
            if (RbtnGenerateFromSelectedViews.Checked == true)
            {
                // As in the all-views handler, this tick enables TxtReadOnlyGridView through its
                // own handler before DisableUISettingsForViews disables it again.
                CbxReadOnlyGridView.Checked = true;

                BtnGenerateCode.Text = "Generate Code for Selected Views Only";

                ClbxViews.Enabled = true;
                BtnLoadViews.Enabled = true;

                if (ClbxViews.Items.Count > 0)
                {
                    if (IsAnyItemChecked(ClbxViews) == true)
                    {
                        BtnClearSelectedViews.Enabled = true;
                    }
                    else
                    {
                        BtnClearSelectedViews.Enabled = false;
                        BtnGenerateCode.Enabled = false;
                    }
                }
                else
                {
                    BtnClearSelectedViews.Enabled = false;
                    BtnGenerateCode.Enabled = false;
                }
                
                ClbxTables.Enabled = false;
                BtnLoadTables.Enabled = false;
                BtnClearSelectedTables.Enabled = false;

                DisableUISettingsForViews();

                if (GbxWebFormsToGenerate.Enabled == true)
                    GbxWebFormsToGenerate.Enabled = false;

                if (CbxAutomaticallyOpenTab.Checked == true)
                    TabControl1.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Returns true as soon as the loop reaches a first checked index and false when
        /// CheckedIndices is empty, so it matches a test of Count greater than zero.
        /// </summary>
        private bool IsAnyItemChecked(CheckedListBox clbx)
        {
            foreach (int indexChecked in clbx.CheckedIndices)
            {
                //the indexChecked variable contains the index of the item.
                return true;
            }

            return false;
        }

        #endregion

        #region All Controls

        /// <summary>
        /// Lets the user pick the output folder from the whole computer, without a new-folder
        /// button.
        /// </summary>
        private void BtnBrowseCodeDirectory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fileSelector = new FolderBrowserDialog();
            fileSelector.ShowNewFolderButton = false;
            fileSelector.RootFolder = System.Environment.SpecialFolder.MyComputer;

            DialogResult ret = fileSelector.ShowDialog();

            if (ret == DialogResult.OK)
            {
                TxtDirectory.Text = fileSelector.SelectedPath;

                // Makes sure the stored path ends with a backslash, so later text can be appended
                // straight after it. For example, a selection of C:\Out becomes C:\Out\, while C:\
                // already ends with one and is kept. The trimmed copy is only tested; the
                // backslash is added to the untrimmed text.
                string directory = TxtDirectory.Text.Trim();

                if (directory.Substring((directory.Length - 1), 1) != "\\")
                    TxtDirectory.Text = TxtDirectory.Text + "\\";
            }
        }

        private void CbxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLanguageAndFileExtension();
        }

        /// <summary>
        /// Index 0 selects C# with .cs. Every other index, including -1 when nothing is selected,
        /// falls to VB with .vb.
        /// </summary>
        private void SetLanguageAndFileExtension()
        {
            if (CbxLanguage.SelectedIndex == 0)
            {
                _language = Language.CSharp;
                _fileExtension = ".cs";
            }
            else // index is 1
            {
                _language = Language.VB;
                _fileExtension = ".vb";
            }
        }

        /// <summary>
        /// Links the redirect grid to its add/update and details forms so the three are ticked and
        /// cleared together. Setting a checkbox to the value it already has raises no
        /// CheckedChanged, so the handlers that point back at this box stop after one round.
        /// </summary>
        private void CbxGridViewRedirect_CheckedChanged(object sender, EventArgs e)
        {
            if (CbxGridViewRedirect.Checked == true)
            {
                CbxAddAndUpdateRecord.Checked = true;
                CbxRecordDetails.Checked = true;

                TxtGridViewRedirect.Enabled = true;
                TxtAddAndUpdateRecord.Enabled = true;
                TxtRecordDetails.Enabled = true;
            }
            else
            {
                // Trace: the user clears CbxRecordDetails, whose handler clears this box. This
                // branch then clears CbxAddAndUpdateRecord, whose handler sets this box to false
                // again without raising an event, and clears CbxRecordDetails with no change. It
                // also disables all three text boxes.
                CbxAddAndUpdateRecord.Checked = false;
                CbxRecordDetails.Checked = false;

                TxtGridViewRedirect.Enabled = false;
                TxtAddAndUpdateRecord.Enabled = false;
                TxtRecordDetails.Enabled = false;
            }
        }

        /// <summary>
        /// Ticking or clearing the add/update form carries the redirect grid with it, and through
        /// that handler also the details form.
        /// </summary>
        private void CbxAddAndUpdateRecord_CheckedChanged(object sender, EventArgs e)
        {
            if (CbxAddAndUpdateRecord.Checked == true)
            {
                CbxGridViewRedirect.Checked = true;         
            }
            else
            {
                CbxGridViewRedirect.Checked = false;           
            }
        }

        /// <summary>
        /// Same link as the add/update handler, starting from the details form.
        /// </summary>
        private void CbxRecordDetails_CheckedChanged(object sender, EventArgs e)
        {
            if (CbxRecordDetails.Checked == true)
            {
                CbxGridViewRedirect.Checked = true;             
            }
            else
            {
                CbxGridViewRedirect.Checked = false;         
            }
        }

        /// <summary>
        /// Each per-form checkbox handler from here down follows one pattern: copy the checked
        /// state into its flag field, then make the matching name text box editable only while
        /// ticked.
        /// </summary>
        private void CbxReadOnlyGridView_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewReadOnly = CbxReadOnlyGridView.Checked;

            if (CbxReadOnlyGridView.Checked == true)
                TxtReadOnlyGridView.Enabled = true;
            else
                TxtReadOnlyGridView.Enabled = false;
        }

        private void CbxGridViewAddEdit_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewAddEdit = CbxGridViewAddEdit.Checked;

            if (CbxGridViewAddEdit.Checked == true)
                TxtGridViewAddEdit.Enabled = true;
            else
                TxtGridViewAddEdit.Enabled = false;
        }

        private void CbxAccordionGridView_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewGrouping = CbxAccordionGridView.Checked;

            if (CbxAccordionGridView.Checked == true)
                TxtAccordionGridView.Enabled = true;
            else
                TxtAccordionGridView.Enabled = false;
        }

        private void CbxGridViewFilterBy_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewFilterBy = CbxGridViewFilterBy.Checked;

            if (CbxGridViewFilterBy.Checked == true)
                TxtGridViewFilterBy.Enabled = true;
            else
                TxtGridViewFilterBy.Enabled = false;
        }

        private void CbxGridViewTotals_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewTotals = CbxGridViewTotals.Checked;

            if (CbxGridViewTotals.Checked == true)
                TxtGridViewTotals.Enabled = true;
            else
                TxtGridViewTotals.Enabled = false;
        }

        private void CbxGridViewMoreInfo_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewMoreInfo = CbxGridViewMoreInfo.Checked;

            if (CbxGridViewMoreInfo.Checked == true)
                TxtGridViewMoreInfo.Enabled = true;
            else
                TxtGridViewMoreInfo.Enabled = false;
        }

        private void CbxGridViewInline_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewInline = CbxGridViewInline.Checked;

            if (CbxGridViewInline.Checked == true)
                TxtGridViewInline.Enabled = true;
            else
                TxtGridViewInline.Enabled = false;
        }

        private void CbxGridViewSearch_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWebFormGridViewSearch = CbxGridViewSearch.Checked;

            if (CbxGridViewSearch.Checked == true)
                TxtGridViewSearch.Enabled = true;
            else
                TxtGridViewSearch.Enabled = false;
        }

        private void CbxUnboundWebForm_CheckedChanged(object sender, EventArgs e)
        {
            _isCheckedWeFormUnbound = CbxUnboundWebForm.Checked;

            if (CbxUnboundWebForm.Checked == true)
                TxtUnboundWebForm.Enabled = true;
            else
                TxtUnboundWebForm.Enabled = false;
        }

        /// <summary>
        /// Both validation handlers read RbtnJQueryValidation, so whichever of the pair fires, the
        /// flag is true exactly when jQuery validation is selected and false when ASP.NET
        /// validation is.
        /// </summary>
        private void RbtnJQueryValidation_CheckedChanged(object sender, EventArgs e)
        {
            _isJQueryValidationChecked = RbtnJQueryValidation.Checked;
        }

        private void RbtnAspNetValidation_CheckedChanged(object sender, EventArgs e)
        {
            _isJQueryValidationChecked = RbtnJQueryValidation.Checked;
        }

        /// <summary>
        /// Switches the meaning of the twelve name text boxes. When checked, they hold folder names
        /// from the FolderFor settings; when clear, they hold file-name prefixes from the PrefixFor
        /// settings. Either way, any text the user typed in the boxes is replaced.
        /// </summary>
        private void CbxOrganizeWebForms_CheckedChanged(object sender, EventArgs e)
        {
            _isOrganizeGeneratedWebForms = CbxOrganizeWebForms.Checked;

            if (CbxOrganizeWebForms.Checked == true)
            {
                GbxOrganizeWebForms.Text = "Folder Organization";
                TxtGridViewRedirect.Text = Properties.Settings.Default.FolderForCheckedWebFormGridView;
                TxtGridViewAddEdit.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewAddEdit;
                TxtReadOnlyGridView.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewReadOnly;
                TxtGridViewMoreInfo.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewMoreInfo;
                TxtGridViewTotals.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewTotals;
                TxtAccordionGridView.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewGrouping;
                TxtGridViewFilterBy.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewFilterBy;
                TxtAddAndUpdateRecord.Text = Properties.Settings.Default.FolderForCheckedWebFormAddEdit;
                TxtRecordDetails.Text = Properties.Settings.Default.FolderForCheckedWebFormRecordDetails;
                TxtUnboundWebForm.Text = Properties.Settings.Default.FolderForCheckedWebFormUnbound;
                TxtGridViewInline.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewInline;
                TxtGridViewSearch.Text = Properties.Settings.Default.FolderForCheckedWebFormGridViewSearch;
                
            }
            else
            {
                GbxOrganizeWebForms.Text = "Web Form Prefix";
                TxtGridViewRedirect.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridView;
                TxtGridViewAddEdit.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewAddEdit;
                TxtReadOnlyGridView.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewReadOnly;
                TxtGridViewMoreInfo.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewMoreInfo;
                TxtGridViewTotals.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewTotals;
                TxtAccordionGridView.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewGrouping;
                TxtGridViewFilterBy.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewFilterBy;
                TxtAddAndUpdateRecord.Text = Properties.Settings.Default.PrefixForCheckedWebFormAddEdit;
                TxtRecordDetails.Text = Properties.Settings.Default.PrefixForCheckedWebFormRecordDetails;
                TxtUnboundWebForm.Text = Properties.Settings.Default.PrefixForCheckedWebFormUnbound;
                TxtGridViewInline.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewInline;
                TxtGridViewSearch.Text = Properties.Settings.Default.PrefixForCheckedWebFormGridViewSearch;

            }
        }

        /// <summary>
        /// Copies the friendly-URL choice into its flag field; no other control depends on it here.
        /// </summary>
        private void CbxUseFriendlyUrls_CheckedChanged(object sender, EventArgs e)
        {
            _isUseFriendlyUrls = CbxUseFriendlyUrls.Checked;
        }

        /// <summary>
        /// Same folder picker and trailing-backslash step as the code-directory button, applied to
        /// the app-files directory box.
        /// </summary>
        private void BtnBrowseAppDirectory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fileSelector = new FolderBrowserDialog();
            fileSelector.ShowNewFolderButton = false;
            fileSelector.RootFolder = System.Environment.SpecialFolder.MyComputer;

            DialogResult ret = fileSelector.ShowDialog();

            if (ret == DialogResult.OK)
            {
                TxtAppFilesDirectory.Text = fileSelector.SelectedPath;

                string directory = TxtAppFilesDirectory.Text.Trim();

                if (directory.Substring((directory.Length - 1), 1) != "\\")
                    TxtAppFilesDirectory.Text = TxtAppFilesDirectory.Text + "\\";
            }
        }

        /// <summary>
        /// Checks internet access first, so the service client is created only when the connection
        /// test passes.
        /// </summary>
        private void BtnCheckForUpdates_Click(object sender, EventArgs e)
        {
            if (Functions.CanConnectToInternet() == true)
            {
                // Runs before the service call, whose arguments include _serialNumber and
                // _activationCode.
                GetSerialNumberAndActivationCode();

                ProductServiceReference.ProductServiceClient productService = new ProductServiceReference.ProductServiceClient();

                string isUpdateAvailable;

                try
                {
                    // The reply is one string with three outcomes: a link to a newer build, the
                    // word unauthorized, or anything else meaning no update.
                    isUpdateAvailable = productService.IsUpdateAvailable(MySettings.ProductEditionID, _serialNumber, _activationCode, Environment.MachineName, MySettings.AppVersionNumber);
                    // On success the client is closed normally. After any failure it is aborted
                    // instead, since closing a faulted WCF channel can itself throw.
                    productService.Close();
                }
                catch (Exception)
                {
                    productService.Abort();

                    MessageBox.Show("An error occured while trying to connect to our server.  Please try again.  If you tried a few times and the UI has locked on you, please close the application, and then open it again, then try once more.  If this condition persist, please contact us at support@vendor.example so we can help you further.", MySettings.AppTitle);
                    return;
                }

                if (isUpdateAvailable.Contains("http://") == true || isUpdateAvailable.Contains("https://") == true)
                {                                     
                    DialogResult ret = MessageBox.Show("We found a new version for your product.  Do you want to download and install the update?", MySettings.AppTitle, MessageBoxButtons.YesNo);

                    if (ret == DialogResult.Yes)
                    {
                        try
                        {
                            // The file name is the text after the last slash. For example, a link
                            // ending in /files/Setup.exe gives Setup.exe and a save path of
                            // c:\Setup.exe.
                            int startPos = isUpdateAvailable.LastIndexOf("/");
                            string softwareNameOnly = isUpdateAvailable.Substring(startPos + 1);

                            _softwareDownloadDirectoryAndName = "c:\\" + softwareNameOnly;

                            // The download runs asynchronously and this method returns at once.
                            // This catch only sees errors raised while starting; failures during
                            // the transfer arrive in SoftwareDownloadCompleted through e.Error.
                            WebClient client = new WebClient();
                            client.DownloadFileCompleted += new AsyncCompletedEventHandler(SoftwareDownloadCompleted);
                            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(SoftwareDownloadProgressChanged);
                            // An executable is fetched over https only, also when the link names http.
                            client.DownloadFileAsync(new Uri(isUpdateAvailable.Replace("http://", "https://")), _softwareDownloadDirectoryAndName);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("An error occured while download the software update.  Please try to download the update again.  If you get this error again, please try to download at a later date, or you may also contact us at support@vendor.example for help.", MySettings.AppTitle);
                        }
                    }
                }
                else
                {
                    // An unauthorized reply removes the local serial-number file next to the
                    // executable and reloads the form. A failed delete is ignored, so the message
                    // and the reload still happen.
                    if (isUpdateAvailable == "unauthorized")
                    {
                        string getPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + MySettings.SerialNumberFileName;

                        if (File.Exists(getPath) == true)
                        {
                            try
                            {
                                File.Delete(getPath);
                            }
                            catch
                            { }
                        }
                        
                        MessageBox.Show("The copy you have may be unlicensed.  You are allowed 2 maximum installs in a computer you own or use at work per license.  Please contact us at support@vendor.example to buy another license or to retrieve your current license.", MySettings.AppTitle);
                        LoadThisForm();
                    }
                    else
                    {
                        // The version shown is the fixed text 4.5. followed by
                        // MySettings.AppVersionNumber.
                        MessageBox.Show("You currently have the latest version (4.5." + MySettings.AppVersionNumber + ").  There are no updates at this time.", MySettings.AppTitle);
                    }
                }
            }
            else
            {
                MessageBox.Show("Cannot connect to the internet, please check your internet settings.", MySettings.AppTitle);
            }
        }

        /// <summary>
        /// WebClient raises its async events through the synchronization context of the thread that
        /// started them, here the UI thread, so the label and bar can be set directly.
        /// ProgressPercentage runs from 0 to 100.
        /// </summary>
        void SoftwareDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            LblProgress.Text = e.ProgressPercentage.ToString() + "% completed.";
            progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// The sender is the WebClient created in the update handler, so it is disposed here once
        /// the transfer has ended.
        /// </summary>
        void SoftwareDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();

            // On a failed download the progress display and the stored path are reset, and nothing
            // is started.
            if (e.Error != null)
            {
                MessageBox.Show("An error occured while download the software update.  Please try to download the update again.  If you get this error again, please try to download at a later date, or you may also contact us at support@vendor.example for help.", MySettings.AppTitle);
                LblProgress.Text = string.Empty;
                progressBar.Value = 0;
                _softwareDownloadDirectoryAndName = string.Empty;
                return;
            }

            MessageBox.Show("Software Update download is completed.  Please go to " + _softwareDownloadDirectoryAndName + " to run the update.", MySettings.AppTitle);
            LblProgress.Text = string.Empty;
            progressBar.Value = 0;

            // Starting the downloaded file hands it to the shell; if that fails the user is told
            // where the file is. In both cases the stored path is cleared afterwards.
            try
            {
                Process.Start(_softwareDownloadDirectoryAndName);
            }
            catch (Exception)
            {
                MessageBox.Show("An error occured while opening the software update located in " + _softwareDownloadDirectoryAndName + ".  Please try to download the update again.  If you get this error again, please try to download at a later date, or you may also contact us at support@vendor.example for help.", MySettings.AppTitle);
            }

            _softwareDownloadDirectoryAndName = string.Empty;            
        }

        /// <summary>
        /// Asks for confirmation before any setting is touched; answering No changes nothing.
        /// </summary>
        private void BtnRestoreAllSettings_Click(object sender, EventArgs e)
        {
            DialogResult ret = MessageBox.Show("Are you sure you want to restore all settings to their default values?", MySettings.AppTitle, MessageBoxButtons.YesNo);

            if (ret == DialogResult.Yes)
            {
                RestoreAppSettingsToDefault();
            }
        }

        /// <summary>
        /// Reset puts every property of Properties.Settings.Default back to its default before
        /// GetSavedApplicationSettings runs. The password is then blanked in both the text box and
        /// the setting; this method does not call Save.
        /// </summary>
        public void RestoreAppSettingsToDefault()
        {
            Properties.Settings.Default.Reset();
            GetSavedApplicationSettings();
            
            TxtPassword.Text = string.Empty;
            Properties.Settings.Default.Password = string.Empty;
        }

        /// <summary>
        /// Each overwrite handler from here down copies its checkbox into the matching flag field
        /// and changes nothing else.
        /// </summary>
        private void CbxOverwriteMasterPage_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteMasterPage = CbxOverwriteMasterPage.Checked;
        }

        private void CbxOverwriteDbase_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteDbaseFile = CbxOverwriteDbase.Checked;
        }

        private void CbxOverwriteWebConfig_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteWebConfig = CbxOverwriteWebConfig.Checked;
        }

        private void CbxOverwriteFunctionsFile_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteFunctionsFile = CbxOverwriteFunctionsFile.Checked;
        }

        private void CbxOverwriteBundleConfigClass_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteBundleConfigClass = CbxOverwriteBundleConfigClass.Checked;
        }

        private void CbxOverwriteBundleDotConfig_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteBundleDotConfigFile = CbxOverwriteBundleDotConfig.Checked;
        }

        private void CbxOverwriteGlobalAsaxFile_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteGlobalAsaxFile = CbxOverwriteGlobalAsaxFile.Checked;
        }

        private void CbxOverwriteGloballCss_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteGlobalCss = CbxOverwriteGloballCss.Checked;
        }

        private void CbxOverwriteSkinFile_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteSkinFile = CbxOverwriteSkinFile.Checked;
        }

        private void CbxOverwritePackagesConfig_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwritePackagesConfig = CbxOverwritePackagesConfig.Checked;
        }

        private void CbxOverwriteRouteConfigClass_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteRouteConfigClassFile = CbxOverwriteRouteConfigClass.Checked;
        }

        private void CbxOverwriteSiteMasterMobileFile_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteSiteMasterMobileFile = CbxOverwriteSiteMasterMobileFile.Checked;
        }

        private void CbxOverwriteViewSwitcherControl_CheckedChanged(object sender, EventArgs e)
        {
            _isOverwriteViewSwitcherControl = CbxOverwriteViewSwitcherControl.Checked;
        }

        #endregion

        #region TABLES & VIEWS TAB

        #region Load Tables and Views

        /// <summary>
        /// The tables and views load buttons both call LoadSelectedTablesOrViews with no argument.
        /// </summary>
        private void BtnLoadTables_Click(object sender, EventArgs e)
        {
            LoadSelectedTablesOrViews();
        }
       
        #endregion

        #region Clear Tables and Views
        
        /// <summary>
        /// SetItemChecked does not raise SelectedIndexChanged, so the clear and generate buttons
        /// are disabled here directly instead of through ClbxTables_SelectedIndexChanged.
        /// </summary>
        private void BtnClearSelectedTables_Click(object sender, EventArgs e)
        {
            // Over a copy: unticking changes CheckedIndices, and Mono's enumerator throws then.
            foreach (int itemChecked in new System.Collections.ArrayList(ClbxTables.CheckedIndices))
            {
                ClbxTables.SetItemChecked(itemChecked, false);
            }

            BtnClearSelectedTables.Enabled = false;
            BtnGenerateCode.Enabled = false;
        }

        /// <summary>
        /// Decides the buttons from CheckedItems rather than from the selection. With nothing
        /// checked, Enter triggers the load button; with at least one checked, it triggers
        /// generation.
        /// </summary>
        private void ClbxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ClbxTables.CheckedItems.Count == 0)
            {
                BtnGenerateCode.Enabled = false;
                BtnClearSelectedTables.Enabled = false;
                this.AcceptButton = BtnLoadTables;
            }
            else
            {
                BtnGenerateCode.Enabled = true;
                BtnClearSelectedTables.Enabled = true;
                this.AcceptButton = BtnGenerateCode;
            }
        }

        /// <summary>
        /// Calls the same loader as the tables button.
        /// </summary>
        private void BtnLoadViews_Click(object sender, EventArgs e)
        {
            LoadSelectedTablesOrViews();
        }

        /// <summary>
        /// Unticks every view through a copy, then disables the buttons directly, as in the tables
        /// version.
        /// </summary>
        private void BtnClearSelectedViews_Click(object sender, EventArgs e)
        {
            // Over a copy: unticking changes CheckedIndices, and Mono's enumerator throws then.
            foreach (int itemChecked in new System.Collections.ArrayList(ClbxViews.CheckedIndices))
            {
                ClbxViews.SetItemChecked(itemChecked, false);
            }

            BtnClearSelectedViews.Enabled = false;
            BtnGenerateCode.Enabled = false;
        }

        /// <summary>
        /// Despite its name, this handler reads ClbxViews. It applies the same checked-count rule
        /// and Enter-key switch as the table list, with the views load button as the fallback.
        /// </summary>
        private void CbxViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ClbxViews.CheckedItems.Count == 0)
            {
                BtnGenerateCode.Enabled = false;
                BtnClearSelectedViews.Enabled = false;
                this.AcceptButton = BtnLoadViews;
            }
            else
            {
                BtnGenerateCode.Enabled = true;
                BtnClearSelectedViews.Enabled = true;
                this.AcceptButton = BtnGenerateCode;
            }
        }

        #endregion

        #endregion
    }
}
