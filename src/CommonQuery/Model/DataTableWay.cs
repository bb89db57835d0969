/*
 * Join choice of inner, left or right; Inner is zero, the default.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    public enum DataTableWay
    {
        Inner = 0, Left = 1, Right = 2
    }
}
