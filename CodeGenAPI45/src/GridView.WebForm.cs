/*
 * Writes one ASP.NET Web Forms page (.aspx markup) for a single table's grid, and the markup
 * depends on the grid kind in _gridViewType and the target in _appType. The output path and page
 * name are chosen first and stored in _fileName and _fileNameOnly. The markup is then built in a
 * StringBuilder in page order: the Page directive; head content with styles, scripts and per-kind
 * JavaScript; main content with dialogs and add links; an UpdatePanel holding the GridView, whose
 * fields come first from primary-key columns and then from the remaining columns; trailing command
 * templates, a pager, a progress indicator and, for non-ASPNET45 targets, ObjectDataSource markup.
 * Helper methods on the same partial class append their parts into the same builder, and the
 * finished text is written to the file in one call.
 */
using System;
using CodeGenAPI45.Enum;
using System.Linq;
using System.Text;
using System.IO;

namespace CodeGenAPI45
{
    public partial class GridView
    {
		/// <summary>
		/// Produces no return value. Its results are the file on disk and the _fileName and
		/// _fileNameOnly fields, and in the flat layout _dotDotSlash as well. It reads many
		/// instance fields: _table, _fkColumn and _fkTable (only used by FilterBy),
		/// _organizeWebForm, _selectedTables, _isUseFriendlyUrls and others. Those fields must be
		/// set before the call. The writer opens, and so creates or truncates, the file before any
		/// markup is built. If building throws, the file is left empty.
		/// </summary>
		private void GenerateWebForm()
        {
			// All locals are declared here and assigned inside branches. Several of them
			// (foreignTable, detailsFilename, sortExpression) are reused across loop iterations,
			// so each must be reassigned before it is read.
			string webFormNamePrefix;
			StreamWriter sw;
			StringBuilder sb;
			string addNewRecordFolder;
			
			string sortExpression;
			string deleteCommand;
			string updateCommand;
			string detailsFilename;
			string operation;

			string itemStyleHorizontalAlign;
			
			Table foreignTable;
			string dataSourceID;

			string textOfItemStyleCssClass;
			int lastCssClassIndex;

			// In the organized layout the name is the table name followed by MyConstants.WordWeb.
			// For a table named Orders this gives _directory + "Orders" + WordWeb + ".aspx".
			// FilterBy pages insert "By" and the foreign-key column name, for example
			// "OrdersByCustomerID" + WordWeb, so that each filter column gets its own page.
			if (_isOrganizeGeneratedWebForms)
			{
				_fileName = _directory + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
				_fileNameOnly = _table.Name + MyConstants.WordWeb;

				if (_gridViewType == GridViewType.FilterBy)
				{
					_fileName = _directory + _table.Name + "By" + _fkColumn.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
					_fileNameOnly = _table.Name + "By" + _fkColumn.Name + MyConstants.WordWeb;
				}
			}
			else
			{
				// In the flat layout a prefix chosen from the grid kind and the organize settings
				// goes in front of the table name. This keeps different grid kinds for the same
				// table from overwriting each other's files.
				webFormNamePrefix = Functions.GetWebFormFileNamePrefix(_gridViewType, _organizeWebForm);

				_fileName = _directory + webFormNamePrefix + _table.Name + MyConstants.WordDotAspx;
				_fileNameOnly = webFormNamePrefix + _table.Name;

				// Only the flat layout clears _dotDotSlash. In the organized branch the field
				// keeps whatever value it already had. Every relative script, style and image path
				// below starts with this prefix.
				_dotDotSlash = string.Empty;

				if (_gridViewType == GridViewType.FilterBy)
				{
					_fileName = _directory + webFormNamePrefix + _table.Name + "By" + _fkColumn.Name + MyConstants.WordDotAspx;
					_fileNameOnly = webFormNamePrefix + _table.Name + "By" + _fkColumn.Name;
				}
			}

			// The using block disposes the writer, which also flushes it. Nothing is written to
			// the file until the single Write at the end.
			using (sw = new System.IO.StreamWriter(_fileName))
			{
				sb = new StringBuilder();

				// Directive

				if (_gridViewType == GridViewType.FilterBy)
				{
					sb.AppendLine("<%@ Page Title=\"" + _table.Name + " By " + _fkColumn.Name + "\" Language=\"" + _languageAbbreviation + "\" MasterPageFile=\"~/" + _masterPageName + ".master\" AutoEventWireup=\"true\" " +
					              "CodeFile=\"" + _fileNameOnly + MyConstants.WordDotAspx + _fileExtension + "\" Inherits=\"" + _nameSpace + "." + _fileNameOnly + "\" %>");
				}
				else if (_gridViewType == GridViewType.Search)
				{
					// Search pages are the only ones that turn off event validation in the
					// directive. Apart from that, and the " By " title used by FilterBy, the three
					// directives are identical.
					sb.AppendLine("<%@ Page Title=\"" + _table.Name + "\" Language=\"" + _languageAbbreviation + "\" EnableEventValidation=\"false\" MasterPageFile=\"~/" + _masterPageName + ".master\" AutoEventWireup=\"true\" " +
					              "CodeFile=\"" + _fileNameOnly + MyConstants.WordDotAspx + _fileExtension + "\" Inherits=\"" + _nameSpace + "." + _fileNameOnly + "\" %>");
				}
				else
				{
					sb.AppendLine("<%@ Page Title=\"" + _table.Name + "\" Language=\"" + _languageAbbreviation + "\" MasterPageFile=\"~/" + _masterPageName + ".master\" AutoEventWireup=\"true\" " +
					              "CodeFile=\"" + _fileNameOnly + MyConstants.WordDotAspx + _fileExtension + "\" Inherits=\"" + _nameSpace + "." + _fileNameOnly + "\" %>");
				}
				// The blank line only spaces the generated markup.
				sb.AppendLine("");

				// The first Content block fills the master page's head placeholder with
				// stylesheets, script references and inline page script.
				sb.AppendLine("<asp:Content ID=\"Content1\" ContentPlaceHolderID=\"" + _headContentPlaceHolderName + "\" Runat=\"Server\">");
				// The tooltip stylesheet is used by the five kinds listed here. Only ASPNET45
				// targets also get the tooltip script, through the Styles and Scripts bundling
				// helpers. Other targets get just a plain link tag with the relative prefix.
				if (_gridViewType == GridViewType.AddEdit ||
				    _gridViewType == GridViewType.ReadOnly ||
				    _gridViewType == GridViewType.MoreInfoOnly ||
				    _gridViewType == GridViewType.Totals ||
					_gridViewType == GridViewType.FilterBy)
				{
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <%: Styles.Render(\"~/Styles/jquery.tooltip.css\") %>");
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.tooltip.min.js\") %>");
					}
					else
					{
						sb.AppendLine("    <link rel=\"stylesheet\" type=\"text/css\" href=\"" + _dotDotSlash + "Styles/jquery.tooltip.css\" />");
					}
				}

