/*
 * One named request header with its content, required to belong to a category through the
 * non-nullable RequestHeaderCategoryId.
 */
#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlRequestHeader : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public uint RequestHeaderCategoryId { get; set; }

        public virtual EtlRequestHeaderCategory RequestHeaderCategory { get; set; }
    }
}
