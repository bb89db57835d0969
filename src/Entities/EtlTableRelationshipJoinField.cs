using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 表结构多表操作配置表
    /// </summary>
    public class EtlTableRelationshipJoinField: EtlBaseEntity
    {
        /// <summary>
        /// 表结构多表操作配置Id
        /// </summary>
        public uint RelationshipId { get; set; }

        /// <summary>
        /// 表结构要关联的A表的字段
        /// </summary>
        public uint LeftFieldId { get; set; }

        /// <summary>
        /// 表结构要关联的B表的字段
        /// </summary>
        public uint RightFieldId { get; set; }

        /// <summary>
        /// 表结构要关联的A表的字段
        /// </summary>
        public virtual EtlJoinField LeftField { get; set; }
        /// <summary>
        /// 表结构要关联的B表的字段
        /// </summary>
        public virtual EtlJoinField RightField { get; set; }
        /// <summary>
        /// 表结构多表操作配置
        /// </summary>
        public virtual EtlTableRelationship TableRelationship { get; set; }
    }
}
