/*
 * Static helpers shared by the renderer: text measuring with SixLabors.Fonts, image sizing,
 * creation, filling, cropping and tinting with ImageSharp, text shortening with an ellipsis, color
 * picking for a rating level, and parsing of a collection-part string. The float measuring and
 * sizing methods do the work, and their int overloads round those results, so the two always
 * agree. GetColorRating hands off to the gradient path when two or more stops are set. That path
 * blends each channel through GetInterpolatedColor and GetInterpolatedValue. Images are reached
 * through AssetProvider using the layout directory held in Env.
 */
using System;
using JaltaNor.FlexRenderer.Models;
using SixLabors.Fonts;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Processing.Processors.Transforms;
using SixLabors.ImageSharp.Drawing.Processing;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models.BlockOptions;
using JaltaNor.FlexRenderer.Services;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.Formats.Bmp;
using System.Collections.Generic;
using System.Linq;
using SixLabors.ImageSharp.Formats;
using TextOptions = JaltaNor.FlexRenderer.Models.BlockOptions.TextOptions;

namespace JaltaNor.FlexRenderer
{
    internal static class RenderHelpers
    {
        /// <summary>
        /// Null or empty text measures as zero without touching the font; otherwise the size comes
        /// from TextMeasurer.Measure with the SixLabors options carried by textOptions.
        /// </summary>
        public static(float width, float height) GetTextSizesFloat(string txt, TextOptions textOptions)
        {
            if (string.IsNullOrEmpty(txt))
                return (0, 0);

            var textOptionsLib = textOptions.TextOptionsSixLabors;

            var sizes = SixLabors.Fonts.TextMeasurer.Measure(txt, textOptionsLib);

            return (sizes.Width, sizes.Height);
        }

        public static(int width, int height) GetTextSizesInt(string txt, TextOptions textOptions)
        {
            var (width, height) = GetTextSizesFloat(txt, textOptions);
            // Math.Round rounds half to even, so 10.5 becomes 10 and 11.5 becomes 12.
            return (Convert.ToInt32(Math.Round(width)), Convert.ToInt32(Math.Round(height)));
        }

        /// <summary>
        /// Overload for a bare Font: it builds default library options around the font, so none of
        /// the other TextOptions settings apply; CompressText measures each candidate string
        /// through it.
        /// </summary>
        public static(int width, int height) GetTextSizesInt(string txt, Font font)
        {
            if (string.IsNullOrEmpty(txt))
                return (0, 0);

            var textOptionsLib = new SixLabors.Fonts.TextOptions(font);
            var sizes = SixLabors.Fonts.TextMeasurer.Measure(txt, textOptionsLib);

            return (sizes.Width.ToInt(), sizes.Height.ToInt());
        }

        /// <summary>
        /// A scale value of zero means "not given". When only one side is given, the other is
        /// derived to keep the original aspect ratio.
        /// </summary>
        public static(float width, float height) GetImageSizesFloat(int origWidth, int origHeight, int scaleWidth, int scaleHeight)
        {
            if (scaleWidth == 0 && scaleHeight == 0)
            {
                return (origWidth, origHeight);
            }
            else if (scaleWidth > 0 && scaleHeight == 0)
            {
                // Example: a 200x100 image with scaleWidth 50 gives 50 / 200 * 100 = 25, so (50,
                // 25); the float cast stops integer division from cutting 50 / 200 to 0.
                float scaleHeightCalculated = scaleWidth / (float) origWidth * origHeight;
                return (scaleWidth, scaleHeightCalculated);
            }
            else if (scaleWidth == 0 && scaleHeight > 0)
            {
                float scaleWidthCalculated = scaleHeight / (float) origHeight * origWidth;
                return (scaleWidthCalculated, scaleHeight);
            }
            else
            {
                // Reached when both sizes are given, or when either is negative; the values are
                // returned as they stand, so the aspect ratio may change.
                return (scaleWidth, scaleHeight);
            }
        }

        public static(int width, int height) GetImageSizesInt(int origWidth, int origHeight, int scaleWidth, int scaleHeight)
        {
            var (width, height) = GetImageSizesFloat(origWidth, origHeight, scaleWidth, scaleHeight);
            return (Convert.ToInt32(Math.Round(width)), Convert.ToInt32(Math.Round(height)));
        }

        /// <summary>
        /// Exactly six block types count as containers; any other type returns false.
        /// </summary>
        public static bool IsContainer(BlockType blockType)
        {
            return blockType == BlockType.Stack
                   || blockType == BlockType.Dock
                   || blockType == BlockType.Canvas
                   || blockType == BlockType.Grid
                   || blockType == BlockType.Itemstack
                   || blockType == BlockType.Table;
        }

