/*
 * Registers the query options, SQL helper and resolver types, then builds a provider that the
 * static query extensions later resolve their services from.
 */
using Microsoft.Extensions.DependencyInjection;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.DependencyInjection
{
    public static class CommonQueryServiceCollectionExtensions
    {
        public static IServiceCollection AddCommonQueryOptions(this IServiceCollection services,
            WdCommonQueryOptions options)
        {
            services.AddSingleton(options);
            services.AddSingleton<WdSqlHelper>();
            services.AddTransient<WdEncodeSqlResolver>();
            services.AddTransient<WdFieldSqlResolver>();
            services.AddTransient<WdDynamicQuery>();
            // The provider is built from the registrations present at this point, so services
            // added after this call are not visible through it.
            EtlScopeServerProvider.ServiceProvider = services.BuildServiceProvider();
            return services;
        }
    }
}
