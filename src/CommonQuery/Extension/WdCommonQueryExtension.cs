/*
 * Extension helpers: DistinctBy keeps the first element of each group that shares a selected key,
 * and DeleteLast removes one trailing separator from a StringBuilder in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Extension
{
    public static class WdCommonQueryExtension
    {
        public static IEnumerable<TT> DistinctBy<TT>(this IEnumerable<TT> list, Func<TT, object> propertySelector)
        {
            return list.GroupBy(propertySelector).Select(x => x.First());
        }

        public static StringBuilder DeleteLast(this StringBuilder obj, string str = ",")
        {

            // Only the final single character is compared, so a str longer than one character
            // never matches and nothing is removed.
            if (obj != null && obj.Length > 0 && obj?.ToString().Substring(obj.Length - 1) == str)
            {
                obj.Remove(obj.Length - 1, 1);
            }
            return obj;
        }
    }
}
