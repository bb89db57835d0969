/*
 * Describes one callable data API: its name, URL, request method and ExtractDataKey, with optional
 * links by nullable id to an origin, a MongoDB collection, a category and a request header
 * category. Its parameters are attached through EtlDataApiParameter rows in DataApiParameter.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataApi : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string DataApiName { get; set; }
        public string DataApiUrl { get; set; }
        public string ExtractDataKey { get; set; }
        public string RequestMethod { get; set; }
        public int _DataCount { get; set; }
        public uint? DataApiOriginId { get; set; }
        public uint? MongoCollectionId { get; set; }
        public uint? DataApiCategoryId { get; set; }
        public uint? RequestHeaderCategoryId { get; set; }
        /// <summary>
        /// Nullable int, unlike the long MAXOBJECTID on EtlCninfoApi.
        /// </summary>
        public int? MAXOBJECTID { get; set; }
        public int HandWay { get; set; }
        public virtual EtlMongoCollection MongoCollection { get; set; }
        public virtual EtlDataApiCategory DataApiCategory { get; set; }
        public virtual EtlDataApiOrigin DataOrigin { get; set; }
        public virtual EtlRequestHeaderCategory RequestHeaderCategory { get; set; }
        public virtual ICollection<EtlDataApiParameter> DataApiParameter { get; set; }
    }
}
