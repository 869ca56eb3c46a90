/*
 * Runs parameterized SQL against the database named by the ConnectionString entry, through
 * whichever ADO.NET provider that entry names, and reads appSettings values. Each call opens its
 * own connection and binds its values to @p0, @p1 … in order. It disposes the connection and
 * command before returning, so no connection outlives a call.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace MyDll
{
    /// <summary>
    /// 数据访问：提供程序和连接串取自 web.config 的 connectionStrings["ConnectionString"]
    /// </summary>
    public class Func
    {
        private static DbProviderFactory Factory()
        {
            // A missing ConnectionString entry makes the indexer return null and this line throw.
            // GetFactory also throws for a provider name that is not registered.
            return DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings["ConnectionString"].ProviderName);
        }

        private static DbConnection Open()
        {
            DbConnection conn = Factory().CreateConnection();
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 建命令，values 依次为参数 @p0, @p1 ...
        /// </summary>
        private static DbCommand Command(DbConnection conn, string sql, object[] values)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // values comes from params, so a call with no extra arguments binds nothing. Otherwise
            // the SQL must use @p names matching the argument positions.
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                // A null argument becomes DBNull.Value so the provider sends SQL NULL.
                p.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>
        /// 执行查询，返回结果表
        /// </summary>
        public static DataTable GetDataTable(string sql, params object[] values)
        {
            DataTable dt = new DataTable();
            using (DbConnection conn = Open())
            using (DbCommand cmd = Command(conn, sql, values))
            {
                // Fill leaves an already open connection open, and the using block closes it.
                DbDataAdapter da = Factory().CreateDataAdapter();
                da.SelectCommand = cmd;
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// 执行SQL，返回影响行数
        /// </summary>
        public static int RunSql(string sql, params object[] values)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = Command(conn, sql, values))
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// 读取 web.config appSettings 中的参数
    /// </summary>
    public class FuncTypes
    {
        public static string GetParValue(string name)
        {
            // A missing key gives an empty string rather than null.
            return ConfigurationManager.AppSettings[name] ?? "";
        }
    }
}
