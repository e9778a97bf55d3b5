/*
 * Loads one named layer of the current layout and renders its block tree into an image. Init must
 * run first: it loads the block host, options and variables from the directory of
 * Env.CurrentLayout, keyed by the layer name. Root reads through BlockHost, so Render before Init
 * fails. Each Render call runs the root's setup and sizing steps before drawing. It then places
 * the result on a canvas padded by the root's margins.
 */
using JaltaNor.FlexRenderer.Models.BlockOptions;
using JaltaNor.FlexRenderer.Services;
using JaltaNor.SharedLibrary.Models;
using SixLabors.ImageSharp;

namespace JaltaNor.FlexRenderer.Models
{
    internal class Layer
    {
        public string Name { get; }
        public RenderType RenderType { get; }
        public BlockHost BlockHost { get; private set; }
        public Block Root { get => this.BlockHost.BlockRoot; }
        public BlockOptionHost Options { get; private set; }
        public Dictionary<string, object> Vars { get; private set; }

        public Layer(RenderType renderType, string name)
        {
            this.Name = name;
            this.RenderType = renderType;
        }

        /// <summary>
        /// Env.CurrentLayout must already be set, because the directory is read from it and not
        /// from the owning Layout object.
        /// </summary>
        public void Init()
        {            
            this.BlockHost = BlockLoader.LoadBlockHost(Env.CurrentLayout.LayoutDescription.DirectoryName, Name);
            this.BlockHost.BlockRoot.SetRoot();
            this.Options = new();
            this.Options.Init(this.RenderType, this.Name);
            this.Vars = BlockLoader.LoadVars(Env.CurrentLayout.LayoutDescription.DirectoryName, Name);
        }

        
        /// <summary>
        /// Sizing runs before drawing: DetermSizes and then FinalizeSizes, which receives the
        /// root's own Width and Height. The block image is copied onto an OuterWidth × OuterHeight
        /// canvas at offset (MarginLeft, MarginTop). The root is then disposed, so each call
        /// repeats InitOptions and Init. When the root renders nothing, the method returns null.
        /// </summary>
        public Image? Render()
        {            
            Root.InitOptions();
            Root.Init();
            Root.DetermSizes();
            Root.FinalizeSizes(Root.Width, Root.Height);
            var renderedImage = Root.Render();
            if(renderedImage == null)
                return null;
            var finalImage = RenderHelpers.CreateImage(Root.OuterWidth, Root.OuterHeight);
            finalImage.Render(renderedImage, Root.MarginLeft, Root.MarginTop);
            Root.Dispose();
            return finalImage;
        }
    }
}
