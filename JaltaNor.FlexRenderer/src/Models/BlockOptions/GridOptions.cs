/*
 * Grid layout options. Init guarantees at least one row and one column, numbers them, and builds a
 * row-by-column matrix that places each rendered child block in its cell. It throws on a bad index
 * or on two blocks in one cell. Update swaps whole row and column lists, and PreresolveProperties
 * delegates to each definition.
 */
using JaltaNor.FlexRenderer.Models.Base;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
internal class GridOptions : global::JaltaNor.FlexRenderer.Models.Base.BlockOptions
{
    public List<GridRowDefinition> Rows { get; set; }

    public List<GridColDefinition> Cols { get; set; }

    [JsonIgnore]
    public Block[,] GridMatrix { get; set; }

    public override void Init(Block block)
    {
        PreresolveProperties(block);
        
        if (Rows == null) Rows = new List<GridRowDefinition>();
        if (Cols == null) Cols = new List<GridColDefinition>();

        // With no definitions at all the grid is a single cell. For example, null Rows and three
        // Cols give a 1×3 matrix.
        if (Rows.Count == 0) Rows.Add(new GridRowDefinition());
        if (Cols.Count == 0) Cols.Add(new GridColDefinition());

        // Index is rewritten from list position on every Init, so any value loaded from the source
        // is overwritten.
        for (int i = 0; i < Rows.Count; i++) Rows[i].Index = i;
        for (int i = 0; i < Cols.Count; i++) Cols[i].Index = i;

        GridMatrix = new Block[Rows.Count, Cols.Count];
        foreach (var item in block.Items)
        {
            // Hidden children claim no cell, so they never trip the occupancy check.
            if (item.IsRender == false) continue;

            var itemRow = item.GridRow;
            var itemCol = item.GridCol;

            // Indexes are zero-based. In a grid with two rows, GridRow 2 already throws.
            if (itemRow >= Rows.Count)
                throw new InvalidOperationException("Invalid GridRow index for block '" + item.GetName() + "'. The index is out of range");

            if (itemCol >= Cols.Count)
                throw new InvalidOperationException("Invalid GridCol index for block '" + item.GetName() + "'. The index is out of range");

            // A cell may hold only one rendered block; the first child placed wins, and the second
            // one throws.
            if (GridMatrix[itemRow, itemCol] != null)
                throw new InvalidOperationException($"Grid cell cannot contain more than one object. Grid name '{block.GetName()}', row number {itemRow}, column number {itemCol}");

            GridMatrix[itemRow, itemCol] = item;
        }
    }

    public override void Update(Base.BlockOptions blockOptions)
    {
        var opt = (GridOptions)blockOptions;
        if (opt.Rows != null) Rows = opt.Rows;
        if (opt.Cols != null) Cols = opt.Cols;
    }

    public override void PreresolveProperties(Block block)
    {
        if (Rows != null)
            foreach (var item in Rows)
                item.PreresolveProperties(block);

        if (Cols != null)
            foreach (var item in Cols)
                item.PreresolveProperties(block);
    }
}
