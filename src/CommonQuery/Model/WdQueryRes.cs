using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Total and Count are set separately, so one may differ from the other. Records is a list of
    /// column-name to value rows and starts null.
    /// </summary>
    public class WdQueryRes
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// 符合条件的总数
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 读取数据
        /// </summary>
        public List<Dictionary<string, object>> Records { get; set; }
    }
}