        /// <summary>
        /// Images made here use the Rgba32 pixel format, the same format CloneImage converts to.
        /// </summary>
        public static Image CreateImage(int width, int height)
        {
            return new Image<Rgba32>(width, height);
        }

        public static void FillImage(Image image, Color color)
        {
            image.Mutate(i => i.Fill(color));
        }

        /// <summary>
        /// Draws imageFill over image at the top-left corner. imageFill itself is resized or
        /// cropped in place, so the caller's fill image is changed. A null target returns before
        /// anything is touched.
        /// </summary>
        public static void FillImage(Image image, Image imageFill, bool isStretch = true, int opacity = 100)
        {
            if (image == null)
                return;

            if (isStretch)
            {
                var w = image.Width;
                var h = image.Height;
                // Stretching resizes the fill to exactly the target's size with bicubic sampling,
                // ignoring the fill's aspect ratio.
                imageFill.Mutate(x => x.Resize(w, h, new BicubicResampler()));
            }
            else
            {
                var w = imageFill.Width;
                var h = imageFill.Height;

                // Without stretching, the fill keeps its scale and is cropped to the part that
                // fits, e.g. a 300x50 fill on a 200x100 target is cropped to 200x50.
                if (w > image.Width)
                    w = image.Width;

                if (h > image.Height)
                    h = image.Height;

                imageFill.Mutate(x => x.Crop(w, h));
            }

            var opacityRender = 1f;
            // Only values strictly between 0 and 100 give partial opacity, e.g. 40 gives 0.4; 0,
            // 100 and anything out of range draw fully opaque.
            if (opacity > 0 && opacity < 100)
                opacityRender = opacity / 100f;

            image.Render(imageFill, 0, 0, opacityRender);
        }

        /// <summary>
        /// Returns a new Rgba32 copy, so changes to it leave the source untouched; AssetProvider
        /// relies on this to hand out its cached images.
        /// </summary>
        public static Image CloneImage(this Image source)
        {
            return source.CloneAs<Rgba32>();
        }

        /// <summary>
        /// Rounds half to even, like GetTextSizesInt: 2.5f becomes 2 and 3.5f becomes 4.
        /// </summary>
        public static int ToInt(this float value)
        {
            return Convert.ToInt32(Math.Round(value));
        }

        /// <summary>
        /// Surrounding spaces are ignored; non-numeric text throws FormatException, and a null
        /// string throws at Trim.
        /// </summary>
        public static int ToInt(this string value)
        {
            return Convert.ToInt32(value.Trim());
        }

        /// <summary>
        /// Relative names are resolved against the layout directory held in Env at call time, so
        /// the result depends on which layout is being rendered.
        /// </summary>
        public static Image GetImage(string path)
        {
            return AssetProvider.GetImage(path, Env.CurrentLayoutDirectoryName);
        }

        /// <summary>
        /// Shortens text by cutting characters off its end and adding "..." until the measured
        /// width fits maxWidth. Each loop step measures the current candidate and, if it is still
        /// too wide, builds the next one from one character fewer of the trimmed input. Example: if
        /// "Hello world" is too wide, the candidates become "Hello worl...", "Hello wor..." and so
        /// on, stopping at the first that fits. Null becomes empty, and text of three characters or
        /// fewer comes back trimmed but never shortened.
        /// </summary>
        public static string CompressText(string txt, SixLabors.Fonts.Font font, int maxWidth)
        {
            txt = txt?.Trim() ?? string.Empty;
            var txtResult = txt;

            for (var ch = txt.Length - 1; ch >= 3; ch--)
            {
                var (txtWidth, _) = GetTextSizesInt(txtResult, font);
                if (txtWidth > maxWidth)
                {
                    txtResult = txt.Substring(0, ch).Trim() + "...";
                }
                else
                {
                    // ch still at its start value means no cut was made, so the trimmed input is
                    // returned as it is.
                    if (ch == txt.Length - 1)
                        return txt;

                    return txtResult;
                }
            }

            return txtResult;
        }

        /// <summary>
        /// Tints the image in place with colorizeOptions.Color: SrcAtop keeps the image's own alpha
        /// so transparent areas stay transparent, Screen lightens, and BlendPercentage is given in
        /// percent, e.g. 40 becomes 0.4.
        /// </summary>
        public static void ColorizeImage(Image imgSource, ColorizeOptions colorizeOptions)
        {
            imgSource.Mutate(x =>
                             x.Fill(new DrawingOptions
            {
                GraphicsOptions = new GraphicsOptions
                {
                    AlphaCompositionMode = PixelAlphaCompositionMode.SrcAtop,
                    ColorBlendingMode = PixelColorBlendingMode.Screen,
                    BlendPercentage = colorizeOptions.BlendPercentage / 100f
                }
            }, colorizeOptions.Color));
        }

