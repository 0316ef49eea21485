/*
 * Holds one string constant per palette, each a GUID written in braces. The class has no access
 * modifier, so it is visible only inside this assembly.
 */
using System.Xml.Serialization;


using T = Autodesk.AutoCAD.Customization;



namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// holder for GUID for all Palettes
    /// </summary>
    class ClassNames
    {
        /// <summary>
        /// As const strings, these values can be used as switch case labels; nothing in this class
        /// parses them into Guid values.
        /// </summary>
        public const string kCommandLine =      "{D5CF410D-3E11-4D0C-AE69-A75C9B788C47}";
        public const string kProperties =       "{6D32A2D9-832E-11D2-A83C-0060B0872C0B}";
        public const string kDesignCenter =     "{B371F8AA-7FF7-11D2-BA58-0060B0B5E151}";
		public const string kSheetSet =			"{BEBBB318-2898-4C03-ADA2-360DC6B7AA69}";
        public const string kDbConnect =        "{B6BCB9F4-84B2-11D2-A127-0060B0CE2DA0}";
        public const string kToolPalettes =     "{B17B40A6-2761-4BCC-BC48-2B8A465AA5EB}";
        public const string kInfoPalette =      "{941D0ACA-4F95-45E6-AA36-EEA7773D4924}";
        public const string kMarkupSet =		"{9403002C-2B99-4281-B9DD-F708E0858542}";
        public const string kQuickCalc =        "{ACA19CF8-C061-4301-8E75-49DACFF072AD}";
    } ;
}
