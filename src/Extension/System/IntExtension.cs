/*
 * Tests whether the int's decimal digits contain a substring, so 120 matches "12", "20" and "2".
 */
using System;
using System.Linq;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.System
{
    public static class IntExtension
    {
        public static bool ContainsStates(this int it, string state)
        {
            return it.ToString().Contains(state);
        }
    }
}
