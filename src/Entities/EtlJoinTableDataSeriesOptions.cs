/*
 * Join-table data series (Shanghai-Shenzhen, Hong Kong, fund), each with a display label and
 * colour name.
 */
using System.ComponentModel;

using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public enum EtlJoinTableDataSeriesOptions
    {
        [Description("沪深")]
        [Color("primary")]
        Option0HS = 0,

        [Description("港股")]
        [Color("primary")]
        Option1HK = 1,

        /// <summary>
        /// Only this member uses the "danger" colour.
        /// </summary>
        [Description("基金")]
        [Color("danger")]
        Option2Fund = 2,
    }
}
