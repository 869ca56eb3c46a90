// Stand-in for Microsoft SQL Server, which can't be had on this machine.
// An ADO.NET provider (registered in web.config's system.data section, invariant "SqlServer") whose
// command rewrites the T-SQL this program sends into MariaDB's dialect (TSql.Rewrite) and runs it on a
// local MariaDB through MySqlConnector.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServer
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        public override DbConnection CreateConnection() { return new SqlServerConnection(); }
        public override DbCommand CreateCommand() { return new SqlServerCommand(new MySqlCommand()); }
        /// <summary>
        /// Parameters made here are MySqlParameter, so SqlParameter members such as SqlDbType are
        /// not available on them.
        /// </summary>
        public override DbParameter CreateParameter() { return new MySqlParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new SqlServerDataAdapter(); }
    }

    /// <summary>
    /// Adds nothing to DbDataAdapter; unlike SqlDataAdapter, it has no constructors taking a
    /// command or connection.
    /// </summary>
    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
    }

    public sealed class SqlServerConnection : DbConnection
    {
        internal readonly MySqlConnection inner = new MySqlConnection();

        public override string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = value; }
        }
        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }
        /// <summary>
        /// Hands out MariaDB's own transaction, whose Connection is the inner MySqlConnection
        /// rather than this wrapper, unlike transactions from SqlConnection.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new SqlServerCommand(inner.CreateCommand()) { Connection = this }; }
        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlServerCommand : DbCommand
    {
        readonly MySqlCommand inner;
        string text = "";
        SqlServerConnection connection;

        internal SqlServerCommand(MySqlCommand inner) { this.inner = inner; }

        // T-SQL as the program wrote it; MariaDB gets it rewritten
        public override string CommandText
        {
            get { return text; }
            set { text = value ?? ""; inner.CommandText = TSql.Rewrite(text); }
        }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (SqlServerConnection)value;
                inner.Connection = connection == null ? null : connection.inner;
            }
        }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (MySqlTransaction)value; } }
        public override void Cancel() { inner.Cancel(); }
        public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return inner.ExecuteScalar(); }
        public override void Prepare() { inner.Prepare(); }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return inner.ExecuteReader(behavior); }
        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
