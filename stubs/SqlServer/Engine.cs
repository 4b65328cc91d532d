// Stand-in for Microsoft SQL Server, used because SQL Server can't be had on this machine.
// This file runs one T-SQL statement on the PostgreSQL connection of a TDS session: the
// catalog calls SQL Server answers itself (sp_tables, INFORMATION_SCHEMA.COLUMNS with
// COLUMNPROPERTY, stored procedures) are answered here, everything else is translated.
using System.Collections;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

/// <summary>An error to report to the client as SQL Server's error number and message.</summary>
internal sealed class SqlServerException : Exception
{
    public SqlServerException(int number, string message) : base(message) => Number = number;

    public int Number { get; }
}

internal sealed class StatementResult
{
    public ResultSet? Rows { get; init; }
    public long? Count { get; init; }
}

internal sealed class Engine : IDisposable
{
    private const RegexOptions Rx = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline;
    private const string Name = @"(\[(?:[^\]]|\]\])+\]|""[^""]+""|[^\s.\[\]""(;]+)";
    private const string ProcName = @"(?:" + Name + @"\s*\.\s*)?" + Name;
    private const string StandInSchema = "sqlserver_stand_in";
    private static readonly string[] SetOptions =
    {
        "TEXTSIZE", "NOCOUNT", "ANSI_NULLS", "ANSI_PADDING", "ANSI_WARNINGS", "ANSI_NULL_DFLT_ON", "ANSI_DEFAULTS",
        "QUOTED_IDENTIFIER", "ARITHABORT", "CONCAT_NULL_YIELDS_NULL", "NUMERIC_ROUNDABORT", "XACT_ABORT",
        "IMPLICIT_TRANSACTIONS", "CURSOR_CLOSE_ON_COMMIT", "TRANSACTION", "DATEFORMAT", "DATEFIRST", "LANGUAGE",
        "LOCK_TIMEOUT", "DEADLOCK_PRIORITY", "FMTONLY", "NOEXEC", "ROWCOUNT", "STATISTICS", "SHOWPLAN_ALL",
        "SHOWPLAN_TEXT", "SHOWPLAN_XML", "CONTEXT_INFO", "NO_BROWSETABLE",
    };

    private readonly string _user;
    private readonly string _password;
    private readonly ServerOptions _options;
    private NpgsqlConnection _connection;
    private bool _procedureTableReady;

    private Engine(ServerOptions options, string user, string password, string database)
    {
        _options = options;
        _user = user;
        _password = password;
        Database = database;
        _connection = Connect(database);
    }

    public string Database { get; }
    public bool NoCount { get; private set; }

    /// <summary>Opens the PostgreSQL connection; throws when PostgreSQL refuses the login or the database.</summary>
    public static Engine Open(ServerOptions options, string user, string password, string database) => new(options, user, password, database);

    public void Dispose() => _connection.Dispose();

    /// <summary>What sp_reset_connection does for a pooled connection that is handed out again.</summary>
    public void Reset() => NoCount = false;

