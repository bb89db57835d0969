/*
 * Join-table calculation types, each tagged with a Chinese display label and a colour name.
 */
using System.ComponentModel;

using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public enum EtlJoinTableCalculateTypeOptions
    {
        [Description("单季")]
        [Color("primary")]
        Option0Q = 0,

        [Description("同比")]
        [Color("primary")]
        Option1YOY = 1,

        [Description("同比值")]
        [Color("primary")]
        Option2YOYV = 2,

        /// <summary>
        /// Values skip from 2 to 10, so they are not contiguous.
        /// </summary>
        [Description("行业四分位")]
        [Color("primary")]
        Option10IndustryQTL = 10,
    }
}
