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

            // Load the parents.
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
                        // The children are the rows whose foreign key, as the model maps this
                        // navigation, holds this parent's key, narrowed by childrenPredicate. Each
                        // child then loads all of its own children, so the query ends at leaves.
                        var foreignKey = etlROContext.Model.FindEntityType(t).FindNavigation(prop.Name).ForeignKey;
                        var child = Expression.Parameter(typeof(TEntity));
                        Expression ofParent = Expression.Equal(Expression.Property(child, foreignKey.Properties[0].PropertyInfo),
                            Expression.Constant(foreignKey.PrincipalKey.Properties[0].PropertyInfo.GetValue(item), foreignKey.Properties[0].ClrType));
                        var children = await QueryTree(etlROContext, Expression.Lambda<Func<TEntity, bool>>(
                            childrenPredicate == null ? ofParent : Expression.AndAlso(Expression.Invoke(childrenPredicate, child), ofParent), child));
                        // The property type must accept List<TEntity>, or SetValue throws.
                        prop.SetValue(item, children);
                    }
                }
            }

            return result;
        }
    }
}
