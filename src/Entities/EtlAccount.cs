/*
 * Holds one account's name, nickname and password, and links it to roles through EtlAccountRole
 * rows, so accounts and roles pair many-to-many.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlAccount : EtlBaseEntity
    {
        public uint AccountId { get; set; }
        public string AccountName { get; set; }
        public string NickName { get; set; }
        public string Password { get; set; }

        public virtual ICollection<EtlAccountRole> AccountRole { get; set; }
    }
}
