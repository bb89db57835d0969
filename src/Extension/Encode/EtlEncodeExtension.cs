/*
 * Generates the next unused code, either for an encode under a category's child prefix or for a
 * child category under a category's code. Each method resolves context options through
 * EtlScopeServerProvider, so its ServiceProvider must be set first, and opens and disposes its own
 * EtlContext. Each method reloads the category by code with query filters ignored, so
 * soft-filtered rows still count. It throws on a null or unknown category. A candidate is the base
 * text plus a three-digit number one past the current count, raised until no row uses it.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Context;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PRIRONOR.PACKAGE.ETLEFENTITY;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Encode
{
    public static class EtlEncodeExtension
    {
        /// <summary>
        /// 子分类编码
        /// 规则: 父分类编码后增加3位子分类编码
        /// </summary>
        /// <param name="encodeCategory"></param>
        /// <returns></returns>
        public static string GeneratedChildrenCode(this EtlEncodeCategory encodeCategory, string dataType = "")
        {
            if (encodeCategory != null)
            {
                using (var etlContext = new EtlContext(EtlScopeServerProvider.GetService<DbContextOptions<EtlContext>>(EtlScopeServerProvider.ServiceProvider)))
                {
                    // Only the Code of the argument is used; the stored row supplies the prefix or
                    // code the result is built from.
                    var encodeCategoryObj = etlContext.EncodeCategory.IgnoreQueryFilters().FirstOrDefault(it => it.Code == encodeCategory.Code);
                    if (encodeCategoryObj != null)
                    {
                        // A null or whitespace ChildPrefix means the category has no generation
                        // rule, and the else branch throws.
                        if (!string.IsNullOrWhiteSpace( encodeCategoryObj.ChildPrefix))
                        {
                            var num = 1;

                            // Counts encodes without a hyphen whose code starts with the prefix,
                            // filtered rows included; the count only seeds the search, and the
                            // loop below skips numbers already taken.
                            var count = etlContext.Encode.IgnoreQueryFilters().Count(it => !it.Code.Contains("-") && it.Code.StartsWith(encodeCategoryObj.ChildPrefix));
                            // Example: prefix AB, count 4 and dataType X give AB005X; PadLeft
                            // never truncates, so a count of 999 gives AB1000X.
                            var code = encodeCategoryObj.ChildPrefix + $"{count + num}".PadLeft(3, '0') + dataType;
                            // Each check is a separate database query, and the number only grows,
                            // so the loop ends at the first free code.
                            while (etlContext.Encode.IgnoreQueryFilters().Any(it=> it.Code == code))
                            {
                                num++;
                                code = encodeCategoryObj.ChildPrefix + $"{count + num}".PadLeft(3, '0') + dataType;
                            }
                            return code;
                        }
                        else
                        {
                            throw new Exception("当前编码没有自动生成规则");
                        }
                    }
                    else
                    {
                        throw new Exception("分类不存在！");
                    }
                }
            }
            else
            {
                throw new Exception("分类不能为空！");
            }
        }

        /// <summary>
        /// 子分类编码
        /// 规则: 父分类编码后增3位子分类编码
        /// </summary>
        /// <param name="encodeCategory"></param>
        /// <returns></returns>
        public static string GeneratedChildrenCategoryCode(this EtlEncodeCategory encodeCategory)
        {
            if (encodeCategory != null)
            {
                using var etlContext = new EtlContext(EtlScopeServerProvider.GetService<DbContextOptions<EtlContext>>(EtlScopeServerProvider.ServiceProvider));
                var encodeCategoryObj = etlContext.EncodeCategory.IgnoreQueryFilters().FirstOrDefault(it => it.Code == encodeCategory.Code);
                if (encodeCategoryObj != null)
                {
                    var num = 1;
                    // Counts direct children by ParentCode, filtered rows included; example:
                    // category 001 with two children gives the first candidate 001003.
                    var count = etlContext.EncodeCategory.IgnoreQueryFilters().Count(it => it.ParentCode == encodeCategoryObj.Code);
                    var code = encodeCategoryObj.Code + $"{count + num}".PadLeft(3, '0');
                    // Increments until no category, filtered or not, has the candidate code, so
                    // gaps left by numbering never cause a duplicate.
                    while (etlContext.EncodeCategory.IgnoreQueryFilters().Any(it => it.Code.ToString() == code))
                    {
                        num++;
                        code = encodeCategoryObj.Code + $"{count + num}".PadLeft(3, '0');
                    }
                    return code;
                }
                else
                {
                    throw new Exception("分类不存在！");
                }
            }
            else
            {
                throw new Exception("分类不能为空！");
            }
        }


    }
}
