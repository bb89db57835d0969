/*
 * Gives the read-write EF Core context an empty custom model hook and adds a read-only subclass
 * that rebuilds its MySQL options from the caller's connection string.
 */
using Microsoft.EntityFrameworkCore;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure.Internal;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Context
{

    /// <summary>
    /// 系统可读写数据库对象
    /// </summary>
    public partial class EtlContext : DbContext
    {

        #region 自定义配置
        protected void OnModelCreatingCustom(ModelBuilder modelBuilder)
        {

        }

        #endregion
    }

    /// <summary>
    /// 系统只读数据库对象
    /// </summary>
    public class EtlROContext : EtlContext
    {
        /// <summary>
        /// Only the connection string is taken from the given options, and the server version is
        /// pinned rather than detected. The options must therefore come from UseMySql, or
        /// GetExtension throws.
        /// </summary>
        public EtlROContext(DbContextOptions<EtlROContext> options)
        : base(new DbContextOptionsBuilder<EtlContext>().UseMySql(options.GetExtension<MySqlOptionsExtension>().ConnectionString, ServerVersion.Parse("8.0.20-mysql")).Options)
        { }
    }

}
