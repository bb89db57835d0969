/*
 * Describes one menu entry in a tree: ParentMenuId and ParentPurviewMenu point to an optional
 * parent and ChildrenPurviewMenu holds the children, alongside name, type, icon, the Area,
 * Controller and Action strings and an Order number; roles reach it through EtlRolePurviewMenu
 * rows.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlPurviewMenu : EtlBaseEntity
    {
        public uint MenuId { get; set; }
        public uint? ParentMenuId { get; set; }
        public string Name { get; set; }
        public sbyte Type { get; set; }
        public string Icon { get; set; }
        public string Area { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public int Order { get; set; }
        public virtual ICollection<EtlPurviewMenu> ChildrenPurviewMenu { get; set; }
        public virtual ICollection<EtlRolePurviewMenu> RolePurviewMenu { get; set; }
        public virtual EtlPurviewMenu ParentPurviewMenu { get; set; }
    }
}
