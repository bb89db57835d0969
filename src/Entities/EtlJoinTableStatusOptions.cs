/*
 * Join-table record status, default (101) or archived (901), each with a display label.
 */
using System.ComponentModel;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public enum EtlJoinTableStatusOptions
    {
        [Description("默认")]
        Option101None = 101,

        [Description("归档")]
        Option901Archived = 901,
    }
}
