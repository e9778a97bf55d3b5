/*
 * Extension methods that resolve a layout value against a block. Each one first lets DataResolver
 * apply the block's ComponentContext to the raw value, then resolves that result against the
 * block's DataContext into a string, int, bool, color or stretch flag. With no block, both
 * contexts are passed as null.
 */
using JaltaNor.FlexRenderer.Models;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using SixLabors.ImageSharp;

namespace JaltaNor.FlexRenderer
{
    internal static class ValueExtensions
    {
        /// <summary>
        /// isResolveLocalization: whether [key] members of the localization table are put in.
        /// </summary>
        public static string ResolveString(this object obj, Block? block = null, bool isResolveExpressions = true, bool isResolveLocalization = true)
        {
            // The component context is applied first, so the data context works on the value it
            // produces.
            obj = DataResolver.ResolveComponentContext(obj, block?.ComponentContext);

            return DataResolver.ResolveString(obj, block?.DataContext, isResolveExpressions, isResolveLocalization);
        }

        public static int? ResolveInt(this object obj, Block? block = null)
        {
            obj = DataResolver.ResolveComponentContext(obj, block?.ComponentContext);

            return DataResolver.ResolveInt(obj, block?.DataContext, isAllowDataSource: true);
        }

        public static int? ResolveIntSize(this object obj, Block? block = null)
        {
            obj = DataResolver.ResolveComponentContext(obj, block?.ComponentContext);

            // Same as ResolveInt, except that isAllowDataSource is false.
            return DataResolver.ResolveInt(obj, block?.DataContext, isAllowDataSource: false);
        }

        public static bool? ResolveBool(this object obj, Block? block = null)
        {
            obj = DataResolver.ResolveComponentContext(obj, block?.ComponentContext);

            return DataResolver.ResolveBool(obj, block?.DataContext);
        }

        public static Color? ResolveColor(this object obj, Block? block = null)
        {
            obj = DataResolver.ResolveComponentContext(obj, block?.ComponentContext);

            return DataResolver.ResolveColor(obj, block?.DataContext);
        }

        public static bool IsSizeStretch(this object obj, Block? block = null)
        {
            obj = DataResolver.ResolveComponentContext(obj, block?.ComponentContext);

            return DataResolver.IsSizeStretch(obj, block?.DataContext);
        }
    }
}
