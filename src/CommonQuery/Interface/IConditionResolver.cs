using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Interface
{
    /// <summary>
    /// 条件解析接口
    /// </summary>
    public interface IConditionResolver
    {
        /// <summary>
        /// 解析获取总数的sql
        /// </summary>
        /// <param name="analysisField"></param>
        /// <returns></returns>
        WdSqlParam ResolverTotalSql(IConditionAnalysisField analysisField);

        /// <summary>
        /// 解析查询sql
        /// </summary>
        /// <param name="analysisField"></param>
        /// <returns></returns>
        WdSqlParam ResolverQuerySql(IConditionAnalysisField analysisField);
    }
}
