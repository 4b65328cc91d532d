// Stand-in for Microsoft SQL Server, used because SQL Server can't be had on this machine.
// This file turns the T-SQL that the code generator sends into PostgreSQL SQL. It is a small,
// rule-based rewrite (no parser): [names] -> "names", TOP n -> LIMIT n, N'..' -> '..',
// @parameters -> $n, DESC -> DESC NULLS LAST, SERVERPROPERTY('ProductVersion').
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

internal static class TSql
{
    private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

    /// <summary>
    /// ProductVersion is the only property known here, and its value is fixed. Translate turns any
    /// other property name into NULL, while SQL Server reports its own build and also answers
    /// properties such as Edition.
    /// </summary>
    private static readonly Dictionary<string, string> ServerProperties = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ProductVersion"] = "'11.0.2100.60'",
    };

    /// <summary>Splits a batch into statements at top-level semicolons; a procedure definition or an IF stays whole.</summary>
    public static List<string> Split(string batch)
    {
        var statements = new List<string>();
        if (Regex.IsMatch(Head(batch), @"^((CREATE|ALTER)\s+(OR\s+ALTER\s+)?PROC(EDURE)?|IF)\b", Options))
        {
            statements.Add(batch);
            return statements;
        }
        int start = 0, i = 0;
        while (i < batch.Length)
        {
            int end = EndOfLiteral(batch, i);
            if (end > i)
            {
                i = end;
                continue;
            }
            if (batch[i] == ';')
            {
                statements.Add(batch[start..i]);
                start = i + 1;
            }
            i++;
        }
        statements.Add(batch[start..]);
        statements.RemoveAll(s => Head(s).Length == 0);
        return statements;
    }

    /// <summary>The statement without leading white space and comments.</summary>
    public static string Head(string sql)
    {
        int i = 0;
        while (i < sql.Length)
        {
            int end = char.IsWhiteSpace(sql[i]) ? i + 1 : EndOfLiteral(sql, i);
            if (end == i || sql[i] is '\'' or '"' or '[')
            {
                break;
            }
            i = end;
        }
        return sql[i..].TrimEnd();
    }

    /// <summary>Translates one T-SQL statement; parameterIndex gives the $n of a known @name, or null.</summary>
    public static string Translate(string sql, Func<string, int?> parameterIndex)
    {
        var output = new StringBuilder();
        var limits = new Dictionary<int, string>();
        int depth = 0, i = 0;
        string previousWord = "";
        sql = Head(sql).TrimEnd(';');
        while (i < sql.Length)
        {
            char c = sql[i];
            int end = EndOfLiteral(sql, i);
            if (end > i)
            {
                string literal = sql[i..end];
                if (c == '[')
                {
                    // A [name] becomes a double-quoted name, which PostgreSQL matches
                    // case-sensitively, while SQL Server matches names according to the database
                    // collation.
                    literal = "\"" + literal[1..^1].Replace("]]", "]").Replace("\"", "\"\"") + "\"";
                }
                else if (c == '\'' && output.Length > 0 && char.ToUpperInvariant(output[^1]) == 'N'
                    && (output.Length == 1 || !IsWordChar(output[^2])))
                {
                    output.Length--;
                }
                output.Append(literal);
                i = end;
                continue;
            }
            if (c == '@' || char.IsLetter(c) || c == '_')
            {
                int j = i + 1;
                while (j < sql.Length && (IsWordChar(sql[j]) || (c == '@' && j == i + 1 && sql[j] == '@'))) j++;
                string word = sql[i..j];
                string rest = sql[j..];
                Match m;
                if (c == '@' && !word.StartsWith("@@"))
                {
                    int? index = parameterIndex(word[1..]);
                    output.Append(index.HasValue ? "$" + index.Value : word);
                }
                else if (word.Equals("TOP", StringComparison.OrdinalIgnoreCase) && previousWord is "SELECT" or "DISTINCT"
                    && (m = Regex.Match(rest, @"^\s*(\(\s*(\d+)\s*\)|(\d+))")).Success)
                {
                    // TOP becomes LIMIT only when a bare or parenthesized number follows it. TOP
                    // (@variable) is left as written, and PERCENT or WITH TIES after the number
                    // are copied as plain words, while SQL Server accepts all of these forms.
                    limits[depth] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                    j += m.Length;
                }
                else if (word.Equals("DESC", StringComparison.OrdinalIgnoreCase) && !Regex.IsMatch(rest, @"^\s+NULLS\b", Options))
                {
                    output.Append(word).Append(" NULLS LAST");  // SQL Server sorts NULL lowest
                }
                else if (word.Equals("SERVERPROPERTY", StringComparison.OrdinalIgnoreCase)
                    && (m = Regex.Match(rest, @"^\s*\(\s*N?'(\w+)'\s*\)")).Success)
                {
                    output.Append(ServerProperties.TryGetValue(m.Groups[1].Value, out var value) ? value : "NULL");
                    j += m.Length;
                }
                else
                {
                    output.Append(word);
                }
                previousWord = word.ToUpperInvariant();
                i = j;
                continue;
            }
            if (char.IsDigit(c))
            {
                int j = i;
                while (j < sql.Length && (IsWordChar(sql[j]) || sql[j] == '.')) j++;
                output.Append(sql, i, j - i);
                i = j;
                continue;
            }
            if (c == '(')
            {
                depth++;
            }
            else if (c == ')')
            {
                if (limits.Remove(depth, out var inner)) output.Append(" LIMIT ").Append(inner);
                output.Append(c);
                depth--;
                i++;
                continue;
            }
            output.Append(c);
            i++;
        }
        if (limits.Remove(0, out var limit)) output.Append(" LIMIT ").Append(limit);
        return output.ToString();
    }

    /// <summary>Maps each word and [name] of the T-SQL text (not in strings), lower-cased, to its spelling there.</summary>
    public static Dictionary<string, string> Spellings(string sql)
    {
        var spellings = new Dictionary<string, string>();
        int i = 0;
        while (i < sql.Length)
        {
            int end = EndOfLiteral(sql, i);
            if (end == i)
            {
                while (end < sql.Length && IsWordChar(sql[end])) end++;
                end = Math.Max(end, i + 1);
            }
            if (sql[i] == '[' || IsWordChar(sql[i]))
            {
                string word = TSql.Unquote(sql[i..end]);
                spellings.TryAdd(word.ToLowerInvariant(), word);
            }
            i = end;
        }
        return spellings;
    }

    /// <summary>Removes [ ] or " " around a name.</summary>
    public static string Unquote(string name)
    {
        name = name.Trim();
        if (name.Length >= 2 && name[0] == '[' && name[^1] == ']') return name[1..^1].Replace("]]", "]");
        if (name.Length >= 2 && name[0] == '"' && name[^1] == '"') return name[1..^1].Replace("\"\"", "\"");
        return name;
    }

    private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';

    /// <summary>End of the string, quoted name, [name] or comment starting at i; i when none starts there.</summary>
    private static int EndOfLiteral(string s, int i)
    {
        char c = s[i];
        if (c == '\'' || c == '"' || c == '[')
        {
            char close = c == '[' ? ']' : c;
            for (int j = i + 1; j < s.Length; j++)
            {
                if (s[j] != close)
                {
                    continue;
                }
                if (j + 1 >= s.Length || s[j + 1] != close)
                {
                    return j + 1;
                }
                j++;    // a doubled quote or bracket stands for itself
            }
            return s.Length;
        }
        if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
        {
            int j = s.IndexOf('\n', i);
            return j < 0 ? s.Length : j;
        }
        if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
        {
            int j = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
            return j < 0 ? s.Length : j + 2;
        }
        return i;
    }
}