    /// <summary>Runs one statement; null when it produces nothing to report.</summary>
    public StatementResult? Execute(string statement, IReadOnlyDictionary<string, RpcValue> parameters)
    {
        string sql = TSql.Head(statement).TrimEnd(';').TrimEnd();
        if (sql.Length == 0) return null;
        Match m;
        // SET options (also as leading lines of a statement) are answered harmlessly; NOCOUNT is kept.
        while ((m = Regex.Match(sql, @"^SET\s+(\w+)(\s+(\w+))?[^\n]*(\n|$)", Rx)).Success && SetOptions.Contains(m.Groups[1].Value.ToUpperInvariant()))
        {
            if (m.Groups[1].Value.Equals("NOCOUNT", StringComparison.OrdinalIgnoreCase))
            {
                NoCount = m.Groups[3].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
            }
            sql = TSql.Head(sql[m.Length..]);
            if (sql.Length == 0) return new StatementResult();
        }
        if ((m = Regex.Match(sql, @"^EXEC(UTE)?\s+(sp_tables)\b(.*)$", Rx)).Success)
        {
            // Only a 'TABLE' or 'VIEW' type literal is read. SQL Server's sp_tables also filters
            // on its name, owner and qualifier arguments and lists system tables.
            var type = Regex.Match(m.Groups[3].Value, @"'(TABLE|VIEW)'", Rx);
            return Rows(Tables(type.Success ? type.Groups[1].Value.ToUpperInvariant() : null));
        }
        if (Regex.IsMatch(sql, @"\bCOLUMNPROPERTY\b", Rx) && Regex.IsMatch(sql, @"\bINFORMATION_SCHEMA\s*\.\s*COLUMNS\b", Rx))
        {
            return Rows(Columns(Argument(sql, "TABLE_SCHEMA", parameters), Argument(sql, "TABLE_NAME", parameters)));
        }
        if ((m = Regex.Match(sql, @"^IF\s+OBJECT_ID\s*\(\s*N?'([^']*)'\s*(,\s*N?'P'\s*)?\)\s+IS\s+NOT\s+NULL\s+DROP\s+PROC(EDURE)?\s+" + ProcName + "$", Rx)).Success)
        {
            return DropProcedure(m.Groups[4].Value, m.Groups[5].Value, mustExist: false);
        }
        if ((m = Regex.Match(sql, @"^DROP\s+PROC(EDURE)?\s+(IF\s+EXISTS\s+)?" + ProcName + "$", Rx)).Success)
        {
            return DropProcedure(m.Groups[3].Value, m.Groups[4].Value, mustExist: !m.Groups[2].Success);
        }
        if ((m = Regex.Match(sql, @"^(CREATE|ALTER|CREATE\s+OR\s+ALTER)\s+PROC(EDURE)?\s+" + ProcName, Rx)).Success)
        {
            // The body is stored as text without being parsed. SQL Server would compile it and
            // report syntax errors at CREATE or ALTER.
            return KeepProcedure(m.Groups[3].Value, m.Groups[4].Value, m.Groups[1].Value.ToUpperInvariant(), sql);
        }
        // Any EXEC that reaches this point fails with 2812. That includes kept procedures and
        // system procedures other than sp_tables, such as sp_columns, which SQL Server would run.
        if ((m = Regex.Match(sql, @"^EXEC(UTE)?\s+" + ProcName, Rx)).Success)
        {
            string name = TSql.Unquote(m.Groups[3].Value);
            throw new SqlServerException(2812, ProcedureExists(Owner(m.Groups[2].Value), name)
                ? $"The SQL Server stand-in keeps stored procedure '{name}' but does not run procedure bodies."
                : $"Could not find stored procedure '{name}'.");
        }
        if (Regex.IsMatch(sql, @"\bsys\s*\.\s*procedures\b", Rx))
        {
            EnsureProcedureTable();
            sql = Regex.Replace(sql, @"\bsys\s*\.\s*procedures\b", StandInSchema + ".procedures", Rx);
        }
        sql = Regex.Replace(sql, @"^(BEGIN|COMMIT|ROLLBACK)\s+TRAN(SACTION)?\b", "$1", Rx);
        return Run(sql, parameters);
    }

    private NpgsqlConnection Connect(string database)
    {
        var builder = new NpgsqlConnectionStringBuilder
        {
            Host = _options.PostgresHost,
            Port = _options.PostgresPort,
            Username = _user,
            Password = _password,
            Database = database.Length == 0 || database.Equals("master", StringComparison.OrdinalIgnoreCase) ? "postgres" : database,
            Pooling = false,
            Timeout = 10,
        };
        var connection = new NpgsqlConnection(builder.ConnectionString);
        connection.Open();
        return connection;
    }

    private static StatementResult Rows(ResultSet rows) => new() { Rows = rows, Count = rows.Rows.Count };

    /// <summary>Runs translated T-SQL on PostgreSQL.</summary>
    private StatementResult Run(string tsql, IReadOnlyDictionary<string, RpcValue> parameters)
    {
        var used = new List<RpcValue>();
        string sql = TSql.Translate(tsql, name =>
        {
            if (!parameters.TryGetValue(name, out var value)) return null;
            int index = used.IndexOf(value);
            if (index < 0)
            {
                used.Add(value);
                index = used.Count;
            }
            else
            {
                index++;
            }
            return index;
        });
        if (_options.Trace) Console.WriteLine($"  -> {sql}");
        using var command = new NpgsqlCommand(sql, _connection);
        foreach (var value in used)
        {
            command.Parameters.Add(ToPostgres(value));
        }
        using var reader = command.ExecuteReader();
        if (reader.FieldCount == 0)
        {
            return new StatementResult { Count = reader.RecordsAffected >= 0 ? reader.RecordsAffected : null };
        }
        return Rows(Read(reader, TSql.Spellings(tsql)));
    }

    private ResultSet Query(string sql, params object?[] arguments)
    {
        using var command = new NpgsqlCommand(sql, _connection);
        foreach (var argument in arguments)
        {
            command.Parameters.Add(argument == null
                ? new NpgsqlParameter { Value = DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown }
                : new NpgsqlParameter { Value = argument });
        }
        using var reader = command.ExecuteReader();
        return Read(reader, new Dictionary<string, string>());
    }

