/*
 * Evaluates a formula string against named values: each dictionary entry becomes a typed lambda
 * parameter, System.Linq.Dynamic.Core parses the formula into a lambda returning T, and the
 * compiled delegate is invoked with the values.
 */
using System.Collections.Generic;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Algorithm
{
    public static class AlgorithmExtension
    {
        public static T Compute<T>(this string formula, Dictionary<string, object> keyValues)
        {
            var param = new ParameterExpression[keyValues?.Count ?? 0];
            var value = new object[keyValues?.Count ?? 0];
            if (keyValues != null && keyValues.Count > 0)
            {
                int i = 0;
                foreach (var item in keyValues)
                {
                    var type = typeof(object);
                    if (item.Value != null)
                    {
                        type = item.Value.GetType();
                    }
                    // Types follow the runtime values, with object for null, so two int values
                    // make d1 / d2 integer division: 7 and 2 give 3.
                    param[i] = Expression.Parameter(type, item.Key);
                    value[i] = item.Value;
                    i++;
                }
            }

            var e = DynamicExpressionParser.ParseLambda(param, typeof(T), formula);  //"(d1 * d2) + d3 * (d3 / d2)"
            // Values are passed in the same dictionary order used to build the parameters; with no
            // entries the formula takes none.
            return (T)e.Compile().DynamicInvoke(value);
        }

    }
}
