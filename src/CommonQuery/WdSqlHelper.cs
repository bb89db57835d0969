/*
 * Runs MySQL statements for the common query layer. Each call opens a new connection from a
 * connection string built out of the RO or RW settings in the query options. Reads use RO and
 * ExecuteNonQuery uses RW. The database comes from the WdSqlParam, except in SelectDataSet. The
 * two reader methods hand the open connection to the returned reader, so the caller must dispose
 * that reader. The other methods close their connection before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Extensions.Logging;
using MySqlConnector;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery
{
    public class WdSqlHelper
    {
        private readonly WdCommonQueryOptions queryOptions;
        private readonly ILogger<WdSqlHelper> logger;

        public WdSqlHelper(WdCommonQueryOptions queryOptions, ILogger<WdSqlHelper> logger)
        {
            this.queryOptions = queryOptions;
            this.logger = logger;
        }

        public MySqlDataReader SelectReader(WdSqlParam param)
        {
            // Treat Tiny As Boolean=false returns TINYINT(1) columns as numbers rather than bool.
            // Use Affected Rows=true makes update counts report the rows actually changed rather
            // than the rows matched.
            var connString = $"Server={queryOptions.RO.Host};port={queryOptions.RO.Port};database={param.DbName};uid={queryOptions.RO.UserID};pwd={queryOptions.RO.Password};Treat Tiny As Boolean=false;SslMode=None;Use Affected Rows=true;";

            // Not wrapped in using: CommandBehavior.CloseConnection ties the connection's lifetime
            // to the returned reader, so disposing the reader closes it.
            var conn = new MySqlConnection(connString);
            conn.Open();

            using (var cmd = new MySqlCommand(param.Sql, conn))
            {
                if (param.Params != null)
                {
                    cmd.Parameters.AddRange(param.Params.ToArray());
                }

                try
                {
                    return cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    // No reader owns the connection yet, so it is closed here.
                    conn.Dispose();
                    throw;
                }
            }
        }

        public DataTable SelectDataTable(WdSqlParam param)
        {
            var connString = $"Server={queryOptions.RO.Host};port={queryOptions.RO.Port};database={param.DbName};uid={queryOptions.RO.UserID};pwd={queryOptions.RO.Password};Treat Tiny As Boolean=false;SslMode=None;Use Affected Rows=true;";

            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();

                using (var cmd = new MySqlCommand(param.Sql, conn))
                {
                    if (param.Params != null)
                    {
                        cmd.Parameters.AddRange(param.Params.ToArray());
                    }

                    var mysda = new MySqlDataAdapter(cmd);
                    var dt = new DataTable();
                    // The table is fully loaded before conn is disposed, so the caller can still
                    // use it afterwards.
                    mysda.Fill(dt);
                    return dt;
                }
            }
        }

        public DataSet SelectDataSet(string sql, List<MySqlParameter> parameters)
        {
            logger.LogTrace(sql);

            // The database is fixed to mysql, so unqualified table names in sql resolve there.
            var connString = $"Server={queryOptions.RO.Host};port={queryOptions.RO.Port};database=mysql;uid={queryOptions.RO.UserID};pwd={queryOptions.RO.Password};Treat Tiny As Boolean=false;SslMode=None;Use Affected Rows=true;";

            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();

                using (var cmd = new MySqlCommand(sql, conn))
                {
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters.ToArray());
                    }

                    var mysda = new MySqlDataAdapter(cmd);
                    var ds = new DataSet();
                    // Fill adds one DataTable for each result set the SQL returns.
                    mysda.Fill(ds);
                    conn.Close();
                    return ds;
                }
            }
        }

        public MySqlDataReader SelectSingleRow(WdSqlParam param)
        {
            var connString = $"Server={queryOptions.RO.Host};port={queryOptions.RO.Port};database={param.DbName};uid={queryOptions.RO.UserID};pwd={queryOptions.RO.Password};Treat Tiny As Boolean=false;SslMode=None;Use Affected Rows=true;";

            var conn = new MySqlConnection(connString);
            conn.Open();

            var cmd = new MySqlCommand(param.Sql, conn);
            if (param.Params != null)
            {
                cmd.Parameters.AddRange(param.Params.ToArray());
            }

            try
            {
                // SingleRow asks for at most the first row. The caller reads it and disposes the
                // reader to release the connection.
                return cmd.ExecuteReader(CommandBehavior.SingleRow | CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Dispose();
                throw;
            }
        }

        public T SelectSingleValue<T>(WdSqlParam param)
        {
            var connString = $"Server={queryOptions.RO.Host};port={queryOptions.RO.Port};database={param.DbName};uid={queryOptions.RO.UserID};pwd={queryOptions.RO.Password};Treat Tiny As Boolean=false;SslMode=None;Use Affected Rows=true;";

            using var conn = new MySqlConnection(connString);
            conn.Open();

            var cmd = new MySqlCommand(param.Sql, conn);
            if (param.Params != null)
            {
                cmd.Parameters.AddRange(param.Params.ToArray());
            }

            // Disposing the reader closes the connection through CloseConnection; conn is
            // disposed as well, so a query that throws does not leave it open.
            using (var reader = cmd.ExecuteReader(CommandBehavior.SingleRow | CommandBehavior.CloseConnection))
            {
                // Reads the first column of the first row, converted to T. An empty result yields
                // default(T), for example 0 for int or null for string.
                if (reader.Read())
                {
                    return reader.GetFieldValue<T>(0);
                }
                return default;
            }
        }

        public int ExecuteNonQuery(WdSqlParam param)
        {
            // Unlike the read methods, this one connects with the RW settings.
            var connString = $"Server={queryOptions.RW.Host};port={queryOptions.RW.Port};database={param.DbName};uid={queryOptions.RW.UserID};pwd={queryOptions.RW.Password};Treat Tiny As Boolean=false;SslMode=None;Use Affected Rows=true;";

            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();
                var cmd = new MySqlCommand(param.Sql, conn);

                if (param.Params != null)
                {
                    cmd.Parameters.AddRange(param.Params.ToArray());
                }

                // Returns the number of rows changed. With Use Affected Rows=true, an UPDATE that
                // sets a row to its current values counts 0 for that row.
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
