/*
 * Carries the parameter definitions of an encode data type together with fixed query conditions;
 * it holds data only and has no behavior.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Encode
{
    public class EtlEncodeDataTypeContent
    {
        public List<EtlEncodeDataTypeParameter> Parameters { get; set; }

        /// <summary>
        /// 允许搜索的范围条件
        /// </summary>
        public List<WdQueryWhere> FixedCondition { get; set; }
    }
}