    private static NpgsqlParameter ToPostgres(RpcValue value) => value.Value switch
    {
        null => new NpgsqlParameter { Value = DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown },
        string s => new NpgsqlParameter { Value = s, NpgsqlDbType = NpgsqlDbType.Unknown },
        DateTime d => new NpgsqlParameter { Value = DateTime.SpecifyKind(d, DateTimeKind.Unspecified), NpgsqlDbType = NpgsqlDbType.Timestamp },
        DateTimeOffset d => new NpgsqlParameter { Value = d.UtcDateTime, NpgsqlDbType = NpgsqlDbType.TimestampTz },
        TimeSpan t => new NpgsqlParameter { Value = t, NpgsqlDbType = NpgsqlDbType.Time },
        _ => new NpgsqlParameter { Value = value.Value },
    };

    /// <summary>Reads a PostgreSQL result into SQL Server column types.</summary>
    private static ResultSet Read(NpgsqlDataReader reader, Dictionary<string, string> spellings)
    {
        var result = new ResultSet();
        var schema = reader.GetColumnSchema();
        var pgTypes = new string[reader.FieldCount];
        for (int i = 0; i < reader.FieldCount; i++)
        {
            string name = reader.GetName(i);
            if (name == "?column?") name = "";
            else if (name == name.ToLowerInvariant() && spellings.TryGetValue(name, out var spelling)) name = spelling;
            pgTypes[i] = reader.GetDataTypeName(i);
            result.Columns.Add(new ResultColumn(name, TypeOf(reader.GetFieldType(i), pgTypes[i])));
        }
        while (reader.Read())
        {
            var row = new object?[reader.FieldCount];
            for (int i = 0; i < row.Length; i++)
            {
                row[i] = Normalize(reader, i, result.Columns[i].Type);
            }
            result.Rows.Add(row);
        }
        for (int i = 0; i < result.Columns.Count; i++)
        {
            var column = result.Columns[i];
            var values = result.Rows.Select(r => r[i]).Where(v => v != null).ToList();
            if (column.Type == SqlType.Decimal)
            {
                int? declared = schema[i].NumericPrecision;
                int scale = declared is > 0 and <= 38 ? schema[i].NumericScale ?? 0 : values.Select(v => (int)((decimal)v!).Scale).DefaultIfEmpty(0).Max();
                int digits = values.Select(v => Math.Truncate(Math.Abs((decimal)v!)).ToString().TrimStart('0').Length).DefaultIfEmpty(1).Max();
                column.Scale = (byte)Math.Min(scale, 38);
                column.Precision = (byte)Math.Clamp(declared is > 0 and <= 38 ? declared.Value : digits + scale, Math.Max(1, (int)column.Scale), 38);
            }
            column.IsMax = column.Type == SqlType.NVarChar ? values.Any(v => ((string)v!).Length > 4000)
                : column.Type == SqlType.VarBinary && values.Any(v => ((byte[])v!).Length > 8000);
        }
        return result;
    }

    private static SqlType TypeOf(Type type, string pgType)
    {
        if (type == typeof(int)) return SqlType.Int;
        if (type == typeof(long) || type == typeof(uint)) return SqlType.BigInt;
        if (type == typeof(short)) return SqlType.SmallInt;
        if (type == typeof(byte)) return SqlType.TinyInt;
        if (type == typeof(bool)) return SqlType.Bit;
        if (type == typeof(decimal)) return pgType == "money" ? SqlType.Money : SqlType.Decimal;
        if (type == typeof(double)) return SqlType.Float;
        if (type == typeof(float)) return SqlType.Real;
        if (type == typeof(DateTime)) return pgType == "date" ? SqlType.Date : SqlType.DateTime;
        if (type == typeof(DateOnly)) return SqlType.Date;
        if (type == typeof(TimeOnly) || (type == typeof(TimeSpan) && pgType.StartsWith("time"))) return SqlType.Time;
        if (type == typeof(Guid)) return SqlType.UniqueIdentifier;
        if (type == typeof(byte[])) return SqlType.VarBinary;
        return SqlType.NVarChar;
    }

