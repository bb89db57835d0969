/*
 * Checks whether a status is in a list of options by linear scan.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public static class MtStockStatusOptionExtension
    {
        public static bool InStatues(this MtStockStatusOption statusOption, params MtStockStatusOption[] options)
        {
            var result = false;
            for (int i = 0; i < options.Length; i++)
            {
                // For s.InStatues(t, s) the loop stops at index 1 and returns true; with no
                // options it returns false.
                if (options[i] == statusOption)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
