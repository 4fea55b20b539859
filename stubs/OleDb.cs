/*
 * STAND-IN for the Jet OLE DB provider, compiled only off Windows (update2.csproj): Mono has no
 * System.Data.OleDb. Just the members that frmLauncher calls, handing the work to SQLite
 * (Mono.Data.Sqlite) on the file that the connection string's Data Source names, so office.mdb
 * here is an SQLite file made from stubs/office.sql. The Jet provider and password are ignored.
 */
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            sqlite = new SqliteConnection("Data Source=" + builder["Data Source"] + ";FailIfMissing=True");
        }

        public ConnectionState State
        {
            get { return sqlite.State; }
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            sqlite.Close();
        }
    }

    public class OleDbCommand
    {
        readonly SqliteCommand command = new SqliteCommand();
        OleDbConnection connection;

        public OleDbConnection Connection
        {
            get { return connection; }
            set { connection = value; command.Connection = value.sqlite; }
        }

        public string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public SqliteParameterCollection Parameters
        {
            get { return command.Parameters; }
        }

        public object ExecuteScalar()
        {
            return command.ExecuteScalar();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(command.ExecuteReader());
        }
    }

    public class OleDbDataReader
    {
        readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }

        public object this[int index]
        {
            get { return reader[index]; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
