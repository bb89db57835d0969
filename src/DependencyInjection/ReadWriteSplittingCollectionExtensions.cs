/*
 * Registers two pooled EF Core contexts on the Pomelo MySQL provider, one per connection string.
 * The read-only type must derive from the read-write type, so both share one model. Both get the
 * same pool size, and the server version is either detected from each server or built from the
 * given Version and ServerType.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using System;
using System.Diagnostics.CodeAnalysis;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.DependencyInjection
{
    public static class ReadWriteSplittingCollectionExtensions
    {
        /// <summary>
        /// Registers pooled contexts for a read-write primary and a read-only replica; both share
        /// the pool size and server version. Without a version, each server's own is detected.
        /// </summary>
        public static IServiceCollection AddReadWriteSplittingDbContextPool<RWContext, ROContext>(
            this IServiceCollection services,
            string rwConnectionStr,
            string roConnectionStr,
            int poolSize = 64,
            Version version = null,
            ServerType serverType = ServerType.MySql)
            where RWContext : DbContext
            where ROContext : RWContext
        {
            // With version 8.0.21 and ServerType.MySql the parsed string is "8.0.21-mysql".
            // AutoDetect sits inside the options callback, so it reaches the server when these
            // options are built.
            services.AddDbContextPool<RWContext>(options =>
                    options.UseMySql(
                        rwConnectionStr,
                        version == null ? ServerVersion.AutoDetect(rwConnectionStr) : ServerVersion.Parse($"{version}-{serverType.ToString().ToLower()}"), o => { }),
                    poolSize);
            services.AddDbContextPool<ROContext>(options =>
                    options.UseMySql(
                        roConnectionStr,
                        version == null ? ServerVersion.AutoDetect(roConnectionStr) : ServerVersion.Parse($"{version}-{serverType.ToString().ToLower()}"), o => { }),
                    poolSize);
            return services;
        }
    }
}
