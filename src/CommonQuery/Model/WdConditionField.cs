using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Condition on a plain field name, used by the field-based query.
    /// </summary>
    public class WdConditionField
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public WdWhereOptions State { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public object Value { get; set; }
    }
}
