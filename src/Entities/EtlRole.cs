/*
 * A named role with a remark, linked many-to-many to accounts through EtlAccountRole and to menu
 * entries through EtlRolePurviewMenu.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlRole : EtlBaseEntity
    {
        public uint RoleId { get; set; }
        public string RoleName { get; set; }
        public string Remark { get; set; }

        public virtual ICollection<EtlAccountRole> AccountRole { get; set; }
        public virtual ICollection<EtlRolePurviewMenu> RolePurviewMenu { get; set; }
    }
}
