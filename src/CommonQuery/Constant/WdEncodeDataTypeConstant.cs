namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Constant
{
    /// <summary>
    /// Codes used to tag data types in encodings.
    /// </summary>
    public class WdEncodeDataTypeConstant
    {
        /// <summary>
        /// 类型分类:左值右类
        /// </summary>
        public const string DATA_TYPE_CATEGORY = "T";
        /// <summary>
        /// DEF值
        /// </summary>
        public const string DATA_TYPE_NONE = "NONE";
        /// <summary>
        /// 历史数据类型
        /// </summary>
        public const string DATA_TYPE_HS_FP = "FP";
    }
}
