using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.DBContext
{
    public static class DbContextExtension
    {
        /// <summary>
        /// Loads the parent rows, then fills any property named "children" with a separate query.
        /// </summary>
        public async static Task<List<TEntity>> QueryTree<TEntity>(this Microsoft.EntityFrameworkCore.DbContext etlROContext, Expression<Func<TEntity, bool>> parentPredicate, Expression<Func<TEntity, bool>> childrenPredicate = null) where TEntity : class
        {
            IQueryable<TEntity> query = etlROContext.Set<TEntity>();

            if (parentPredicate != null)
            {
                // A null predicate loads every row of the set.
                query = query.Where(parentPredicate);
            }

            // 1. load all parent.
            var result = await query.AsNoTracking().ToListAsync();
            // One children query runs per parent, so the number of queries grows with the number
            // of parents.
            foreach (var item in result)
            {
                Type t = item.GetType();
                var properties = t.GetProperties();// Gets the property of the specified object
                foreach (var prop in properties)
                {
                    // Matched case-insensitively, so "Children" or "CHILDREN" also qualify.
                    if (prop.Name.ToLower() == "children")
                    {
                        // The children query is not tied to this parent; every parent gets the
                        // rows from childrenPredicate, and a null childrenPredicate loads the whole
                        // set. Those rows get empty children, so the query ends at two levels.
                        var children = await QueryTree(etlROContext, childrenPredicate, _ => false);
                        // The property type must accept List<TEntity>, or SetValue throws.
                        prop.SetValue(item, children);
                    }
                }
            }

            return result;
        }
    }
}
