/*
 * Pairs one account with one role by id, with a reference to each side; several rows give
 * many-to-many links.
 */
#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlAccountRole : EtlBaseEntity
    {
        public uint AccountId { get; set; }
        public uint RoleId { get; set; }

        public virtual EtlAccount Account { get; set; }
        public virtual EtlRole Role { get; set; }
    }
}
