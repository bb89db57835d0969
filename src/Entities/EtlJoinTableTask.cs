namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 编辑数据表任务表格
    /// </summary>
    public class EtlJoinTableTask : EtlBaseEntity
    {
        /// <summary>
        /// 编辑任务的表格ID
        /// </summary>
        public uint JoinTableTaskId { get; set; }

        /// <summary>
        /// 数据表结构表ID
        /// </summary>
        public uint JoinTableId { get; set; }

        /// <summary>
        /// 被标记任务人
        /// </summary>
        public uint AccountId { get; set; }

        /// <summary>
        /// 备注信息
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 数据表结构表
        /// </summary>
        public virtual EtlJoinTable JoinTable { get; set; }
    }
}
