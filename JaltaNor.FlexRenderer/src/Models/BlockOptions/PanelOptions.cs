/*
 * Holds a panel block's layout settings read from JSON and turns a Dock block into a docking
 * Stack. Each setting has a nullable raw property that JSON fills and a computed property that
 * yields the resolved value or the type's default. Init first preresolves Spacing and IsDocking
 * against the block, then lets the block's own Orientation and Spacing override the options.
 * Update merges another PanelOptions into this one, copying only the values that are set.
 */
using System.Text.Json.Serialization;
using JaltaNor.FlexRenderer.Models.Base;

namespace JaltaNor.FlexRenderer.Models.BlockOptions
{
    internal class PanelOptions:Base.BlockOptions
    {
        [JsonPropertyName("Orientation")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Base.PanelOrientation? OrientationUser { get; set; }
        /// <summary>
        /// An unset orientation yields the enum's zero value.
        /// </summary>
        [JsonIgnore]
        public Base.PanelOrientation Orientation => OrientationUser.GetValueOrDefault();


        [JsonPropertyName("HorizontalDirection")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Base.PanelHorizontalDirection? HorizontalDirectionUser { get; set; }
        [JsonIgnore]
        public Base.PanelHorizontalDirection HorizontalDirection => HorizontalDirectionUser.GetValueOrDefault();

        [JsonPropertyName("VerticalDirection")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Base.PanelVerticalDirection? VerticalDirectionUser { get; set; }
        [JsonIgnore]
        public Base.PanelVerticalDirection VerticalDirection => VerticalDirectionUser.GetValueOrDefault();

        [JsonPropertyName("Spacing")]
        public object SpacingUser { get; set; }
        [JsonIgnore]
        public int Spacing => SpacingUser.ResolveInt(null).GetValueOrDefault();

        [JsonPropertyName("IsDocking")]
        public object IsDockingUser { get; set; }
        [JsonIgnore]
        public bool IsDocking => IsDockingUser.ResolveBool(null).GetValueOrDefault();






        public override void Init(Block block)
        {
            PreresolveProperties(block);

            // Block-level values win over the options' own values. HorizontalDirection and
            // VerticalDirection have no block-level override here.
            if (block.OrientationUser != null)
                OrientationUser = block.OrientationUser;



            if (block.SpacingUser != null)
                SpacingUser = block.SpacingUser;

            // A Dock block is rewritten as a Stack with IsDocking on, then stretched along its
            // orientation: width for Horizontal, height for Vertical. Any other orientation value
            // sets no stretch.
            if (block.BlockType == BlockType.Dock)
            {
                block.BlockTypeUser = BlockType.Stack;
                IsDockingUser = true;

                if (Orientation == Base.PanelOrientation.Horizontal)
                {
                    block.StretchWidthUser = true;
                }
                else if (Orientation == Base.PanelOrientation.Vertical)
                    block.StretchHeightUser = true;
            }
        }





        /// <summary>
        /// The cast throws InvalidCastException for any other options type. Null fields in the
        /// source leave the current values as they are.
        /// </summary>
        public override void Update(Base.BlockOptions blockOptions)
        {
            var o = (PanelOptions)blockOptions;

            if (o.OrientationUser != null)
                OrientationUser = o.OrientationUser;

            if (o.HorizontalDirectionUser != null)
                HorizontalDirectionUser = o.HorizontalDirectionUser;

            if (o.VerticalDirectionUser != null)
                VerticalDirectionUser = o.VerticalDirectionUser;

            if (o.SpacingUser != null)
                SpacingUser = o.SpacingUser;

            if (o.IsDockingUser != null)
                IsDockingUser = o.IsDockingUser;
        }


        /// <summary>
        /// Replaces the raw Spacing and IsDocking values with their results resolved against the
        /// block. The getters later call the resolvers with no block.
        /// </summary>
        public override void PreresolveProperties(Block block)
        {
            SpacingUser = SpacingUser.ResolveInt(block);

            IsDockingUser = IsDockingUser.ResolveBool(block);
        }
    }
}
