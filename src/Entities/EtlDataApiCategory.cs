/*
 * A category of data APIs that can nest: ParentCategoryId and ParentCategory point up to an
 * optional parent, InverseParentCategory holds its children, and DataApi the APIs filed under it.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataApiCategory : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string CategoryName { get; set; }
        public string _DbName { get; set; }
        public uint? ParentCategoryId { get; set; }

        public virtual EtlDataApiCategory ParentCategory { get; set; }
        public virtual ICollection<EtlDataApiCategory> InverseParentCategory { get; set; }
        public virtual ICollection<EtlDataApi> DataApi { get; set; }
    }
}
