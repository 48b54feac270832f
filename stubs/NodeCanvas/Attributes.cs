// Stand-in for ParadoxNotion's editor attributes (ParadoxNotion.Design) used on NodeCanvas tasks.
// They only decorate tasks and fields for the graph editor; here they have no effect.
using System;

namespace ParadoxNotion.Design
{
    public class CategoryAttribute : Attribute { public readonly string category; public CategoryAttribute(string category) { this.category = category; } }
    public class NameAttribute : Attribute { public readonly string name; public NameAttribute(string name) { this.name = name; } }
    public class IconAttribute : Attribute { public readonly string iconName; public IconAttribute(string iconName) { this.iconName = iconName; } }
    public class RequiredFieldAttribute : Attribute { }
    public class SliderFieldAttribute : Attribute
    {
        public readonly float min, max;
        public SliderFieldAttribute(float min, float max) { this.min = min; this.max = max; }
    }
    public class ShowIfAttribute : Attribute
    {
        public readonly string fieldName; public readonly int checkValue;
        public ShowIfAttribute(string fieldName, int checkValue) { this.fieldName = fieldName; this.checkValue = checkValue; }
    }
}
