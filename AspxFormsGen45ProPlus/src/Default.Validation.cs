/*
 * Validates the generator form's inputs, loads table or view names from the database into a
 * checked list, and writes the form's state to user settings. LoadSelectedTablesOrViews drives the
 * main flow: it refreshes the web-form flags and the app-files path, asks IsRequiredFieldsBlank
 * whether anything is missing, and on success tests the connection with CanConnectToDatabase
 * before querying through Dbase. When validation fails it calls ShowRequiredFieldError, which
 * lists every problem in one message box and then calls SetTextBoxFocus. IsRequiredFieldsBlank and
 * ShowRequiredFieldError share form fields, notably the _isChecked flags and
 * _isFolderOrPrefixUnique, so the first must run before the second. RememberSettings stands apart:
 * it copies control values into the settings store and saves them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CodeGenAPI45;
using System.Data;
using System.IO;

namespace AspxFormsGen45ProPlus
{
  public partial class Default : Form
  {
    #region Form Control Method

    /// <summary>
    /// Returns true as soon as any single problem is found, so it answers whether the form is
    /// invalid, not which fields are blank; ShowRequiredFieldError repeats the checks to list them
    /// all. The web-form flags are fields read as they stand, so they must be refreshed beforehand,
    /// as LoadSelectedTablesOrViews does by calling AssignVariablesBeforeChecking4BlankFields
    /// first.
    /// </summary>
    private Boolean IsRequiredFieldsBlank()
    {
      // These eight connection, code and app textboxes are required in every mode; if any is
      // empty, the whole block is skipped and the final return true is reached without any
      // directory or web-form check.
      if (!String.IsNullOrEmpty(TxtServer.Text) &&
          !String.IsNullOrEmpty(TxtDatabase.Text) &&
          !String.IsNullOrEmpty(TxtUserName.Text) &&
          !String.IsNullOrEmpty(TxtPassword.Text) &&
          !String.IsNullOrEmpty(TxtNamespace.Text) &&
          !String.IsNullOrEmpty(TxtDirectory.Text) &&
          !String.IsNullOrEmpty(TxtAppFilesDirectory.Text) &&
          !String.IsNullOrEmpty(TxtWebsiteName.Text))
      {
        // Make sure at least one web form is checked to be generated.
        if (RbtnGenerateFromAllTables.Checked ||
            RbtnGenerateFromSelectedTables.Checked)
        {
          // All twelve web-form flags false means there is nothing to generate, which counts as a
          // blank required field.
          if (!_isCheckedWebFormGridView && !_isCheckedWebFormGridViewAddEdit &&
              !_isCheckedWebFormGridViewReadOnly &&
              !_isCheckedWebFormGridViewMoreInfo &&
              !_isCheckedWebFormGridViewTotals &&
              !_isCheckedWebFormGridViewGrouping &&
              !_isCheckedWebFormGridViewFilterBy &&
              !_isCheckedWebFormAddEdit && !_isCheckedWebFormRecordDetails &&
              !_isCheckedWeFormUnbound &&
              !_isCheckedWebFormGridViewInline &&
              !_isCheckedWebFormGridViewSearch)
          {
            // Returning here skips the folder or prefix and uniqueness checks, so
            // _isFolderOrPrefixUnique is left as it was.
            return true;
          }

          // Make sure a value is given for the Folder or Prefix for the generated web forms.
          if (_isCheckedWebFormGridView &&
              String.IsNullOrEmpty(TxtGridViewRedirect.Text))
          {
            // Each checked web form needs its own folder or prefix text; an unchecked form's
            // textbox may stay empty. Checks run in a fixed order and stop at the first failure.
            return true;
          }
          if (_isCheckedWebFormGridViewAddEdit &&
              String.IsNullOrEmpty(TxtGridViewAddEdit.Text))
          {
            return true;
          }
          if (_isCheckedWebFormGridViewReadOnly &&
              String.IsNullOrEmpty(TxtReadOnlyGridView.Text))
          {
            return true;
          }
          if (_isCheckedWebFormGridViewMoreInfo &&
              String.IsNullOrEmpty(TxtGridViewMoreInfo.Text))
          {
            return true;
          }
          if (_isCheckedWebFormGridViewTotals &&
              String.IsNullOrEmpty(TxtGridViewTotals.Text))
          {
            return true;
          }
          if (_isCheckedWebFormGridViewGrouping &&
              String.IsNullOrEmpty(TxtAccordionGridView.Text))
          {
            return true;
          }
          if (_isCheckedWebFormGridViewFilterBy &&
              String.IsNullOrEmpty(TxtGridViewFilterBy.Text))
          {
            return true;
          }
          if (_isCheckedWebFormAddEdit &&
              String.IsNullOrEmpty(TxtAddAndUpdateRecord.Text))
          {
            return true;
          }
          if (_isCheckedWebFormRecordDetails &&
              String.IsNullOrEmpty(TxtRecordDetails.Text))
          {
            return true;
          }
          if (_isCheckedWeFormUnbound &&
              String.IsNullOrEmpty(TxtUnboundWebForm.Text))
          {
            return true;
          }
          if (_isCheckedWebFormGridViewInline &&
              String.IsNullOrEmpty(TxtGridViewInline.Text))
          {
            return true;
          }
          if (_isCheckedWebFormGridViewSearch &&
              String.IsNullOrEmpty(TxtGridViewSearch.Text))
          {
            return true;
          }

          // Check to see if Folder Organization names or prefixes are unique.
          for (int i = 0; i < _folderOrPrefixList.Count; i++)
          {
            // Compares every pair of positions, so a list of n names costs n by n comparisons; an
            // empty list never enters the loop. String equality here is exact and case-sensitive:
            // for ["Admin", "Reports", "Admin"], i = 0 and j = 2 match, while "Admin" and "admin"
            // would not.
            for (int j = 0; j < _folderOrPrefixList.Count; j++)
            {
              if (_folderOrPrefixList[i] == _folderOrPrefixList[j] &&
                  i != j)
              {
                // Records the reason for ShowRequiredFieldError, which picks its uniqueness
                // message from this flag instead of repeating the loop.
                _isFolderOrPrefixUnique = false;
                return true;
              }
            }
          }
        }
        else
        {
          // Any other choice of database objects, such as the view options, asks only for the
          // read-only GridView folder or prefix; the web-form flags and uniqueness are not checked
          // in that case.
          if (String.IsNullOrEmpty(TxtReadOnlyGridView.Text))
          {
            return true;
          }
        }

        // Make sure App Files Directory exists.
        if (!Directory.Exists(TxtAppFilesDirectory.Text) &&
            MySettings.AppVersion != ApplicationVersion.Free)
        {
          // Outside the Free version, the path typed in the textbox must name an existing
          // directory at the moment of the check.
          return true;
        }

        // Make sure App Files Directory exists.
        if (MySettings.AppVersion == ApplicationVersion.Free &&
            !Directory.Exists(_appFilesDirectory))
        {
          // The Free version tests the _appFilesDirectory field rather than the textbox, so that
          // field must hold the path before this runs; LoadSelectedTablesOrViews assigns it from
          // the textbox just before validating.
          return true;
        }

        // Check to see if stored procedure prefix or suffix is left blank.
        if (RbtnUseStoredProc.Checked)
        {
          // Only the chosen naming option needs text: the prefix box when prefix is selected, the
          // suffix box when suffix is selected, and neither when no prefix or suffix is chosen.
          if (RbtnSpPrefix.Checked && String.IsNullOrEmpty(TxtSpPrefix.Text))
          {
            return true;
          }
          else if (RbtnSpSuffix.Checked &&
              String.IsNullOrEmpty(TxtSpSuffix.Text))
          {
            return true;
          }
        }

        // Every check passed, so nothing is blank or missing.
        return false;
      }

      // Reached only when one of the eight base textboxes is empty.
      return true;
    }

    /// <summary>
    /// Builds one message covering every problem rather than stopping at the first, shows it, and
    /// then moves focus. It reads _isFolderOrPrefixUnique as left by IsRequiredFieldsBlank rather
    /// than recomputing it, so the two must be called in that order. For example, empty Server and
    /// Password give the header, a blank line, "- Server is required." and "- Password is
    /// required.".
    /// </summary>
    private void ShowRequiredFieldError()
    {
      // The header ends with a newline and each item adds another before itself, which leaves one
      // blank line between the header and the first item.
      String message =
          "At least one required field is blank.  Please go to the Database Settings, Code Settings, UI Settings, or App Settings tab to correct the following errors." +
          Environment.NewLine;

      // Items appear in a fixed order, database fields first, regardless of which tab holds the
      // field.
      if (String.IsNullOrEmpty(TxtServer.Text))
      {
        message = message + Environment.NewLine + "- Server is required.";
      }
      if (String.IsNullOrEmpty(TxtDatabase.Text))
      {
        message = message + Environment.NewLine +
            "- Database Name is required.";
      }
      if (String.IsNullOrEmpty(TxtUserName.Text))
      {
        message = message + Environment.NewLine + "- Username is required.";
      }
      if (String.IsNullOrEmpty(TxtPassword.Text))
      {
        message = message + Environment.NewLine + "- Password is required.";
      }
      if (String.IsNullOrEmpty(TxtNamespace.Text))
      {
        message = message + Environment.NewLine + "- Namespace is required.";
      }
      if (String.IsNullOrEmpty(TxtWebsiteName.Text))
      {
        message = message + Environment.NewLine +
            "- Website Name is required.";
      }
      if (String.IsNullOrEmpty(TxtDirectory.Text))
      {
        message = message + Environment.NewLine + "- Directory is required.";
      }
      // An empty textbox gets the required message; only a filled one is tested for existence, and
      // that test uses the _appFilesDirectory field in every version, not the textbox text.
      if (String.IsNullOrEmpty(TxtAppFilesDirectory.Text))
      {
        message = message + Environment.NewLine +
            "- App Files Directory is required.";
      }
      else if (!Directory.Exists(_appFilesDirectory))
      {
        message = message + Environment.NewLine +
            "- App Files Directory, located in the App Settings does not exist.";
      }
      // Mirrors the stored-procedure check in IsRequiredFieldsBlank; at most one of the two
      // messages can be added because of the else-if.
      if (RbtnUseStoredProc.Checked)
      {
        if (RbtnSpPrefix.Checked && String.IsNullOrEmpty(TxtSpPrefix.Text))
        {
          message = message + Environment.NewLine +
              "- Stored Procedure Prefix is required.";
        }
        else if (RbtnSpSuffix.Checked &&
            String.IsNullOrEmpty(TxtSpSuffix.Text))
        {
          message = message + Environment.NewLine +
              "- Stored Procedure Suffix is required.";
        }
      }
      // Uses the same twelve-flag test as IsRequiredFieldsBlank; the per-form folder or prefix
      // messages are built only when at least one form is checked.
      if (RbtnGenerateFromAllTables.Checked ||
          RbtnGenerateFromSelectedTables.Checked)
      {
        if (!_isCheckedWebFormGridView && !_isCheckedWebFormGridViewAddEdit &&
            !_isCheckedWebFormGridViewReadOnly &&
            !_isCheckedWebFormGridViewMoreInfo &&
            !_isCheckedWebFormGridViewTotals &&
            !_isCheckedWebFormGridViewGrouping &&
            !_isCheckedWebFormGridViewFilterBy &&
            !_isCheckedWebFormAddEdit && !_isCheckedWebFormRecordDetails &&
            !_isCheckedWeFormUnbound &&
            !_isCheckedWebFormGridViewInline &&
            !_isCheckedWebFormGridViewSearch)
        {
          message = message + Environment.NewLine +
              "- At least One (1) web form to generate must be checked under UI Settings tab.";
        }
        else
        {
          // Each test pairs a checked flag with its textbox, and all twelve run, so several
          // missing names are reported together.
          if (_isCheckedWebFormGridView &&
              String.IsNullOrEmpty(TxtGridViewRedirect.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView with Add, Edit Redirect, & Delete is required.";
          }
          if (_isCheckedWebFormGridViewAddEdit &&
              String.IsNullOrEmpty(TxtGridViewAddEdit.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView with Add, Edit, & Delete (Same Page) is required.";
          }
          if (_isCheckedWebFormGridViewReadOnly &&
              String.IsNullOrEmpty(TxtReadOnlyGridView.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView, Read-Only is required.";
          }
          if (_isCheckedWebFormGridViewMoreInfo &&
              String.IsNullOrEmpty(TxtGridViewMoreInfo.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView, More Information is required.";
          }
          if (_isCheckedWebFormGridViewTotals &&
              String.IsNullOrEmpty(TxtGridViewTotals.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView with Totals is required.";
          }
          if (_isCheckedWebFormGridViewGrouping &&
              String.IsNullOrEmpty(TxtAccordionGridView.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView within an Accordion (Grouping) is required.";
          }
          if (_isCheckedWebFormGridViewFilterBy &&
              String.IsNullOrEmpty(TxtGridViewFilterBy.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView Filtered By a Drop Down List is required.";
          }
          if (_isCheckedWebFormAddEdit &&
              String.IsNullOrEmpty(TxtAddAndUpdateRecord.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for Add New & Edit Record is required.";
          }
          if (_isCheckedWebFormRecordDetails &&
              String.IsNullOrEmpty(TxtRecordDetails.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for Record Details (Read-Only) is required.";
          }
          if (_isCheckedWeFormUnbound &&
              String.IsNullOrEmpty(TxtUnboundWebForm.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for Unbound Web Form is required.";
          }
          if (_isCheckedWebFormGridViewInline &&
              String.IsNullOrEmpty(TxtGridViewInline.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView with Add, Edit, Delete (Inline) is required.";
          }
          if (_isCheckedWebFormGridViewSearch &&
              String.IsNullOrEmpty(TxtGridViewSearch.Text))
          {
            message = message + Environment.NewLine +
                "- Folder or prefix for GridView with Search is required.";
          }
          // The uniqueness wording follows _isOrganizeGeneratedWebForms: the same textboxes hold
          // folder names when organizing is on and prefixes when it is off, matching how
          // RememberSettings stores them.
          if (!_isFolderOrPrefixUnique)
          {
            if (_isOrganizeGeneratedWebForms)
            {
              message = message + Environment.NewLine +
                  "- Folder Organization names must be unique under UI Settings.";
            }
            else
            {
              message = message + Environment.NewLine +
                  "- Web Form Prefix names must be unique under UI Settings.";
            }
          }
        }
      }
      else
      {
        // The path for other database-object choices, matching the single read-only GridView
        // textbox check in IsRequiredFieldsBlank.
        if (String.IsNullOrEmpty(TxtReadOnlyGridView.Text))
        {
          message = message + Environment.NewLine +
              "- Folder or prefix for Record Details (Read-Only) is required.";
        }
      }
      // Called with only text and caption, the box has a single OK button and uses the app title
      // as its caption.
      DialogResult result = MessageBox.Show(message, MySettings.AppTitle);

      // Set focus to textbox with missing data (i.e. required field)
      if (result == System.Windows.Forms.DialogResult.OK)
      {
        // Focus moves only after the box is closed, so the cursor lands in the first empty
        // connection or code field.
        SetTextBoxFocus();
      }
    }

    /// <summary>
    /// The else-if chain focuses just the first empty one of six textboxes, in the order Server,
    /// Database, UserName, Password, Namespace, Directory. If all six are filled, nothing gets
    /// focus, even when other problems such as an empty website name or folder name were reported.
    /// </summary>
    private void SetTextBoxFocus()
    {
      if (String.IsNullOrEmpty(TxtServer.Text))
      {
        TxtServer.Focus();
      }
      else if (String.IsNullOrEmpty(TxtDatabase.Text))
      {
        TxtDatabase.Focus();
      }
      else if (String.IsNullOrEmpty(TxtUserName.Text))
      {
        TxtUserName.Focus();
      }
      else if (String.IsNullOrEmpty(TxtPassword.Text))
      {
        TxtPassword.Focus();
      }
      else if (String.IsNullOrEmpty(TxtNamespace.Text))
      {
        TxtNamespace.Focus();
      }
      else if (String.IsNullOrEmpty(TxtDirectory.Text))
      {
        TxtDirectory.Focus();
      }
    }

    /// <summary>
    /// Fills ClbxTables or ClbxViews with owner.name entries for the selected-tables or
    /// selected-views mode. Validation and the connection test come first, so a database query is
    /// made only when the form is complete and the server accepts the login.
    /// </summary>
    private void LoadSelectedTablesOrViews()
    {
      // Must run before IsRequiredFieldsBlank, which reads the web-form flags without setting
      // them.
      AssignVariablesBeforeChecking4BlankFields();

      // Copied before validation because the Free-version directory check and
      // ShowRequiredFieldError read this field, not the textbox.
      _appFilesDirectory = TxtAppFilesDirectory.Text;

      // Check for blank required fields before loading the ClbxTables/ClbxViews so that
      // we would not need to make a call to the sp_tables stored procedure.
      if (!IsRequiredFieldsBlank())
      {
        // Check to make sure we can connect to the database.
        if (!CanConnectToDatabase())
        {
          // CanConnectToDatabase has already shown its own error message, so this returns without
          // another.
          return;
        }

        // Defaults for tables; the views branch below replaces the word, button and list box
        // together so that messages and list filling stay consistent.
        String strTableOrView = "table";
        Button btnLoadTablesOrViews = BtnLoadTables;
        CheckedListBox clbxTablesOrViews = ClbxTables;

        // Load the tables or views if there are any.
        var db = new Dbase(_connectionString);

        // The table and view queries are separate; the views branch also switches the type word
        // that the row filter compares against.
        if (RbtnGenerateFromSelectedTables.Checked)
        {
          _dsAllTables = db.GetDataSet(_sqlGetAllTables, false);
        }
        if (RbtnGenerateFromSelectedViews.Checked)
        {
          strTableOrView = "view";
          btnLoadTablesOrViews = BtnLoadViews;
          clbxTablesOrViews = ClbxViews;
          _dsAllTables = db.GetDataSet(_sqlGetAllViews, false);
        }

        // Figure out if there are tables or views in the database.
        int count = 0;
        // Counting first means the list box is cleared only when there is something to put in it;
        // with zero matches its earlier items stay.
        foreach (DataRow tableRow in _dsAllTables.Tables[0].Rows)
        {
          // Values are trimmed and lowercased so the comparisons below ignore case and padding;
          // the names shown in the list are lowercase as a result.
          String tableName = tableRow["TABLE_NAME"].ToString().Trim().ToLower();
          String tableOwner = tableRow["TABLE_OWNER"].ToString().Trim().ToLower();
          String tableType = tableRow["TABLE_TYPE"].ToString().Trim().ToLower();

          // Skip sysdiagrams, which is a system diagram for VS.NET
          if (tableType == strTableOrView && tableName != "sysdiagrams" &&
              tableName != "dtproperties" && tableOwner != "sys" &&
              tableOwner != "information_schema")
          {
            // A row counts only if its type equals "table" or "view" exactly, after lowercasing,
            // so rows of any other type fail the test. Rows owned by sys or information_schema,
            // and rows named sysdiagrams or dtproperties, are also left out.
            count++;
          }
        }
        if (count > 0)
        {
          // Load the Tables or Views Checked Box List.
          clbxTablesOrViews.Items.Clear();
          // Uses the same filter as the counting pass, so the number of items added equals count.
          foreach (DataRow tableRow in _dsAllTables.Tables[0].Rows)
          {
            String tableName = tableRow["TABLE_NAME"].ToString().Trim().ToLower();
            String tableOwner = tableRow["TABLE_OWNER"].ToString().Trim().ToLower();
            String tableType = tableRow["TABLE_TYPE"].ToString().Trim().ToLower();

            // Skip sysdiagrams, which is a system diagram for VS.NET
            if (tableType == strTableOrView && tableName != "sysdiagrams" &&
                tableName != "dtproperties" && tableOwner != "sys" &&
                tableOwner != "information_schema")
            {
              // For example, owner "dbo", name "Orders" and type "TABLE" become the item
              // "dbo.orders".
              clbxTablesOrViews.Items.Add(tableOwner + "." + tableName);
            }
          }
        }
        else
        {
          // The load button is enabled again so another load can be attempted after the database
          // changes.
          btnLoadTablesOrViews.Enabled = true;

          // The message reads "No tables found!" or "No views found!" depending on the mode.
          MessageBox.Show("No " + strTableOrView + "s found!",
                                     MySettings.AppTitle);
          return;
        }
      }
      else
      {
        // Relies on IsRequiredFieldsBlank having just run, since it set the uniqueness flag this
        // message reads.
        ShowRequiredFieldError();
      }
    }

    /// <summary>
    /// Checks to see if we can connect to the database specified under the Database Settings tab.
    /// </summary>
    /// <returns>
    /// True, if we can connect to the database; False, if we cannot.
    /// </returns>
    private Boolean CanConnectToDatabase()
    {
      // Checks to see if we can connect to the database.
      _connectionString = GetConnectionString();
      // The connection string is stored in the field first, and LoadSelectedTablesOrViews builds
      // its own Dbase from that same field after this returns true.
      var db = new Dbase(_connectionString);
      Boolean isSuccess = db.CanConnectToDatabase();

      if (!isSuccess)
      {
        // The message is shown here, so callers only need to stop on false.
        MessageBox.Show(
            "Please check your Server, Database, User Name, and/or Password under the Database Settings table.  Make sure you type them correctly.",
            "Database Connection Error");
      }
      else
      {
        // Assigns _isSqlVersion2012OrHigher a boolean.
        _isSqlVersion2012OrHigher = db.IsSqlVersion2012OrHigher;
      }

      // On failure _isSqlVersion2012OrHigher is not touched and keeps whatever value it held
      // before.
      return isSuccess;
    }
    /// <summary>
    /// Reads the four textboxes on every call, so edits made after one connection test take effect
    /// the next time CanConnectToDatabase runs.
    /// </summary>
    private String GetConnectionString()
    {
      // Builds a SQL Server login string from the four textboxes; the builder quotes a value that
      // holds a semicolon or a quote. For example, srv, Shop, u and p give
      // "Data Source=srv;Initial Catalog=Shop;User ID=u;Password=p".
      return new System.Data.SqlClient.SqlConnectionStringBuilder
      {
        DataSource = TxtServer.Text,
        InitialCatalog = TxtDatabase.Text,
        UserID = TxtUserName.Text,
        Password = TxtPassword.Text
      }.ConnectionString;
    }

    /// <summary>
    /// Remember settings for next time the application is opened by the same user.
    /// </summary>
    private void RememberSettings()
    {
      // Remember all settings.
      AspxFormsGen45ProPlus.Properties.Settings.Default.SelectedTabIndex =
          TabControl1.SelectedIndex;
      // Copies each control's state into the in-memory settings object, including button enabled
      // state and label text, so the form can be restored as it was left. Nothing is written to
      // storage until Save at the end.
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsGenerateCodeButtonEnabled = BtnGenerateCode.Enabled;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          GenerateCodeButtonText = BtnGenerateCode.Text;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsCancelButtonEnabled =
          BtnCancel.Enabled;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsLoadTablesEnabled =
          BtnLoadTables.Enabled;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsClearSelectedTablesEnabled = BtnClearSelectedTables.Enabled;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsLoadViewsEnabled =
          BtnLoadViews.Enabled;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsClearSelectedViewsEnabled = BtnClearSelectedViews.Enabled;
      AspxFormsGen45ProPlus.Properties.Settings.Default.Server =
          TxtServer.Text;
      AspxFormsGen45ProPlus.Properties.Settings.Default.DatabaseName =
          TxtDatabase.Text;
      AspxFormsGen45ProPlus.Properties.Settings.Default.Username =
          TxtUserName.Text;
      // ShowPassword stores the remember-password checkbox itself, separately from the password
      // value below.
      AspxFormsGen45ProPlus.Properties.Settings.Default.ShowPassword =
          CbxRememberPassword.Checked;
      // The password is written to settings only when remember-password is checked; otherwise
      // a password saved earlier is cleared.
      if (CbxRememberPassword.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.Password =
            TxtPassword.Text;
      }
      else
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.Password =
            String.Empty;
      }
      // UseStoredProcedures simply mirrors the stored-procedure radio button.
      if (RbtnUseStoredProc.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            UseStoredProcedures = true;
      }
      else
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            UseStoredProcedures = false;
      }
      // Encoded as 1 for no prefix or suffix, 2 for prefix and 3 for anything else, so the suffix
      // choice is stored as 3 by elimination.
      if (RbtnNoPrefixOrSuffix.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            StoredProcPrefixSuffixIndex = 1;
      }
      else if (RbtnSpPrefix.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            StoredProcPrefixSuffixIndex = 2;
      }
      else
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            StoredProcPrefixSuffixIndex = 3;
      }
      // Both texts are kept whichever option is chosen, so switching options later still finds the
      // earlier text.
      AspxFormsGen45ProPlus.Properties.Settings.Default.SpPrefix =
          TxtSpPrefix.Text;
      AspxFormsGen45ProPlus.Properties.Settings.Default.SpSuffix =
          TxtSpSuffix.Text;
      // Encoded as 1 all tables, 2 all views, 3 selected tables and 4 for the remaining choice;
      // whatever restores the form must use the same numbers.
      if (RbtnGenerateFromAllTables.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            DatabaseObjectsToGenerateFromIndex = 1;
      }
      else if (RbtnGenerateFromAllViews.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            DatabaseObjectsToGenerateFromIndex = 2;
      }
      else if (RbtnGenerateFromSelectedTables.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            DatabaseObjectsToGenerateFromIndex = 3;
      }
      else
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            DatabaseObjectsToGenerateFromIndex = 4;
      }
      AspxFormsGen45ProPlus.Properties.Settings.Default.Namespace =
          TxtNamespace.Text;
      AspxFormsGen45ProPlus.Properties.Settings.Default.Directory =
          TxtDirectory.Text;
      // SelectedIndex is stored rather than the item text, so the saved value is -1 when nothing
      // is selected, and it depends on the item order staying fixed.
      AspxFormsGen45ProPlus.Properties.Settings.Default.Language =
          CbxLanguage.SelectedIndex;
      AspxFormsGen45ProPlus.Properties.Settings.Default.WebsiteName =
          TxtWebsiteName.Text;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsUseFriendlyUrls =
          CbxUseFriendlyUrls.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOrganizeGeneratedWebForms = CbxOrganizeWebForms.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridView = CbxGridViewRedirect.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewAddEdit = CbxGridViewAddEdit.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewReadOnly = CbxReadOnlyGridView.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewMoreInfo = CbxGridViewMoreInfo.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewTotals = CbxGridViewTotals.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewGrouping = CbxAccordionGridView.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewFilterBy = CbxGridViewFilterBy.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormAddEdit = CbxAddAndUpdateRecord.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormRecordDetails = CbxRecordDetails.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormUnbound = CbxUnboundWebForm.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewInline = CbxGridViewInline.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsCheckedWebFormGridViewSearch = CbxGridViewSearch.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.GridViewTheme =
          CbxGridViewTheme.SelectedIndex;
      AspxFormsGen45ProPlus.Properties.Settings.Default.JQueryUITheme =
          CbxJQueryUITheme.SelectedIndex;
      // Stored as 1 when jQuery validation is chosen and 2 otherwise.
      if (RbtnJQueryValidation.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.ValidationIndex = 1;
      }
      else
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.ValidationIndex = 2;
      }
      // The same twelve textboxes are saved either as folder names or as prefixes depending on the
      // organize checkbox; the other group of settings is not assigned in this run.
      if (CbxOrganizeWebForms.Checked)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridView = TxtGridViewRedirect.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewAddEdit = TxtGridViewAddEdit.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewReadOnly = TxtReadOnlyGridView.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewMoreInfo = TxtGridViewMoreInfo.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewTotals = TxtGridViewTotals.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewGrouping = TxtAccordionGridView.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewFilterBy = TxtGridViewFilterBy.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormAddEdit = TxtAddAndUpdateRecord.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormRecordDetails = TxtRecordDetails.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormUnbound = TxtUnboundWebForm.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewInline = TxtGridViewInline.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            FolderForCheckedWebFormGridViewSearch = TxtGridViewSearch.Text;
      }
      else
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridView = TxtGridViewRedirect.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewAddEdit = TxtGridViewAddEdit.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewReadOnly = TxtReadOnlyGridView.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewMoreInfo = TxtGridViewMoreInfo.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewTotals = TxtGridViewTotals.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewGrouping = TxtAccordionGridView.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewFilterBy = TxtGridViewFilterBy.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormAddEdit = TxtAddAndUpdateRecord.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormRecordDetails = TxtRecordDetails.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormUnbound = TxtUnboundWebForm.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewInline = TxtGridViewInline.Text;
        AspxFormsGen45ProPlus.Properties.Settings.Default.
            PrefixForCheckedWebFormGridViewSearch = TxtGridViewSearch.Text;
      }
      // Saved from the textbox, not from the _appFilesDirectory field.
      AspxFormsGen45ProPlus.Properties.Settings.Default.ApplicationDirectory =
          TxtAppFilesDirectory.Text;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsOverwriteMasterPage =
          CbxOverwriteMasterPage.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsOverwriteDbaseFile =
          CbxOverwriteDbase.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsOverwriteWebConfig =
          CbxOverwriteWebConfig.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOverwriteFunctionsFile = CbxOverwriteFunctionsFile.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsOverwriteGlobalCss =
          CbxOverwriteGloballCss.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsOverwriteSkinFile =
          CbxOverwriteSkinFile.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOverwriteBundleConfigClass =
          CbxOverwriteBundleConfigClass.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOverwriteBundleDotConfig =
          CbxOverwriteBundleDotConfig.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.IsOverwriteGlobalAsax =
          CbxOverwriteGlobalAsaxFile.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOverwritePackagesConfig = CbxOverwritePackagesConfig.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOverwriteRouteConfigClassFile = CbxOverwriteRouteConfigClass.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOverwriteSiteMasterMobileFile = CbxOverwriteSiteMasterMobileFile.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsOverwriteViewSwitcherControl = CbxOverwriteViewSwitcherControl.Checked;
      AspxFormsGen45ProPlus.Properties.Settings.Default.
          IsAutomaticallyOpenTab = CbxAutomaticallyOpenTab.Checked;
      // Mono's settings provider saves a setting that this run did not assign as empty, which
      // would blank the other mode's names above; each setting is given its own value first.
      foreach (System.Configuration.SettingsProperty setting in
          AspxFormsGen45ProPlus.Properties.Settings.Default.Properties)
      {
        AspxFormsGen45ProPlus.Properties.Settings.Default[setting.Name] =
            AspxFormsGen45ProPlus.Properties.Settings.Default[setting.Name];
      }
      // Writes every setting in one step; if anything above throws, none of this run's values are
      // persisted.
      AspxFormsGen45ProPlus.Properties.Settings.Default.Save();
    }
    #endregion
  }
}
