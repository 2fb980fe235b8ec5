// The stand-in for Microsoft SQL Server, which can't be had here: a small ADO.NET provider that hands
// every call on to Npgsql and PostgreSQL, and only rewrites the T-SQL that LINQ to SQL sends.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>
    /// Only CreateConnection is overridden, so the factory's other create methods fall back to
    /// DbProviderFactory and return null, unlike SqlClientFactory, which returns SqlClient objects.
    /// </summary>
    public class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }
    }

    public class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        internal readonly NpgsqlTransaction Inner;

        public StandInTransaction(StandInConnection connection, NpgsqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public class StandInCommand : DbCommand
    {
        private static readonly Regex Name = new Regex(@"\[(\w+)\]");
        private static readonly Regex Top = new Regex(@"TOP \((\d+)\) ");
        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private StandInConnection connection;
        private StandInTransaction transaction;

        /// <summary>
        /// Reading CommandText back gives the rewritten PostgreSQL text, not the T-SQL that was
        /// set, unlike SqlCommand, which returns the text exactly as set.
        /// </summary>
        public override string CommandText { get { return inner.CommandText; } set { inner.CommandText = ToPostgreSql(value); } }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get { return inner.DesignTimeVisible; } set { inner.DesignTimeVisible = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (StandInConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (StandInTransaction)value;
                inner.Transaction = transaction == null ? null : transaction.Inner;
            }
        }

        // [NAME] becomes "NAME", TOP (n) becomes LIMIT n at the end, and the identity read-back
        // that follows an INSERT reads PostgreSQL's last serial value.
        private static string ToPostgreSql(string sql)
        {
            sql = Name.Replace(sql, "\"$1\"");
            sql = sql.Replace("SELECT CONVERT(Int,SCOPE_IDENTITY())", ";SELECT CAST(lastval() AS int)");
            Match top = Top.Match(sql);
            if (top.Success)
                sql = sql.Remove(top.Index, top.Length) + " LIMIT " + top.Groups[1].Value;
            return sql;
        }

        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { inner.Prepare(); }
        public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return inner.ExecuteScalar(); }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return inner.ExecuteReader(behavior); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
