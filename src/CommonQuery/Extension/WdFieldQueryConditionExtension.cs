/*
 * Runs a query for a single collection named in a field query condition. The collection is matched
 * against stored table metadata by table name and database name, and the match is handed to
 * WdDynamicQuery's field query. When nothing matches, the analysis is null and an exception is
 * raised instead of returning an empty result.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension
{
    public static class WdFieldQueryConditionExtension
    {
        /// <summary>
        /// 获取某个字段查询接口
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public static async Task<WdQueryRes> QueryPagingData(this WdFieldQueryCondition condition,string dbName)
        {
            var analysisCondition = await condition.AnalysisField(dbName);
            if (analysisCondition != null)
            {
                var dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
                return dynamicQuery.FieldQuery(analysisCondition);
            }
            // Reached when no table matched both the collection name and the database name.
            throw new Exception("未找到数据表！");
        }

        /// <summary>
        /// 解析条件字段
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public static async Task<WdFieldConditionAnalysisField> AnalysisField(this WdFieldQueryCondition condition,string dbName)
        {
            WdFieldConditionAnalysisField analysisField = null;
            // The context is created from the registered options and disposed when the method
            // returns.
            var options = EtlScopeServerProvider.GetService<DbContextOptions<EtlContext>>(EtlScopeServerProvider.ServiceProvider);
            using var etlContext = new EtlContext(options);
            // Both sides are lowered before comparing, so a collection "Orders" in database
            // "Sales" matches a stored "orders" in "sales"; if several rows match, the first one
            // is used.
            var table = await etlContext.JoinTable.Include(it => it.JoinDb)
                .Include(it => it.JoinField)
                .FirstOrDefaultAsync(it => it.TableName.ToLower() == condition.CollectionName.ToLower()
                                           && it.JoinDb.Name.ToLower() == dbName.ToLower());
            // No table means the method returns null, which QueryPagingData turns into an
            // exception.
            if (table != null)
            {
                analysisField = new WdFieldConditionAnalysisField()
                {
                    MainTable = table,
                    Condition = condition
                };
            }
            return analysisField;
        }
    }
}
