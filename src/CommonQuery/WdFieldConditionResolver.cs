/*
 * Declares a stateless class whose only member is an empty parameterless constructor.
 */
using System.Linq.Expressions;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery
{
    public class WdFieldConditionResolver
    {
        public WdFieldConditionResolver()
        {
        }
    }
}
