/*
 * A single table cell that carries display text, its logical type and an optional raw value, plus
 * formatting hints such as tyre compound, selection, level and size flags.
 */
using System.Text.Json.Serialization;

namespace JaltaNor.DAL.Entities.Base
{
    /// <summary>
    /// Because this is a struct, a cell is copied on assignment, so changing a cell taken from a
    /// list does not change the list entry.
    /// </summary>
    public struct DataValue
    {
        public string Value { get; set; }
        public bool IsSelect { get; set; }

        public object RawValue { get; set; }

        public DataValueType LogicalType { get; set; }

        public int Index { get; set; }

        public float Level { get; set; }

        public TyresType? Tyres { get; set; }
        public bool IsBig { get; set; }
        public bool IsSmall { get; set; }

        public DataValue(string value = null)
        {
            Value = value;
            IsSelect = false;
            RawValue = null;
            LogicalType = DataValueType.String;
            Index = 0;
            Level = 0f;
            Tyres = null;
            IsBig = false;
            IsSmall = false;
        }

        /// <summary>
        /// The chained constructors set every default first, then override the type and the raw
        /// value.
        /// </summary>
        public DataValue(string value, DataValueType type) : this(value)
        {
            LogicalType = type;
        }

        public DataValue(string value, DataValueType type, object rawValue) : this(value, type)
        {
            RawValue = rawValue;
        }
    }
}
