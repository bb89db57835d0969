/*
 * Describes one table structure: scalar settings such as name, row count, type, series,
 * calculation type and task status, nullable ids for the connected database, data provider, Mongo
 * collection and origin table, and navigation properties to related rows. Navigations without
 * JsonIgnore are written into Newtonsoft JSON together with the table; the rest are left out.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 表结构（监听MongoDB的Collection后 -> 转换数据库中的一张表）
    /// </summary>
    public class EtlJoinTable: EtlBaseEntity
    {
        /// <summary>
        /// 表结构Id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 表格备注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 监听的Mongo文档的Collection名称
        /// </summary>
        public uint? MongoCollectionId { get; set; }

        /// <summary>
        /// 数据量(条)
        /// </summary>
        public int DataCount { get; set; }

        /// <summary>
        /// 当前系统连接的数据库Id
        /// </summary>
        public uint? JoinDbId { get; set; }

        /// <summary>
        /// 数据提供者Id
        /// </summary>
        public uint? DataProviderId { get; set; }

        /// <summary>
        /// 该数据表原始表Id
        /// </summary>
        public uint? EvalOriginTableId { get; set; }

        /// <summary>
        /// 多表计算引用的normalData的表Id s
        /// </summary>
        public List<uint> NormalDataTables { get; set; }

        /// <summary>
        /// 表格描述
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 数据表任务状态
        /// </summary>
        public EtlJoinTableTaskStatusOptions? TaskStatus { get; set; }

        /// <summary>
        /// 表格类型
        /// </summary>
        public EtlJoinTableTypeOptions Type { get; set; }

        /// <summary>
        /// 数据系列 
        /// </summary>
        public EtlJoinTableDataSeriesOptions? Series { get; set; }

        /// <summary>
        /// 表格计算方式
        /// 0 - 加法运算
        /// 1 - 减法运算
        /// 2 - 乘法运算
        /// 3 - 除法运算
        /// </summary>
        public EtlJoinTableCalculateTypeOptions? CalculateType { get; set; }
        /// <summary>
        /// 数据提供者
        /// </summary>
        public virtual EtlDataProvider DataProvider { get; set; }
        /// <summary>
        /// 当前系统连接的数据库
        /// </summary>
        public virtual EtlJoinDb JoinDb { get; set; }
        /// <summary>
        /// Monitored Mongo collection for this table; it has no JsonIgnore, so it is serialized
        /// together with the table.
        /// </summary>
        public virtual EtlMongoCollection MongoCollection { get; set; }
        /// <summary>
        /// 数据表结构字段
        /// </summary>
        public virtual ICollection<EtlJoinField> JoinField { get; set; }
        /// <summary>
        /// Transition log rows for this table, also included in JSON output.
        /// </summary>
        public virtual ICollection<EtlTransitionDataLog> TransitionDataLog { get; set; }
        /// <summary>
        /// Category links go through EtlJoinTableCategory rows, and each link carries its own
        /// Order.
        /// </summary>
        public virtual ICollection<EtlJoinTableCategory> JoinTableCategory { get; set; }
        /// <summary>
        /// JsonIgnore from here down keeps Newtonsoft from writing these collections when the table
        /// is serialized.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlJoinTableTaskTag> JoinTableTaskTag { get; set; }
        [JsonIgnore]
        public virtual ICollection<EtlEventModelData> EventModelData { get; set; }
        /// <summary>
        /// Self-reference to the table this one was derived from; EvalJoinTable holds the reverse
        /// side, and ignoring both stops JSON from walking table, origin and derived tables in a
        /// loop.
        /// </summary>
        [JsonIgnore]
        public virtual EtlJoinTable EvalOriginTable { get; set; }
        [JsonIgnore]
        public virtual ICollection<EtlJoinTable>  EvalJoinTable { get; set; }
        /// <summary>
        /// Relationships in which this table is the right-hand (B) side.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlTableRelationship> TableRelationshipRight { get; set; }
        /// <summary>
        /// Relationships in which this table is the left-hand (A) side.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlTableRelationship> TableRelationshipLeft { get; set; }
        /// <summary>
        /// Edit-task assignments that mark an account on this table.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlJoinTableTask> JoinTableTask { get; set; }
    }
}
