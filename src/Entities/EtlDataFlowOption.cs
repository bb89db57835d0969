using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using Microsoft.EntityFrameworkCore;

using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// E0102010000000|数据权限
    /// </summary>
    public enum EtlDataFlowOption
    {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        Option0Default = 0,
        /// <summary>
        /// 数据仓
        /// </summary>
        [Description("数据仓")]
        Option1DataWarehouse = 1,
        /// <summary>
        /// 标准数据
        /// </summary>
        [Description("标准数据")]
        Option2Normal = 2,
    }

}
