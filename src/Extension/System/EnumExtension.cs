/*
 * Reads display metadata from enum members by reflection, returning the text of a
 * DescriptionAttribute or ColorAttribute on the member, or the value's name when there is none. It
 * also gives the numeric value as uint.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;
using System;
using System.ComponentModel;
using System.Reflection;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.System
{
    public static class EnumExtension
    {
        //使用反射读取enum描述
        public static string Description(this Enum enumValue)
        {
            var type = enumValue.GetType();
            // A value with no single named member, such as a combined flags value or an undefined
            // number, has no member of that name, so the array is empty and ToString text such as
            // "5" is returned.
            var memInfo = type.GetMember(enumValue.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                var attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }
            return enumValue.ToString();
        }

        //读取enum的uint值
        public static uint UintValue(this Enum enumValue)
        {
            // Convert.ToUInt32 throws OverflowException for negative values or values above
            // uint.MaxValue in the enum's underlying type.
            return Convert.ToUInt32(enumValue);
        }

        //使用反射读取enum颜色
        public static string Color(this Enum enumValue)
        {
            var type = enumValue.GetType();
            var memInfo = type.GetMember(enumValue.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                var attrs = memInfo[0].GetCustomAttributes(typeof(ColorAttribute), false);
                if (attrs != null && attrs.Length > 0)
                    return ((ColorAttribute)attrs[0]).Color;
            }
            // Without a ColorAttribute the member name is returned, not a color value.
            return enumValue.ToString();
        }
    }
}
