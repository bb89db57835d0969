namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 表结构-关联分类表
    /// </summary>
    public class EtlJoinTableCategory: EtlBaseEntity
    {
        /// <summary>
        /// 关联Id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 表结构Id
        /// </summary>
        public uint JoinTableId { get; set; }

        /// <summary>
        /// 表格分类Id
        /// </summary>
        public uint TableCategoryId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 数据表
        /// </summary>
        public virtual EtlJoinTable JoinTable { get; set; }
        /// <summary>
        /// 数据表分类
        /// </summary>
        public virtual EtlTableCategory TableCategory { get; set; }
    }
}
