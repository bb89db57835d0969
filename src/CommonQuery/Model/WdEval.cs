/*
 * Pairs a WdEvalOptions choice with an untyped value, used in WdQueryWhere.Eval lists for
 * report-date selection.
 */
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public class WdEval
    {
        /// <summary>
        /// 枚举
        /// </summary>
        public WdEvalOptions EvalOption { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public object Value { get; set; }
    }
}
