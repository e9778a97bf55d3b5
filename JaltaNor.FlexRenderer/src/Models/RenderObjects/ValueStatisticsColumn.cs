using JaltaNor.DAL.Entities.Base;
using JaltaNor.FlexRenderer.Models.Base;
using System;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    /// <summary>
    /// Header cell for a table column, filled from ColumnDataValues.
    /// </summary>
    public class ValueStatisticsColumn
    {
        public string Header { get; set; }
        public bool IsEnabled { get; set; }

        public ValueStatisticsType Type { get; set; }

        /// <summary>
        /// Group for the big separators that group columns too separates advances stats.
        /// It must match with the DataValue GroupId.
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// If there is alter to use another column in the future and not to use the current one.
        /// </summary>
        public int Index { get; set; }

        public static void CopyFromColumnDataValues(ValueStatisticsColumn column, ColumnDataValues columnData)
        {
            column.Header = columnData.Header;
            // Reuses the cell mapping so column and cell types agree.
            column.Type = ValueStatistics.TypeFromDataValueType(columnData.Type);
            column.GroupId = columnData.GroupId;
            column.Index = columnData.Index;
            // As with cells, a column is enabled only with a non-empty header, except layout-only
            // types forced on below.
            column.IsEnabled = !string.IsNullOrEmpty(column.Header);
            if (column.Type is ValueStatisticsType.Separator or ValueStatisticsType.Colours or ValueStatisticsType.Transparent)
                column.IsEnabled = true;
        }
    }
}
