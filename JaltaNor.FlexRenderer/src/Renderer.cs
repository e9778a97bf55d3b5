using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.RenderServices;
using JaltaNor.FlexRenderer.Services;
using JaltaNor.SharedLibrary.Models;

namespace JaltaNor.FlexRenderer
{
    /// <summary>
    /// Entry point for rendering a RenderObject to an output file.
    /// </summary>
    public class Renderer
    {
        /// <summary>
        /// Draws the render object with the layout of the render type and default options, and
        /// writes the image to outputFile.
        /// </summary>
        public void Render(RenderType renderType, string outputFile, RenderObject renderObject)
        {
            var layoutName = BlockLoader.GetRenderTypeString(renderType);
            var layoutDescription = new LayoutDescription { LayoutName = layoutName, DirectoryName = layoutName, RenderType = renderType };
            RenderProcessor.RenderToFile(layoutDescription, outputFile, new RenderOptions(), new object[] { renderObject });
        }
    }
}