        /// <summary>
        /// Overwrites ForegroundUser only when a rating color resolves; a null or disabled rating
        /// leaves the text color as it was.
        /// </summary>
        public static void ColorizeTextRatingIfNeeded(TextOptions textOptions)
        {
            if (textOptions.ColorizeRating != null)
            {
                var colorRating = GetColorRating(textOptions.ColorizeRating);
                if (colorRating != null)
                    textOptions.ForegroundUser = colorRating;
            }
        }

        /// <summary>
        /// Maps a rating Level given in percent to a color. With two or more gradient stops the
        /// gradient decides. Otherwise the color moves away from grey 120,120,120 in three bands:
        /// more red below 0.5, more green from 0.5 up to 0.8, and 180,80,180 rising to 250,80,250
        /// from 0.8 up.
        /// </summary>
        public static Color? GetColorRating(ColorizeRatingOptions colorizeRating)
        {
            if (colorizeRating == null || !colorizeRating.IsEnabled)
                return null;

            if (colorizeRating.GradientStops != null && colorizeRating.GradientStops.Count > 1)
                return GetColorTextRatingByGradient(colorizeRating);

            var startColorPixel = SixLabors.ImageSharp.Color.FromRgb(120, 120, 120).ToPixel<Rgba32>();
            var colorR = startColorPixel.R;
            var colorG = startColorPixel.G;
            var colorB = startColorPixel.B;
            var colorAlpha = startColorPixel.A;
            var ratingLevel = colorizeRating.Level / (float) 100;

            // Exactly 50 returns plain grey; this test runs before the clamping below.
            if (ratingLevel.Equals(0.5f))
                return startColorPixel;

            if (ratingLevel < 0)
                ratingLevel = 0;
            if (ratingLevel > 1)
                ratingLevel = 1;

            // Levels below 20 count as 20, so the red band shifts by at most 0.6 of its range:
            // level 10 gives value 0.6, so R 186, G 60 and B 60.
            if (ratingLevel < 0.2f)
                ratingLevel = 0.2f;

            if (ratingLevel < 0.5)
            {
                // Example: level 30 gives value 0.4, so R rises by 44 to 164 while G and B fall by
                // 40 to 80.
                var value = ((0.5f - ratingLevel) * 2);
                var valueR = Convert.ToByte(Math.Round(value * 110));
                var valueG = Convert.ToByte(Math.Round(value * 100));

                colorR += valueR;
                colorG -= valueG;
                colorB -= valueG;

                return SixLabors.ImageSharp.Color.FromRgba(colorR, colorG, colorB, colorAlpha);
            }

            if (ratingLevel < 0.8f)
            {
                // Maps 0.5 to 0.8 onto 0 to 1: level 65 gives 0.5, so G rises by 65 to 185 while R
                // and B fall by 35 to 85.
                var value = ((ratingLevel - 0.5) * (1 / (0.8f - 0.5)));
                var valueG = Convert.ToByte(Math.Round(value * 130));
                var valueRB = Convert.ToByte(Math.Round(value * 70));

                colorR -= valueRB;
                colorG += valueG;
                colorB -= valueRB;

                return SixLabors.ImageSharp.Color.FromRgba(colorR, colorG, colorB, colorAlpha);
            }

            // Maps 0.8 to 1 onto 0 to 1 and starts from 180,80,180 instead of grey: level 90 adds
            // 35 for 215,80,215, and level 100 adds 70 for 250,80,250.
            var valueHigh = ((ratingLevel - 0.8f) * (1 / (1 - 0.8f)));
            var valueHighRB = Convert.ToByte(Math.Round(valueHigh * 70));

            colorR = Convert.ToByte(180 + valueHighRB);
            colorG = 80;
            colorB = Convert.ToByte(180 + valueHighRB);

            return SixLabors.ImageSharp.Color.FromRgba(colorR, colorG, colorB, colorAlpha);
        }

