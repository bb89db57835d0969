/*
 * Holds formula text built up in a StringBuilder, with named parameter values kept apart in the
 * Pairs dictionary.
 */
using System.Collections.Generic;
using System.Text;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public class WdComputeFormula
    {
        /// <summary>
        /// 公式
        /// </summary>
        public StringBuilder Formula { get; set; }

        /// <summary>
        /// 公式参数
        /// </summary>
        public Dictionary<string, object> Pairs { get; set; }
    }
}
