/*
 * Immutable pair of an enum member's name and its value as an int, produced by
 * EnumHelper.GetEnumFields.
 */
namespace Core.Model.EnumCore
{
    public class EnumField
    {
        public EnumField(string name, int value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public int Value { get; }
    }
}
