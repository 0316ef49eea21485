using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/*
 * This model highlights status of AutoCAD menu item. Some of them are changed but outside of CUI 
 *   update feature to support extra info.
 */
namespace Autodesk.AutoCAD.AcSeamless
{
    [Serializable]

    public class HighlightItem
    {
        /// <summary>
        /// Item is defined in CUI file and changes are identified by internal comparison.
        /// </summary>
        [XmlAttribute]
        public bool IsDefinedInCUI { get; set; }
        /// <summary>
        /// Id in CUI file
        /// </summary>
        public string ElementID { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Macro Id in CUI file
        /// </summary>
        public string MenuMacroID { get; set; }
        /// <summary>
        /// CUI item Id of the associated help catalog.
        /// </summary>
        public string HelpID { get; set; }
        public int UpdateVersion { get; set; }
        /// <summary>
        /// TypeName in CUI file
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Written as an attribute named ItemType rather than a child element, matching
        /// IsDefinedInCUI.
        /// </summary>
        [XmlAttribute("ItemType")]
        public string ItemType { get; set; }
        /// <summary>
        /// Comma seperated CUI dialog id, which is the first parameter of _$dialog macro, e.g. "Dialog.Plot".
        /// </summary>
        [XmlElement("DialogId")]
        public string DialogId { get; set; }


        /// <summary>
        /// Why this item is chagned. Each change category is seperated by ";". Each category begins with category name and ":",
        /// then each different infomation begins with "*" and seperated by "\t" 
        /// , XX can be "Overrides", "Inherit", "Strings" or "Macros". 
        /// e.g. "Overrides:*Changed;*Layout changed from: Main to Top;Strings:*HELPSTRING changed from: aaa to bbb;Macros:*changed from XYZ.ZYX";
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// Item position in parent node.
        /// </summary>
        public string Position { get; set; }

    }

    [Serializable]
    public class HighlightList
    {
        public List<HighlightItem> Items { get; set; }

        public static HighlightList LoadXML(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    using (var file = File.OpenRead(filePath))
                    {
                        var ser = new XmlSerializer(typeof(HighlightList));
                        // The "as" cast yields null rather than throwing if the root does not
                        // deserialize to a HighlightList.
                        return ser.Deserialize(file) as HighlightList;
                    }
                }

            }
            catch
            {
            }
            // Any failure to open or deserialize is swallowed, so null here means either the file
            // is absent or it could not be read as a HighlightList; callers cannot tell the two
            // apart.
            return null;
        }

        public static HighlightList LoadXMLList(List<string> filePaths)
        {
            try
            {
                var highlightLists = new HighlightList { Items = new List<HighlightItem>() };

                // Items are appended in the order of filePaths with no merging, so an item present
                // in several files appears once per file.
                foreach (var filePath in filePaths)
                {
                    if (File.Exists(filePath))
                    {
                        var highlightList = LoadXML(filePath);
                        // A file whose list has no Items element deserializes with a null Items,
                        // so it is skipped rather than failing AddRange.
                        if (highlightList != null && highlightList.Items != null)
                        {
                            highlightLists.Items.AddRange(highlightList.Items);
                        }
                    }
                }

                return highlightLists;
            }
            catch
            {
            }
            // Reached only if something outside LoadXML throws, such as a null filePaths; missing
            // or unreadable files just add nothing.
            return null;
        }

        public void WriteXML(string filePath)
        {
            WriteXML(filePath, this);
        }

        public static void WriteXML(string filePath, HighlightList dataList)
        {
            // The list is serialized into memory first, so a serialization failure leaves any
            // existing file untouched; failures are passed on to the caller.
            using (var buffer = new MemoryStream())
            {
                var ser = new XmlSerializer(typeof(HighlightList));
                ser.Serialize(buffer, dataList);
                File.WriteAllBytes(filePath, buffer.ToArray());
            }
        }

    }
}
