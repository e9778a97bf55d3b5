/*
 * Builds the children of a repeating block from a data collection. Init resolves the source to an
 * enumerable and copies it into a list. It then narrows and orders the list in a fixed sequence:
 * sort, order-by, filter, index range, take, collection part, reverse, limit. Finally it
 * deep-clones the template once per remaining item, giving each clone its item and index as data
 * context. Clones are initialized serially or in parallel, and are added to the block's Items in
 * collection order.
 */
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using SixLabors.ImageSharp;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
internal class ItemStackOptions : global::JaltaNor.FlexRenderer.Models.Base.BlockOptions
{
    /// <summary>
    /// A source set on the block itself replaces this value during Init.
    /// </summary>
    [JsonPropertyName("ItemSource")]
    public object? ItemSourceUser { get; set; }

    [JsonPropertyName("Template")]
    public Block? ItemTemplateUser { get; set; }

    /// <summary>
    /// Init throws InvalidDataException when this is null, before the source is even resolved.
    /// </summary>
    [JsonIgnore]
    public Block? ItemTemplate => ItemTemplateUser;


    [JsonPropertyName("SortMember")]
    public object? SortMemberUser { get; set; }

    [JsonPropertyName("FilterMember")]
    public object? FilterMemberUser { get; set; }

    [JsonPropertyName("OrderBy")]
    public object? OrderByUser { get; set; }

    [JsonPropertyName("OrderBy2")]
    public object? OrderBy2User { get; set; }

    [JsonPropertyName("OrderBy3")]
    public object? OrderBy3User { get; set; }

    [JsonPropertyName("OrderByDescending")]
    public object? OrderByDescendingUser { get; set; }

    [JsonPropertyName("OrderByDescending2")]
    public object? OrderByDescending2User { get; set; }

    [JsonPropertyName("OrderByDescending3")]
    public object? OrderByDescending3User { get; set; }

    [JsonPropertyName("FilterMemberValue")]
    public object? FilterMemberValueUser { get; set; }

    [JsonPropertyName("Limit")]
    public object? LimitUser { get; set; }

    /// <summary>
    /// 0 means no limit. It is applied last, after reversing.
    /// </summary>
    [JsonIgnore]
    public int Limit => LimitUser.ResolveInt() ?? 0;

    [JsonPropertyName("Reverse")]
    public object? IsReverseUser { get; set; }

    [JsonIgnore]
    public bool IsReverse => IsReverseUser.ResolveBool() ?? false;

    [JsonPropertyName("IndexStart")]
    public object? IndexStartUser { get; set; }

    /// <summary>
    /// IndexStart and IndexEnd form an inclusive range. When both are 0, range filtering is
    /// skipped.
    /// </summary>
    [JsonIgnore]
    public int IndexStart => IndexStartUser.ResolveInt() ?? 0;

    [JsonPropertyName("IndexEnd")]
    public object? IndexEndUser { get; set; }

    [JsonIgnore]
    public int IndexEnd => IndexEndUser.ResolveInt() ?? 0;

    [JsonPropertyName("TakeItemsFirst")]
    public object? TakeItemsFirstUser { get; set; }

    [JsonIgnore]
    public int TakeItemsFirst => TakeItemsFirstUser.ResolveInt() ?? 0;

    [JsonPropertyName("TakeItemIndex")]
    public object? TakeItemIndexUser { get; set; }

    /// <summary>
    /// -1 means off. When set, it wins over TakeItemsFirst and TakeItemsLast.
    /// </summary>
    [JsonIgnore]
    public int TakeItemIndex => TakeItemIndexUser.ResolveInt() ?? -1;

    [JsonPropertyName("TakeItemsLast")]
    public object? TakeItemsLastUser { get; set; }

    [JsonIgnore]
    public int TakeItemsLast => TakeItemsLastUser.ResolveInt() ?? 0;


    [JsonPropertyName("CollectionPart")]
    public object? CollectionPartUser { get; set; }

    /// <summary>
    /// Split by RenderHelpers.ResolveCollectionPart into a part number and a total.
    /// </summary>
    [JsonIgnore]
    public string? CollectionPart => CollectionPartUser.ResolveString();


    /// <summary>
    /// Holds the resolved source before any sorting or filtering. It stays set even though the
    /// children are built from the filtered copy.
    /// </summary>
    [JsonIgnore]
    public IEnumerable? CollectionRaw { get; set; }