    private static object? Normalize(NpgsqlDataReader reader, int i, SqlType type)
    {
        object value;
        try
        {
            value = reader.GetValue(i);
        }
        catch (Exception e) when (e is InvalidCastException or OverflowException or NotSupportedException)
        {
            return null;    // e.g. 'infinity' timestamps or numbers beyond decimal
        }
        return value switch
        {
            DBNull => null,
            uint u => (long)u,
            DateOnly d => d.ToDateTime(TimeOnly.MinValue),
            TimeOnly t => t.ToTimeSpan(),
            string or byte[] => value,
            IEnumerable items when type == SqlType.NVarChar => "{" + string.Join(",", items.Cast<object>()) + "}",
            _ when type == SqlType.NVarChar => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture),
            _ => value,
        };
    }

    /// <summary>The value compared with a column in a catalog query: a parameter or a literal.</summary>
    private static string? Argument(string sql, string column, IReadOnlyDictionary<string, RpcValue> parameters)
    {
        var m = Regex.Match(sql, @"\b" + column + @"\s*=\s*(@(\w+)|N?'((?:[^']|'')*)')", Rx);
        if (!m.Success) return null;
        return m.Groups[2].Success
            ? parameters.TryGetValue(m.Groups[2].Value, out var value) ? value.Value?.ToString() : null
            : m.Groups[3].Value.Replace("''", "'");
    }

    /// <summary>sp_tables: user tables or views (or both), ordered by owner and name.</summary>
    private ResultSet Tables(string? type) => Query(
        @"SELECT current_database()::text AS ""TABLE_QUALIFIER"", table_schema::text AS ""TABLE_OWNER"", table_name::text AS ""TABLE_NAME"",
            CASE table_type WHEN 'VIEW' THEN 'VIEW' ELSE 'TABLE' END AS ""TABLE_TYPE"", NULL::text AS ""REMARKS""
          FROM information_schema.tables
          WHERE table_schema NOT IN ('pg_catalog', 'information_schema', '" + StandInSchema + @"') AND table_schema NOT LIKE 'pg\_%'
            AND table_type IN ('BASE TABLE', 'VIEW') AND ($1::text IS NULL OR $1::text = CASE table_type WHEN 'VIEW' THEN 'VIEW' ELSE 'TABLE' END)
          ORDER BY 4, 2, 3", type);

    /// <summary>INFORMATION_SCHEMA.COLUMNS with COLUMNPROPERTY IsIdentity and IsComputed, in SQL Server's terms.</summary>
    private ResultSet Columns(string? owner, string? table)
    {
        var source = Query(
            @"SELECT column_name::text, data_type::text, character_maximum_length::int, numeric_precision::int, numeric_scale::int,
                is_nullable::text, column_default::text, is_identity::text, is_generated::text
              FROM information_schema.columns WHERE table_schema = $1 AND table_name = $2 ORDER BY ordinal_position", owner, table);
        var result = new ResultSet();
        result.Columns.AddRange(new[]
        {
            new ResultColumn("COLUMN_NAME", SqlType.NVarChar), new ResultColumn("DATA_TYPE", SqlType.NVarChar),
            new ResultColumn("CHARACTER_MAXIMUM_LENGTH", SqlType.Int), new ResultColumn("NUMERIC_PRECISION", SqlType.TinyInt),
            new ResultColumn("NUMERIC_SCALE", SqlType.Int), new ResultColumn("IS_NULLABLE", SqlType.NVarChar),
            new ResultColumn("COLUMN_DEFAULT", SqlType.NVarChar), new ResultColumn("IS_IDENTITY", SqlType.Int),
            new ResultColumn("IS_COMPUTED", SqlType.Int),
        });
        foreach (var r in source.Rows)
        {
            string? pgDefault = (string?)r[6];
            bool identity = (string?)r[7] == "YES" || (pgDefault?.StartsWith("nextval(") ?? false);
            var (dataType, length, precision, scale) = (string)r[1]! switch
            {
                "integer" => ("int", null, 10, 0),
                "bigint" => ("bigint", null, 19, 0),
                "smallint" => ("smallint", null, 5, 0),
                "boolean" => ("bit", null, null, null),
                "numeric" => ("decimal", null, (int?)r[3] ?? 18, (int?)r[4] ?? 0),
                "money" => ("money", null, 19, 4),
                "double precision" => ("float", null, 53, null),
                "real" => ("real", null, 24, (int?)null),
                "character varying" => ("nvarchar", (int?)r[2] ?? -1, null, null),
                "character" => ("nchar", (int?)r[2] ?? 1, null, null),
                "timestamp without time zone" or "timestamp with time zone" => ("datetime", null, null, null),
                "date" => ("date", null, null, null),
                "time without time zone" => ("time", null, null, null),
                "uuid" => ("uniqueidentifier", null, null, null),
                "bytea" => ("varbinary", -1, null, null),
                "xml" => ("xml", -1, null, null),
                _ => ("nvarchar", (int?)-1, (int?)null, (int?)null),
            };
            result.Rows.Add(new object?[]
            {
                r[0], dataType, length, precision.HasValue ? (byte)precision.Value : null, scale, r[5],
                identity ? null : SqlServerDefault(pgDefault), identity ? 1 : 0, (string?)r[8] == "ALWAYS" ? 1 : 0,
            });
        }
        return result;
    }

    /// <summary>A PostgreSQL column default as SQL Server shows it, e.g. now() -> (getdate()), 0 -> ((0)).</summary>
    private static string? SqlServerDefault(string? expression)
    {
        if (expression == null) return null;
        string e = expression.Trim();
        if (Regex.IsMatch(e, @"^(now\(\)|CURRENT_TIMESTAMP|LOCALTIMESTAMP|statement_timestamp\(\)|clock_timestamp\(\)|transaction_timestamp\(\))(::[\w ]+)?$", Rx)) return "(getdate())";
        if (Regex.IsMatch(e, @"^CURRENT_DATE$", Rx)) return "(CONVERT([date],getdate()))";
        if (Regex.IsMatch(e, @"^(gen_random_uuid|uuid_generate_v4)\(\)$", Rx)) return "(newid())";
        if (Regex.IsMatch(e, @"^(true|false)$", Rx)) return e.Equals("true", StringComparison.OrdinalIgnoreCase) ? "((1))" : "((0))";
        var m = Regex.Match(e, @"^\(?'?(-?\d+(\.\d+)?)'?\)?(::[\w ]+)?$", Rx);
        if (m.Success) return $"(({m.Groups[1].Value}))";
        m = Regex.Match(e, @"^'((?:[^']|'')*)'(::[\w ""().,]+)?$", Rx);
        if (m.Success) return $"('{m.Groups[1].Value}')";
        return $"({e})";
    }

    private static string Owner(string owner) => owner.Length == 0 ? "dbo" : TSql.Unquote(owner);

    private void EnsureProcedureTable()
    {
        if (_procedureTableReady) return;
        try
        {
            using var command = new NpgsqlCommand(
                $@"CREATE SCHEMA IF NOT EXISTS {StandInSchema};
                   CREATE TABLE IF NOT EXISTS {StandInSchema}.procedures (schema_name text NOT NULL, name text NOT NULL,
                       definition text NOT NULL, create_date timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
                       modify_date timestamp NOT NULL DEFAULT LOCALTIMESTAMP, PRIMARY KEY (schema_name, name))", _connection);
            command.ExecuteNonQuery();
        }
        catch (PostgresException e) when (e.SqlState is "23505" or "42P06" or "42P07")
        {
            // created at the same moment by another connection
        }
        _procedureTableReady = true;
    }

    private bool ProcedureExists(string owner, string name)
    {
        EnsureProcedureTable();
        return Query($"SELECT 1 FROM {StandInSchema}.procedures WHERE lower(schema_name) = lower($1) AND lower(name) = lower($2)", owner, name).Rows.Count > 0;
    }

    private StatementResult DropProcedure(string owner, string name, bool mustExist)
    {
        owner = Owner(owner);
        name = TSql.Unquote(name);
        EnsureProcedureTable();
        int count = Query($"DELETE FROM {StandInSchema}.procedures WHERE lower(schema_name) = lower($1) AND lower(name) = lower($2) RETURNING 1", owner, name).Rows.Count;
        if (count == 0 && mustExist)
        {
            throw new SqlServerException(3701, $"Cannot drop the procedure '{owner}.{name}', because it does not exist or you do not have permission.");
        }
        return new StatementResult();
    }

    private StatementResult KeepProcedure(string owner, string name, string verb, string definition)
    {
        owner = Owner(owner);
        name = TSql.Unquote(name);
        bool exists = ProcedureExists(owner, name);
        if (verb == "CREATE" && exists)
        {
            throw new SqlServerException(2714, $"There is already an object named '{name}' in the database.");
        }
        if (verb == "ALTER" && !exists)
        {
            throw new SqlServerException(208, $"Invalid object name '{name}'.");
        }
        Query(exists
            ? $"UPDATE {StandInSchema}.procedures SET definition = $3, modify_date = LOCALTIMESTAMP WHERE lower(schema_name) = lower($1) AND lower(name) = lower($2)"
            : $"INSERT INTO {StandInSchema}.procedures (schema_name, name, definition) VALUES ($1, $2, $3)", owner, name, definition);
        return new StatementResult();
    }
}
