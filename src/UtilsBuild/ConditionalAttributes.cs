using UnityEngine;

namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// Shows the field in the inspector only while the named bool field is true.
    /// </summary>
    public class ConditionalPropertyAttribute : PropertyAttribute
    {
        public readonly string BoolField;

        public ConditionalPropertyAttribute(string boolField)
        {
            BoolField = boolField;
        }
    }

    /// <summary>
    /// Shows the field in the inspector only while the named bool field is false.
    /// </summary>
    public class ConditionalPropertyInverseAttribute : PropertyAttribute
    {
        public readonly string BoolField;

        public ConditionalPropertyInverseAttribute(string boolField)
        {
            BoolField = boolField;
        }
    }

    /// <summary>
    /// Shows the field in the inspector only while the named enum/int field equals the value.
    /// </summary>
    public class ConditionalHideAttribute : PropertyAttribute
    {
        public readonly string Field;
        public readonly int Value;

        public ConditionalHideAttribute(string field, int value)
        {
            Field = field;
            Value = value;
        }
    }

    /// <summary>
    /// Shows the field in the inspector only while the named enum/int field differs from the value.
    /// </summary>
    public class ConditionalHideInverseAttribute : PropertyAttribute
    {
        public readonly string Field;
        public readonly int Value;

        public ConditionalHideInverseAttribute(string field, int value)
        {
            Field = field;
            Value = value;
        }
    }

    /// <summary>
    /// Marks a string (or string array) field whose values are tag names.
    /// </summary>
    public class TagSelectorAttribute : PropertyAttribute
    {
    }
}