    public override void Init(Block block)
    {
        PreresolveProperties(block);

        if (ItemTemplate == null) throw new InvalidDataException("Item template cannot be empty. Block '" + block.GetName() + "'");

        if (block.SourceUser != null) ItemSourceUser = block.SourceUser;

        CollectionRaw = DataResolver.ResolveEnumerable(ItemSourceUser, block);
        // With no source, Init returns before touching block.Items, so any existing children
        // remain.
        if (CollectionRaw == null) return;

        // Copied into a list because later steps need Count, indexing and GetRange.
        var collection = new List<object?>();
        foreach (var item in CollectionRaw)
            collection.Add(item);

        // Sort collection
        if (SortMemberUser != null)
        {
            // The member name is taken with ToString rather than resolved against the block.
            collection = DataResolver.SortListByPropertyName(collection, SortMemberUser.ToString());
        }

        // OrderBy
        if (OrderByUser != null || OrderByDescendingUser != null)
        {
            // Runs after SortMember, and re-sorts the whole list by up to three ascending and
            // three descending keys, any of which may be null.
            collection = DataResolver.SortIEnumerableByPropertiesName(collection, OrderByUser?.ToString(), OrderBy2User?.ToString(), OrderBy3User?.ToString(), OrderByDescendingUser?.ToString(), OrderByDescending2User?.ToString(), OrderByDescending3User?.ToString()).ToList();
        };


        // Filter collection
        if (FilterMemberUser != null)
        {
            // Unlike the sort keys, the filter member and its value are resolved against the block
            // first.
            collection = DataResolver.FilterListByPropertyValue(collection, FilterMemberUser.ResolveString(block), FilterMemberValueUser.ResolveString(block));
        }

        // Filter collection by index
        if ((IndexStart > 0 || IndexEnd > 0) && collection.Count > 0)
        {
            var startIndex = IndexStart;
            // A start beyond the end clamps to the last item. For example, with 10 items, a start
            // of 12 and an end of 0 keep just item 9.
            if (startIndex >= collection.Count) startIndex = collection.Count - 1;

            // An end of 0 means up to the last item. For example, with 10 items, a start of 2 and
            // an end of 0 become GetRange(2, 8), which keeps items 2 through 9.
            var endIndex = IndexEnd;
            if (endIndex == 0) endIndex = collection.Count - 1;
            if (endIndex >= collection.Count) endIndex = collection.Count - 1;

            // A start past the end makes the count zero or negative; a negative count is taken as
            // zero, so no items remain.
            collection = collection.GetRange(startIndex, Math.Max(0, (endIndex - startIndex) + 1));
        }


        // Only one take mode applies, checked in this order.
        if (TakeItemIndex > -1)
        {
           // An index past the end leaves an empty list.
           collection = collection.Skip(TakeItemIndex).Take(1).ToList();
        }
        else if(TakeItemsFirst > 0)
        {
            collection = collection.Take(TakeItemsFirst).ToList();
        }
        else if(TakeItemsLast > 0)
        {
            // TakeItemsLast 3 on 10 items skips 7 and keeps items 7–9. On 2 items, Max keeps the
            // skip at 0, so both remain.
            collection = collection.Skip(Math.Max(0, collection.Count() - TakeItemsLast)).ToList();
        }

        if (!string.IsNullOrEmpty(CollectionPart))
        {
            (int part, int total) collectionPartParams = RenderHelpers.ResolveCollectionPart(CollectionPart);

            // Integer division: the remainder goes to the last part. With 10 items and a total of
            // 3, each part is 3 long: part 1 is items 0–2, part 2 is items 3–5, and part 3 is
            // items 6–9.
            var collectionPartLength = collection.Count / collectionPartParams.total;
            if (collectionPartParams.part != collectionPartParams.total)
            {
                // (part number - 1) * length of collection part
                var countToSkip = collectionPartLength * (collectionPartParams.part - 1);
                collection = collection.Skip(countToSkip).Take(collectionPartLength).ToList();
            }
            else
            {
                var countToSkip = collectionPartLength * (collectionPartParams.part - 1);
                collection = collection.Skip(countToSkip).ToList();
            }
        }


        // Reversal comes after partitioning and before Limit. With items 0–9, Reverse and a Limit
        // of 3 give 9, 8, 7.
        if (IsReverse) collection.Reverse();
        if (Limit > 0) collection = collection.Take(Limit).ToList();




        // Existing children are discarded and rebuilt from the final list.
        block.Items = new List<Block>();
        // Keyed by position so parallel workers can store clones independently; the original order
        // is restored from the keys afterwards.
        var innerBlocks = new ConcurrentDictionary<int, Block>();

        if (Env.IsMultithreadingInit)
        {
            // Each item gets its own deep clone of the template, and the thread count is capped by
            // the Env setting.
            Parallel.For(0, collection.Count, new ParallelOptions() { MaxDegreeOfParallelism = Env.MultithreadingMaxThreadsInitCollection }, (i) =>
            {
                var cloneBlock = ItemTemplate.GetDeepClone();
                cloneBlock.ParentBlock = block;
                // The index is the position in the filtered list, not in the original source.
                cloneBlock.DataContext = new BlockDataContext()
                {
                    CurrentItemIndex = i,
                    CurrentItem =   collection[i],                  
                };
                // ParentBlock and DataContext are assigned first, so both are already in place
                // when InitOptions and Init run.
                cloneBlock.InitOptions();
                cloneBlock.Init();
                innerBlocks[i] = cloneBlock;
            });
        }
        else
        {
            for(var i = 0; i < collection.Count; i++)
            {
                var cloneBlock = ItemTemplate.GetDeepClone();
                cloneBlock.ParentBlock = block;
                cloneBlock.DataContext = new BlockDataContext()
                {
                    CurrentItemIndex = i,
                    CurrentItem = collection[i],
                };

                cloneBlock.InitOptions();
                cloneBlock.Init();
                innerBlocks[i] = cloneBlock;
            }
        }

        // Reading keys 0 to Count-1 puts the children in collection order, however the parallel
        // work finished.
        for (var i = 0; i < innerBlocks.Count; i++)
            block.Items.Add(innerBlocks[i]);
    }