        /// <summary>
        /// Picks the two stops that enclose Level and blends between them. It writes
        /// OffsetCalculated on the caller's stop objects, sorts a copy of the list by Offset, and
        /// treats the first stop as 0 and the last as 100, so every level falls between two stops.
        /// Example: stops at 20 and 70 are used as 0 and 100.
        /// </summary>
        public static Color? GetColorTextRatingByGradient(ColorizeRatingOptions colorizeRating)
        {
            var stops = colorizeRating.GradientStops;
            if (stops == null || stops.Count < 2)
                return null;

            foreach (var stop in stops)
                stop.OffsetCalculated = stop.Offset;
            stops = stops.OrderBy(g => g.Offset).ToList();
            if (stops[0].Offset != 0)
                stops[0].OffsetCalculated = 0;
            if (stops.Last().Offset != 100)
                stops.Last().OffsetCalculated = 100;

            var ratingLevel = colorizeRating.Level / (float) 100; // in [0, 1] range
            // Above 100 the level is taken as 100, as in GetColorRating, so a stop is always found.
            if (ratingLevel > 1)
                ratingLevel = 1;

            // Find stops neighbours for provided level
            var stopNextIndex = 1;
            // Stops at the first stop whose offset is at or above the level; the last stop is at
            // 100, so the index stays below Count.
            for (; stopNextIndex < stops.Count; stopNextIndex++)
            {
                var offsetStop = stops[stopNextIndex].OffsetCalculated / (double) 100; // in [0, 1] range
                if (offsetStop >= ratingLevel)
                    break;
            }

            var colorBegin = stops[stopNextIndex - 1].Color;
            var colorEnd = stops[stopNextIndex].Color;
            var offsetBegin = stops[stopNextIndex - 1].OffsetCalculated / (float) 100; // in [0, 1] range
            var offsetEnd = stops[stopNextIndex].OffsetCalculated / (float) 100; // in [0, 1] range
            // Example: with stops at 0, 50 and 100, level 75 ends the search at index 2, so the
            // color lies halfway between the stops at 50 and 100.
            var offsetValue = ratingLevel;

            return GetInterpolatedColor(colorBegin, colorEnd, offsetBegin, offsetEnd, offsetValue);
        }

        /// <summary>
        /// Blends red, green and blue separately; the result is built from those three channels
        /// only, so it is fully opaque whatever the stops' alpha.
        /// </summary>
        private static Color GetInterpolatedColor(Color colorBegin, Color colorEnd, float offsetBegin, float offsetEnd, float offsetValue)
        {
            var pixelBegin = colorBegin.ToPixel<Rgba32>();
            var pixelEnd = colorEnd.ToPixel<Rgba32>();

            var r = GetInterpolatedValue(pixelBegin.R, pixelEnd.R, offsetBegin, offsetEnd, offsetValue);
            var g = GetInterpolatedValue(pixelBegin.G, pixelEnd.G, offsetBegin, offsetEnd, offsetValue);
            var b = GetInterpolatedValue(pixelBegin.B, pixelEnd.B, offsetBegin, offsetEnd, offsetValue);
            return new Color(new Rgba32(r, g, b));
        }

        /// <summary>
        /// Blends one channel linearly. offsetValue is first clamped into the begin–end range, and
        /// a near-zero range returns the begin value. The position becomes a percent of the range;
        /// when the begin value is larger, the values swap and the percent is mirrored, so the
        /// arithmetic only runs upward. Example: 200 to 100 at 0.25 of 0..1 gives 25, mirrored to
        /// 75 over 100..200, so 175.
        /// </summary>
        private static byte GetInterpolatedValue(byte valueBegin, byte valueEnd, float offsetBegin, float offsetEnd, float offsetValue)
        {
            if (offsetValue < offsetBegin)
                offsetValue = offsetBegin;
            if (offsetValue > offsetEnd)
                offsetValue = offsetEnd;

            if (offsetEnd - offsetBegin < 0.00000001)
                return valueBegin;

            var multiplier = 100 / (double) (offsetEnd - offsetBegin);
            var valueOffset = (offsetValue - offsetBegin) * multiplier;

            if (valueBegin > valueEnd)
            {
                var valueTmp = valueBegin;
                valueBegin = valueEnd;
                valueEnd = valueTmp;
                valueOffset = 100 - valueOffset;
            }
            else if (valueBegin == valueEnd)
            {
                return valueBegin;
            }

            var valueMultiplier = (valueEnd - valueBegin) / (float) 100;

            return Convert.ToByte(Math.Round(valueMultiplier * valueOffset + valueBegin));
        }

        /// <summary>
        /// Parses a part string such as "2/3" into (2, 3). Only single digits at positions 0 and 2
        /// are read, so "12/5" gives (1, 1). A total below the part is raised to it, so "3/2" gives
        /// (3, 3). Null, short or slash-less strings give (1, 1).
        /// </summary>
        public static (int partNum, int partTotalCount) ResolveCollectionPart(string strPart)
        {
            var num = 1;
            var totalNum = 1;

            if (!string.IsNullOrEmpty(strPart) && strPart.Contains('/') && strPart.Length > 2)
            {
                var chNum = strPart[0];
                var chTotalNum = strPart[2];

                if (int.TryParse(chNum.ToString(), out var numTmp) && int.TryParse(chTotalNum.ToString(), out var totalNumTmp))
                {
                    num = numTmp;
                    if (totalNumTmp < numTmp)
                        totalNumTmp = numTmp;

                    totalNum = totalNumTmp;
                }
            }

            return (num, totalNum);
        }
    }
}
