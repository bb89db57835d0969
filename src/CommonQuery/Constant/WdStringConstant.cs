/*
 * String constants for query handling: a value-prefix marker, plus the field names that tag total
 * and group-by total queries.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant
{
    public class WdStringConstant
    {
        /// <summary>
        /// 取值前置字符
        /// </summary>
        public const string FILED_VALUE_CURRENT = "FILED_VALUE_CURRENT";
        /// <summary>
        /// 查询类型Total
        /// </summary>
        public const string QUERY_TATOL_FIELDNAME = "MtTotal";
        /// <summary>
        /// 查询类型GroupTotal
        /// </summary>
        public const string GROUP_BY_QUERY_TATOL_FIELDNAME = "MtGroupByTotal";
    }
}
