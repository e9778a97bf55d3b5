/*
 * Holds one displayed value's state and fills it from a DataValue. FromDataValue creates an empty
 * instance and hands it to CopyFromDataValue, which copies text, raw value, highlight and
 * separator flags, scales the level to a whole percent, maps the type through
 * TypeFromDataValueType and derives IsEnabled. ValueStatisticsColumn reuses TypeFromDataValueType,
 * so values and column headers share one type mapping.
 */
using JaltaNor.DAL.Entities.Base;
using JaltaNor.FlexRenderer.Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class ValueStatistics
    {
        public string Value { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsHighlighted { get; set; }

        public object RawValue { get; set; }

        public int Level { get; set; }

        public ValueStatisticsType Type { get; set; } = ValueStatisticsType.Undefined;
        public IList<TyresStint> Stints { get; set; }

        /// <summary>
        /// For sprint race results.
        /// </summary>
        public TyresType? Tyres { get; set; }


        /// <summary>
        /// For columns that they are on separator column. Its the start of separator group.
        /// </summary>
        public bool IsBig { get; set; }
        /// <summary>
        /// For columns that they are on separator column. Its end of separator group.
        /// </summary>
        public bool IsSmall { get; set; }

        /// <summary>
        /// Overwrites each field on the given instance except Stints, which is set only when the
        /// mapped type is Stints and a non-empty sequence is passed, and then as a new list;
        /// otherwise any earlier Stints stays.
        /// </summary>
        public static void CopyFromDataValue(ValueStatistics value, DataValue dataValue, IEnumerable<TyresStint> stints = null)
        {
            value.Value = dataValue.Value;
            value.IsHighlighted = dataValue.IsSelect;
            value.RawValue = dataValue.RawValue;
            // For example 0.456 becomes 45.6 and then 46; Math.Round rounds halves to even by
            // default, so 0.125 gives 12.5 and then 12.
            value.Level = Convert.ToInt32(Math.Round(dataValue.Level * 100)); // Move from fraction to per cent.
            value.Type = TypeFromDataValueType(dataValue.LogicalType);
            // Null or empty text disables the value, but the next check turns it back on for the
            // Separator, Colours and Transparent types.
            value.IsEnabled = !String.IsNullOrEmpty(value.Value);

            if (value.Type is ValueStatisticsType.Separator or ValueStatisticsType.Colours or ValueStatisticsType.Transparent)
                value.IsEnabled = true;
            if (value.Type == ValueStatisticsType.Stints && stints != null && stints.Any()) 
                value.Stints = stints.ToList();
            value.Tyres = dataValue.Tyres;
            value.IsBig = dataValue.IsBig;
            value.IsSmall = dataValue.IsSmall;
        }

        public static ValueStatistics FromDataValue(DataValue dataValue)
        {
            ValueStatistics valueStatistics = new ValueStatistics();
            CopyFromDataValue(valueStatistics, dataValue);
            return valueStatistics;
        }

        /// <summary>
        /// Maps each listed DataValueType to the ValueStatisticsType of the same name; every other
        /// input falls back to String, so Colours, Transparent and Undefined never come from here.
        /// </summary>
        public static ValueStatisticsType TypeFromDataValueType(DataValueType dataValueType)
        {
            switch (dataValueType)
            {
                case DataValueType.Gap:
                    return ValueStatisticsType.Gap;
                case DataValueType.Number:
                    return ValueStatisticsType.Number;
                case DataValueType.Rating:
                    return ValueStatisticsType.Rating;
                case DataValueType.Separator:
                    return ValueStatisticsType.Separator;
                case DataValueType.Stints:
                    return ValueStatisticsType.Stints;
                case DataValueType.String:
                    return ValueStatisticsType.String;
                case DataValueType.Time:
                    return ValueStatisticsType.Time;
                case DataValueType.SecondaryNumber:
                    return ValueStatisticsType.SecondaryNumber;
                case DataValueType.Tyres:
                    return ValueStatisticsType.Tyres;
                case DataValueType.DriverCompact:
                    return ValueStatisticsType.DriverCompact;
                default:
                    return ValueStatisticsType.String;
            }
        }

    }
}
