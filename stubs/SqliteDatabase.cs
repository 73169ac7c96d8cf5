// Replacement for the outside Unity SQLite wrapper (SqliteDatabase, DataTable, DataRow), written
// from its callers and handing on to Mono.Data.Sqlite. Integer columns come back as int (long when
// larger), text as string, NULL as null. The ...Ex calls run on the connection that
// transactionStart opened, until transactionCommit; ExecuteNonQueryEx binds its values to the
// query's ? in order.
using System.Collections.Generic;
using Mono.Data.Sqlite;

public class SqliteDatabase
{
    private readonly string path;
    private SqliteConnection connection;
    private SqliteTransaction transaction;

    public SqliteDatabase(string dbName)
    {
        path = dbName;
    }

    public DataTable ExecuteQuery(string query)
    {
        using (SqliteConnection c = Open()) return Query(c, query);
    }

    public void ExecuteNonQuery(string query)
    {
        using (SqliteConnection c = Open()) NonQuery(c, query);
    }

    public void transactionStart()
    {
        connection = Open();
        transaction = connection.BeginTransaction();
    }

    public void transactionCommit()
    {
        transaction.Commit();
        connection.Dispose();
        connection = null;
    }

    public DataTable ExecuteQueryEx(string query)
    {
        if (connection == null) return ExecuteQuery(query);
        return Query(connection, query);
    }

    public void ExecuteNonQueryEx(string query, params object[] values)
    {
        if (connection == null) using (SqliteConnection c = Open()) NonQuery(c, query, values);
        else NonQuery(connection, query, values);
    }

    private SqliteConnection Open()
    {
        SqliteConnection c = new SqliteConnection("Data Source=" + path);
        c.Open();
        return c;
    }

    private static DataTable Query(SqliteConnection c, string query)
    {
        DataTable table = new DataTable();
        using (SqliteCommand command = new SqliteCommand(query, c))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                DataRow row = new DataRow();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) value = (int)(long)value;
                    row[reader.GetName(i)] = value;
                }
                table.Rows.Add(row);
            }
        }
        return table;
    }

    private static void NonQuery(SqliteConnection c, string query, params object[] values)
    {
        using (SqliteCommand command = new SqliteCommand(query, c))
        {
            foreach (object value in values) command.Parameters.Add(new SqliteParameter { Value = value });
            command.ExecuteNonQuery();
        }
    }
}

public class DataTable
{
    public readonly List<DataRow> Rows = new List<DataRow>();
}

// A column's value by name; null for a column that the row lacks.
public class DataRow : Dictionary<string, object>
{
    public new object this[string column]
    {
        get { object value; return TryGetValue(column, out value) ? value : null; }
        set { base[column] = value; }
    }
}
