/*
 * Names a field and its sort direction as a WdSortOptions value, for sort lists keyed by field
 * name.
 */
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public class WdConditionSort
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 排序方式:ascending升序，descending降序
        /// </summary>
        public WdSortOptions State { get; set; }
    }
}
