/*
 * Turns a table query condition into a query result by loading the condition's main table and any
 * joined tables, each with its database and fields, through a freshly created EF context. The
 * loaded metadata goes to a WdDynamicQuery taken from the static provider, which returns either a
 * paged result or only the rows. The static provider must already be set by the registration step
 * before any of these methods run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension.Table
{
    public static class WdTableQueryConditionExtension
    {
        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static async Task<WdQueryRes> QueryPagingData(this WdTableQueryCondition condition)
        {
            var analysisCondition = await condition.AnalysisField();
            if (analysisCondition != null)
            {
                // WdDynamicQuery is registered as transient, so each call gets its own instance
                // from the static provider.
                var dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
                return dynamicQuery.TableQuery(analysisCondition);
            }
            // A null analysis means no table matched TableId, so the caller gets an exception
            // rather than an empty result.
            throw new Exception("未找到数据表！");
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        public static async Task<List<Dictionary<string, object>>> QueryData(this WdTableQueryCondition condition)
        {
            var analysisCondition = await condition.AnalysisField();
            if (analysisCondition != null)
            {
                var dynamicQuery = EtlScopeServerProvider.GetService<WdDynamicQuery>(EtlScopeServerProvider.ServiceProvider);
                return dynamicQuery.TableQueryOnlyData(analysisCondition);
            }
            throw new Exception("未找到数据表！");
        }
        
        /// <summary>
        /// 解析表条件
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static async Task<WdTableConditionAnalysisField> AnalysisField(this WdTableQueryCondition condition)
        {
            // Stays null when the main table is not found, and both query methods treat null as a
            // missing table.
            WdTableConditionAnalysisField analysisField = null;
            var options = EtlScopeServerProvider.GetService<DbContextOptions<EtlContext>>(EtlScopeServerProvider.ServiceProvider);
            // The context is built from the registered options rather than injected, and is
            // disposed when the method returns, after all lookups are done.
            using var etlContext = new EtlContext(options);
            // The includes load the table's database and field rows together with the table
            // itself.
            var table = await etlContext.JoinTable.Include(it => it.JoinDb)
                .Include(it => it.JoinField)
                .FirstOrDefaultAsync(it => it.Id == condition.TableId);
            if (table != null)
            {
                analysisField = new WdTableConditionAnalysisField
                {
                    MainTable = table,
                    Condition = condition
                };

                // Joined tables are loaded only when the condition lists at least one join;
                // otherwise JoinTables is left unset.
                if (condition.Joins != null && condition.Joins.Count > 0)
                {
                    analysisField.JoinTables = new List<EtlJoinTable>();
                    foreach (var item in condition.Joins)
                    {
                        var obj = await etlContext.JoinTable.Include(it => it.JoinDb)
                            .Include(it => it.JoinField)
                            .FirstOrDefaultAsync(it => it.Id == item.TableId);
                        
                        // Tables are added in the order of condition.Joins, and a join whose
                        // TableId matches nothing adds a null entry.
                        analysisField.JoinTables.Add(obj);
                    }
                }
            }
            return analysisField;
        }
    }
}
