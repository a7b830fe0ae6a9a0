// Stand-in for SharpVectors.Renderers.Wpf.WpfDrawingSettings: the options handed to the converter.
namespace SharpVectors.Renderers.Wpf
{
    public class WpfDrawingSettings
    {
        public bool IncludeRuntime { get; set; }

        public bool TextAsGeometry { get; set; }

        public bool OptimizePath { get; set; }

        public bool IgnoreRootViewbox { get; set; }
    }
}
