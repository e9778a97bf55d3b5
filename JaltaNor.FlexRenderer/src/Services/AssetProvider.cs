/*
 * Loads fonts and images for rendering and keeps them in process-wide caches that ResetCaches
 * empties. A font request lowercases its name, maps it through the name cache to a family name,
 * and looks up name, size and style in the font cache. On a miss it tries installed system fonts,
 * then a .ttf or .otf file found by PathManager, which is added to the shared FontCollection under
 * a lock. Names containing "local:" are decoded from DataResolver's raw bytes and not cached.
 * Other images are resolved against the layout directory, cached by directory and name, and handed
 * out as clones.
 */
using JaltaNor.FlexRenderer.Models;
using JaltaNor.SharedLibrary.ObjectManager;
using JaltaNor.SharedLibrary.Models;
using SixLabors.Fonts;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;

using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;
using System;
using System.Collections.Concurrent;
using System.IO;
using JaltaNor.FlexRenderer.Models.BlockOptions;
using TextOptions = JaltaNor.FlexRenderer.Models.BlockOptions.TextOptions;

namespace JaltaNor.FlexRenderer.Services
{
    internal static class AssetProvider
    {
        public static bool IsUseCaching { get; set; } = true;

        /// <summary>
        /// Guards the check-and-add on _fontCollection, so two threads asking for the same missing
        /// font do not both add its file.
        /// </summary>
        private static object SynchObjectFont { get; set; } = new object();

        private static FontCollection _fontCollection { get; set; } = new FontCollection();

        private static ConcurrentDictionary<string, Font> _fontCache { get; set; } = new ConcurrentDictionary<string, Font>();

        /// <summary>
        /// Holds the loaded originals, keyed by layout directory and image name; callers only ever
        /// receive clones of them.
        /// </summary>
        private static ConcurrentDictionary<string, Image> _imageCache { get; set; } = new ConcurrentDictionary<string, Image>();

        // Font name cache: font Cambria vs cambria.ttf = different names, but it is the same font
        private static ConcurrentDictionary<string, string> _fontNameCache { get; set; } = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Example: if "cambria.ttf" loads a family named Cambria, the name cache maps
        /// "cambria.ttf" to "Cambria" and the font is cached under "cambria;12;Regular". A later
        /// request for "Cambria" at size 12 then hits that same entry.
        /// </summary>
        public static Font GetFont(TextOptions textOptions)
        {
            var fontName = textOptions.FontName.ToLower();

            // Search in the fast in-memory Font cache first
            var font = FindFontCache(GetFontName(fontName), textOptions.FontSize, textOptions.FontStyle);
            if (font != null)
                return font;

            // Search in the font file by possible names
            FontFamily fontFamily;
            if (SystemFonts.TryGet(fontName, out var systemFont))
            {
                fontFamily = systemFont;
            }
            else
            {
                var fileName = fontName;
                // A name without a font extension is looked up as a .ttf file.
                if (!fontName.Contains(".ttf", StringComparison.InvariantCultureIgnoreCase)
                    && !fontName.Contains(".otf", StringComparison.InvariantCultureIgnoreCase))
                    fileName = fontName + ".ttf";

                lock (SynchObjectFont)
                {
                    if (!_fontCollection.TryGet(GetFontName(fontName), out var fontTmp))
                    {
                        var fontRendererAssetPath = PathManager.GetRendererAssetPath(AssetType.Font, null, fileName);
                        // A font that is neither installed nor found as a file throws
                        // InvalidDataException.
                        if (fontRendererAssetPath == null)
                            throw new InvalidDataException("Required user font '" + fontName + "' was not found");

                        fontFamily = _fontCollection.Add(fontRendererAssetPath);
                    }
                    else
                    {
                        fontFamily = fontTmp;
                    }
                }
            }

            // Save found font to the fast in-memory Font cache by multiple names
            var fontResult = fontFamily.CreateFont(textOptions.FontSize, textOptions.FontStyle);

            SetFontName(fontName, fontFamily.Name);
            AddFontCache(fontResult, GetFontName(fontName), textOptions.FontSize, textOptions.FontStyle);

            return fontResult;
        }

