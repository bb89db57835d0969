/*
 * Describes one API entry: the five Leve columns, Code and ParentCode, request path, server and
 * offer names, the integer Type, Display, Level, Sort and Del values, and creation and update
 * times and users. DataApiOriginId and MongoCollectionId are nullable, so an entry need not belong
 * to an origin or a collection; its fields are kept as EtlCninfoApiField rows in CninfoApiField.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlCninfoApi:EtlBaseEntity
    {
        public uint CninfoApiId { get; set; }
        public string Leve1 { get; set; }
        public string Leve2 { get; set; }
        public string Leve3 { get; set; }
        public string Leve4 { get; set; }
        public string Leve5 { get; set; }
        public string Code { get; set; }
        public string ParentCode { get; set; }
        public string ApiType { get; set; }
        public string Alias { get; set; }
        public string RequestPath { get; set; }
        public string ServerName { get; set; }
        public string OfferName { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public int Display { get; set; }
        public int Level { get; set; }
        public int Sort { get; set; }
        public int? RequestCount { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
        public string CreateUser { get; set; }
        public string UpdateUser { get; set; }
        public int Del { get; set; }
        public bool Run { get; set; }
        /// <summary>
        /// A long here, while EtlDataApi declares a nullable int of the same name.
        /// </summary>
        public long MAXOBJECTID { get; set; }
        public uint? DataApiOriginId { get; set; }
        public string Tree { get; set; }
        public uint? MongoCollectionId { get; set; }

        public virtual EtlDataApiOrigin DataApiOrigin { get; set; }
        public virtual EtlMongoCollection MongoCollection { get; set; }
        public virtual ICollection<EtlCninfoApiField> CninfoApiField { get; set; }
    }
}
