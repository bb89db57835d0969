namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// 枚举
    /// </summary>
    public enum WdEvalOptions
    {
        /// <summary>
        /// 取年报
        /// </summary>
        EvalOption1Year = 1,

        /// <summary>
        /// 季报不可空
        /// </summary>
        EvalOption2Quarter = 2,

        /// <summary>
        /// 同比
        /// </summary>
        EvalOption3OnlyNeedYear = 3
    }
}
