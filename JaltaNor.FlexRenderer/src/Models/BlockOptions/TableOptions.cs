/*
 * Turns a table block's JSON settings and bound data source into column headers and one row of
 * cell blocks per data item. Init runs the whole pipeline in order: it resolves the source, then
 * sorts, filters, reverses, limits and slices it, picks a part and fixes the row count. It then
 * builds headers, expands multi-columns, creates the cells of each row, and hands each cell to its
 * column and to the block's Items. The raw "User" properties are what JSON fills, and the typed
 * getters read them with defaults. Update merges another TableOptions, copying only set values,
 * and PreresolveProperties swaps raw values for ones resolved against the block.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Text.Json.Serialization;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using SixLabors.Fonts;

namespace JaltaNor.FlexRenderer.Models.BlockOptions
{
    internal class TableOptions : Base.BlockOptions
    {
        [JsonPropertyName("ItemsSource")]
        public object ItemsSourceUser { get; set; }

        [JsonPropertyName("HeaderTemplate")]
        public Block HeaderTemplateUser { get; set; }
        [JsonIgnore] public Block HeaderTemplate => HeaderTemplateUser;

        [JsonPropertyName("SortMember")]
        public object SortMemberUser { get; set; }

        [JsonPropertyName("OrderBy")]
        public object OrderByUser { get; set; }
        [JsonPropertyName("OrderBy2")]
        public object OrderBy2User { get; set; }
        [JsonPropertyName("OrderBy3")]
        public object OrderBy3User { get; set; }


        [JsonPropertyName("OrderByDescending")]
        public object OrderByDescendingUser { get; set; }
        [JsonPropertyName("OrderByDescending2")]
        public object OrderByDescending2User { get; set; }
        [JsonPropertyName("OrderByDescending3")]
        public object OrderByDescending3User { get; set; }

        [JsonPropertyName("FilterMember")]
        public object FilterMemberUser { get; set; }
        [JsonPropertyName("FilterMemberValue")]
        public object FilterMemberValueUser { get; set; }

        [JsonPropertyName("Limit")]
        public object LimitUser { get; set; }
        /// <summary>
        /// Zero or unset means no limit, since Init applies it only when it is above 0.
        /// </summary>
        [JsonIgnore]
        public int Limit => LimitUser.ResolveInt(null).GetValueOrDefault();


        [JsonPropertyName("Reverse")]
        public object IsReverseUser { get; set; }
        [JsonIgnore]
        public bool IsReverse => IsReverseUser.ResolveBool(null).GetValueOrDefault();


        [JsonPropertyName("IndexStart")]
        public object IndexStartUser { get; set; }
        [JsonIgnore]
        public int IndexStart => IndexStartUser.ResolveInt(null).GetValueOrDefault();

        [JsonPropertyName("IndexEnd")]
        public object IndexEndUser { get; set; }
        [JsonIgnore]
        public int IndexEnd => IndexEndUser.ResolveInt(null).GetValueOrDefault();


        [JsonPropertyName("TakeItemsFirst")]
        public object TakeItemsFirstUser { get; set; }
        [JsonIgnore]
        public int TakeItemsFirst => TakeItemsFirstUser.ResolveInt(null).GetValueOrDefault();


        [JsonPropertyName("TakeItemIndex")]
        public object TakeItemIndexUser { get; set; }
        /// <summary>
        /// Returns -1 when unset, because 0 already selects the first item. Init treats any value
        /// above -1 as a request for a single item.
        /// </summary>
        [JsonIgnore]
        public int TakeItemIndex => TakeItemIndexUser.ResolveInt(null) ?? -1;


        [JsonPropertyName("TakeItemsLast")]
        public object TakeItemsLastUser { get; set; }
        [JsonIgnore]
        public int TakeItemsLast => TakeItemsLastUser.ResolveInt(null).GetValueOrDefault();


        [JsonPropertyName("CollectionPart")]
        public object CollectionPartUser { get; set; }
        [JsonIgnore] public string CollectionPart => CollectionPartUser.ResolveString(null, true, true);


        [JsonPropertyName("RowHeight")]
        public object RowHeightUser { get; set; }
        /// <summary>
        /// RowHeight and HeaderHeight are plain settable values that nothing in this class fills
        /// from their raw counterparts. RowCount is set by Init.
        /// </summary>
        [JsonIgnore]
        public int RowHeight { get; set; }


        [JsonPropertyName("HeaderHeight")]
        public object HeaderHeightUser { get; set; }
        [JsonIgnore]
        public int HeaderHeight { get; set; }


        [JsonPropertyName("RowCount")]
        public object RowCountUser { get; set; }
        [JsonIgnore]
        public int RowCount { get; set; }


        [JsonPropertyName("ColSpacing")]
        public object ColSpacingUser { get; set; }
        [JsonIgnore]
        public int SpacingCol => ColSpacingUser.ResolveInt(null).GetValueOrDefault();


        [JsonPropertyName("RowSpacing")]
        public object RowSpacingUser { get; set; }
        [JsonIgnore]
        public int SpacingRow => RowSpacingUser.ResolveInt(null).GetValueOrDefault();


        [JsonPropertyName("SeparatorSpace")]
        public object SeparatorSpaceUser { get; set; }
        [JsonIgnore]
        public int SeparatorSpace => SeparatorSpaceUser.ResolveInt(null).GetValueOrDefault();


        [JsonPropertyName("GroupSpaceReduction")]
        public object GroupSpaceReductionUser { get; set; }
        [JsonIgnore]
        public int GroupSpaceReduction => GroupSpaceReductionUser.ResolveInt(null).GetValueOrDefault();


        /// <summary>
        /// Init rewrites this list when it expands multi-columns, so after Init it no longer
        /// matches the JSON definition.
        /// </summary>
        public List<TableColumnDefinition> Columns { get; set; }
        [JsonIgnore]
        public List<TableRowDefinition> Rows { get; set; }

        /// <summary>
        /// Holds the resolved source before any sorting or slicing. Init works on a list copy of
        /// it.
        /// </summary>
        [JsonIgnore]
        public IEnumerable CollectionRaw { get; set; }

        public override void Init(Block block)
        {
            // Block-dependent values are resolved first, so every getter read below sees final
            // numbers.
            PreresolveProperties(block);

            // A table without a Columns list is rejected before any data is touched.
            if (Columns == null)
                throw new InvalidDataException($"Table '{block.GetName()}' no contains any columns");

            // The block's own Source overrides the ItemsSource given in the options.
            if (block.SourceUser != null)
                ItemsSourceUser = block.SourceUser;

            if (ItemsSourceUser == null)
                throw new InvalidDataException($"Empty field 'ItemsSource' for table '{block.GetName()}'");

            CollectionRaw = DataResolver.ResolveEnumerable(ItemsSourceUser, block);


            // Copied into a List so the later steps can sort, reverse, index and slice it.
            var collection = new List<object>();

            //convert list
            foreach (var item in CollectionRaw)
                collection.Add(item);


            // The single-member sort runs first. OrderBy keys, if any are set, then sort the
            // result again.
            if (SortMemberUser != null)
            {
                collection = DataResolver.SortListByPropertyName(collection, SortMemberUser.ToString());
            }


            // Either an ascending or a descending first key starts the multi-key sort. Unset
            // secondary keys are passed as null.
            if (OrderByUser != null || OrderByDescendingUser != null)
            {
                collection = DataResolver.SortIEnumerableByPropertiesName(collection,
                    OrderByUser?.ToString(),
                    OrderBy2User?.ToString(),
                    OrderBy3User?.ToString(),
                    OrderByDescendingUser?.ToString(),
                    OrderByDescending2User?.ToString(),
                    OrderByDescending3User?.ToString()).ToList();
            }

            if (FilterMemberUser != null)
            {
                // The member name and the value to match are both resolved as strings against the
                // block.
                collection = DataResolver.FilterListByPropertyValue(collection, FilterMemberUser.ResolveString(block, true, true), FilterMemberValueUser.ResolveString(block, true, true));
            }


            // Reverse runs before Limit. So Reverse with Limit 5 keeps the last five items of the
            // sorted order, which are now first.
            if (IsReverse) collection.Reverse();
            if (Limit > 0) collection = collection.Take(Limit).ToList();



            // An index window, inclusive at both ends. With 10 items, IndexStart 3 and IndexEnd 0
            // set the end to 9 and call GetRange(3, 7), keeping items 3 to 9. A start of 12 is
            // clamped to 9. An end below the start, say start 5 and end 2, gives a count of
            // Math.Max(0, -2) = 0 and an empty list.
            if (((IndexStart > 0) || (IndexEnd > 0)) && collection.Count > 0)
            {
                var startIndex = IndexStart;
                if (startIndex >= collection.Count) startIndex = collection.Count - 1;

                var endIndex = IndexEnd;
                if (endIndex == 0) endIndex = collection.Count - 1;
                if (endIndex >= collection.Count) endIndex = collection.Count - 1;


                collection = collection.GetRange(startIndex, Math.Max(0, (endIndex - startIndex) + 1));
            }


            // Only one of these applies, by priority: a single index, then the first N, then the
            // last N. A TakeItemIndex past the end yields an empty list.
            if (TakeItemIndex > -1)
            {
                collection = collection.Skip(TakeItemIndex).Take(1).ToList();
            }
            else if (TakeItemsFirst > 0)
            {
                collection = collection.Take(TakeItemsFirst).ToList();
            }
            else if (TakeItemsLast > 0)
            {
                // With 10 items and TakeItemsLast 3, Skip(7) keeps the last three. A value of 15
                // clamps the skip to 0 and keeps all items.
                collection = collection.Skip(Math.Max(0, collection.Count() - TakeItemsLast)).ToList();
            }


            // Splits the list into equal parts and keeps one, with PartIndex counting from 1. With
            // 10 items and 3 parts, countPerPart is 3: part 1 gets items 0 to 2 and part 2 gets
            // items 3 to 5. The last part skips 6 and takes the rest, 4 items, so any remainder
            // lands in the last part.
            if (!string.IsNullOrEmpty(CollectionPart))
            {
                (int PartIndex, int PartCount) parts = RenderHelpers.ResolveCollectionPart(CollectionPart);

                var countPerPart = (collection.Count / parts.PartCount);


                if (parts.PartIndex != parts.PartCount)
                {
                    collection = collection.Skip((countPerPart * (parts.PartIndex - 1))).Take(countPerPart).ToList();
                }
                else
                {
                    var indexStart = (countPerPart * (parts.PartIndex - 1));
                    collection = collection.Skip(indexStart).ToList();
                }

            }


            // RowCount can differ from the item count. A larger value adds rows whose item is
            // null, and a smaller one leaves trailing items without rows. If RowCountUser resolves
            // to null, the item count stays.
            RowCount = collection.Count;

            if (RowCountUser != null)
                RowCount = RowCountUser.ResolveInt(block) ?? collection.Count;



            // Keyed by row index, so rows keep their order however the parallel RenderItem calls
            // finish. A concurrent dictionary accepts writes from several threads.
            var rows = new ConcurrentDictionary<int, List<Block>>();


            //create header templates
            block.Items = new List<Block>();
            // block.Items is reset just above and later receives only cells. Header blocks are
            // kept on each column's HeaderItem.
            if (HeaderTemplate != null)
            {
                foreach (var col in Columns)
                {
                    // Multi-column definitions get their headers during expansion below, so
                    // nothing is built for them here.
                    if (col.MultiColumnHeadersSourceUser != null)
                    {



                    }
                    else
                    {
                        // Each column gets its own deep clone, so header text and init state are
                        // not shared between columns.
                        var header = HeaderTemplate.GetDeepClone();
                        header.ParentBlock = block;

                        // The text is set before InitOptions and Init, so the header initializes
                        // with its column's text.
                        UpdateHeaderText(header, col.Header);

                        header.InitOptions();
                        header.Init();

                        col.HeaderItem = header;
                        col.PreresolveProperties(block);
                    }
                }
            }






            // This snapshot is taken before expansion, so removing and inserting columns does not
            // disturb the loop.
            var multiCols = Columns.Where(c => c.MultiColumnHeadersSourceUser != null).ToList();
            if (multiCols.Count > 0)
            {
                foreach (var col in multiCols)
                {

                    // The index of the original column is taken before its removal, and each
                    // generated header receives it as CurrentColumnIndex.
                    var currentColIndex = Columns.IndexOf(col);
                    // Counting the columns after the original keeps the inserts in its place. With
                    // [A, M, B], M sits at 1 and afterCols is 1. Removing M gives [A, B]. The
                    // first insert goes at 2 - 1 = 1, giving [A, M0, B], and the next at 3 - 1 =
                    // 2, giving [A, M0, M1, B].
                    var afterCols = Columns.Count - (currentColIndex + 1);


                    // There is one generated column per item in the headers source. An empty
                    // source leaves the original column removed with nothing in its place.
                    var collectionMultiHeaders = DataResolver.ResolveEnumerable(col.MultiColumnHeadersSourceUser, block);

                    var itemsMultiHeaders = new List<object>();
                    foreach (var item in collectionMultiHeaders)
                    {
                        itemsMultiHeaders.Add(item);
                    }

                    //remove column
                    Columns.Remove(col);


                    for (var i = 0; i < itemsMultiHeaders.Count; i++)
                    {
                        // Generated columns share the original's width, render condition and item
                        // template. Each records its position in MultiColumnIndex, so that its
                        // cells later pick the matching element.
                        var multiColItem = itemsMultiHeaders[i];

                        //add columns

                        var newCol = new TableColumnDefinition()
                        {
                            WidthUser = col.WidthUser,
                            RenderIfUser = col.RenderIfUser,
                            ItemTemplate = col.ItemTemplate,

                            IsMultiColumn = true,
                            MultiColumnIndex = i,
                            MultiColumnHeadersSourceUser = col.MultiColumnHeadersSourceUser,
                            MultiColumnItemsSourceUser = col.MultiColumnItemsSourceUser,
                        };


                        // Outer margins go only to the first and last generated column, so the
                        // group keeps the original column's margins at its edges.
                        if (i == 0)
                            newCol.MarginLeftUser = col.MarginLeftUser;

                        if (i == itemsMultiHeaders.Count - 1)
                            newCol.MarginRightUser = col.MarginRightUser;





                        Columns.Insert(Columns.Count - afterCols, newCol);



                        // Without a MultiColumnHeaderTemplate, the generated columns have no
                        // header block.
                        if (col.MultiColumnHeaderTemplate != null)
                        {

                            var header = col.MultiColumnHeaderTemplate.GetDeepClone();
                            header.ParentBlock = block;
                            // Each header binds to its own header-source item, with i as the item
                            // index and the original column's index as the column index.
                            header.DataContext = new Base.BlockDataContext()
                            {
                                CurrentItem = multiColItem,
                                CurrentItemIndex = i,
                                CurrentColumnIndex = currentColIndex
                            };


                            header.InitOptions();
                            header.Init();


                            newCol.HeaderItem = header;
                            newCol.PreresolveProperties(block);
                        }




                    }

                }
            }








            // Both paths call RenderItem once for each index from 0 to RowCount - 1, and each call
            // stores its row under its own index. The parallel path runs at most
            // MultithreadingMaxThreadsInitCollection calls at once.
            if (Env.IsMultithreadingInit)
            {


                Parallel.For(0, RowCount, new ParallelOptions { MaxDegreeOfParallelism = Env.MultithreadingMaxThreadsInitCollection }, i =>
                {
                    RenderItem(i);
                });
            }
            else
            {
                for (var i = 0; i < RowCount; i++)
                    RenderItem(i);
            }




            //fill columns
            // A row holds cells only for the columns that have an item template, in their order.
            var cellColumns = Columns.Where(c => c.ItemTemplate != null).ToList();
            // Rows are read by index from 0 to RowCount - 1, and all of them are present once
            // rendering is done. Cell j of a row goes to the j-th column that has an item
            // template, and every cell is appended to block.Items row by row.
            for (var i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                for (var j = 0; j < row.Count; j++)
                {
                    var item = row[j];

                    //col
                    cellColumns[j].Items.Add(item);


                    block.Items.Add(item);
                }
            }


            // There is one empty row definition per row, including the padding rows that have a
            // null item.
            Rows = new List<TableRowDefinition>();
            for (var i = 0; i < RowCount; i++)
                Rows.Add(new TableRowDefinition());





            // Builds the cells for one row. It reads collection, Columns and block from Init and
            // stores its list under rows[rowIndex].
            void RenderItem(int rowIndex)
            {
                // Rows past the end of the collection, when RowCount exceeds it, get a null item.
                var item = rowIndex < collection.Count
                    ? collection[rowIndex]
                    : null;

                var rowDc = new Base.BlockDataContext
                {
                    CurrentItemIndex = rowIndex,
                    CurrentItem = item
                };



                //cols

                var items = new List<Block>();

                for (var i = 0; i < Columns.Count; i++)
                {
                    var col = Columns[i];
                    // Index is set on every pass, so it matches the column's final position after
                    // multi-column expansion.
                    col.Index = i;

                    // A column with neither an item template nor the multi-column flag adds no
                    // cell. That is why cells are later matched only to the columns that have
                    // templates.
                    if ((col.ItemTemplate != null) && (col.IsMultiColumn == false))
                    {
                        var cell = col.ItemTemplate.GetDeepClone();
                        cell.ParentBlock = block;
                        rowDc.CurrentColumnIndex = col.Index;
                        cell.DataContext = rowDc;


                        // Defaults are applied before InitOptions so they take part in the block's
                        // init. Values the template already sets are kept.
                        PrepareColumnItem(cell);

                        cell.InitOptions();
                        cell.Init();







                        items.Add(cell);
                    }





                    else if (col.IsMultiColumn)
                    {

                        // A multi-column needs both an items source and a template, and either one
                        // missing fails the whole Init. Inside Parallel.For, the exception arrives
                        // wrapped in an AggregateException.
                        if (col.MultiColumnItemsSourceUser == null)
                            throw new InvalidDataException($"Empty MultiColumnItemsSource property for multicolumn table");

                        if (col.ItemTemplate == null)
                            throw new InvalidDataException($"Empty ItemTemplate property for multicolumn table");


                        // The per-item collection must hold at least MultiColumnIndex+1 entries.
                        // Otherwise the indexer throws. A null row item (a padding row) has no
                        // collection, and its cell gets no item, as the other columns' cells do.
                        var collectionMulti = (IEnumerable)DataResolver.GetPropValue(item, col.MultiColumnItemsSource);
                        var collectionMultiItems = new List<object>();
                        foreach (var citem in collectionMulti ?? Array.Empty<object>())
                            collectionMultiItems.Add(citem);


                        var multiColItem = item != null ? collectionMultiItems[col.MultiColumnIndex] : null;


                        var cell = col.ItemTemplate.GetDeepClone();
                        cell.ParentBlock = block;
                        // The cell binds to its single element rather than to the row item, with
                        // item index 0.
                        cell.DataContext = new Base.BlockDataContext()
                        {
                            CurrentItem = multiColItem,
                            CurrentItemIndex = 0
                        };


                        PrepareColumnItem(cell);

                        cell.InitOptions();
                        cell.Init();


                        items.Add(cell);
                    }
                }

                rows[rowIndex] = items;
            }





        }


        /// <summary>
        /// The cast throws for any other options type. Each set field in the source overwrites this
        /// one, and Columns is replaced as a whole list.
        /// </summary>
        public override void Update(Base.BlockOptions blockOptions)
        {
            var newOptions = (TableOptions)blockOptions;

            if (newOptions.ItemsSourceUser != null)
                ItemsSourceUser = newOptions.ItemsSourceUser;

            if (newOptions.HeaderTemplateUser != null)
                HeaderTemplateUser = newOptions.HeaderTemplateUser;

            if (newOptions.SortMemberUser != null)
                SortMemberUser = newOptions.SortMemberUser;

            if (newOptions.OrderByUser != null)
                OrderByUser = newOptions.OrderByUser;

            if (newOptions.OrderBy2User != null)
                OrderBy2User = newOptions.OrderBy2User;

            if (newOptions.OrderBy3User != null)
                OrderBy3User = newOptions.OrderBy3User;

            if (newOptions.OrderByDescendingUser != null)
                OrderByDescendingUser = newOptions.OrderByDescendingUser;

            if (newOptions.OrderByDescending2User != null)
                OrderByDescending2User = newOptions.OrderByDescending2User;

            if (newOptions.OrderByDescending3User != null)
                OrderByDescending3User = newOptions.OrderByDescending3User;


            if (newOptions.LimitUser != null)
                LimitUser = newOptions.LimitUser;

            if (newOptions.IsReverseUser != null)
                IsReverseUser = newOptions.IsReverseUser;

            if (newOptions.IndexStartUser != null)
                IndexStartUser = newOptions.IndexStartUser;

            if (newOptions.IndexEndUser != null)
                IndexEndUser = newOptions.IndexEndUser;


            if (newOptions.RowHeightUser != null)
                RowHeightUser = newOptions.RowHeightUser;

            if (newOptions.HeaderHeightUser != null)
                HeaderHeightUser = newOptions.HeaderHeightUser;

            if (newOptions.RowCountUser != null)
                RowCountUser = newOptions.RowCountUser;

            if (newOptions.RowSpacingUser != null)
                RowSpacingUser = newOptions.RowSpacingUser;

            if (newOptions.ColSpacingUser != null)
                ColSpacingUser = newOptions.ColSpacingUser;

            if (newOptions.CollectionPartUser != null)
                CollectionPartUser = newOptions.CollectionPartUser;


            if (newOptions.Columns != null)
                Columns = newOptions.Columns;

            if (newOptions.TakeItemIndexUser != null)
                TakeItemIndexUser = newOptions.TakeItemIndexUser;

            if (newOptions.TakeItemsFirstUser != null)
                TakeItemsFirstUser = newOptions.TakeItemsFirstUser;

            if (newOptions.TakeItemsLastUser != null)
                TakeItemsLastUser = newOptions.TakeItemsLastUser;


            if (newOptions.FilterMemberUser != null)
                FilterMemberUser = newOptions.FilterMemberUser;

            if (newOptions.FilterMemberValueUser != null)
                FilterMemberValueUser = newOptions.FilterMemberValueUser;


            if (newOptions.SeparatorSpaceUser != null)
                SeparatorSpaceUser = newOptions.SeparatorSpaceUser;

            if (newOptions.GroupSpaceReductionUser != null)
                GroupSpaceReductionUser = newOptions.GroupSpaceReductionUser;
        }





        /// <summary>
        /// Replaces raw values with their results resolved against the block, because the getters
        /// call the resolvers with no block. ItemsSource, the sort keys and the filter fields are
        /// not preresolved here.
        /// </summary>
        public override void PreresolveProperties(Block block)
        {
            LimitUser = LimitUser.ResolveInt(block);
            IsReverseUser = IsReverseUser.ResolveBool(block);

            IndexStartUser = IndexStartUser.ResolveInt(block);
            IndexEndUser = IndexEndUser.ResolveInt(block);

            RowHeightUser = RowHeightUser.ResolveInt(block);
            HeaderHeightUser = HeaderHeightUser.ResolveInt(block);
            RowCountUser = RowCountUser.ResolveInt(block);

            RowSpacingUser = RowSpacingUser.ResolveInt(block);
            ColSpacingUser = ColSpacingUser.ResolveInt(block);

            TakeItemIndexUser = TakeItemIndexUser.ResolveInt(block);
            TakeItemsFirstUser = TakeItemsFirstUser.ResolveInt(block);
            TakeItemsLastUser = TakeItemsLastUser.ResolveInt(block);

            SeparatorSpaceUser = SeparatorSpaceUser.ResolveInt(block);
            GroupSpaceReductionUser = GroupSpaceReductionUser.ResolveInt(block);

            CollectionPartUser = CollectionPartUser.ResolveString(block, true, true);

        }




        /// <summary>
        /// Sets a default bottom-centre alignment on the header even when there is no text, and
        /// only where the alignment is unset. It then writes the text into the root and into up to
        /// three nested levels of Text blocks. Deeper Text blocks keep their template text.
        /// </summary>
        private void UpdateHeaderText(Block block, string headerText)
        {
            if (block.VerticalAlignmentUser == null)
                block.VerticalAlignmentUser = VerticalAlignment.Bottom;

            if (block.HorizontalAlignmentUser == null)
                block.HorizontalAlignmentUser = HorizontalAlignment.Center;


            if (string.IsNullOrEmpty(headerText)) return;

            if (block.BlockType == BlockType.Text)
            {
                block.SourceUser = headerText;
            }



            if (block.Items == null) return;
            foreach (var item1 in block.Items)
            {
                if (item1.BlockType == BlockType.Text)
                {
                    item1.SourceUser = headerText;
                }


                if (item1.Items == null) continue;
                foreach (var item2 in item1.Items)
                {
                    if (item2.BlockType == BlockType.Text)
                    {
                        item2.SourceUser = headerText;
                    }


                    if (item2.Items == null) continue;
                    foreach (var item3 in item2.Items)
                    {
                        if (item3.BlockType == BlockType.Text)
                        {
                            item3.SourceUser = headerText;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Fills only unset flags, so that by default a cell centres its content, stretches in both
        /// directions and is force-rendered. Values the template sets are kept.
        /// </summary>
        private void PrepareColumnItem(Block block)
        {
            if (block.HorizontalAlignmentUser == null)
                block.HorizontalAlignmentUser = HorizontalAlignment.Center;

            if (block.VerticalAlignmentUser == null)
                block.VerticalAlignmentUser = VerticalAlignment.Center;


            if (block.StretchWidthUser == null)
                block.StretchWidthUser = true;

            if (block.StretchHeightUser == null)
                block.StretchHeightUser = true;

            if (block.IsRenderForceUser == null)
                block.IsRenderForceUser = true;
        }
    }
}
