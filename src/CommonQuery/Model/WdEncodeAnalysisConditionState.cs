namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// 加密条件解析状态
    /// </summary>
    public enum WdEncodeAnalysisConditionState
    {
        /// <summary>
        /// Outer query is being parsed.
        /// </summary>
        Query,  //正在解析外层查询
        /// <summary>
        /// Inner query is being parsed.
        /// </summary>
        Dynamic //正在解析内层查询
    }
}
