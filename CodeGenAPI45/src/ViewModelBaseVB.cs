/*
 * Writes the {Table}ViewModelBase VB class into the view-model base folder on every run, replacing
 * any earlier copy. Generate emits the imports, the namespace and the class shell, then calls
 * WriteProperties to fill the body. The body always holds the model field and property. In
 * ProfessionalPlus it also gets CRUD operation, controller, action and return URL properties, plus
 * one drop-down list property for each distinct foreign table. WriteProperties gathers the
 * drop-down members in two builders during one pass over the columns, so all private fields come
 * before all public properties in the output.
 */
using CodeGenAPI45.Enum;
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace CodeGenAPI45
{
    /// <summary>
    /// This file can be overwritten.  Do not put 
    /// any custom code in this file, but put it in
    /// the meta-class derived from this class.
    /// </summary>
    public class ViewModelBaseVB
    {

        private const Language _language = Language.CSharp;
        private const string _fileExtension = ".vb";

        private Table _table;
        private Tables _selectedTables;
        private string _nameSpace;
        private string _directory;
        private string _websiteName;
        private ApplicationVersion _appVersion;
        #region    Constructor

        /// <summary>
        /// websiteName is trimmed, so it must not be null. The file name is appended directly to
        /// path plus the base folder constant, so that joined folder must end in a separator.
        /// </summary>
        public ViewModelBaseVB(Table table, Tables selectedTables, string nameSpace, string path, string websiteName, ApplicationVersion appVersion)
        {
            _table = table;
            _selectedTables = selectedTables;
            _nameSpace = nameSpace;
            _directory = path + MyConstants.DirectoryViewModelBase;
            _websiteName = websiteName.Trim();
            _appVersion = appVersion;
            Generate();
        }        

        #endregion

        #region    Generate

        private void Generate()
        {
            // Unlike ViewModelVB, there is no existence check here, so the file is replaced on
            // every run. Its name is the table name, the view-model-base word and .vb.
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordViewModelBase + _fileExtension))
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("Imports System");
                sb.AppendLine("Imports " + _websiteName + ".Models");
                // Domain is imported for every version except Free, the same rule the Unbound
                // add/edit page uses.
                if (_appVersion != ApplicationVersion.Free)
                {
                    sb.AppendLine("Imports " + _websiteName + ".Domain");
                }
                sb.AppendLine("Imports " + _websiteName + ".BusinessObject");
                sb.AppendLine("");
                sb.AppendLine("Namespace " + MyConstants.WordViewModelsDotBase);
                sb.AppendLine("");
                sb.AppendLine("     ''' <summary>");
                sb.AppendLine("     ''' Base class for " + _table.Name + MyConstants.WordViewModel + ".  Do not make changes to this class,");
                sb.AppendLine("     ''' instead, put additional code in the " + _table.Name + MyConstants.WordViewModel + " class ");
                sb.AppendLine("     ''' </summary>");
                sb.AppendLine("     Public Class " + _table.Name + MyConstants.WordViewModelBase);
                // The body lands between the class line and End Class, so WriteProperties may only
                // append to sb.
                WriteProperties(sb);

                sb.AppendLine("     End Class ");
                sb.AppendLine("End Namespace");


                sw.Write(sb.ToString());
            }
        }

        private void WriteProperties(StringBuilder sb)
        {
            // Both names follow the table. For table Order, modelName is "Order" plus the model
            // word, and the field name is an underscore followed by the camel-case form from
            // Functions.ConvertToCamel.
            string modelName = _table.Name + MyConstants.WordModel;
            string camelName = "_" + Functions.ConvertToCamel(modelName);

            // propertyInit gathers the public drop-down properties and propertyDeclaration their
            // private fields. Both are filled in the same loop but emitted at different points.
            StringBuilder propertyInit = new StringBuilder();
            StringBuilder propertyDeclaration = new StringBuilder();

            // Drop-down members are built only in ProfessionalPlus. For any other version both
            // builders stay empty.
            if (_appVersion == ApplicationVersion.ProfessionalPlus)
            {
                // existing holds each drop-down name already emitted, each followed by a comma.
                // The duplicate check below reads it.
                StringBuilder existing = new StringBuilder();

                foreach (Column col in _table.Columns)
                {
                    if (col.IsForeignKey)
                    {
                        // When GetForeignTable returns null, the column gets no drop-down
                        // property.
                        Table foreignTable = Functions.GetForeignTable(_table, col, _selectedTables);
                        if (foreignTable != null)
                        {
                            // Only a target table with a single-column primary key gets a
                            // drop-down. A composite key is skipped.
                            if (foreignTable.PrimaryKeyCount == 1)
                            {
                                // The property name is the column's ForeignKeyTableName plus the
                                // drop-down word. Its type is that table's name plus the
                                // collection word.
                                string foreignClassName = col.ForeignKeyTableName + MyConstants.WordDropDownListData;
                                string foreignCamelName = "_" + Functions.ConvertToCamel(foreignClassName);
                                // Several columns can point to the same table, and each property
                                // is added once. For example, BillToId and ShipToId both pointing
                                // to Address give one AddressDropDownListData. The check tests the
                                // whole name between commas, so a name ending in another name does
                                // not match.
                                if (!Functions.IsInCommaDelimitedList(existing, foreignClassName))
                                {
                                    propertyInit.AppendLine("");
                                    propertyInit.AppendLine("         Public Property " + foreignClassName + "() As " + col.ForeignKeyTableName + MyConstants.WordCollection);
                                    propertyInit.AppendLine("             Get");
                                    propertyInit.AppendLine("                 Return " + foreignCamelName);
                                    propertyInit.AppendLine("             End Get");
                                    propertyInit.AppendLine("             Set(ByVal value As " + col.ForeignKeyTableName + MyConstants.WordCollection + ")");
                                    propertyInit.AppendLine("                 " + foreignCamelName + " = value");
                                    propertyInit.AppendLine("             End Set");
                                    propertyInit.AppendLine("         End Property");

                                    existing.Append(foreignClassName + ",");
                                    propertyDeclaration.AppendLine("         Private " +foreignCamelName + " As " + col.ForeignKeyTableName + MyConstants.WordCollection);
                                }
                            }
                        }
                    }
                }
            }

            // The model field is written first in every version. The four ProfessionalPlus fields
            // follow, and the drop-down fields come after them.
            sb.AppendLine("         Private " + camelName + " As " + MyConstants.WordModels + "." + modelName);
            if (_appVersion == ApplicationVersion.ProfessionalPlus)
            {
                sb.AppendLine("         Private _operation As CrudOperation");
                sb.AppendLine("         Private _viewControllerName As String");
                sb.AppendLine("         Private _viewActionName As String");
                sb.AppendLine("         Private _viewReturnUrl As String");
            }

            if (!String.IsNullOrEmpty(propertyDeclaration.ToString()))
            {
                sb.Append(propertyDeclaration.ToString());
            }

            sb.AppendLine("");
            sb.AppendLine("         Public Property " + modelName + "() As " + MyConstants.WordModels + "." + modelName);
            sb.AppendLine("             Get");
            sb.AppendLine("                 Return " + camelName);
            sb.AppendLine("             End Get");
            sb.AppendLine("             Set(ByVal value As " + MyConstants.WordModels + "." + modelName + ")");
            sb.AppendLine("                 " + camelName + " = value");
            sb.AppendLine("             End Set");
            sb.AppendLine("         End Property");

            // Everything after the model property exists only in ProfessionalPlus, so other
            // versions get a class with just the model field and its property.
            if (_appVersion == ApplicationVersion.ProfessionalPlus)
            {
                sb.AppendLine("");
                sb.AppendLine("         Public Property Operation() As CrudOperation");
                sb.AppendLine("             Get");
                sb.AppendLine("                 Return _operation");
                sb.AppendLine("             End Get");
                sb.AppendLine("             Set(ByVal value As CrudOperation)");
                sb.AppendLine("                 _operation = value");
                sb.AppendLine("             End Set");
                sb.AppendLine("         End Property");

                sb.AppendLine("");
                sb.AppendLine("         Public Property ViewControllerName() As String");
                sb.AppendLine("             Get");
                sb.AppendLine("                 Return _viewControllerName");
                sb.AppendLine("             End Get");
                sb.AppendLine("             Set(ByVal value As String)");
                sb.AppendLine("                 _viewControllerName = value");
                sb.AppendLine("             End Set");
                sb.AppendLine("         End Property");

                sb.AppendLine("");
                sb.AppendLine("         Public Property ViewActionName() As String");
                sb.AppendLine("             Get");
                sb.AppendLine("                 Return _viewActionName");
                sb.AppendLine("             End Get");
                sb.AppendLine("             Set(ByVal value As String)");
                sb.AppendLine("                 _viewActionName = value");
                sb.AppendLine("             End Set");
                sb.AppendLine("         End Property");

                sb.AppendLine("");
                sb.AppendLine("         Public Property ViewReturnUrl() As String");
                sb.AppendLine("             Get");
                sb.AppendLine("                 Return _viewReturnUrl");
                sb.AppendLine("             End Get");
                sb.AppendLine("             Set(ByVal value As String)");
                sb.AppendLine("                 _viewReturnUrl = value");
                sb.AppendLine("             End Set");
                sb.AppendLine("         End Property");

                // The drop-down properties come last, after ViewReturnUrl. propertyInit can only
                // be filled in ProfessionalPlus, so appending it inside this branch loses nothing.
                if (!String.IsNullOrEmpty(propertyInit.ToString()))
                {
                    sb.Append(propertyInit.ToString());
                }
            }
        }

        #endregion
    }
}
