/*
 * Restores the form's controls from saved settings, reads a serial number and activation code from
 * a text file next to the executable, and runs code generation on a BackgroundWorker. DoWork fills
 * _tables from every row of _dsAllTables or only the checked list box entries, dropping objects
 * that fail its filters, then calls Generate. ProgressChanged draws progress from _progressCtr and
 * _progressText. RunWorkerCompleted shows a summary and resets the shared fields and buttons so
 * another run can start, unless ShowNoTableOrViewFoundError set _isNoTableOrViewsFound, which
 * suppresses the summary.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using CodeGenAPI45;
using AspxFormsGen45ProPlus.Properties;

namespace AspxFormsGen45ProPlus
{
	public partial class Default : Form
	{
		/// <summary>
		/// Radio button groups are stored as integer indexes, and each chain has a final else, so
		/// any unexpected stored value still selects one button, e.g. a StoredProcPrefixSuffixIndex
		/// of 0 or 5 selects RbtnSpSuffix.
		/// </summary>
		private void GetSavedApplicationSettings()
		{
			//Database Tab
			TabControl1.SelectedIndex = Settings.Default.SelectedTabIndex;
			BtnGenerateCode.Enabled = Settings.Default.IsGenerateCodeButtonEnabled;
			BtnGenerateCode.Text = Settings.Default.GenerateCodeButtonText;
			BtnCancel.Enabled = Settings.Default.IsCancelButtonEnabled;
			BtnLoadTables.Enabled = Settings.Default.IsLoadTablesEnabled;
			BtnClearSelectedTables.Enabled = Settings.Default.IsClearSelectedTablesEnabled;
			BtnLoadViews.Enabled = Settings.Default.IsLoadViewsEnabled;
			BtnClearSelectedViews.Enabled = Settings.Default.IsClearSelectedViewsEnabled;
			TxtServer.Text = Settings.Default.Server;
			TxtDatabase.Text = Settings.Default.DatabaseName;
			TxtUserName.Text = Settings.Default.Username;
			// The ShowPassword setting drives the remember-password box, and the password is
			// filled only when that box is checked; otherwise TxtPassword keeps its designer
			// value.
			CbxRememberPassword.Checked = Settings.Default.ShowPassword;
			if (CbxRememberPassword.Checked)
				TxtPassword.Text = Settings.Default.Password;
			// Only one button per group is set; checking one radio button clears the others in its
			// group.
			if (Settings.Default.UseStoredProcedures)
				RbtnUseStoredProc.Checked = true;
			else
				RbtnUseDyanmicSql.Checked = true;

			if (Settings.Default.StoredProcPrefixSuffixIndex == 1)
				RbtnNoPrefixOrSuffix.Checked = true;
			else if (Settings.Default.StoredProcPrefixSuffixIndex == 2)
				RbtnSpPrefix.Checked = true;
			else
				RbtnSpSuffix.Checked = true;
			TxtSpPrefix.Text = Settings.Default.SpPrefix;
			TxtSpSuffix.Text = Settings.Default.SpSuffix;

			//Options Tab
			if (Settings.Default.DatabaseObjectsToGenerateFromIndex == 1)
				RbtnGenerateFromAllTables.Checked = true;
			else if (Settings.Default.DatabaseObjectsToGenerateFromIndex == 2)
				RbtnGenerateFromAllViews.Checked = true;
			else if (Settings.Default.DatabaseObjectsToGenerateFromIndex == 3)
				RbtnGenerateFromSelectedTables.Checked = true;
			else
				RbtnGenerateFromSelectedViews.Checked = true;
			TxtNamespace.Text = Settings.Default.Namespace;
			TxtDirectory.Text = Settings.Default.Directory;
			CbxLanguage.SelectedIndex = Settings.Default.Language;
			TxtWebsiteName.Text = Settings.Default.WebsiteName;
			CbxUseFriendlyUrls.Checked = Settings.Default.IsUseFriendlyUrls;
			CbxOrganizeWebForms.Checked = Settings.Default.IsOrganizeGeneratedWebForms;
			CbxGridViewRedirect.Checked = Settings.Default.IsCheckedWebFormGridView;
			CbxGridViewAddEdit.Checked = Settings.Default.IsCheckedWebFormGridViewAddEdit;
			CbxReadOnlyGridView.Checked = Settings.Default.IsCheckedWebFormGridViewReadOnly;
			CbxGridViewMoreInfo.Checked = Settings.Default.IsCheckedWebFormGridViewMoreInfo;
			CbxGridViewTotals.Checked = Settings.Default.IsCheckedWebFormGridViewTotals;
			CbxAccordionGridView.Checked = Settings.Default.IsCheckedWebFormGridViewGrouping;
			CbxGridViewFilterBy.Checked = Settings.Default.IsCheckedWebFormGridViewFilterBy;
			CbxAddAndUpdateRecord.Checked = Settings.Default.IsCheckedWebFormAddEdit;
			CbxRecordDetails.Checked = Settings.Default.IsCheckedWebFormRecordDetails;
			CbxUnboundWebForm.Checked = Settings.Default.IsCheckedWebFormUnbound;
			CbxGridViewInline.Checked = Settings.Default.IsCheckedWebFormGridViewInline;
			CbxGridViewSearch.Checked = Settings.Default.IsCheckedWebFormGridViewSearch;
			// The same twelve text boxes hold folder names when generated forms are organized into
			// folders and file name prefixes otherwise, so this flag decides which group of
			// settings fills them.
			if (Settings.Default.IsOrganizeGeneratedWebForms)
			{
				TxtGridViewRedirect.Text = Settings.Default.FolderForCheckedWebFormGridView;
				TxtGridViewAddEdit.Text = Settings.Default.FolderForCheckedWebFormGridViewAddEdit;
				TxtReadOnlyGridView.Text = Settings.Default.FolderForCheckedWebFormGridViewReadOnly;
				TxtGridViewMoreInfo.Text = Settings.Default.FolderForCheckedWebFormGridViewMoreInfo;
				TxtGridViewTotals.Text = Settings.Default.FolderForCheckedWebFormGridViewTotals;
				TxtAccordionGridView.Text = Settings.Default.FolderForCheckedWebFormGridViewGrouping;
				TxtGridViewFilterBy.Text = Settings.Default.FolderForCheckedWebFormGridViewFilterBy;
				TxtAddAndUpdateRecord.Text = Settings.Default.FolderForCheckedWebFormAddEdit;
				TxtRecordDetails.Text = Settings.Default.FolderForCheckedWebFormRecordDetails;
				TxtUnboundWebForm.Text = Settings.Default.FolderForCheckedWebFormUnbound;
				TxtGridViewInline.Text = Settings.Default.FolderForCheckedWebFormGridViewInline;
				TxtGridViewSearch.Text = Settings.Default.FolderForCheckedWebFormGridViewSearch;
			}
			else
			{
				TxtGridViewRedirect.Text = Settings.Default.PrefixForCheckedWebFormGridView;
				TxtGridViewAddEdit.Text = Settings.Default.PrefixForCheckedWebFormGridViewAddEdit;
				TxtReadOnlyGridView.Text = Settings.Default.PrefixForCheckedWebFormGridViewReadOnly;
				TxtGridViewMoreInfo.Text = Settings.Default.PrefixForCheckedWebFormGridViewMoreInfo;
				TxtGridViewTotals.Text = Settings.Default.PrefixForCheckedWebFormGridViewTotals;
				TxtAccordionGridView.Text = Settings.Default.PrefixForCheckedWebFormGridViewGrouping;
				TxtGridViewFilterBy.Text = Settings.Default.PrefixForCheckedWebFormGridViewFilterBy;
				TxtAddAndUpdateRecord.Text = Settings.Default.PrefixForCheckedWebFormAddEdit;
				TxtRecordDetails.Text = Settings.Default.PrefixForCheckedWebFormRecordDetails;
				TxtUnboundWebForm.Text = Settings.Default.PrefixForCheckedWebFormUnbound;
				TxtGridViewInline.Text = Settings.Default.PrefixForCheckedWebFormGridViewInline;
				TxtGridViewSearch.Text = Settings.Default.PrefixForCheckedWebFormGridViewSearch;
			}
			CbxGridViewTheme.SelectedIndex = Settings.Default.GridViewTheme;
			CbxJQueryUITheme.SelectedIndex = Settings.Default.JQueryUITheme;
			// A ValidationIndex of 1 selects jQuery validation; every other value selects ASP.NET
			// validation.
			if (Settings.Default.ValidationIndex == 1)
				RbtnJQueryValidation.Checked = true;
			else
				RbtnAspNetValidation.Checked = true;

			//Files Tab
			TxtAppFilesDirectory.Text = Settings.Default.ApplicationDirectory;
			CbxOverwriteMasterPage.Checked = Settings.Default.IsOverwriteMasterPage;
			CbxOverwriteDbase.Checked = Settings.Default.IsOverwriteDbaseFile;
			CbxOverwriteWebConfig.Checked = Settings.Default.IsOverwriteWebConfig;
			CbxOverwriteFunctionsFile.Checked = Settings.Default.IsOverwriteFunctionsFile;
			CbxOverwriteGloballCss.Checked = Settings.Default.IsOverwriteGlobalCss;
			CbxOverwriteSkinFile.Checked = Settings.Default.IsOverwriteSkinFile;
			CbxOverwriteBundleConfigClass.Checked = Settings.Default.IsOverwriteBundleConfigClass;
			CbxOverwriteBundleDotConfig.Checked = Settings.Default.IsOverwriteBundleDotConfig;
			CbxOverwriteGlobalAsaxFile.Checked = Settings.Default.IsOverwriteGlobalAsax;
			CbxOverwritePackagesConfig.Checked = Settings.Default.IsOverwritePackagesConfig;
			CbxOverwriteRouteConfigClass.Checked = Settings.Default.IsOverwriteRouteConfigClassFile;
			CbxOverwriteSiteMasterMobileFile.Checked = Settings.Default.IsOverwriteSiteMasterMobileFile;
			CbxOverwriteViewSwitcherControl.Checked = Settings.Default.IsOverwriteViewSwitcherControl;
			CbxAutomaticallyOpenTab.Checked = Settings.Default.IsAutomaticallyOpenTab;
		}

		/// <summary>
		/// Gives the bar an empty 0 to 1 range; ProgressChanged later assigns reported values
		/// straight to Value, which must lie within Minimum and Maximum at that moment or the
		/// assignment throws.
		/// </summary>
		private void InitializeProgressBarValues()
		{
			progressBar.Minimum = 0;
			progressBar.Maximum = 1;
		}

		/// <summary>
		/// This helper function parses the text file that contains the serial number to get the serial number and activation  
		/// code.
		/// </summary>
		private void GetSerialNumberAndActivationCode()
		{
			// The serial number file is looked up in the folder that holds the running executable.
			var sf = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + MySettings.SerialNumberFileName;
			if (File.Exists(sf))
			{
				try
				{
					using (var sr = new StreamReader(sf))
					{
						string line;
						var linectr = 1;
						while ((line = sr.ReadLine()) != null)
						{
							if (linectr == 1)
								_serialNumber = line.Replace("serial number: ", "");
							else if (linectr == 2)
							{
								_activationCode = line.Replace("activation code: ", "");
								break;
							}
							linectr++;
						}
					}
				}
				catch
				{
					// Any read failure is replaced by a generic exception, so the original
					// exception's message and type are not carried to the caller.
					throw new Exception
						("An error occured while trying to parse file to get serial number and/or activation code.");
				}
			}
			else
				MessageBox.Show("An error occured.  The file " + sf +
				                " cannot be found", "Missing File");
		}

		/// <summary>
		/// Runs on the worker thread. The radio buttons choose the loading step, and Generate is
		/// called after either one even if loading was cancelled or found nothing, so it works with
		/// whatever _tables holds then.
		/// </summary>
		private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			var worker = sender as BackgroundWorker;
			if (RbtnGenerateFromAllTables.Checked || RbtnGenerateFromAllViews.Checked)
				GetTablesOrViews(worker, e);
			else if (RbtnGenerateFromSelectedTables.Checked || RbtnGenerateFromSelectedViews.Checked)
				GetSelectedTablesOrViews(worker, e);
			Generate(worker, e);
		}

		private void BackgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// The reported value is used as the bar position, not as a 0 to 100 percentage. The
			// label computes its own percentage with integer division, e.g. _progressCtr 3 with
			// Maximum 12 gives 100*3/12 = 25%.
			progressBar.Value = e.ProgressPercentage;
			LblProgress.Text = (100 * _progressCtr / progressBar.Maximum) +
							   "%" + " completed.  " + _progressText;
		}

		private void BackgroundWorker1_RunWorkerCompleted(object sender,
			RunWorkerCompletedEventArgs e)
		{
			// When no tables or views were found, the user has already seen that message, so the
			// summary is skipped and only the reset below runs.
			if (!_isNoTableOrViewsFound)
			{
				progressBar.Value = progressBar.Maximum;
				var logPath = _path + "\\ErrorLog.txt";
				var msg = "";
				// The message is chosen in priority order: a worker exception, then cancellation,
				// then the generation mode.
				if (e.Error != null)
					msg = "An error occured while generating code: " + e.Error.Message;
				else if (_isCancelled)
					msg = "Code generation was cancelled.";
				else if (RbtnGenerateFromAllTables.Checked)
					msg = "Web Forms, Business Layer, and Data Layer code for all tables have been " +
						  "generated in " + _path;
				else if (RbtnGenerateFromAllViews.Checked)
					msg = "Web Forms, Business Layer, and Data Layer code for all views have been " +
						  "generated in " + _path;
				else if (RbtnGenerateFromSelectedTables.Checked)
					msg = "Web Forms, Business Layer, and Data Layer code for selected tables have been" +
						  " generated in " + _path;
				else
					msg = "Web Forms, Business Layer, and Data Layer code for selected views have been" +
						  " generated in " + _path;

				// An ErrorLog.txt file in the output folder is taken as the sign that some objects
				// failed during generation. The note is not added after a cancel.
				if (File.Exists(logPath) && !_isCancelled)
					msg += "  Some errors were encountered during code generation.  Please look at the " +
						   logPath + " file";

				LblProgress.Text = "100% Completed.  Code Generation is completed.";
				var result = MessageBox.Show(msg, MySettings.AppTitle);

				// A box shown with no buttons argument has only OK, so the label and bar are
				// cleared once the user closes it.
				if (result == DialogResult.OK)
				{
					LblProgress.Text = string.Empty;
					progressBar.Value = 0;
				}
			}

			// This reset runs on every outcome, including no objects found, so the next Generate
			// click starts from cleared state with the buttons re-enabled.
			_isCancelled = false;
			_selectedTables = null;
			_referencedTables = null;
			_progressCtr = 0;
			_isNoTableOrViewsFound = false;
			TabControl1.Enabled = true;
			BtnGenerateCode.Enabled = true;
			BtnCancel.Enabled = false;
		}

		/// <summary>
		/// Walks every row of the first DataTable in _dsAllTables. It skips system objects, tables
		/// with no primary key or no name, views with no name, and objects with one column or
		/// fewer. A missing set or an empty first table goes to ShowNoTableOrViewFoundError.
		/// </summary>
		private void GetTablesOrViews(BackgroundWorker worker, DoWorkEventArgs e)
		{
			if (_dsAllTables != null)
			{
				_tables = new Tables();
				if (_dsAllTables.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow dr in _dsAllTables.Tables[0].Rows)
					{
						// Cancellation is checked before each row; breaking keeps the objects
						// already added in _tables.
						if (worker.CancellationPending)
						{
							e.Cancel = true;
							_isCancelled = true;
							break;
						}
						var tableName = dr["TABLE_NAME"].ToString().Trim().ToLower();
						var ownerName = dr["TABLE_OWNER"].ToString().Trim().ToLower();
						// Names are trimmed and lowercased first, so these system-object checks
						// ignore case and surrounding spaces.
						if (tableName == "sysdiagrams" || tableName == "dtproperties" ||
							ownerName == "sys" || ownerName == "information_schema") continue;

						// Every Table is built with TargetFramework.DotNetFramework4, whatever the
						// other options say.
						var table = new Table(dr, _connectionString, TargetFramework.DotNetFramework4,_language, _path,
							_isJQueryValidationChecked);

						if (_generateFrom == DatabaseObjectToGenerateFrom.Tables &&
							(table.PrimaryKeyCount == 0 || string.IsNullOrEmpty(table.Name)))
							continue;
						if (_generateFrom == DatabaseObjectToGenerateFrom.Views && string.IsNullOrEmpty(table.Name))
							continue;
						// Objects with only one column, such as a lone key column, are left out.
						if (table.Columns.Count <= 1) continue;

						ReportProgress("Loading " + table.OwnerOriginal + "." + table.NameOriginal);
						_tables.Add(table);
					}
				}
				else
					ShowNoTableOrViewFoundError(e);
			}
			else
				ShowNoTableOrViewFoundError(e);
		}

		/// <summary>
		/// Called with a null e, the method resets the buttons, label, bar and shared fields
		/// itself, because no worker run will reach RunWorkerCompleted. With a DoWork e, it only
		/// sets e.Cancel, and RunWorkerCompleted then does the reset and skips its summary because
		/// _isNoTableOrViewsFound is set.
		/// </summary>
		private void ShowNoTableOrViewFoundError(DoWorkEventArgs e)
		{
			_isNoTableOrViewsFound = true;
			if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
			{
				MessageBox.Show("No tables were found!  Please make sure you have tables in the " +
					TxtDatabase.Text + " database.  Also make sure that your table(s) have Primary Keys.", MySettings.AppTitle);
			}
			else
			{
				MessageBox.Show("No views were found!  Please make sure you have tables in the " +
					TxtDatabase.Text + " database.", MySettings.AppTitle);
			}
			if (e == null)
			{
				BtnGenerateCode.Enabled = true;
				BtnCancel.Enabled = false;
				LblProgress.Text = string.Empty;
				progressBar.Value = 0;
				_isCancelled = false;
				_selectedTables = null;
				_referencedTables = null;
				_progressCtr = 0;
				TabControl1.Enabled = true;
				return;
			}
			e.Cancel = true;
		}

		/// <summary>
		/// Reads the checked entries of ClbxTables, or of ClbxViews in views mode, and applies the
		/// same filters as GetTablesOrViews. If nothing is checked, _tables stays empty and no
		/// error is shown.
		/// </summary>
		private void GetSelectedTablesOrViews(BackgroundWorker worker, DoWorkEventArgs e)
		{
			if (_dsAllTables != null)
			{
				_tables = new Tables();
				var checkedListBox = ClbxTables;
				if (_generateFrom == DatabaseObjectToGenerateFrom.Views)
					checkedListBox = ClbxViews;

				foreach (var item in checkedListBox.CheckedItems)
				{
					if (worker.CancellationPending)
					{
						e.Cancel = true;
						_isCancelled = true;
						break;
					}
					// Single quotes are doubled to escape them inside the DataTable.Select string
					// literal, e.g. "dbo.O'Brien" becomes "dbo.O''Brien".
					var itemName = item.ToString().Replace("'", "''");
					// The list entry must match exactly one "owner.name" row; Single throws if no
					// row or more than one row matches.
					var dataRow = _dsAllTables.Tables[0].Select("TABLE_OWNER + '.' + TABLE_NAME = '" + itemName + "'").Single();
					var table = new Table(dataRow, _connectionString, TargetFramework.DotNetFramework4, _language, _path,
						_isJQueryValidationChecked);

					if (_generateFrom == DatabaseObjectToGenerateFrom.Tables &&
						(table.PrimaryKeyCount == 0 || string.IsNullOrEmpty(table.Name)))
						continue;
					if (_generateFrom == DatabaseObjectToGenerateFrom.Views && string.IsNullOrEmpty(table.Name))
						continue;
					// The checks below mirror GetTablesOrViews, so both modes load the same kinds
					// of objects.
					if (table.Columns.Count <= 1) continue;
					ReportProgress("Loading " + table.OwnerOriginal + "." + table.NameOriginal);
					_tables.Add(table);
				}
			}
			else
				ShowNoTableOrViewFoundError(e);
		}
	}
}
