/*
 * Runs SQL against the database of the "shop" connection string, through whichever ADO.NET
 * provider that entry names. Each call opens its own connection and disposes it before returning.
 * GreatDs fills a DataSet from a query, and DoSql executes a statement with positional parameters
 * and returns nothing.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;

/// <summary>
/// 数据库访问：连接串与提供程序取自 web.config 的 connectionStrings["shop"]
/// </summary>
public static class access
{
    private static DbProviderFactory factory
    {
        // The factory is looked up again on every access, so GreatDs resolves it twice: once in
        // open and once for its data adapter.
        get { return DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings["shop"].ProviderName); }
    }

    private static DbConnection open()
    {
        DbConnection conn = factory.CreateConnection();
        conn.ConnectionString = ConfigurationManager.ConnectionStrings["shop"].ConnectionString;
        conn.Open();
        return conn;
    }

    public static DataSet GreatDs(string sql)
    {
        using (DbConnection conn = open())
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            DbDataAdapter da = factory.CreateDataAdapter();
            da.SelectCommand = cmd;
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }
    }

    // values: the statement's ? parameters, in order
    public static void DoSql(string sql, params object[] values)
    {
        using (DbConnection conn = open())
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // Parameters get no names, so they bind by position alone, and their count must match
            // the ? markers.
            foreach (object value in values)
            {
                DbParameter parameter = cmd.CreateParameter();
                parameter.Value = value;
                cmd.Parameters.Add(parameter);
            }
            cmd.ExecuteNonQuery();
        }
    }
}
