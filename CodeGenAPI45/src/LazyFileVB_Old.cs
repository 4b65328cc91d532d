/*
 * Emits a VB source file with a generic Lazy(Of T) class in the {namespace}.BusinessObject
 * namespace. The class runs a given initializer the first time Value is read and then returns the
 * stored result. The private constructor with parameters writes the file at once, and nothing is
 * written if the file already exists. The target framework only decides whether the class declares
 * its own Func delegate.
 */
using System;
using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public sealed class LazyFileVB_Old
    {
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private TargetFramework _targetFramework;

        private LazyFileVB_Old()
        {
        }

        private LazyFileVB_Old(string fileExtension, string nameSpace, string path, string helperDirectory, TargetFramework targetFramework)
        {
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _directory = path + helperDirectory;
            _targetFramework = targetFramework;
            Generate();
        }

        private void Generate()
        {
            // "Lazy" plus the extension is appended straight to the joined folder, so that folder
            // needs a trailing separator.
            string path = _directory + "Lazy" + _fileExtension;
            if (!File.Exists(path))
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("Imports System");
                    sb.AppendLine("");
                    sb.AppendLine("Namespace " + _nameSpace + ".BusinessObject");
                    sb.AppendLine("    Public Class Lazy(Of T As New)");
                    // Func(Of TResult) is not part of .NET Framework 2.0, so for that target the
                    // generated class nests its own delegate of the same shape. For later targets
                    // the name resolves to System.Func.
                    if (_targetFramework == TargetFramework.DotNetFramework20)
                    {
                        sb.AppendLine("        Public Delegate Function Func(Of TResult)() As TResult");
                        sb.AppendLine("");
                    }
                    sb.AppendLine("        Private ReadOnly _initializer As Func(Of T)");
                    sb.AppendLine("        Private _isValueCreated As Boolean");
                    sb.AppendLine("        Private _value As T");
                    sb.AppendLine("");
                    sb.AppendLine("        Public Sub New(ByVal initializer As Func(Of T))");
                    // The generated constructor rejects a null initializer at once, so Value never
                    // has to call Nothing.
                    sb.AppendLine("            If initializer Is Nothing Then");
                    sb.AppendLine("                Throw New ArgumentNullException(\"initializer is Nullable\")");
                    sb.AppendLine("            End If");
                    sb.AppendLine("");
                    sb.AppendLine("            Me._initializer = initializer");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    sb.AppendLine("        Public ReadOnly Property IsValueCreated() As Boolean");
                    sb.AppendLine("            Get");
                    sb.AppendLine("                Return _isValueCreated");
                    sb.AppendLine("            End Get");
                    sb.AppendLine("        End Property");
                    sb.AppendLine("");
                    sb.AppendLine("        Public ReadOnly Property Value() As T");
                    sb.AppendLine("            Get");
                    // The generated getter tracks creation with a flag rather than a Nothing
                    // check, so an initializer that returns Nothing still runs only once. If the
                    // initializer throws, the flag stays False and the next read calls it again.
                    sb.AppendLine("                If Not _isValueCreated Then");
                    sb.AppendLine("                    _value = _initializer()");
                    sb.AppendLine("                    _isValueCreated = True");
                    sb.AppendLine("                End If");
                    sb.AppendLine("");
                    sb.AppendLine("                Return _value");
                    sb.AppendLine("            End Get");
                    sb.AppendLine("        End Property");
                    sb.AppendLine("    End Class");
                    sb.AppendLine("End Namespace");
                    sw.Write(sb.ToString());
                }
            }
        }
    }
}
