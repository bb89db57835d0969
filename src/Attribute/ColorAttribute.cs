/*
 * Lets any code element carry a color string, read back through reflection from the public Color
 * field.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Attribute
{
    [AttributeUsage(AttributeTargets.All)]
    public class ColorAttribute : System.Attribute     //自定义枚举属性之颜色属性
    {
        public string Color;
        public ColorAttribute(string color)
        {
            this.Color = color;
        }
    }
}
