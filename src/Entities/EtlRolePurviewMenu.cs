/*
 * Pairs one role with one menu entry by id, with a reference to each, giving many-to-many links.
 */
#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlRolePurviewMenu : EtlBaseEntity
    {
        public uint MenuId { get; set; }
        public uint RoleId { get; set; }

        public virtual EtlPurviewMenu PurviewMenu { get; set; }
        public virtual EtlRole Role { get; set; }
    }
}
