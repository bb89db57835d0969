/*
 * Returns a random 32-character hexadecimal string made from a new GUID with its hyphens removed.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Query
{
    public static class WdRand
    {
        public static string RandNum()
        {
            return Guid.NewGuid().ToString().Replace("-", "");
        }
    }
}