    /// <summary>
    /// Only override fields that are set replace current ones. The template is taken by reference.
    /// </summary>
    public override void Update(Base.BlockOptions blockOptions)
    {
        var opt = (ItemStackOptions)blockOptions;
        if (opt.ItemSourceUser != null) ItemSourceUser = opt.ItemSourceUser;
        if (opt.ItemTemplateUser != null) ItemTemplateUser = opt.ItemTemplateUser;
        if (opt.SortMemberUser != null) SortMemberUser = opt.SortMemberUser;
        if (opt.OrderByUser != null) OrderByUser = opt.OrderByUser;
        if (opt.OrderBy2User != null) OrderBy2User = opt.OrderBy2User;
        if (opt.OrderBy3User != null) OrderBy3User = opt.OrderBy3User;
        if (opt.OrderByDescendingUser != null) OrderByDescendingUser = opt.OrderByDescendingUser;
        if (opt.OrderByDescending2User != null) OrderByDescending2User = opt.OrderByDescending2User;
        if (opt.OrderByDescending3User != null) OrderByDescending3User = opt.OrderByDescending3User;
        if (opt.LimitUser != null) LimitUser = opt.LimitUser;
        if (opt.IsReverseUser != null) IsReverseUser = opt.IsReverseUser;
        if (opt.IndexStartUser != null) IndexStartUser = opt.IndexStartUser;
        if (opt.IndexEndUser != null) IndexEndUser = opt.IndexEndUser;
        if (opt.TakeItemIndexUser != null) TakeItemIndexUser = opt.TakeItemIndexUser;
        if (opt.TakeItemsFirstUser != null) TakeItemsFirstUser = opt.TakeItemsFirstUser;
        if (opt.TakeItemsLastUser != null) TakeItemsLastUser = opt.TakeItemsLastUser;
        if (opt.FilterMemberUser != null) FilterMemberUser = opt.FilterMemberUser;
        if (opt.FilterMemberValueUser != null) FilterMemberValueUser = opt.FilterMemberValueUser;
        if (opt.CollectionPartUser != null) CollectionPartUser = opt.CollectionPartUser;
    }

    /// <summary>
    /// Only the numeric, flag and collection-part settings are resolved here. The source, sort,
    /// order-by and filter keys are read as they are, or resolved later in Init.
    /// </summary>
    public override void PreresolveProperties(Block block)
    {
        LimitUser = LimitUser.ResolveInt(block);
        IsReverseUser = IsReverseUser.ResolveBool(block);
        IndexStartUser = IndexStartUser.ResolveInt(block);
        IndexEndUser = IndexEndUser.ResolveInt(block);
        TakeItemIndexUser = TakeItemIndexUser.ResolveInt(block);
        TakeItemsFirstUser = TakeItemsFirstUser.ResolveInt(block);
        TakeItemsLastUser = TakeItemsLastUser.ResolveInt(block);
        CollectionPartUser = CollectionPartUser.ResolveString(block);
    }
}