				// Each grid kind loads its own client script. On ASPNET45 the reference is an
				// app-rooted "~/" path through Scripts.Render, and otherwise it is a plain script
				// tag that uses _dotDotSlash. Only AddEdit adds the validation and metadata
				// plugins, and those only on ASPNET45.
				if (_gridViewType == GridViewType.Redirect)
				{
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-script.js\") %>");
					}
					else
					{
						sb.AppendLine("    <script src=\"" + _dotDotSlash + "Scripts/gridview-script.js\" type=\"text/javascript\"></script>");
					}
				}
				else if (_gridViewType == GridViewType.AddEdit)
				{
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.validate.min.js\") %>");
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.metadata.min.js\") %>");
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-addrecord-script.js\") %>");
					}
					else
					{
						sb.AppendLine("    <script src=\"" + _dotDotSlash + "Scripts/gridview-addrecord-script.js\" type=\"text/javascript\"></script>");
					}
				}
				else if (_gridViewType == GridViewType.ReadOnly)
				{
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-readonly-script.js\") %>");
					}
					else
					{
						sb.AppendLine("    <script src=\"" + _dotDotSlash + "Scripts/gridview-readonly-script.js\" type=\"text/javascript\"></script>");
					}
				}
				else if (_gridViewType == GridViewType.MoreInfoOnly)
				{
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-moreinfo-script.js\") %>");
					}
					else
					{
						sb.AppendLine("    <script src=\"" + _dotDotSlash + "Scripts/gridview-moreinfo-script.js\" type=\"text/javascript\"></script>");
					}
				}
				else if (_gridViewType == GridViewType.Totals || _gridViewType == GridViewType.FilterBy)
				{
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-totals-script.js\") %>");
					}
					else
					{
						sb.AppendLine("    <script src=\"" + _dotDotSlash + "Scripts/gridview-totals-script.js\" type=\"text/javascript\"></script>");
					}
				}
				else if (_gridViewType == GridViewType.Inline)
				{
					// Inline and Search always emit Scripts.Render references, whatever the value
					// of _appType.
					sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.validate.min.js\") %>");
					sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.metadata.min.js\") %>");
					sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-inline-script.js\") %>");
				}
				else if (_gridViewType == GridViewType.Search)
				{
					sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.validate.min.js\") %>");
					sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.metadata.min.js\") %>");
					sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-search-script.js\") %>");
				}


				// The inline JavaScript is appended by kind-specific helpers after the script
				// references, inside the same head block. Inline and Search get no helper here.
				if (_gridViewType == GridViewType.Redirect)
				{
					this.AppendJavaScriptForAdminOnly(sb);
				}
				else if (_gridViewType == GridViewType.AddEdit)
				{
					this.AppendJavaScriptForAddEdit(sb);
				}
				else if (_gridViewType == GridViewType.MoreInfoOnly)
				{
					this.AppendJavaScriptForMoreInfo(sb);
				}
				else if (_gridViewType == GridViewType.ReadOnly)
				{
					this.AppendJavaScriptForReadOnly(sb);
				}
				else if (_gridViewType == GridViewType.Totals || _gridViewType == GridViewType.FilterBy)
				{
					this.AppendJavaScriptForTotalsAndFilterBy(sb);
				}

				// Closes the head Content block.
				sb.AppendLine("</asp:Content>");
				sb.AppendLine("");

				// The second Content block holds the visible page body in the master page's main
				// placeholder.
				sb.AppendLine("<asp:Content ID=\"Content2\" ContentPlaceHolderID=\"" + _mainContentPlaceHolderName + "\" Runat=\"Server\">");

				// Must be before work with update panel and others
				if (_appType != ApplicationType.ASPNET45)
				{
					// Only non-ASPNET45 targets get a ScriptManager written into the page.
					// ASPNET45 pages get none from this method.
					sb.AppendLine("    <asp:ScriptManager ID=\"ScriptManager1\" runat=\"server\" />");
					sb.AppendLine("");
				}

				// Hidden literals carry the sort column and direction across postbacks for Inline
				// and Search. Search also keeps the current page, starting at "1", and
				// ListLastParam. Visible="false" keeps them out of the rendered HTML.
				if (_gridViewType == GridViewType.Inline || _gridViewType == GridViewType.Search)
				{
					sb.AppendLine("    <asp:Literal ID=\"LitSortExpression\" Visible=\"false\" runat=\"server\" />");
					sb.AppendLine("    <asp:Literal ID=\"LitSortDirection\" Visible=\"false\" runat=\"server\" />");

					if (_gridViewType == GridViewType.Search)
					{
						sb.AppendLine("    <asp:Literal ID=\"LitCurrentPage\" Text=\"1\" Visible=\"false\" runat=\"server\" />");
						sb.AppendLine("    <asp:Literal ID=\"ListLastParam\" Visible=\"false\" runat=\"server\" />");
					}
					sb.AppendLine("");
				}

				// Empty dialog containers are filled by the page's delete script. The error dialog
				// id is errorDialog on ASPNET45 and deleteErrorDialog otherwise, so the script on
				// the page must use the id that matches the target.
				if (_gridViewType == GridViewType.Redirect ||
				    _gridViewType == GridViewType.AddEdit ||
				    _gridViewType == GridViewType.Inline ||
					_gridViewType == GridViewType.Search)
				{
					sb.AppendLine("    <div id=\"deleteConfirmationDialog\"></div>");
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <div id=\"errorDialog\" title=\"An error occured during item deletion!\"></div>");
					}
					else
					{
						sb.AppendLine("    <div id=\"deleteErrorDialog\" title=\"An error occured during item deletion!\"></div>");
					}
					sb.AppendLine("");
				}

				// Redirect and Search link to a separate add/edit page. For table Orders the
				// target is PrefixForCheckedWebFormAddEdit + "Orders.aspx", or
				// FolderForCheckedWebFormAddEdit + "/Orders" + WordWeb + ".aspx" when pages are
				// organized. With friendly URLs every ".aspx" in the string is removed.
				if (_gridViewType == GridViewType.Redirect || _gridViewType == GridViewType.Search)
				{
					// SPECIAL CASE!
					addNewRecordFolder = _organizeWebForm.PrefixForCheckedWebFormAddEdit + _table.Name + MyConstants.WordDotAspx;
					if (_isOrganizeGeneratedWebForms)
					{
						addNewRecordFolder = _organizeWebForm.FolderForCheckedWebFormAddEdit + "/" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
					}

					if (_isUseFriendlyUrls)
					{
						addNewRecordFolder = addNewRecordFolder.Replace(".aspx", "");
					}

					// On ASPNET45, friendly URLs use the path form ".../add" and other URLs use
					// "?operation=add". Both links, the image and the text, point to the same
					// address.
					if (_appType == ApplicationType.ASPNET45)
					{
						if (_isUseFriendlyUrls)
						{
							sb.AppendLine("    <asp:HyperLink ID=\"HlnkAdd\" NavigateUrl=\"~/" + addNewRecordFolder + "/add\" ImageUrl=\"~/Images/Add.gif\" ToolTip=\"Add New " + _table.Name + "\" runat=\"server\" />");
							sb.AppendLine("    <asp:HyperLink ID=\"HlnkAddNewRecord\" Text=\"Add New " + _table.Name + "\" NavigateUrl=\"~/" + addNewRecordFolder + "/add\" runat=\"server\" />");
						}
						else
						{
							sb.AppendLine("    <asp:HyperLink ID=\"HlnkAdd\" NavigateUrl=\"~/" + addNewRecordFolder + "?operation=add\" ImageUrl=\"~/Images/Add.gif\" ToolTip=\"Add New " + _table.Name + "\" runat=\"server\" />");
							sb.AppendLine("    <asp:HyperLink ID=\"HlnkAddNewRecord\" Text=\"Add New " + _table.Name + "\" NavigateUrl=\"~/" + addNewRecordFolder + "?operation=add\" runat=\"server\" />");
						}
					}
					else
					{
						// Targets other than ASPNET45 emit a plain anchor with an image, followed
						// by a server HyperLink, and both use the "?operation=add" form.
						sb.AppendLine("    <a href=\"" + _dotDotSlash + addNewRecordFolder + "?operation=add\"><img src=\"" + _dotDotSlash + "Images/Add.gif\" alt=\"Add New " + _table.Name + "\" style=\"border: none;\" /></a>&nbsp;<asp:HyperLink runat=\"server\" ID=\"hlAddNewRecord\" Text=\"Add New Record\" NavigateUrl=\"~/" + addNewRecordFolder + "?operation=add\" />");
					}
					sb.AppendLine("    <br /><br />");
				}
				else if (_gridViewType == GridViewType.AddEdit)
				{
					if (_appType == ApplicationType.ASPNET45)
					{
						sb.AppendLine("    <asp:HyperLink ID=\"showAddNewRecord1\" ClientIDMode=\"Static\" NavigateUrl=\"#\" ImageUrl=\"~/Images/Add.gif\" ToolTip=\"Add New " + _table.Name + "\" runat=\"server\" />");
						sb.AppendLine("    <asp:HyperLink ID=\"showAddNewRecord2\" ClientIDMode=\"Static\" Text=\"Add New " + _table.Name + "\" NavigateUrl=\"#\" runat=\"server\" /> ");
					}
					else
					{
						sb.AppendLine("    <a id=\"showAddNewRecord1\" href=\"#\"><img src=\"" + _dotDotSlash + "Images/Add.gif\" alt=\"Add New " + _table.Name + "\" style=\"border: none;\" /></a>&nbsp;<a id=\"showAddNewRecord2\" href=\"#\">Add New " + _table.Name + "</a>");
					}
					sb.AppendLine("    <br /><br />");
				}

				// AddEdit embeds the add/edit record form above the grid. It uses the shared
				// Functions.AppendAddEditRecord in its GridView mode, with the current validation,
				// layout and target settings.
				if (_gridViewType == GridViewType.AddEdit)
				{
					Functions.AppendAddEditRecord(sb,
					                              _table,
					                              _selectedTables,
					                              AppendAddEditRecordType.GridView,
					                              _isUseJQueryValidation,
					                              _isOrganizeGeneratedWebForms,
					                              _organizeWebForm,
					                              _appVersion,
					                              false,
												  _appType,
												  false);
				} 
				else if (_gridViewType == GridViewType.MoreInfoOnly)
				{
					// MoreInfoOnly writes its record-detail markup at this point, before the grid.
					this.AppendMoreInfoOnRecord(sb);
				}
				else if (_gridViewType == GridViewType.Totals)
				{
					// Totals shows a record-count label above the grid. The label is given an ID,
					// so the page's code can set its text.
					sb.AppendLine("    <b>Number of Records: <asp:Label ID=\"LblNumberOfRecords\" runat=\"server\" /></b><br /><br />");
				}
				else if (_gridViewType == GridViewType.FilterBy)
				{
					// FilterBy renders a drop-down of the referenced table's rows above the grid.
					// For an _fkTable named Customers the non-ASPNET45 data source id is
					// OdsCustomersDropDownListData. ASPNET45 targets leave DataSourceID out.
					// AutoPostBack makes each new selection post back.
					dataSourceID = " DataSourceID=\"Ods" + _fkTable.Name + "DropDownListData\"";
					if (_appType == ApplicationType.ASPNET45)
					{
						dataSourceID = string.Empty;
					}

					sb.AppendLine("    <b>" + _fkColumn.Name + ":</b>");
					sb.AppendLine("    <asp:DropDownList ID=\"Ddl" + _fkTable.Name + "\"" + dataSourceID);
					sb.AppendLine("        DataValueField=\"" + _fkColumn.ForeignKeyColumnName + "\" DataTextField=\"" + _fkTable.DataTextField + "\"");
					sb.AppendLine("        AutoPostBack=\"true\" runat=\"server\" />");
					sb.AppendLine("    <br /><br />");
					sb.AppendLine("");
				}

				// The UpdatePanel wraps the grid, and for Search its pager, so that sorting,
				// paging and commands refresh only this region.
				sb.AppendLine("    <asp:UpdatePanel ID=\"UpdatePanel1\" runat=\"server\">");
				sb.AppendLine("        <ContentTemplate>");

				// Code is different for Inline and Search and differs from the other Grids
				if (_appType == ApplicationType.ASPNET45)
				{
					// On ASPNET45, Inline and Search place their add controls inside the panel,
					// ahead of the grid.
					if (_gridViewType == GridViewType.Inline)
					{
						this.AppendAddButtonsAndTablePanel(sb);
					}
					else if (_gridViewType == GridViewType.Search)
					{
						this.AppendSearchOrInlineAddControls(sb);
					}
				}

				// GridView
				if (_appType == ApplicationType.ASPNET45)
				{
					// On ASPNET45 the grid uses model binding through ItemType and SelectMethod.
					// DeleteMethod is added for Redirect, AddEdit and Inline, and UpdateMethod
					// only for Inline. Both strings start with a space so they can be appended
					// directly to the attribute line.
					deleteCommand = string.Empty;
					updateCommand = string.Empty;
					if (_gridViewType == GridViewType.Redirect ||
						_gridViewType == GridViewType.AddEdit ||
						_gridViewType == GridViewType.Inline)
					{
						deleteCommand = " DeleteMethod=\"DeleteGridItem\"";
					}
					if (_gridViewType == GridViewType.Inline)
					{
						updateCommand = " UpdateMethod=\"UpdateItem\"";
					}

					// DataKeyNames comes from the table, so a composite key lists every key column
					// here.
					sb.AppendLine("	        <asp:GridView ID=\"GridView1\" runat=\"server\" DataKeyNames=\"" + _table.DataKeyNames + "\"");
					if (_gridViewType == GridViewType.Search)
					{
						// Search grids on ASPNET45 do not use model binding. They rely on Sorting
						// and RowDeleting event handlers and hide the header row.
						sb.AppendLine("                onsorting=\"GridView1_Sorting\" OnRowDeleting=\"GridView1_RowDeleting\" ShowHeader=\"false\"");
					}
					else
					{
						// With namespace MyApp and table Orders, ItemType becomes "MyApp." +
						// MyConstants.WordBusinessObject + ".Orders". The page's SelectMethod must
						// return that type.
						sb.AppendLine("             ItemType=\"" + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + "\" SelectMethod=\"GetGridData\"" + deleteCommand + updateCommand);
					}
					if (_gridViewType == GridViewType.Inline)
					{
						sb.AppendLine("                OnRowUpdating=\"GridView1_RowUpdating\" EnableModelValidation=\"true\"");
					}
				}
				else
				{
					// Targets other than ASPNET45 bind the grid to ObjectDataSource1, whose markup
					// is appended near the end of the page.
					sb.AppendLine("	        <asp:GridView ID=\"GridView1\" runat=\"server\" DataKeyNames=\"" + _table.DataKeyNames + "\" DataSourceID=\"ObjectDataSource1\"");
				}

				// The last attribute line closes the opening GridView tag. Totals turns on the
				// footer, while Search and Inline use fixed-width skin variants built from
				// _gridViewSkinId plus a suffix. Search is the only kind that leaves out the
				// RowCreated handler.
				if (_gridViewType == GridViewType.Totals)
				{
					sb.AppendLine("		        onrowdatabound=\"GridView1_RowDataBound\" onrowcreated=\"GridView1_RowCreated\" SkinID=\"" + _gridViewSkinId + "\" ShowFooter=\"true\">");
				}
				else if (_gridViewType == GridViewType.Search)
				{
					sb.AppendLine("		        onrowdatabound=\"GridView1_RowDataBound\" SkinID=\"" + _gridViewSkinId + "FixedNoPaging\" Width=\"" + _fixedGridWidth + "\">");
				}
				else if (_gridViewType == GridViewType.Inline)
				{
					sb.AppendLine("		        onrowdatabound=\"GridView1_RowDataBound\" onrowcreated=\"GridView1_RowCreated\" SkinID=\"" + _gridViewSkinId + "Fixed\" Width=\"" + _fixedGridWidth + "\">");
				}
				else
				{
					sb.AppendLine("		        onrowdatabound=\"GridView1_RowDataBound\" onrowcreated=\"GridView1_RowCreated\" SkinID=\"" + _gridViewSkinId + "\">");
				}
				sb.AppendLine("		        <Columns>");

				// The foreign-key bookkeeping fields are cleared before each column pass, so that
				// each pass starts with an empty list and a zero counter.
				_delimitedForeignKeyTableNames.Clear();
				_delimitedForeignKeyCtr = 0;

				// Search and Inline add the same CSS class to every field they write. Later the
				// last occurrence is taken back out.
				textOfItemStyleCssClass = string.Empty;
				if (_gridViewType == GridViewType.Search || _gridViewType == GridViewType.Inline)
				{
					textOfItemStyleCssClass = " ItemStyle-CssClass=\"inlineGridViewItemStyle\"";
				}

				// PrimaryKey
				foreach (Column col in _table.PrimaryKeyColumns)
				{
					sortExpression = " SortExpression=\"" + col.Name + "\"";
					if (col.IsBinaryOrSpatialDataType)
					{
						sortExpression = string.Empty;
					}

					// A key column that is also a foreign key becomes a link to the referenced
					// table's details page. If the referenced table is not among _selectedTables,
					// GetForeignTable's null means Redirect and Search write no field at all for
					// this column.
					if (col.IsForeignKey)
					{
						if (_gridViewType == GridViewType.Redirect ||
							_gridViewType == GridViewType.Search)
						{
							foreignTable = Functions.GetForeignTable(_table, col, _selectedTables);
							if (foreignTable != null)
							{
								// For a referenced table Customers, the default is
								// PrefixForCheckedWebFormRecordDetails + "Customers.aspx". In the
								// organized layout it is the details folder + "/Customers" +
								// WordWeb + ".aspx". Friendly URLs remove ".aspx".
								detailsFilename = _organizeWebForm.PrefixForCheckedWebFormRecordDetails + col.ForeignKeyTableName + MyConstants.WordDotAspx;
								if (_isOrganizeGeneratedWebForms)
								{
									detailsFilename = _organizeWebForm.FolderForCheckedWebFormRecordDetails + "/" + col.ForeignKeyTableName + MyConstants.WordWeb + MyConstants.WordDotAspx;
								}

								if (_isUseFriendlyUrls)
								{
									detailsFilename = detailsFilename.Replace(".aspx", "");
								}

								// HyperLinkField puts each row's column value into {0}. With
								// friendly URLs this gives "~/.../Customers/42". Otherwise it
								// gives "?customerid=42", where the name is the lower-cased
								// ForeignKeyColumnNameNoSpaces.
								if (_isUseFriendlyUrls)
								{
									sb.AppendLine("			        <asp:HyperLinkField DataTextField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" DataNavigateUrlFields=\"" + col.Name +
									              "\" DataNavigateUrlFormatString=\"~/" + detailsFilename + "/{0}\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
								}
								else
								{
									sb.AppendLine("			        <asp:HyperLinkField DataTextField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" DataNavigateUrlFields=\"" + col.Name +
									              "\" DataNavigateUrlFormatString=\"~/" + detailsFilename + "?" + col.ForeignKeyColumnNameNoSpaces.ToLower() + "={0}\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
								}
							}
						}
						else if (_gridViewType == GridViewType.Inline)
						{
							// Inline follows the same link rule, but when the referenced table is
							// missing it falls back to a read-only BoundField rather than writing
							// nothing.
							foreignTable = Functions.GetForeignTable(_table, col, _selectedTables);
							if (foreignTable != null)
							{
								detailsFilename = _organizeWebForm.PrefixForCheckedWebFormRecordDetails + col.ForeignKeyTableName + MyConstants.WordDotAspx;
								if (_isOrganizeGeneratedWebForms)
								{
									detailsFilename = _organizeWebForm.FolderForCheckedWebFormRecordDetails + "/" + col.ForeignKeyTableName + MyConstants.WordWeb + MyConstants.WordDotAspx;
								}

								if (_isUseFriendlyUrls)
								{
									detailsFilename = detailsFilename.Replace(".aspx", "");
								}

								if (_isUseFriendlyUrls)
								{
									sb.AppendLine("			        <asp:HyperLinkField DataTextField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" DataNavigateUrlFields=\"" + col.Name +
									              "\" DataNavigateUrlFormatString=\"~/" + detailsFilename + "/{0}\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
								}
								else
								{
									sb.AppendLine("			        <asp:HyperLinkField DataTextField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" DataNavigateUrlFields=\"" + col.Name +
									              "\" DataNavigateUrlFormatString=\"~/" + detailsFilename + "?" + col.ForeignKeyColumnNameNoSpaces.ToLower() + "={0}\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
								}
							}
							else
							{
								sb.AppendLine("			        <asp:BoundField DataField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" ReadOnly=\"true\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
							}
						}
						else
						{
							// The remaining kinds (AddEdit, ReadOnly, MoreInfoOnly, Totals,
							// FilterBy) hand foreign-key key columns to the template-field helper.
							this.AppendForeignKeyTemplateFields(sb, col);
						}
					}
					else
					{
						// For Inline, a key column whose IsPrimaryKeyUnique is true stays
						// read-only. Otherwise it gets an editable TextBox two-way bound with
						// BindItem in edit mode, and a Label bound with Item in display mode.
						if (_gridViewType == GridViewType.Inline)
						{
							if (col.IsPrimaryKeyUnique)
							{
								// Primary Key
								sb.AppendLine("			        <asp:BoundField DataField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" ReadOnly=\"true\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
							}
							else
							{
								sortExpression = " SortExpression=\"" + col.Name + "\"";
								if (col.IsBinaryOrSpatialDataType)
								{
									sortExpression = string.Empty;
								}

								sb.AppendLine("			        <asp:TemplateField HeaderText=\"" + col.NameWithSpaces + "\"" + sortExpression + textOfItemStyleCssClass + ">");
								sb.AppendLine("			            <EditItemTemplate>");
								sb.AppendLine("			                <asp:TextBox ID=\"Txt" + col.Name + "\" SkinID=\"TextBoxInline\" Text='<%# BindItem." + col.Name + " %>' runat=\"server\" />");
								sb.AppendLine("			            </EditItemTemplate>");
								sb.AppendLine("			            <ItemTemplate>");
								sb.AppendLine("			                <asp:Label ID=\"Lbl" + col.Name + "\" Text='<%#: Item." + col.Name + " %>' runat=\"server\" />");
								sb.AppendLine("			            </ItemTemplate>");
								sb.AppendLine("			        </asp:TemplateField>");
							}
						}
						else
						{
							// All non-Inline kinds show non-foreign-key key columns as read-only
							// bound fields.
							sb.AppendLine("			        <asp:BoundField DataField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" ReadOnly=\"true\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
						}
					}
				} // End Primary Key foreach

				// Cleared again so that the non-key pass does not see entries left by the
				// key-column pass.
				_delimitedForeignKeyTableNames.Clear();
				_delimitedForeignKeyCtr = 0;

				// Handle the columns NOT included in PrimaryKeyColumns
				foreach (Column col in _table.Columns)
				{
					// Key columns were already written by the previous loop, so they are skipped
					// here.
					if (!col.IsPrimaryKey)
					{
						if (_gridViewType == GridViewType.Inline)
						{
							// Inline computes its own alignment rather than using the column's
							// GridViewItemStyleHorizontalAlign. Date and numeric types are
							// right-aligned, bit is centered, and every other type has no
							// alignment attribute.
							itemStyleHorizontalAlign = string.Empty;

							sortExpression = " SortExpression=\"" + col.Name + "\"";

							if (col.SQLDataType == SQLType.smalldatetime ||
							    col.SQLDataType == SQLType.datetime ||
							    col.SQLDataType == SQLType.date ||
							    col.SQLDataType == SQLType.smallint ||
							    col.SQLDataType == SQLType.integer ||
							    col.SQLDataType == SQLType.money ||
							    col.SQLDataType == SQLType.smallmoney ||
							    col.SQLDataType == SQLType.floatnumber ||
							    col.SQLDataType == SQLType.decimalnumber)
							{
								itemStyleHorizontalAlign = " ItemStyle-HorizontalAlign=\"Right\"";
							}
							else if (col.SQLDataType == SQLType.bit)
							{
								itemStyleHorizontalAlign = " ItemStyle-HorizontalAlign=\"Center\"";
							}

							if (col.IsBinaryOrSpatialDataType)
							{
								sortExpression = string.Empty;
							}

							sb.AppendLine("			        <asp:TemplateField HeaderText=\"" + col.NameWithSpaces + "\"" + sortExpression + textOfItemStyleCssClass + itemStyleHorizontalAlign + ">");

							// An Inline bit column is drawn as a checkbox image. In edit mode the
							// image is an ImageButton whose AlternateText holds the row's
							// delimited key expression from GetDelimitedItemPrimaryKeys, and whose
							// click is handled by IBtn<Column>_Click. detailsFilename is reused
							// here only to hold that expression.
							if (col.SQLDataType == SQLType.bit)
							{
								detailsFilename = Functions.GetDelimitedItemPrimaryKeys(_table, _language);
								sb.AppendLine("			            <EditItemTemplate>");
								sb.AppendLine("			                <asp:ImageButton ID=\"IBtn" + col.Name + "\" runat=\"server\"");
								// The data-binding expression is written in the page language: C#
								// uses ?:, and VB uses If(). For a nullable column a null value
								// counts as false, so a null Active shows CheckBoxFalse.png.
								if (_language == Language.CSharp)
								{
									if (col.IsNullable)
									{
										sb.AppendLine("			                    ImageUrl='<%#: (Item." + col.Name + ".HasValue ? Item." + col.Name + ".Value : false) ? \"~/Images/CheckBoxTrue.png\" : \"~/Images/CheckBoxFalse.png\" %>'");
									}
									else
									{
										sb.AppendLine("			                    ImageUrl='<%#: Item." + col.Name + " ? \"~/Images/CheckBoxTrue.png\" : \"~/Images/CheckBoxFalse.png\" %>'");
									}
								}
								else
								{
									if (col.IsNullable)
									{
										sb.AppendLine("			                    ImageUrl='<%#: If(If(Item." + col.Name + ".HasValue, Item." + col.Name + ".Value, False), \"~/Images/CheckBoxTrue.png\", \"~/Images/CheckBoxFalse.png\") %>'");
									}
									else
									{
										sb.AppendLine("			                    ImageUrl='<%#: If(Item." + col.Name + ", \"~/Images/CheckBoxTrue.png\", \"~/Images/CheckBoxFalse.png\") %>'");
									}
								}
								sb.AppendLine("			                    BorderStyle=\"None\" BackColor=\"Transparent\" ");
								sb.AppendLine("			                    AlternateText='<%#: " + detailsFilename + " %>' ");
								sb.AppendLine("			                    Width=\"16\" Height=\"16\" OnClick=\"IBtn" + col.Name + "_Click\" />");
								sb.AppendLine("			            </EditItemTemplate>");
								sb.AppendLine("			            <ItemTemplate>");

								// Display mode shows the same true or false image as a plain
								// Image, with no click handler.
								if (_language == Language.CSharp)
								{
									if (col.IsNullable)
									{
										sb.AppendLine("			                <asp:Image ID=\"Img" + col.Name + "\" ImageUrl='<%#: (Item." + col.Name + ".HasValue ? Item." + col.Name + ".Value : false) ? \"~/Images/CheckBoxTrue.png\" : \"~/Images/CheckBoxFalse.png\" %>' runat=\"server\" />");
									}
									else
									{
										sb.AppendLine("			                <asp:Image ID=\"Img" + col.Name + "\" ImageUrl='<%#: Item." + col.Name + " ? \"~/Images/CheckBoxTrue.png\" : \"~/Images/CheckBoxFalse.png\" %>' runat=\"server\" />");
									}
								}
								else
								{
									if (col.IsNullable)
									{
										sb.AppendLine("			                <asp:Image ID=\"Img" + col.Name + "\" ImageUrl='<%#: If(If(Item." + col.Name + ".HasValue, Item." + col.Name + ".Value, false), \"~/Images/CheckBoxTrue.png\", \"~/Images/CheckBoxFalse.png\") %>' runat=\"server\" />");
									}
									else
									{
										sb.AppendLine("			                <asp:Image ID=\"Img" + col.Name + "\" ImageUrl='<%#: If(Item." + col.Name + ", \"~/Images/CheckBoxTrue.png\", \"~/Images/CheckBoxFalse.png\") %>' runat=\"server\" />");
									}
								}

								sb.AppendLine("			            </ItemTemplate>");
							}
							else
							{
								// foreignTable is reset for every column. Without the reset, a
								// non-foreign-key column would reuse the previous column's table
								// and wrongly get a drop-down.
								foreignTable = null;
								if (col.IsForeignKey)
								{
									foreignTable = Functions.GetForeignTable(_table, col, _selectedTables);
								}

								if (foreignTable != null)
								{
									detailsFilename = _organizeWebForm.PrefixForCheckedWebFormRecordDetails + col.ForeignKeyTableName + MyConstants.WordDotAspx;
									// The link to the related record passes the value in a query
									// parameter named after the lower-cased referenced column, the
									// name the details page reads, and after "/" with friendly URLs.
									// The value itself is appended inside the template.
									operation = "?" + col.ForeignKeyColumnNameNoSpaces.ToLower() + "=";

									if (_isOrganizeGeneratedWebForms)
									{
										detailsFilename = _organizeWebForm.FolderForCheckedWebFormRecordDetails + "/" + col.ForeignKeyTableName + MyConstants.WordWeb + MyConstants.WordDotAspx;
									}

									if (_isUseFriendlyUrls)
									{
										detailsFilename = detailsFilename.Replace(".aspx", "");
										operation = "/";
									}
									
									// Editing a foreign key uses a drop-down filled by the page's
									// Get<Table>DropDownListData method and bound to the column.
									// AppendDataBoundItems keeps the empty "Select One" item ahead
									// of the loaded rows, so that a null value can still be
									// selected.
									sb.AppendLine("			            <EditItemTemplate>");
									sb.AppendLine("			                <asp:DropDownList ID=\"Ddl" + col.Name + "\" SkinID=\"DropDownInline\" SelectMethod=\"Get" + col.ForeignKeyTableName + "DropDownListData\" DataValueField=\"" + col.ForeignKeyColumnName + "\" DataTextField=\"" + foreignTable.DataTextField + "\" SelectedValue='<%# BindItem." + col.Name + " %>' AppendDataBoundItems=\"true\"  runat=\"server\">");
									sb.AppendLine("			                    <asp:ListItem Value=\"\">Select One</asp:ListItem>");
									sb.AppendLine("			                </asp:DropDownList>");
									sb.AppendLine("			            </EditItemTemplate>");
									sb.AppendLine("			            <ItemTemplate>");
									// The display link is built in the template as a relative href
									// with no "~/". With friendly URLs and no organized layout it
									// looks like PrefixForCheckedWebFormRecordDetails +
									// "Customers/42".
									sb.AppendLine("			                <a href=\"" + detailsFilename + operation + "<%#: Item." + col.Name + " %>\"><%#: Item." + col.Name + " %></a>");
									sb.AppendLine("			            </ItemTemplate>");
								}
								else
								{
									// Columns without a selected referenced table are edited as a
									// plain TextBox and shown as a Label.
									sb.AppendLine("			            <EditItemTemplate>");
									sb.AppendLine("			                <asp:TextBox ID=\"Txt" + col.Name + "\" SkinID=\"TextBoxInline\" Text='<%# BindItem." + col.Name + " %>' runat=\"server\" />");
									sb.AppendLine("			            </EditItemTemplate>");
									sb.AppendLine("			            <ItemTemplate>");
									sb.AppendLine("			                <asp:Label ID=\"Lbl" + col.Name + "\" Text='<%#: Item." + col.Name + " %>' runat=\"server\" />");
									sb.AppendLine("			            </ItemTemplate>");
								}
							}

							// Closes the TemplateField opened for this Inline column, whichever
							// branch filled it.
							sb.AppendLine("			        </asp:TemplateField>");
						}
						else if (!col.IsForeignKey)
						{
							// The other kinds use field markup the Column already provides. The
							// CSS class is inserted before every " />" in that markup. Binary and
							// spatial columns use the variant without sorting or a hyperlink.
							if (col.IsBinaryOrSpatialDataType)
							{
								sb.AppendLine("			        " + col.GridViewColumnFieldNoSortNoHyperLink.Replace(" />", textOfItemStyleCssClass + " />"));
							}
							else
							{
								sb.AppendLine("			        " + col.GridViewColumnField.Replace(" />", textOfItemStyleCssClass + " />"));
							}
						}
						else
						{
							if (col.IsForeignKey)
							{
								// Non-key foreign keys in Redirect and Search link to the details
								// page, using the same URL rule as key columns. When the
								// referenced table is not selected they fall back to a read-only
								// BoundField, and that fallback has no alignment attribute.
								if (_gridViewType == GridViewType.Redirect ||
									_gridViewType == GridViewType.Search)
								{
									foreignTable = Functions.GetForeignTable(_table, col, _selectedTables);

									sortExpression = " SortExpression=\"" + col.Name + "\"";
									if (col.IsBinaryOrSpatialDataType)
									{
										sortExpression = string.Empty;
									}

									if (foreignTable != null)
									{
										detailsFilename = _organizeWebForm.PrefixForCheckedWebFormRecordDetails + col.ForeignKeyTableName + MyConstants.WordDotAspx;
										if (_isOrganizeGeneratedWebForms)
										{
											detailsFilename = _organizeWebForm.FolderForCheckedWebFormRecordDetails + "/" + col.ForeignKeyTableName + MyConstants.WordWeb + MyConstants.WordDotAspx;
										}

										if (_isUseFriendlyUrls)
										{
											detailsFilename = detailsFilename.Replace(".aspx", "");
										}

										if (_isUseFriendlyUrls)
										{
											sb.AppendLine("			        <asp:HyperLinkField DataTextField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" DataNavigateUrlFields=\"" + col.Name +
											              "\" DataNavigateUrlFormatString=\"~/" + detailsFilename + "/{0}\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
										}
										else
										{
											sb.AppendLine("			        <asp:HyperLinkField DataTextField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" DataNavigateUrlFields=\"" + col.Name +
											              "\" DataNavigateUrlFormatString=\"~/" + detailsFilename + "?" + col.ForeignKeyColumnNameNoSpaces.ToLower() + "={0}\"" + sortExpression + " " + col.GridViewItemStyleHorizontalAlign + textOfItemStyleCssClass + " />");
										}
									}
									else
									{
										sb.AppendLine("			        <asp:BoundField DataField=\"" + col.Name + "\" HeaderText=\"" + col.NameWithSpaces + "\" ReadOnly=\"true\"" + sortExpression + textOfItemStyleCssClass + " />");
									}
								}
								else
								{
									// Other kinds hand non-key foreign keys to the same
									// template-field helper that key columns use.
									this.AppendForeignKeyTemplateFields(sb, col);
								}
							}
						}
					}
				} // End of NOT PrimaryKeyColumns foreach

				// Remove SearchOrInline stuff
				if ((_gridViewType == GridViewType.Search) || (_gridViewType == GridViewType.Inline))
				{
					// Removes only the last occurrence of the CSS class in everything built so
					// far. This is normally the last field the two loops wrote, so that field
					// alone loses the class. LastIndexOf searches the whole page text. If the
					// class text is not present, the index is -1 and StringBuilder.Replace throws
					// ArgumentOutOfRangeException.
					textOfItemStyleCssClass = " ItemStyle-CssClass=\"inlineGridViewItemStyle\"";

					lastCssClassIndex = sb.ToString().LastIndexOf(textOfItemStyleCssClass);
					sb.Replace(textOfItemStyleCssClass, "", lastCssClassIndex, textOfItemStyleCssClass.Length);
				}

				// Delete
				if (_gridViewType == GridViewType.Redirect ||
					_gridViewType == GridViewType.AddEdit ||
					_gridViewType == GridViewType.Search)
				{
					// Command columns come after the data columns. Redirect, AddEdit and Search
					// share edit and delete templates, MoreInfoOnly gets a slide template, and
					// Inline gets edit, update, cancel and delete buttons. ReadOnly, Totals and
					// FilterBy get none.
					this.AppendAddEditDeleteTemplateFields(sb);
				}
				else if (_gridViewType == GridViewType.MoreInfoOnly)
				{
					this.AppendMoreInfoSlideTemplateField(sb);
				}
				else if (_gridViewType == GridViewType.Inline)
				{
					this.AppendAddGridViewInlineEditUpdateCancelDeleteTemplateFields(sb);
				}

				sb.AppendLine("		        </Columns>");
				// The empty-data message is written only for ASPNET45 targets.
				if (_appType == ApplicationType.ASPNET45)
				{
					sb.AppendLine("		        <EmptyDataTemplate>No records found!</EmptyDataTemplate>");
				}
				sb.AppendLine("	        </asp:GridView>");

				// Paging
				if (_gridViewType == GridViewType.Search)
				{
					// Search's pager is placed after the grid, inside the same ContentTemplate, so
					// that it refreshes together with the rows.
					this.AppendSearchPager(sb);
				}

				sb.AppendLine("        </ContentTemplate>");
				sb.AppendLine("    </asp:UpdatePanel>");
				sb.AppendLine("");

				// UpdateProgress
				sb.AppendLine("    <asp:UpdateProgress ID=\"UpdateProgress1\" AssociatedUpdatePanelID=\"UpdatePanel1\" runat=\"server\" DisplayAfter=\"0\">");
				sb.AppendLine("        <ProgressTemplate>");
				sb.AppendLine("	        <br />");
				sb.AppendLine("	        <img src=\"" + _dotDotSlash + "Images/ActivityIndicator.gif\" alt=\"\" /> Processing your request.  Please wait....");
				sb.AppendLine("        </ProgressTemplate>");
				sb.AppendLine("    </asp:UpdateProgress>");
				sb.AppendLine("");


				// Done with the HTML so go back and fill in the ObjectDataSource1's
				if (_appType != ApplicationType.ASPNET45)
				{
					// Only targets other than ASPNET45 get data-source markup, and it is chosen by
					// grid kind. No data source is written here for Inline or Search.
					if (_gridViewType == GridViewType.Redirect ||
					    _gridViewType == GridViewType.AddEdit)
					{
						this.AppendObjectDataSourceWithDelete(sb);
					}
					else if (_gridViewType == GridViewType.ReadOnly || _gridViewType == GridViewType.MoreInfoOnly)
					{
						this.AppendObjectDataSourceNoDelete(sb);
					}
					else if (_gridViewType == GridViewType.Totals)
					{
						this.AppendObjectDataSourceWithOnSelected(sb);
					}
					else if (_gridViewType == GridViewType.FilterBy)
					{
						this.AppendObjectDataSourceWithOnSelectParameters(sb);
					}

					if (_gridViewType == GridViewType.AddEdit)
					{
						// Have to do HTML AFTER the second level of the ObjectDataSource
						this.AppendDropDownListDataSource(sb);
					}
					else if (_gridViewType == GridViewType.FilterBy)
					{
						// Have to do HTML AFTER the second level of the ObjectDataSource
						this.AppendDropDownListDataSourceForFilterBy(sb);
					}
				}
				// Closes the main Content block. The next statement writes the whole page to the
				// file in a single call.
				sb.AppendLine("</asp:Content>");

				sw.Write(sb.ToString());
			}
        }
    }
}
