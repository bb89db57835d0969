namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 字段参与计算配置表
    /// </summary>
    public class EtlEvalDataJoinField: EtlBaseEntity
    {
        /// <summary>
        /// 表结构数据Id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 字段公式计算配置Id
        /// </summary>
        public uint EvalDataId { get; set; }

        /// <summary>
        /// 关联表结构字段
        /// </summary>
        public uint JoinFieldId { get; set; }

        /// <summary>
        /// 参数命名
        /// </summary>
        public string ParamName { get; set; }

        /// <summary>
        /// 空数据处理类型
        /// 0 使用NaN
        /// 1 跳过
        /// </summary>
        public sbyte NullDataHandleType { get; set; }

        /// <summary>
        /// 字段公式计算配置
        /// </summary>
        public virtual EtlEvalData EvalData { get; set; }
        /// <summary>
        /// 参与计算的表结构字段
        /// </summary>
        public virtual EtlJoinField JoinField { get; set; }
    }
}
