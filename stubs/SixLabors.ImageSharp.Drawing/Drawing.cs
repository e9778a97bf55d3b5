// Stand-in for the SixLabors.ImageSharp.Drawing package, which the NuGet feed here does not serve.
// It holds only the members the renderer calls, written from those calls: solid fills, an ellipse
// ring and text, each turned into a per-pixel coverage mask by the small scanline rasterizer below
// and blended onto the image by ImageSharp's own pixel blender, which honours the GraphicsOptions'
// colour blending, alpha composition and blend percentage. Text outlines come from SixLabors.Fonts.
using System.Numerics;
using SixLabors.Fonts;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Processing.Processors;

namespace SixLabors.ImageSharp.Drawing
{
    /// <summary>
    /// An ellipse given by its centre and its two radii.
    /// </summary>
    public sealed class EllipsePolygon
    {
        public EllipsePolygon(float x, float y, float radiusX, float radiusY)
        {
            Center = new Vector2(x, y);
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public Vector2 Center { get; }
        public float RadiusX { get; }
        public float RadiusY { get; }

        internal List<Vector2> GetPoints(float radiusX, float radiusY, bool isReversed)
        {
            const int segments = 128;
            var points = new List<Vector2>(segments);
            for (var i = 0; i < segments; i++)
            {
                var angle = 2 * MathF.PI * i / segments * (isReversed ? -1 : 1);
                points.Add(Center + new Vector2(radiusX * MathF.Cos(angle), radiusY * MathF.Sin(angle)));
            }

            return points;
        }
    }
}

namespace SixLabors.ImageSharp.Drawing.Processing
{
    public class DrawingOptions
    {
        public GraphicsOptions GraphicsOptions { get; set; } = new();
    }

    public static class DrawingExtensions
    {
        private static readonly object TextLayoutLock = new();

        public static IImageProcessingContext Fill(this IImageProcessingContext source, Color color)
            => source.Fill(new DrawingOptions(), color);

        public static IImageProcessingContext Fill(this IImageProcessingContext source, DrawingOptions options, Color color)
            => source.ApplyProcessor(new CoverageProcessor(options.GraphicsOptions, color, null));

        /// <summary>
        /// Draws the ellipse's outline as a ring of the given thickness, centred on the ellipse.
        /// </summary>
        public static IImageProcessingContext Draw(this IImageProcessingContext source, Color color, float thickness, EllipsePolygon ellipse)
        {
            var half = thickness / 2;
            var ring = new List<List<Vector2>>
            {
                ellipse.GetPoints(ellipse.RadiusX + half, ellipse.RadiusY + half, false),
                ellipse.GetPoints(Math.Max(0, ellipse.RadiusX - half), Math.Max(0, ellipse.RadiusY - half), true),
            };
            return source.ApplyProcessor(new CoverageProcessor(new GraphicsOptions(), color, ring));
        }

        /// <summary>
        /// Draws the glyph outlines of the text as SixLabors.Fonts lays it out for these options.
        /// </summary>
        public static IImageProcessingContext DrawText(this IImageProcessingContext source, TextOptions textOptions, string text, Color color)
        {
            var outlines = new GlyphOutlineCollector();
            // Text is laid out one call at a time: concurrent layouts of one font by SixLabors.Fonts
            // were seen to leave wrong line metrics behind for every later measurement.
            lock (TextLayoutLock)
                TextRenderer.RenderTextTo(outlines, text, textOptions);
            return source.ApplyProcessor(new CoverageProcessor(new GraphicsOptions(), color, outlines.Figures));
        }
    }

    /// <summary>
    /// Collects the glyph outlines as closed polygons, curves flattened into short lines.
    /// </summary>
    internal sealed class GlyphOutlineCollector : IGlyphRenderer
    {
        private const int CurveSteps = 8;
        private List<Vector2> _figure = new();
        private Vector2 _current;

        public List<List<Vector2>> Figures { get; } = new();

        public void BeginText(FontRectangle bounds) { }
        public void EndText() { }
        public bool BeginGlyph(FontRectangle bounds, GlyphRendererParameters parameters) => true;
        public void EndGlyph() { }
        public void BeginFigure() => _figure = new List<Vector2>();

        public void EndFigure()
        {
            if (_figure.Count > 2) Figures.Add(_figure);
            _figure = new List<Vector2>();
        }

        public void MoveTo(Vector2 point)
        {
            _figure.Add(point);
            _current = point;
        }

        public void LineTo(Vector2 point) => MoveTo(point);

        public void QuadraticBezierTo(Vector2 secondControlPoint, Vector2 point)
        {
            var start = _current;
            for (var i = 1; i <= CurveSteps; i++)
            {
                var t = i / (float)CurveSteps;
                MoveTo((1 - t) * (1 - t) * start + 2 * (1 - t) * t * secondControlPoint + t * t * point);
            }
        }

