using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Aggregation on one field. Option0Def is the zero value, so an unset State defaults to it.
    /// </summary>
    public class WdConditionGroup
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 分组方式:max,min,avg,sum,count
        /// </summary>
        public WdGroupOptions State { get; set; }

        /// <summary>
        /// 分组后展示值
        /// </summary>
        public WdGroupValueOptions ValState { get; set; }
    }
}
