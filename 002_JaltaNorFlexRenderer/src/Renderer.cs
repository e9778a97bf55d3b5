using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.SharedLibrary.Models;

namespace JaltaNor.FlexRenderer
{
    /// <summary>
    /// Entry point for rendering a RenderObject to an output file.
    /// </summary>
    public class Renderer
    {
        public void Render(RenderType renderType, string outputFile, RenderObject renderObject)
        {}
    }
}
