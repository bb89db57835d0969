/*
 * Contract for any query condition that carries a GPBField list of field names.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    public interface IQueryConditionGPBField
    {
        /// <summary>
        /// 展示字段
        /// </summary>
        public List<string> GPBField { get; set; }
    }
}
