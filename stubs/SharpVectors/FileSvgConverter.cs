// Stand-in for SharpVectors.Converters.FileSvgConverter, the SVG to XAML renderer, which no
// registry serves.
using System;
using SharpVectors.Renderers.Wpf;

namespace SharpVectors.Converters
{
    /// <summary>
    /// Keeps its settings; converting an SVG file needs the SharpVectors renderer, so Convert
    /// says so by throwing NotSupportedException (the callers catch it and import nothing).
    /// </summary>
    public class FileSvgConverter
    {
        private readonly WpfDrawingSettings settings;

        public FileSvgConverter(WpfDrawingSettings settings)
        {
            this.settings = settings ?? new WpfDrawingSettings();
        }

        public bool UseFrameXamlWriter { get; set; }

        public bool Convert(string svgFileName, string xamlFileName)
        {
            throw new NotSupportedException("Converting SVG to XAML (" + svgFileName + ") needs the SharpVectors renderer, which this build does not have.");
        }
    }
}
