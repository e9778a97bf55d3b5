/*
 * Holds a shape block's type and fill colour as bound from JSON. Init resolves the fill against
 * the block, and Update merges another ShapeOptions, copying only the values that are set.
 */
using System.Text.Json.Serialization;
using SixLabors.ImageSharp;

namespace JaltaNor.FlexRenderer.Models.BlockOptions
{
    internal class ShapeOptions : Base.BlockOptions
    {
        [JsonPropertyName("Type")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Base.ShapeType? ShapeTypeUser { get; set; }
        [JsonIgnore]
        public Base.ShapeType ShapeType => ShapeTypeUser.GetValueOrDefault();


        [JsonPropertyName("Fill")]
        public object FillUser { get; set; }
        /// <summary>
        /// Falls back to gray when ResolveColor returns null, for example when no fill is given.
        /// </summary>
        [JsonIgnore]
        public Color Fill => FillUser.ResolveColor(null) ?? Color.Gray;


        public override void Init(Block block)
        {
            PreresolveProperties(block);
        }





        public override void Update(Base.BlockOptions blockOptions)
        {
            // The cast throws for any other options type.
            var o = (ShapeOptions)blockOptions;

            if (o.ShapeTypeUser != null)
                ShapeTypeUser = o.ShapeTypeUser;

            if (o.FillUser != null)
                FillUser = o.FillUser;
        }


        public override void PreresolveProperties(Block block)
        {
            FillUser = FillUser.ResolveColor(block);
        }
    }
}
