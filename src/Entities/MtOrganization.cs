/*
 * An organization with Chinese and English short names; stocks point at it through their nullable
 * OrganizationId and are listed in Stocks.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class MtOrganization : EtlBaseEntity
    {
        public UInt32 OrganizationId { get; set; }

        /// <summary>
        /// 中文简称
        /// </summary>
        public string OrganizationName { get; set; }
	
        /// <summary>
        /// 英文简称
        /// </summary>
        public string OrganizationEnName { get; set; }

        public virtual ICollection<MtStock> Stocks { get; set; }
    }
}