        /// <summary>
        /// Names without .png, .jpg or .jpeg get ".png" appended, so "logo" becomes "logo.png".
        /// isRequired only affects relative names; a missing rooted path throws in TryImageLoad
        /// anyway.
        /// </summary>
        public static Image GetImage(string imageName, string layoutDirectory, bool isRequired = false)
        {
            if (imageName == null)
                return null;

            if (imageName.Contains("local:"))
            {
                var imageBytes = DataResolver.GetImageRaw(imageName.Replace("local:", ""));
                return TryImageLoad(imageBytes);
            }

            var isStretch = true;
            if (imageName.Contains(".png", StringComparison.InvariantCultureIgnoreCase))
                isStretch = false;
            if (imageName.Contains(".jpg", StringComparison.InvariantCultureIgnoreCase))
                isStretch = false;
            if (imageName.Contains(".jpeg", StringComparison.InvariantCultureIgnoreCase))
                isStretch = false;
            if (isStretch)
                imageName = imageName + ".png";

            // A relative name is looked up in the layout's own folder first, so the layout is part
            // of the key.
            var cacheKey = layoutDirectory + ";" + imageName;
            var image = FindImageCache(cacheKey);
            if (image != null)
                return image.CloneImage();

            var filePath = imageName;

            if (!Path.IsPathRooted(imageName))
            {
                filePath = PathManager.GetRendererAssetPath(AssetType.Image, layoutDirectory, imageName);
                // A relative image that cannot be found yields null unless isRequired is set.
                if (filePath == null && isRequired)
                    throw new InvalidDataException("Required user image " + imageName + " was not found");
            }

            if (filePath == null)
                return null;

            image = TryImageLoad(filePath);
            AddImageCache(image, cacheKey);

            return image.CloneImage();
        }

        /// <summary>
        /// A missing file and a decode failure both surface as InvalidDataException; the decoder's
        /// own exception is not kept.
        /// </summary>
        private static Image TryImageLoad(string path)
        {
            if (!File.Exists(path))
                throw new InvalidDataException("Required user image " + path + " was not found");

            Image image;
            try
            {
                image = Image.Load(path);
            }
            catch
            {
                throw new InvalidDataException("An error occurs while loading image " + path);
            }

            return image;
        }

        /// <summary>
        /// The key is the lowercased name, size and style joined by ";", matching the key built in
        /// AddFontCache.
        /// </summary>
        private static Font FindFontCache(string fontName, int fontSize, FontStyle fontStyle)
        {
            var fontId = fontName.ToLower() + ";" + fontSize.ToString() + ";" + fontStyle.ToString();
            if (_fontCache.ContainsKey(fontId))
                return _fontCache[fontId];

            return null;
        }

        private static void AddFontCache(Font font, string fontName, int fontSize, FontStyle fontStyle)
        {
            var fontId = fontName.ToLower() + ";" + fontSize.ToString() + ";" + fontStyle.ToString();
            _fontCache[fontId] = font;
        }

        /// <summary>
        /// Falls back to the name as given when no mapping has been recorded for it.
        /// </summary>
        private static string GetFontName(string userFontName)
        {
            if (_fontNameCache.TryGetValue(userFontName, out var fontNameCache))
                return fontNameCache;

            return userFontName;
        }

        private static void SetFontName(string userFontName, string fontName)
        {
            _fontNameCache[userFontName] = fontName;
        }

        private static Image FindImageCache(string imageName)
        {
            if (_imageCache.ContainsKey(imageName))
                return _imageCache[imageName];

            return null;
        }

        private static void AddImageCache(Image image, string imageName)
        {
            _imageCache[imageName] = image;
        }

        /// <summary>
        /// Clears the dictionaries and disposes the cached images, which are only ever handed out
        /// as clones; fonts already added to the font collection stay loaded.
        /// </summary>
        public static void ResetCaches()
        {
            _fontCache.Clear();
            foreach (var image in _imageCache.Values)
                image.Dispose();
            _imageCache.Clear();
            _fontNameCache.Clear();
        }

        /// <summary>
        /// Raw bytes are always decoded as PNG; null input or any decode failure gives null instead
        /// of an exception, unlike the path overload.
        /// </summary>
        private static Image TryImageLoad(byte[] rawBytes)
        {
            if (rawBytes == null)
                return null;

            Image image;
            try
            {
                image = Image.Load(rawBytes, new PngDecoder());
            }
            catch
            {
                return null;
            }

            return image;
        }
    }
}
