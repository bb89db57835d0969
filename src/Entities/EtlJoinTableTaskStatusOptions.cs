/*
 * Join-table task status, with running and revocation complete in the 1xx range and complete at
 * 201.
 */
using System.ComponentModel;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public enum EtlJoinTableTaskStatusOptions
    {
        [Description("进行中")]
        Option101Runing = 101,

        [Description("撤销完成")]
        Option102RevocationComplete = 102,

        [Description("完成")]
        Option201Complete = 201,
    }
}
