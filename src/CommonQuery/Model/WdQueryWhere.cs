using System.Collections.Generic;
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Value is object, so its runtime type depends on the deserializer and on State. Eval is null
    /// unless the request sends period options.
    /// </summary>
    public class WdQueryWhere
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string Encode { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public WdWhereOptions State { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 数据日期类型-条件选择
        /// </summary>
        public List<WdEval> Eval { get; set; }
    }
}
