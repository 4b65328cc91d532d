/*
 * Writes a helper source file for a generated web application: a static `Functions` class in C# or
 * VB, saved to the path passed to the constructor. The constructor stores its arguments in fields
 * and immediately calls exactly one of the two generators, chosen by language. Each generator
 * builds the whole file in a StringBuilder and writes it once. The application type decides which
 * helpers go into the file: GridView sorting and hover helpers plus modal error helpers for the
 * ASPNET types, and SQL WHERE-clause builders for ASPNETMVC. Both generators emit the same set of
 * members for the same application type.
 */
using System;
using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Produces no object state beyond its inputs; constructing it with arguments is the whole
    /// operation, and the file exists on disk once the constructor returns.
    /// </summary>
    public class FunctionsFile
    {
        /// <summary>
        /// Target file path; StreamWriter creates the file, or overwrites it if it already exists.
        /// </summary>
        private string _fullFileNamePath;
        /// <summary>
        /// Emitted verbatim after "namespace"/"Namespace", so it must already be a valid namespace
        /// for the chosen language.
        /// </summary>
        private string _nameSpace;
        private Language _language;
        /// <summary>
        /// Controls which optional blocks are written; a value other than ASPNET, ASPNET45 or
        /// ASPNETMVC yields a class holding only the private constructor and RemoveSpecialChars.
        /// </summary>
        private ApplicationType _appType;
        /// <summary>
        /// Read only for ASPNETMVC, where it forms the "&lt;websiteName&gt;.Domain" import; with
        /// the default empty value that import would become "using .Domain;".
        /// </summary>
        private string _websiteName;

        /// <summary>
        /// Sets no fields and writes nothing, because the generators are private and run only from
        /// the other constructor.
        /// </summary>
        public FunctionsFile()
        {

        }

        /// <summary>
        /// Generation runs inside the constructor, so an I/O failure such as a bad path or a locked
        /// file surfaces as an exception from `new`. Example: `new FunctionsFile(path, "Shop.Web",
        /// Language.CSharp)` writes the ASPNET variant, which is the default application type.
        /// </summary>
        public FunctionsFile(string fullFileNamePath, string nameSpace, Language language, ApplicationType appType = ApplicationType.ASPNET, string websiteName = "")
        {
            _fullFileNamePath = fullFileNamePath;
            _nameSpace = nameSpace;
            _language = language;
            _appType = appType;
            _websiteName = websiteName;

            // Any Language value other than CSharp falls through to the VB generator.
            if (_language == Language.CSharp)
            {
                GenerateCodeCS();
            }
            else
            {
                GenerateCodeVB();
            }
        }

        private void GenerateCodeCS()
        {
            // Nothing is written until the final Write call, so if generation throws, the file has
            // been created or truncated but left empty. Disposing the writer flushes it.
            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("using System;");
                sb.AppendLine("using System.Web.UI.WebControls;");
                sb.AppendLine("using System.Configuration;");
                sb.AppendLine("using System.Text.RegularExpressions;");
                sb.AppendLine("using System.Web.UI;");
                sb.AppendLine("using System.IO;");

                // This import appears only in MVC output, the same mode that emits GetWhereValue
                // with its FieldType parameter.
                if (_appType == ApplicationType.ASPNETMVC)
                {
                    sb.AppendLine("using " + _websiteName + ".Domain;");
                }

                sb.AppendLine("");
                sb.AppendLine("namespace " + _nameSpace);
                sb.AppendLine("{");
                // The class is sealed and given a private constructor, so callers use it only
                // through its static members.
                sb.AppendLine("    public sealed class Functions");
                sb.AppendLine("    {");
                sb.AppendLine("        private Functions()");
                sb.AppendLine("        {");
                sb.AppendLine("        }");

                // The GridView helpers are shared by both Web Forms variants. ASPNET45 then adds
                // the modal error helpers, and plain ASPNET adds ObjectDataSourceDeleted instead.
                if (_appType == ApplicationType.ASPNET || _appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("");
                    // The generated handler acts only on header rows. It subtracts
                    // nonSortableColumnCount from the column total, so only indices below that
                    // limit can get an arrow. Example: with 6 columns and nonSortableColumnCount 2
                    // the limit is 4, so a sort on column index 4 or 5 shows no image.
                    sb.AppendLine("        public static void GridViewRowCreated(Object sender, GridViewRowEventArgs e, int nonSortableColumnCount)");
                    sb.AppendLine("        {");
                    sb.AppendLine("            if (e != null)");
                    sb.AppendLine("            {");
                    sb.AppendLine("                if (e.Row.RowType == DataControlRowType.Header)");
                    sb.AppendLine("                {");
                    sb.AppendLine("                    GridView gridView = (GridView)sender;");
                    sb.AppendLine("                    int columnCount = gridView.Columns.Count - nonSortableColumnCount;");
                    sb.AppendLine("                    int sortColumnIndex = GetSortColumnIndex(gridView);");
                    sb.AppendLine("");
                    sb.AppendLine("                    if (sortColumnIndex != -1 && sortColumnIndex < columnCount)");
                    sb.AppendLine("                    {");
                    sb.AppendLine("                        AddSortImage(gridView, sortColumnIndex, e.Row);");
                    sb.AppendLine("                    }");
                    sb.AppendLine("                }");
                    sb.AppendLine("            }");
                    sb.AppendLine("        }");
                    sb.AppendLine("");
                    // The generated lookup returns the index of the first column whose
                    // SortExpression equals the grid's. It returns -1 when the grid has no sort
                    // expression or when no column matches; the -1 check in the caller depends on
                    // this.
                    sb.AppendLine("        private static int GetSortColumnIndex(GridView gridView)");
                    sb.AppendLine("        {");
                    sb.AppendLine("            foreach (DataControlField field in gridView.Columns)");
                    sb.AppendLine("            {");
                    sb.AppendLine("                if (!String.IsNullOrEmpty(gridView.SortExpression))");
                    sb.AppendLine("                {");
                    sb.AppendLine("                    if (field.SortExpression == gridView.SortExpression)");
                    sb.AppendLine("                    {");
                    sb.AppendLine("                        return gridView.Columns.IndexOf(field);");
                    sb.AppendLine("                    }");
                    sb.AppendLine("                }");
                    sb.AppendLine("            }");
                    sb.AppendLine("");
                    sb.AppendLine("            return -1;");
                    sb.AppendLine("        }");
                    sb.AppendLine("");
                    // Any direction other than Ascending shows the ArrowDown image. The image path
                    // is "~/" followed by the value of the ArrowUp or ArrowDown app setting, so
                    // that setting must be an application-relative path without a leading slash.
                    sb.AppendLine("        private static void AddSortImage(GridView gridView, int columnIndex, GridViewRow headerRow)");
                    sb.AppendLine("        {");
                    sb.AppendLine("            Image sortImage = new Image();");
                    sb.AppendLine("");
                    sb.AppendLine("            if (gridView.SortDirection == SortDirection.Ascending)");
                    sb.AppendLine("                sortImage.ImageUrl = \"~/\" + ConfigurationManager.AppSettings[\"ArrowUp\"];");    
                    sb.AppendLine("            else");
                    sb.AppendLine("                sortImage.ImageUrl = \"~/\" + ConfigurationManager.AppSettings[\"ArrowDown\"];");
                    sb.AppendLine("");
                    sb.AppendLine("            // add the image to the appropriate header cell");
                    sb.AppendLine("            headerRow.Cells[columnIndex].Controls.Add(sortImage);");
                    sb.AppendLine("        }");
                    sb.AppendLine("");
                    // The generated handler adds client-side mouseover and mouseout handlers to
                    // data rows only. SetGridViewHoverOn and SetGridViewHoverOff must exist as
                    // JavaScript functions on the page.
                    sb.AppendLine("        public static void GridViewRowDataBound(Object sender, GridViewRowEventArgs e, int primaryKeyCount)");
                    sb.AppendLine("        {");
                    sb.AppendLine("            if (e != null)");
                    sb.AppendLine("            {");
                    sb.AppendLine("                if (e.Row.RowType == DataControlRowType.DataRow)");
                    sb.AppendLine("                {");
                    sb.AppendLine("                    // set hover highlight for the gridview");
                    sb.AppendLine("                    e.Row.Attributes.Add(\"onmouseover\", \"SetGridViewHoverOn(this);\");");
                    sb.AppendLine("                    e.Row.Attributes.Add(\"onmouseout\", \"SetGridViewHoverOff(this);\");");
                    sb.AppendLine("                }");
                    sb.AppendLine("            }");
                    sb.AppendLine("        }");
                    sb.AppendLine("");

                    // ASPNET45 output gets the modal error and rounding helpers; plain ASPNET
                    // output gets only the delete-error handler.
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        // When a title is given, it is appended as a second quoted JavaScript
                        // argument. Example: title "Save" and message "Not found" register
                        // "ShowError('Not found', 'Save');". An empty title calls ShowError with
                        // one argument, and a null exception registers nothing.
                        sb.AppendLine("        public static void ShowModalError(Exception ex, Page page, string errorDialogTitle = \"\")");
                        sb.AppendLine("        {");
                        sb.AppendLine("            if (ex != null)");
                        sb.AppendLine("            {");
                        sb.AppendLine("                // show error");
                        sb.AppendLine("                string dialogTitle = String.Empty;");
                        sb.AppendLine("");
                        sb.AppendLine("                if (!String.IsNullOrEmpty(errorDialogTitle))");
                        sb.AppendLine("                    dialogTitle = \", '\" + errorDialogTitle + \"'\";");
                        sb.AppendLine("");
                        // The message is reduced to letters, digits, spaces and hyphens before it
                        // is placed inside single quotes in script, so quotes and line breaks
                        // cannot break the emitted call.
                        sb.AppendLine("                string errorMessage = Functions.RemoveSpecialChars(ex.Message);");
                        // The key "err_msg" combined with the page type means ScriptManager keeps
                        // only the first error script registered for that key in a request. The
                        // final true makes ScriptManager wrap the code in script tags.
                        sb.AppendLine("                ScriptManager.RegisterStartupScript(page, page.GetType(), \"err_msg\", \"ShowError('\" + errorMessage + \"'\" + dialogTitle + \");\", true);");
                        sb.AppendLine("            }");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                        // Unlike ShowModalError, this helper passes errorMessage into the script
                        // unchanged, because it calls ShowHtmlError, which receives markup. The
                        // caller must supply text that is valid inside a single-quoted JavaScript
                        // string.
                        sb.AppendLine("        public static void ShowModalHtmlError(string errorMessage, Page page, string errorDialogTitle)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            // show error");
                        sb.AppendLine("            string dialogTitle = String.Empty;");
                        sb.AppendLine("");
                        sb.AppendLine("            if (!String.IsNullOrEmpty(errorDialogTitle))");
                        sb.AppendLine("                dialogTitle = \", '\" + errorDialogTitle + \"'\";");
                        sb.AppendLine("");
                        sb.AppendLine("            ScriptManager.RegisterStartupScript(page, page.GetType(), \"err_msg\", \"ShowHtmlError('\" + errorMessage + \"'\" + dialogTitle + \");\", true);");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                        // The integer division happens before the decimal conversion, so
                        // Math.Round has nothing to round. The result rounds positive numbers up
                        // to the next multiple of ten. Example: 21 becomes 30/10 = 3, giving 30;
                        // 20 becomes 29/10 = 2, giving 20.
                        sb.AppendLine("        public static int RoundToNearestTens(int number)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            return (int)(Math.Round(Convert.ToDecimal((number + 9) / 10)) * 10);");
                        sb.AppendLine("        }");
                    }
                    else
                    {
                        // Meant as a handler for an ObjectDataSource delete. When the delete
                        // raised an exception, it shows the inner exception's cleaned message
                        // through ShowError. It then sets ExceptionHandled so the data source does
                        // not rethrow the exception.
                        sb.AppendLine("        public static void ObjectDataSourceDeleted(object sender, System.Web.UI.WebControls.ObjectDataSourceStatusEventArgs e, Page page)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            if (e.Exception != null)");
                        sb.AppendLine("            {");
                        sb.AppendLine("                // show delete error");
                        sb.AppendLine("                string errorMessage = Functions.RemoveSpecialChars(e.Exception.InnerException.Message);");
                        sb.AppendLine("                ScriptManager.RegisterStartupScript(page, page.GetType(), \"err_msg\", \"ShowError('\" + errorMessage + \"');\", true);");
                        sb.AppendLine("                e.ExceptionHandled = true;");
                        sb.AppendLine("            }");
                        sb.AppendLine("        }");
                    }
                }

                sb.AppendLine("");
                // Emitted for every application type, because both error helper sets call it. The
                // pattern keeps a-z, A-Z, 0-9, space and hyphen; for example "Error: can't save!"
                // becomes "Error cant save".
                sb.AppendLine("        private static string RemoveSpecialChars(string text)");
                sb.AppendLine("        {");
                sb.AppendLine("            Regex regex = new Regex(\"[^a-zA-Z0-9 -]\");");
                sb.AppendLine("            return regex.Replace(text, \"\");");
                sb.AppendLine("        }");

                // The SQL filter helpers are emitted only for MVC output.
                if (_appType == ApplicationType.ASPNETMVC)
                {
                    sb.AppendLine("");
                    // The generated method returns one bracketed condition per field. String
                    // fields match anywhere with LIKE '%value%'. Date fields and unknown types
                    // compare against a quoted value. Booleans compare with 0 or 1. Numeric and
                    // decimal fields use the invariant-culture number. Example: ("Name", "it's",
                    // String) yields "[Name] LIKE '%it''s%'".
                    sb.AppendLine("        public static string GetWhereValue(string fieldName, string data, FieldType fieldType)");
                    sb.AppendLine("        {");
                    sb.AppendLine("            switch (fieldType)");
                    sb.AppendLine("            {");
                    sb.AppendLine("                case FieldType.String:");
                    sb.AppendLine("                    return \"[\" + fieldName + \"] LIKE '%\" + EscapeSqlText(data) + \"%'\";");
                    sb.AppendLine("                case FieldType.Date:");
                    sb.AppendLine("                    return \"[\" + fieldName + \"] = '\" + EscapeSqlText(data) + \"'\";");
                    sb.AppendLine("                case FieldType.Boolean:");
                    // Only the exact text "false" is treated as false, and a false filter also
                    // matches NULL. Any other text, including "False" or "0", produces "= 1".
                    sb.AppendLine("                    if (data == \"false\")");
                    sb.AppendLine("                        return \"([\" + fieldName + \"] = 0 OR [\" + fieldName + \"] IS NULL)\";");
                    sb.AppendLine("                    else");
                    sb.AppendLine("                        return \"[\" + fieldName + \"] = 1\";");
                    sb.AppendLine("                case FieldType.Numeric:");
                    // A zero filter also matches NULL rows. The zero branch inserts data as typed,
                    // while every other number goes through FormatSqlNumber.
                    sb.AppendLine("                    if (data == \"0\")");
                    sb.AppendLine("                        return \"([\" + fieldName + \"] = \" + data + \" OR [\" + fieldName + \"] IS NULL)\";");
                    sb.AppendLine("                    else");
                    sb.AppendLine("                        return \"[\" + fieldName + \"] = \" + FormatSqlNumber(data);");
                    sb.AppendLine("                case FieldType.Decimal:");
                    // Only these three spellings of zero take the NULL-inclusive branch. Text such
                    // as "0.000" goes through FormatSqlNumber and matches exactly "= 0.000".
                    sb.AppendLine("                    if (data == \"0\" || data == \"0.0\" || data == \"0.00\")");
                    sb.AppendLine("                        return \"([\" + fieldName + \"] = \" + data + \" OR [\" + fieldName + \"] IS NULL)\";");
                    sb.AppendLine("                    else");
                    sb.AppendLine("                        return \"[\" + fieldName + \"] = \" + FormatSqlNumber(data);");
                    sb.AppendLine("                default:");
                    sb.AppendLine("                    return \"[\" + fieldName + \"] = '\" + EscapeSqlText(data) + \"'\";");
                    sb.AppendLine("            }");
                    sb.AppendLine("        }");
                    sb.AppendLine("");
                    sb.AppendLine("        private static string EscapeSqlText(string text)");
                    sb.AppendLine("        {");
                    // Doubles each single quote so the value stays inside the surrounding SQL
                    // literal; for example "it's" becomes "it''s". Null is passed through as null.
                    sb.AppendLine("            return text == null ? text : text.Replace(\"'\", \"''\");");
                    sb.AppendLine("        }");
                    sb.AppendLine("");
                    sb.AppendLine("        private static string FormatSqlNumber(string text)");
                    sb.AppendLine("        {");
                    // Parsing with NumberStyles.Number and the invariant culture accepts a sign, a
                    // thousands separator and a '.' decimal point. It writes the value back with
                    // no separators and keeps its scale, so "1,234.50" becomes "1234.50". Text
                    // that is not a number throws FormatException from the generated method.
                    sb.AppendLine("            return Decimal.Parse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);");
                    sb.AppendLine("        }");
                }

                sb.AppendLine("    }");
                sb.AppendLine("}");

                // The whole file is written in one call; the using block flushes and closes the
                // stream.
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Builds the same member set as GenerateCodeCS for each application type, in VB syntax.
        /// Any change to one generator needs the matching change in the other.
        /// </summary>
        private void GenerateCodeVB()
        {
            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Imports System");
                sb.AppendLine("Imports System.Web.UI.WebControls");
                sb.AppendLine("Imports System.Configuration");
                sb.AppendLine("Imports System.Text.RegularExpressions");
                sb.AppendLine("Imports System.Web.UI");
                sb.AppendLine("Imports System.IO");

                if (_appType == ApplicationType.ASPNETMVC)
                {
                    // As in the C# output, the Domain import is added only for MVC.
                    sb.AppendLine("Imports " + _websiteName + ".Domain");
                }

                sb.AppendLine("");
                sb.AppendLine("Namespace " + _nameSpace);
                sb.AppendLine("");
                // NotInheritable together with the private Sub New gives the same static-only
                // class as the sealed C# version.
                sb.AppendLine("    Public NotInheritable Class Functions");
                sb.AppendLine("        Private Sub New()");
                sb.AppendLine("        End Sub");

                if (_appType == ApplicationType.ASPNET || _appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("");
                    // Same logic as the C# GridViewRowCreated: header rows only, and no arrow on
                    // column indices at or beyond the total minus nonSortableColumnCount.
                    sb.AppendLine("        Public Shared Sub GridViewRowCreated(sender As Object, e As GridViewRowEventArgs, nonSortableColumnCount As Integer)");
                    sb.AppendLine("            If e IsNot Nothing Then");
                    sb.AppendLine("                If e.Row.RowType = DataControlRowType.Header Then");
                    sb.AppendLine("                    Dim gridView As GridView = DirectCast(sender, GridView)");
                    sb.AppendLine("                    Dim columnCount As Integer = gridView.Columns.Count - nonSortableColumnCount");
                    sb.AppendLine("                    Dim sortColumnIndex As Integer = GetSortColumnIndex(gridView)");
                    sb.AppendLine("");
                    sb.AppendLine("                    If sortColumnIndex <> -1 AndAlso sortColumnIndex < columnCount Then");
                    sb.AppendLine("                        AddSortImage(gridView, sortColumnIndex, e.Row)");
                    sb.AppendLine("                    End If");
                    sb.AppendLine("                End If");
                    sb.AppendLine("            End If");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    // Returns -1 when the grid has no sort expression or no column matches, which
                    // the caller tests with "<> -1".
                    sb.AppendLine("        Private Shared Function GetSortColumnIndex(gridView As GridView) As Integer");
                    sb.AppendLine("            For Each field As DataControlField In gridView.Columns");
                    sb.AppendLine("                If Not String.IsNullOrEmpty(gridView.SortExpression) Then");
                    sb.AppendLine("                    If field.SortExpression = gridView.SortExpression Then");
                    sb.AppendLine("                        Return gridView.Columns.IndexOf(field)");
                    sb.AppendLine("                    End If");
                    sb.AppendLine("                End If");
                    sb.AppendLine("            Next");
                    sb.AppendLine("");
                    sb.AppendLine("            Return -1");
                    sb.AppendLine("        End Function");
                    sb.AppendLine("");
                    sb.AppendLine("        Private Shared Sub AddSortImage(gridView As GridView, columnIndex As Integer, headerRow As GridViewRow)");
                    sb.AppendLine("            Dim sortImage As New Image()");
                    sb.AppendLine("");
                    sb.AppendLine("            If gridView.SortDirection = SortDirection.Ascending Then");
                    // The emitted VB concatenates with +, which works here because both operands
                    // are strings.
                    sb.AppendLine("                sortImage.ImageUrl = \"~/\" + ConfigurationManager.AppSettings(\"ArrowUp\")");
                    sb.AppendLine("            Else");
                    sb.AppendLine("                sortImage.ImageUrl = \"~/\" + ConfigurationManager.AppSettings(\"ArrowDown\")");
                    sb.AppendLine("            End If");
                    sb.AppendLine("");
                    sb.AppendLine("            ' add the image to the appropriate header cell");
                    sb.AppendLine("            headerRow.Cells(columnIndex).Controls.Add(sortImage)");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    sb.AppendLine("        Public Shared Sub GridViewRowDataBound(sender As Object, e As GridViewRowEventArgs, primaryKeyCount As Integer)");
                    sb.AppendLine("            If e IsNot Nothing Then");
                    sb.AppendLine("                If e.Row.RowType = DataControlRowType.DataRow Then");
                    sb.AppendLine("                    ' set hover highlight for the gridview");
                    sb.AppendLine("                    e.Row.Attributes.Add(\"onmouseover\", \"SetGridViewHoverOn(this);\")");
                    sb.AppendLine("                    e.Row.Attributes.Add(\"onmouseout\", \"SetGridViewHoverOff(this);\")");
                    sb.AppendLine("                End If");
                    sb.AppendLine("            End If");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");

                    if (_appType == ApplicationType.ASPNET45)
                    {
                        // Optional with a default of "" mirrors the C# default parameter value, so
                        // VB callers can also omit the title.
                        sb.AppendLine("        Public Shared Sub ShowModalError(ex As Exception, page As Page, Optional errorDialogTitle As String = \"\")");
                        sb.AppendLine("            If ex IsNot Nothing Then");
                        sb.AppendLine("                ' show error");
                        // Brackets such as [String] and [GetType] escape names that are VB
                        // keywords. They compile to the same members as the unbracketed C# calls.
                        sb.AppendLine("                Dim dialogTitle As String = [String].Empty");
                        sb.AppendLine("");
                        sb.AppendLine("                If Not [String].IsNullOrEmpty(errorDialogTitle) Then");
                        sb.AppendLine("                    dialogTitle = \", '\" + errorDialogTitle + \"'\"");
                        sb.AppendLine("                End If");
                        sb.AppendLine("");
                        sb.AppendLine("                Dim errorMessage As String = Functions.RemoveSpecialChars(ex.Message)");
                        // Same script shape and "err_msg" key as the C# version, so only the first
                        // error registered for the page in a request is shown.
                        sb.AppendLine("                ScriptManager.RegisterStartupScript(page, page.[GetType](), \"err_msg\", \"ShowError('\" + errorMessage + \"'\" + dialogTitle + \");\", True)");
                        sb.AppendLine("            End If");
                        sb.AppendLine("        End Sub");
                        sb.AppendLine("");
                        sb.AppendLine("        Public Shared Sub ShowModalHtmlError(errorMessage As String, page As Page, errorDialogTitle As String)");
                        sb.AppendLine("            ' show error");
                        sb.AppendLine("            Dim dialogTitle As String = [String].Empty");
                        sb.AppendLine("");
                        sb.AppendLine("            If Not [String].IsNullOrEmpty(errorDialogTitle) Then");
                        sb.AppendLine("                dialogTitle = \", '\" + errorDialogTitle + \"'\"");
                        sb.AppendLine("            End If");
                        sb.AppendLine("");
                        sb.AppendLine("            ScriptManager.RegisterStartupScript(page, page.[GetType](), \"err_msg\", \"ShowHtmlError('\" + errorMessage + \"'\" + dialogTitle + \");\", True)");
                        sb.AppendLine("        End Sub");
                        sb.AppendLine("");
                        sb.AppendLine("        Public Shared Function RoundToNearestTens(number As Integer) As Integer");
                        // The doubled backslash in the C# literal emits VB's "\" integer-division
                        // operator. This matches the truncating C# int division, so both languages
                        // round up to the same multiple of ten.
                        sb.AppendLine("            Return CInt(Math.Round(Convert.ToDecimal((number + 9) \\ 10)) * 10)");
                        sb.AppendLine("        End Function");
                    }
                    else
                    {
                        // Mirrors the C# delete handler: it shows the inner exception's cleaned
                        // message and marks the exception as handled.
                        sb.AppendLine("        Public Shared Sub ObjectDataSourceDeleted(sender As Object, e As System.Web.UI.WebControls.ObjectDataSourceStatusEventArgs, page As Page)");
                        sb.AppendLine("            If e.Exception IsNot Nothing Then");
                        sb.AppendLine("                ' show delete error");
                        sb.AppendLine("                Dim errorMessage As String = Functions.RemoveSpecialChars(e.Exception.InnerException.Message)");
                        sb.AppendLine("                ScriptManager.RegisterStartupScript(page, page.[GetType](), \"err_msg\", \"ShowError('\" + errorMessage + \"');\", True)");
                        sb.AppendLine("                e.ExceptionHandled = True");
                        sb.AppendLine("            End If");
                        sb.AppendLine("        End Sub");
                    }
                }

                sb.AppendLine("");
                // Emitted for every application type; VB's Regex accepts the same pattern, so the
                // output keeps the same characters as the C# helper.
                sb.AppendLine("        Private Shared Function RemoveSpecialChars(text As String) As String");
                sb.AppendLine("            Dim regex As New Regex(\"[^a-zA-Z0-9 -]\")");
                sb.AppendLine("            Return regex.Replace(text, \"\")");
                sb.AppendLine("        End Function");

                if (_appType == ApplicationType.ASPNETMVC)
                {
                    sb.AppendLine("");
                    // The parameter is named "type" here and "fieldType" in C#. The generated
                    // query text is the same for each field type.
                    sb.AppendLine("        Public Shared Function GetWhereValue(fieldName As String, data As String, type As FieldType) As String");
                    sb.AppendLine("            Select Case type");
                    sb.AppendLine("                Case FieldType.[String]");
                    // & is used for these concatenations, matching the C# + behavior for string
                    // operands.
                    sb.AppendLine("                    Return \"[\" & fieldName & \"] LIKE '%\" & EscapeSqlText(data) & \"%'\"");
                    sb.AppendLine("                Case FieldType.[Date]");
                    sb.AppendLine("                    Return \"[\" & fieldName & \"] = '\" & EscapeSqlText(data) & \"'\"");
                    sb.AppendLine("                Case FieldType.[Boolean]");
                    // VB "=" on strings is an ordinary case-sensitive comparison by default, so,
                    // as in C#, only lowercase "false" selects the NULL-inclusive branch.
                    sb.AppendLine("                    If data = \"false\" Then");
                    sb.AppendLine("                        Return \"([\" & fieldName & \"] = 0 OR [\" & fieldName & \"] IS NULL)\"");
                    sb.AppendLine("                    Else");
                    sb.AppendLine("                        Return \"[\" & fieldName & \"] = 1\"");
                    sb.AppendLine("                    End If");
                    sb.AppendLine("                Case FieldType.Numeric");
                    sb.AppendLine("                    If data = \"0\" Then");
                    sb.AppendLine("                        Return \"([\" & fieldName & \"] = \" & data & \" OR [\" & fieldName & \"] IS NULL)\"");
                    sb.AppendLine("                    Else");
                    sb.AppendLine("                        Return \"[\" & fieldName & \"] = \" & FormatSqlNumber(data)");
                    sb.AppendLine("                    End If");
                    sb.AppendLine("                Case FieldType.[Decimal]");
                    // OrElse short-circuits like the C# ||, accepting the same three spellings of
                    // zero.
                    sb.AppendLine("                    If data = \"0\" OrElse data = \"0.0\" OrElse data = \"0.00\" Then");
                    sb.AppendLine("                        Return \"([\" & fieldName & \"] = \" & data & \" OR [\" & fieldName & \"] IS NULL)\"");
                    sb.AppendLine("                    Else");
                    sb.AppendLine("                        Return \"[\" & fieldName & \"] = \" & FormatSqlNumber(data)");
                    sb.AppendLine("                    End If");
                    sb.AppendLine("                Case Else");
                    sb.AppendLine("                    Return \"[\" & fieldName & \"] = '\" & EscapeSqlText(data) & \"'\"");
                    sb.AppendLine("            End Select");
                    sb.AppendLine("        End Function");
                    sb.AppendLine("");
                    sb.AppendLine("        Private Shared Function EscapeSqlText(text As String) As String");
                    // VB's If operator evaluates only the chosen branch, so Replace is never
                    // called on Nothing.
                    sb.AppendLine("            Return If(text Is Nothing, text, text.Replace(\"'\", \"''\"))");
                    sb.AppendLine("        End Function");
                    sb.AppendLine("");
                    sb.AppendLine("        Private Shared Function FormatSqlNumber(text As String) As String");
                    // Same invariant-culture parse and format as the C# FormatSqlNumber, so both
                    // generated languages produce identical SQL numbers.
                    sb.AppendLine("            Return [Decimal].Parse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)");
                    sb.AppendLine("        End Function");
                }

                sb.AppendLine("    End Class");
                sb.AppendLine("");
                // VB requires End Namespace to close the block opened by the Namespace line; the
                // trailing blank line before it is only formatting.
                sb.AppendLine("End Namespace");

                sw.Write(sb.ToString());
            }
        }
    }
}