        public void CubicBezierTo(Vector2 secondControlPoint, Vector2 thirdControlPoint, Vector2 point)
        {
            var start = _current;
            for (var i = 1; i <= CurveSteps; i++)
            {
                var t = i / (float)CurveSteps;
                var u = 1 - t;
                MoveTo(u * u * u * start + 3 * u * u * t * secondControlPoint + 3 * u * t * t * thirdControlPoint + t * t * t * point);
            }
        }
    }

    /// <summary>
    /// Blends a solid colour onto the image through a coverage mask of polygons (non-zero winding),
    /// or over the whole image when there are no polygons.
    /// </summary>
    internal sealed class CoverageProcessor : IImageProcessor
    {
        private const int SubSamples = 4;
        private readonly GraphicsOptions _options;
        private readonly Color _color;
        private readonly List<List<Vector2>>? _polygons;

        public CoverageProcessor(GraphicsOptions options, Color color, List<List<Vector2>>? polygons)
        {
            _options = options;
            _color = color;
            _polygons = polygons;
        }

        public IImageProcessor<TPixel> CreatePixelSpecificProcessor<TPixel>(Configuration configuration, Image<TPixel> source, Rectangle sourceRectangle)
            where TPixel : unmanaged, IPixel<TPixel>
            => new Processor<TPixel>(this, configuration, source);

        private float[]? GetCoverage(int width, int height)
        {
            if (_polygons == null) return null;

            var coverage = new float[width * height];
            var edges = _polygons.SelectMany(p => p.Select((a, i) => (a, b: p[(i + 1) % p.Count])))
                .Where(e => e.a.Y != e.b.Y)
                .ToList();
            var crossings = new List<(float x, int dir)>();
            for (var y = 0; y < height; y++)
            {
                for (var s = 0; s < SubSamples; s++)
                {
                    var sampleY = y + (s + 0.5f) / SubSamples;
                    crossings.Clear();
                    foreach (var (a, b) in edges)
                    {
                        if (sampleY < Math.Min(a.Y, b.Y) || sampleY >= Math.Max(a.Y, b.Y)) continue;
                        crossings.Add((a.X + (sampleY - a.Y) * (b.X - a.X) / (b.Y - a.Y), b.Y > a.Y ? 1 : -1));
                    }

                    crossings.Sort((c1, c2) => c1.x.CompareTo(c2.x));
                    var winding = 0;
                    var spanStart = 0f;
                    foreach (var (x, dir) in crossings)
                    {
                        if (winding == 0) spanStart = x;
                        winding += dir;
                        if (winding == 0) AddSpan(coverage, y * width, width, spanStart, x, 1f / SubSamples);
                    }
                }
            }

            return coverage;
        }

        /// <summary>
        /// Adds the covered share of each pixel between x0 and x1 on one row.
        /// </summary>
        private static void AddSpan(float[] coverage, int rowStart, int width, float x0, float x1, float weight)
        {
            x0 = Math.Clamp(x0, 0, width);
            x1 = Math.Clamp(x1, 0, width);
            if (x1 <= x0) return;

            var first = (int)x0;
            var last = (int)x1;
            if (first == last)
            {
                coverage[rowStart + first] += (x1 - x0) * weight;
                return;
            }

            coverage[rowStart + first] += (first + 1 - x0) * weight;
            for (var i = first + 1; i < last; i++) coverage[rowStart + i] += weight;
            if (last < width) coverage[rowStart + last] += (x1 - last) * weight;
        }

        private sealed class Processor<TPixel> : IImageProcessor<TPixel> where TPixel : unmanaged, IPixel<TPixel>
        {
            private readonly CoverageProcessor _owner;
            private readonly Configuration _configuration;
            private readonly Image<TPixel> _image;

            public Processor(CoverageProcessor owner, Configuration configuration, Image<TPixel> image)
            {
                _owner = owner;
                _configuration = configuration;
                _image = image;
            }

            public void Execute()
            {
                var width = _image.Width;
                var coverage = _owner.GetCoverage(width, _image.Height);
                var blender = PixelOperations<TPixel>.Instance.GetPixelBlender(_owner._options);
                var colorRow = Enumerable.Repeat(_owner._color.ToPixel<TPixel>(), width).ToArray();
                var amounts = new float[width];
                var blendPercentage = _owner._options.BlendPercentage;

                _image.ProcessPixelRows(accessor =>
                {
                    for (var y = 0; y < accessor.Height; y++)
                    {
                        for (var x = 0; x < width; x++)
                            amounts[x] = (coverage == null ? 1f : Math.Min(1f, coverage[y * width + x])) * blendPercentage;

                        var row = accessor.GetRowSpan(y);
                        blender.Blend(_configuration, row, row, colorRow, amounts);
                    }
                });
            }

            public void Dispose() { }
        }
    }
}
