/*
 * Describes one MySQL database with host, separate read and write ports, data flow direction and
 * an optional provider, and builds MySqlConnector connections to it. CreateConnectionStr checks
 * the fields and assembles the connection string, choosing the port from the requested option;
 * CreateConnection wraps that string in an unopened connection and CreateOpenConnection also opens
 * it. The caller owns and disposes the returned connection.
 */
using MySqlConnector;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection.Metadata;
using Newtonsoft.Json.Serialization;
using System.Text;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataBase : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string Host { get; set; }
        public int? ReadPort { get; set; }
        public int? WritePort { get; set; }

        public EtlDataFlowOption DataFlow { get; set; }  //数据流向

        public uint? DataProviderId { get; set; } //数据源Id

        public EtlDataProvider DataProvider { get; set; } //数据源
        public virtual ICollection<EtlDictionaryBasic> DictionaryBasic { get; set; }
        public virtual ICollection<EtlDataTable> DataTables { get; set; }

        /// <summary>
        /// 注册新建数据库连接
        /// </summary>
        /// <returns></returns>
        public string CreateConnectionStr(EtlConnectionOption option)
        {
            //检查数据库对象
            if (Host == null)
            {
                // Only null is rejected; an empty Host or Name passes and yields an empty Server
                // or database value.
                throw new System.Exception("host为空!");
            }
            // Both ports are required even though only one is used, so a database with no
            // WritePort fails here even for ReadOnly.
            if (!ReadPort.HasValue || !WritePort.HasValue)
            {
                throw new System.Exception("port为空!");
            }
            if (Name == null)
            {
                throw new System.Exception("database为空!"); 
            }
            //如果连接正确,返回连接对象
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            str.Append("Server =" + Host + ";");

            // Only ReadOnly selects ReadPort; every other option selects WritePort. Example: Host
            // db1, ReadPort 3306, WritePort 3307, Name etl with ReadOnly gives Server
            // =db1;port=3306;database =etl;...
            if (option == EtlConnectionOption.ReadOnly)
            {
                str.Append(string.Format("port={0};", ReadPort));
            }
            else
            {
                str.Append(string.Format("port={0};", WritePort));
            }

            str.Append("database =" + Name + ";");
            str.Append("uid=dev;pwd=<password>;");
            str.Append("AllowPublicKeyRetrieval=True;");
            // Makes MySqlConnector return TINYINT(1) columns as numbers rather than booleans.
            str.Append("Treat Tiny As Boolean=false;");
            // The connection must be encrypted, as it carries the credentials and the data.
            str.Append("SslMode=Required;");
            // Row counts reported for updates are rows actually changed, not rows matched.
            str.Append("Use Affected Rows=true;");
            return str.ToString();
        }


        /// <summary>
        /// ReadOnly is the default, so callers that need the write port must pass another option.
        /// </summary>
        public MySqlConnection CreateConnection(EtlConnectionOption option = EtlConnectionOption.ReadOnly)
        {
            return new MySqlConnection(CreateConnectionStr(option));
        }

        public MySqlConnection CreateOpenConnection(EtlConnectionOption option = EtlConnectionOption.ReadOnly)
        {
            MySqlConnection conn = new MySqlConnection(CreateConnectionStr(option));
            // Open failures, such as an unreachable host, surface as exceptions from this call.
            conn.Open();
            return conn;
        }
    }
}
