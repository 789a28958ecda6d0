// Replacement for SQL Server Compact (System.Data.SqlServerCe) handing on to SQLite through
// Mono.Data.Sqlite: the .sdf file named by "Data Source=" in the connection string is a SQLite
// database, and SQL text passes through unchanged. Only the members the add-in calls.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// SqlCeEngine only creates the database file, while each of the other classes wraps one SQLite
    /// object. A command picks up its connection's SQLite connection and re-adds its parameters
    /// each time it runs or is handed to an adapter, so Open has to come before any execute, Fill
    /// or Update.
    /// </summary>
    public class SqlCeEngine
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>Creates an empty database file; as with SQL Server Compact, an existing file is an error.</summary>
        public void CreateDatabase()
        {
            string file = SqlCeConnection.DataSource(connectionString);
            if (File.Exists(file)) throw new IOException("The database file already exists: " + file);
            SqliteConnection.CreateFile(file);
        }
    }

    public class SqlCeConnection : IDisposable
    {
        internal SqliteConnection connection;

        public string ConnectionString { get; set; }

        /// <summary>Opens the file; as with SQL Server Compact, a missing file is an error.</summary>
        public void Open()
        {
            var builder = new SqliteConnectionStringBuilder { DataSource = DataSource(ConnectionString), FailIfMissing = true };
            connection = new SqliteConnection(builder.ToString());
            connection.Open();
        }

        public void Close() => connection?.Close();

        public void Dispose()
        {
            connection?.Dispose();
            connection = null;
        }

        internal static string DataSource(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            if (!builder.TryGetValue("Data Source", out object file))
                throw new ArgumentException("The connection string names no Data Source.");
            // The callers build Windows paths; SQLite opens the file itself, so the separators are made local.
            return ((string)file).Replace('\\', Path.DirectorySeparatorChar);
        }
    }

    public class SqlCeParameter
    {
        internal readonly SqliteParameter parameter;

        internal SqlCeParameter(SqliteParameter parameter)
        {
            this.parameter = parameter;
        }

        public object Value
        {
            get => parameter.Value;
            set => parameter.Value = value;
        }
    }

    public class SqlCeParameterCollection
    {
        internal readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public SqlCeParameter Add(string parameterName, SqlDbType type, int size, string sourceColumn)
        {
            return Add(new SqliteParameter(parameterName, ToDbType(type), size, sourceColumn));
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqliteParameter(parameterName, value));
        }

        private SqlCeParameter Add(SqliteParameter parameter)
        {
            var p = new SqlCeParameter(parameter);
            items.Add(p);
            return p;
        }

        private static DbType ToDbType(SqlDbType type)
        {
            switch (type)
            {
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.NVarChar: return DbType.String;
                // Only Int, Bit and NVarChar are mapped; any other type throws
                // NotSupportedException in this stub, whereas SQL Server Compact takes its other
                // column types as well.
                default: throw new NotSupportedException("Parameter type " + type);
            }
        }
    }

    public class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqlCeConnection connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            command = new SqliteCommand(commandText);
            this.connection = connection;
        }

        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        /// <summary>The SQLite command on the connection as it is now, with the parameters given so far.</summary>
        internal SqliteCommand Inner
        {
            get
            {
                command.Connection = connection.connection;
                command.Parameters.Clear();
                foreach (SqlCeParameter p in Parameters.items) command.Parameters.Add(p.parameter);
                return command;
            }
        }

        public int ExecuteNonQuery() => Inner.ExecuteNonQuery();

        public object ExecuteScalar() => Inner.ExecuteScalar();

        public void Dispose() => command.Dispose();
    }

    public class SqlCeDataAdapter
    {
        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
            : this(new SqlCeCommand(selectCommandText, connection)) { }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeCommand SelectCommand { get; set; }
        public SqlCeCommand InsertCommand { get; set; }
        public SqlCeCommand UpdateCommand { get; set; }
        public SqlCeCommand DeleteCommand { get; set; }

        public int Fill(DataTable dataTable) => Adapter().Fill(dataTable);

        public int Update(DataTable dataTable) => Adapter().Update(dataTable);

        private SqliteDataAdapter Adapter() => new SqliteDataAdapter
        {
            SelectCommand = SelectCommand?.Inner,
            InsertCommand = InsertCommand?.Inner,
            UpdateCommand = UpdateCommand?.Inner,
            DeleteCommand = DeleteCommand?.Inner,
        };
    }
}
