/*
 * Composes a layout's layers into one image. Init loads localization variables for the active
 * localization. It then creates and initializes one Layer for each name found in the layout
 * directory, in the order those names are returned. Render treats the first layer as the
 * background and renders the other layers first. It sizes the canvas to their largest width and
 * largest height. Any unset root size on the background is set to that canvas size before the
 * background is rendered beneath them. Env's current layer is switched before each layer renders.
 * The final image can then be shrunk by a quality percentage.
 */
using JaltaNor.FlexRenderer.Services;
using JaltaNor.SharedLibrary.Models;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

namespace JaltaNor.FlexRenderer.Models
{
    internal class Layout
    {        
        public JaltaNor.SharedLibrary.Models.LayoutDescription LayoutDescription { get; private set; }
        public string Name { get => this.LayoutDescription.LayoutName; }
        public string DirectoryName { get => this.LayoutDescription.DirectoryName; }
        public RenderType RenderType { get => this.LayoutDescription.RenderType; }
        public IList<Layer> Layers { get; set; }
        public Dictionary<string, string> LocalizationVars { get; private set; }

        public Layout(LayoutDescription layoutDescription)
        {
            LayoutDescription = layoutDescription;
        }

        /// <summary>
        /// Index 0 of the resulting list becomes the background in Render, so the order of
        /// GetLayerNames decides which layer is the background. Calling Init again replaces all
        /// layers.
        /// </summary>
        public void Init()
        {
            Layers = new List<Layer>();
            LocalizationVars = BlockLoader.LoadLocalizationVars(Env.CurrentRenderOptions.ActiveLocalization);
            var layerNames = LayoutLoader.GetLayerNames(this.LayoutDescription.DirectoryName);
            foreach (var layerName in layerNames)
            {
                var layer = new Layer(this.RenderType, layerName);
                layer.Init();
                this.Layers.Add(layer);
            }
        }

        /// <summary>
        /// Init must have run first, because Layers is only created there. A layout with a single
        /// layer always throws, because that layer is the background and no foreground image exists
        /// to size the canvas.
        /// </summary>
        public Image? Render()
        {
            if (this.Layers.Count == 0)
                throw new InvalidOperationException("Cannot render because layers are missing.");
            var renderedImages = new List<Image>();

            Layer? bgLayer = null;
            //first layer = bg layer, rendered after the others
            for (int i = 0; i < this.Layers.Count; i++)
            {
                var layer = this.Layers[i];
                if (i == 0)//bg layer
                {
                    bgLayer = layer;
                    continue;
                }

                Env.SetCurrentLayer(layer);
                var renderedLayerImage = layer.Render();
                // A layer that renders null adds no image, so it plays no part in the canvas size.
                if (renderedLayerImage != null)
                    renderedImages.Add(renderedLayerImage);
            }
            //since bgImages can be bigger than other images, we need to find biggest expected canvas size
            if (!renderedImages.Any())
                throw new InvalidOperationException("Cannot render because all layers (except bg layer) return empty images");
            // Width and height are maximized independently. For example, layers of 800×200 and
            // 400×600 give an 800×600 canvas.
            var imageWidth = renderedImages.Max(i => i.Width);
            var imageHeight = renderedImages.Max(i => i.Height);
            if (imageWidth == 0 || imageHeight == 0)
                throw new InvalidOperationException("Cannot render because all layers (except bg layer) have no sizes");
            var finalImage = RenderHelpers.CreateImage(imageWidth, imageHeight);
            //accomodate bg layer with final image width/height
            if (bgLayer!.BlockHost.BlockRoot.WidthUser == null)
                bgLayer!.BlockHost.BlockRoot.WidthUser = imageWidth;
            if (bgLayer!.BlockHost.BlockRoot.HeightUser == null)
                bgLayer!.BlockHost.BlockRoot.HeightUser = imageHeight;
            Env.SetCurrentLayer(bgLayer!);
            var bgImage = bgLayer!.Render();
            if (bgImage != null)
            {
                // The background is fitted to imageWidth × imageHeight and drawn first at (0,0).
                // The foreground layers are drawn afterward, in list order, so they cover it.
                bgImage.TrimImageIfBigger(imageWidth, imageHeight);
                bgImage.ScaleImageIfSmaller(imageWidth, imageHeight);
                finalImage.Render(bgImage, 0, 0);
            }
            //render layers and merge together
            renderedImages.ForEach(i => finalImage.Render(i, 0, 0));
            // The layer images are copied onto the canvas and no longer needed.
            bgImage?.Dispose();
            renderedImages.ForEach(i => i.Dispose());

            return AdjustImageQuality(finalImage, Env.CurrentRenderOptions.FinalImageQualityPercentage);
        }

        /// <summary>
        /// Returns host unchanged when the percentage is 100, the image is null, or the width is 0.
        /// Otherwise it resizes host in place to ceil(width / 100 × percentage). A height of 0
        /// makes ImageSharp keep the aspect ratio. For example, a width of 1001 at 50 gives 10.01 ×
        /// 50 = 500.5, which rounds up to 501. Values above 100 enlarge the image.
        /// </summary>
        private Image? AdjustImageQuality(Image? host, int qualityPercentage)
        {
            if (qualityPercentage == 100 || host == null || host.Width == 0)
                return host;
            var hostWidth = host.Width;
            var scaleWidth = Convert.ToInt32(Math.Ceiling((double)hostWidth / 100 * qualityPercentage));
            host.Mutate(x => x.Resize(scaleWidth, 0, KnownResamplers.Lanczos8));
            return host;
        }
    }
}
