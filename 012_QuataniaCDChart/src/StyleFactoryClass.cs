using System.Text;
using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDChart 
{
    /// <summary>
    /// Factory for classes implementing <see cref="IStyle"/> interface.
    /// </summary>
    public class StyleFactoryClass
    {
        /// <summary>
        /// Creates a class <see cref="StyleFactoryClass"/>.
        /// </summary>
        public static StyleFactoryClass GetFactory()
        {
            // Every call returns a new factory instance.
            return new StyleFactoryClass();
        }

        /// <summary>
        /// Gets an <see cref="IStyle"/> styling using default parameters.
        /// </summary>
        public IStyle GetStyle()
        {
            return new Style();
        }

        /// <summary>
        /// Gets an <see cref="IStyle"/> from a style file.
        /// </summary>
        public IStyle GetStyle(GraphViewType styleType, string pathFileStyle)
        {
            return new Style(styleType, pathFileStyle);
        }

        /// <summary>
        /// Gets an <see cref="IStyle"/> from a style file.
        /// </summary>
        public IStyle GetStyle(GraphViewType styleType, StringBuilder pathFileStyle)
        {
            // Same as the string overload, but the style file path arrives in a StringBuilder.
            return new Style(styleType, pathFileStyle);
        }
    }
}
