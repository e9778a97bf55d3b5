/*
 * Holds one display column of a results table and turns per-driver rows into per-column value
 * lists. Each driver supplies its values in order, plus its tyre stints, and the static transpose
 * methods copy the matching entry from every driver into the column, in driver order.
 */
using System.Collections.Generic;

namespace JaltaNor.DAL.Entities.Base
{
    public class ColumnDataValues
    {
        public string Header { get; set; }
        public DataValueType Type { get; set; }

        public bool IsVisible { get; set; }
        public int GroupId { get; set; }
        public int Index { get; set; }
        public bool IsShowStintsAsPercentage { get; set; } = false;

        public IList<DataValue> DataValues { get; set; }
        public IList<IEnumerable<TyresStint>> TyresStints { get; set; }

        /// <summary>
        /// Columns start visible in group zero; the other constructors chain here, so these
        /// defaults always apply.
        /// </summary>
        public ColumnDataValues()
        {
            IsVisible = true;
            GroupId = 0;
            IsShowStintsAsPercentage = false;
        }

        public ColumnDataValues(string header) : this()
        {
            Header = header;
        }

        public ColumnDataValues(string header, DataValueType type, int index) : this(header)
        {
            Type = type;
            Index = index;
        }

        /// <summary>
        /// The counter i tracks the position in each driver's DataValues separately from cIndex,
        /// because Stints columns read the driver's Stints list and Separator columns read nothing.
        /// For example, columns [String, Stints, Separator, Number] take DataValues[0] and
        /// DataValues[1]. The list passed in is filled in place and returned.
        /// </summary>
        public static IList<ColumnDataValues> TransposeColumns(IList<IDriverDataValues> driversDataValues, IList<ColumnDataValues> columnsDataValues)
        {
            int i = 0;
            for(int cIndex = 0; cIndex < columnsDataValues.Count; cIndex++)
            {
                ColumnDataValues column = columnsDataValues[cIndex];

                if(column.Type == DataValueType.Stints)
                {
                    column.TyresStints = new List<IEnumerable<TyresStint>>();

                    foreach (var ddv in driversDataValues)
                        column.TyresStints.Add(ddv.Stints);
                }
                else if(column.Type != DataValueType.Separator)
                {
                    column.DataValues = new List<DataValue>();

                    foreach(var ddv in driversDataValues)
                        column.DataValues.Add(ddv.DataValues[i]);

                    i++;
                }
            }

            return columnsDataValues;
        }

        /// <summary>
        /// Handles one column with an explicit index instead of a running counter. A Separator
        /// column is not skipped here, so it is filled from DataValues[columnIndex].
        /// </summary>
        public static ColumnDataValues TransponseColumn(IList<IDriverDataValues> driversDataValues, ColumnDataValues columnData, int columnIndex = 0)
        {
            if(columnData.Type == DataValueType.Stints)
            {
                columnData.TyresStints = new List<IEnumerable<TyresStint>>();

                foreach (var ddv in driversDataValues)
                    columnData.TyresStints.Add(ddv.Stints);
            }
            else
            {
                columnData.DataValues = new List<DataValue>();

                foreach (var ddv in driversDataValues)
                    columnData.DataValues.Add(ddv.DataValues[columnIndex]);
            }

            return columnData;
        }
    }
}
