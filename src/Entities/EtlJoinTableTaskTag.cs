namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 数据表任务标签
    /// </summary>
    public class EtlJoinTableTaskTag : EtlBaseEntity
    {
        /// <summary>
        /// 数据表任务标签id
        /// </summary>
        public uint JoinTableTaskTagId { get; set; }

        /// <summary>
        /// 数据表结构表ID
        /// </summary>
        public uint JoinTableId { get; set; }

        /// <summary>
        /// 表格任务标签Id
        /// </summary>
        public uint TableTaskTagId { get; set; }

        /// <summary>
        /// 被标记任务人
        /// </summary>
        public uint AccountId { get; set; }

        /// <summary>
        /// 数据表结构表
        /// </summary>
        public virtual EtlJoinTable JoinTable { get; set; }

        /// <summary>
        /// 数据表结构任务标签
        /// </summary>
        public virtual EtlTableTaskTag TableTaskTag { get; set; }
    }
}
