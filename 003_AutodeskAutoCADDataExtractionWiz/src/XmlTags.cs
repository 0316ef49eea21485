/*
 * Declares string constants for XML element and attribute names and for two report names; neither
 * class holds state or methods.
 */
namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>
	/// XML element and attribute names.
	/// </summary>
	public class XmlTags
	{
		public const string Columns = "Columns";
		public const string Column = "Column";
		public const string Name = "name";
		public const string Width = "width";
	}
	public class ReportNames
	{
		public const string ObjectInstances="ObjectInstances";
		public const string ObjectCounts = "ObjectCounts";
	}
}
