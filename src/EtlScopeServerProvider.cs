/*
 * Keeps one settable static service provider and adds a GetService<T> extension that resolves T
 * from a provider and throws instead of returning null.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;

namespace PRIRONOR.PACKAGE.ETLEFENTITY
{
    public static class EtlScopeServerProvider
    {
        /// <summary>
        /// EtlEncodeExtension reads this directly, so it must be assigned before any code
        /// generation runs.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; set; }
        public static T GetService<T>(this IServiceProvider serviceProvider) where T : class
        {
            var service = (T)serviceProvider.GetService(typeof(T));
            if (service == null)
            {
                throw new Exception($"GetService Type {typeof(T).Name} is null");
            }
            return service;
        }
    }
}
