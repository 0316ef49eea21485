/*
 * Builds the list of AutoCAD object classes shown in the customization editor's object-type tree,
 * and wraps search hits for customization elements. CreateObjectTypeList clears the list and walks
 * the runtime class dictionary, finding each kept class's display name through a scratch database.
 * It then appends an external-reference entry, the non-entity types the property manager reports,
 * and any types the customization collection holds that were not found at run time. Entries
 * already in the customization collection take its class name, display name and subtypes.
 * ObjectHits pairs a tree node or command list entry with its property matches and builds the
 * property bag to show for that hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal.PropertyInspector;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Ordered list of UIObjectType entries, filled by CreateObjectTypeList and shared through the
    /// static UIObjectTypeTree property.
    /// </summary>
    public class EditObjectTypeCollectionTree : CollectionBase
    {
        static EditObjectTypeCollectionTree _UIObjectTypes;
        
        /// <summary>
        /// Creates the shared instance on first read and returns that same instance on every later
        /// read.
        /// </summary>
        public static EditObjectTypeCollectionTree UIObjectTypeTree
        {
            get
            {
                if (_UIObjectTypes == null) 
                {
                    _UIObjectTypes = new EditObjectTypeCollectionTree();
                }
                return _UIObjectTypes;
            }
        }
        
        internal EditObjectTypeCollectionTree() 
        {
            _UIObjectTypes = null;
        }

        /// <summary>
        /// Linear scan comparing class names with ordinal, case-sensitive equality;
        /// CreateObjectTypeList uses it so each class name is added at most once.
        /// </summary>
        public bool HasObjectType(string className)
        {
            foreach (UIObjectType t in List)
            {
                if (t.ClassName == className)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sorts the live list in place by display name, using NameSortHelper.
        /// </summary>
        public void SortByName()
        {
            IComparer myComparer = new NameSortHelper();
            InnerList.Sort(myComparer);
        }

        /// <summary>
        /// Adds one "AcDbExternalReference" entry, whose display name comes from a block reference
        /// converted to an xref in the given database. It falls back to the block reference class's
        /// DXF name. Nothing is added when neither gives a non-empty name or when the entry already
        /// exists.
        /// </summary>
        private void makeXref(Database db, ObjectTypeCollection objectTypes)
        {
            string sXref=null;
            Entity dynXref = null;
            string s = "";
            RXClass xrefClass = RXObject.GetClass(typeof(BlockReference));
            if (xrefClass!=null)
            {
                // Lets the class create a sample object in db; a non-null id means the sample
                // exists there and can be turned into an xref to read its display name.
                var xrefClassId = ObjectPropertyManagerProperties.GiveClassChanceToCreate(xrefClass, db, ref dynXref, s);
                if (!xrefClassId.IsNull)
                {
                    ObjectPropertyManagerProperties.ConvertBlkrefToXref(xrefClassId);
                    sXref = ObjectPropertyManagerProperties.GetDisplayName(xrefClassId);
                }
            }
            // Falls back only when the class was found; an empty or missing DXF name then ends the
            // method without adding anything.
            if (((sXref == null) || (string.Compare(sXref, "", StringComparison.Ordinal) == 0)) && (xrefClass!=null))
            {
                sXref = xrefClass.DxfName;
                if (((sXref == null) || (string.Compare(sXref, "", StringComparison.Ordinal) == 0)))
                    return;
            }
            const string adInsert = "AcDbExternalReference";
            if (HasObjectType(adInsert))
                return;
            UIObjectType type;
            // When the customization collection already has this class, its own class name and
            // display name are used with the extra 1 argument, as in the main loop.
            ObjectType objectType = objectTypes.FindWithName(adInsert);
            if (objectType == null)
            {
                type = new UIObjectType(adInsert, sXref);
            }
            else
            {
                type = new UIObjectType(objectType.ClassName, objectType.DisplayName, 1);
            }
            List.Add(type);
        }
        
        /// <summary>
        /// Rebuilds the whole list from scratch, so any earlier entries and their state are
        /// dropped. Entity classes are added first, then the xref entry, then non-entity types,
        /// then leftover types from objectTypes, each skipped if its class name is already present.
        /// </summary>
        public void CreateObjectTypeList(ObjectTypeCollection objectTypes)
        {
            List.Clear();
            UIObjectType uiObjectType;
            try
            {
                // A throwaway database gives created sample objects a place to live while their
                // display names are read; it and the transaction are disposed when the loop ends.
                using (Database scratchDatabase = new Database())
                {
                    using (Transaction transaction = scratchDatabase.TransactionManager.StartTransaction())
                    {
                        Autodesk.AutoCAD.Runtime.Dictionary classDictionary = SystemObjects.ClassDictionary;
                        int count1 = classDictionary.Count;
                        classDictionary.GetEnumerator();
                        // Visits dictionary positions 1 through Count, keeping only entries that
                        // are RXClass objects.
                        for (int num11 = 1; num11 < count1 + 1; num11++)
                        {
                            if (classDictionary.At(num11) is RXClass rxClass2)
                            {
                                RXClass rxClass3 = SystemObjects.ClassDictionary.At("AcDbPropertyFilterCustomizationPE") as RXClass;
                                // A class qualifies if it derives from Entity or carries the
                                // property-filter customization protocol extension.
                                if (
                                    rxClass2.IsDerivedFrom(RXObject.GetClass(typeof (Entity))) ||
                                    rxClass2.QueryX(rxClass3) != IntPtr.Zero)
                                {
                                    // Skips Vertex, several fixed sub-entity and helper class
                                    // names, and classes the property manager vetoes. The veto
                                    // flag is true when objectTypes is not the owner's rollover
                                    // tooltip collection.
                                    if ((rxClass2 != RXObject.GetClass(typeof (Vertex))) &&
                                        ((string.Compare(rxClass2.Name, "AcDbOleFrame", StringComparison.Ordinal) != 0) &&
                                         ((string.Compare(rxClass2.Name, "AcDbBlockBegin", StringComparison.Ordinal) != 0) && 
                                          (string.Compare(rxClass2.Name, "AcDbBlockEnd", StringComparison.Ordinal) != 0))) &&
                                        ((string.Compare(rxClass2.Name, "AcDbSequenceEnd", StringComparison.Ordinal) != 0) && 
                                         ((string.Compare(rxClass2.Name, "AcDb2dVertex", StringComparison.Ordinal) != 0) &&
                                          (string.Compare(rxClass2.Name, "AcDb3dPolylineVertex", StringComparison.Ordinal) !=
                                           0))) &&
                                        ((string.Compare(rxClass2.Name, "AcDbPolygonMeshVertex", StringComparison.Ordinal) !=
                                          0) &&
                                         ((string.Compare(rxClass2.Name, "AcDbPolyFaceMeshVertex",
                                              StringComparison.Ordinal) != 0) &&
                                          ((string.Compare(rxClass2.Name, "AcDbFaceRecord", StringComparison.Ordinal) != 0) &&
                                           (string.Compare(rxClass2.Name, "AcDbZombieEntity", StringComparison.Ordinal) !=
                                            0)))) &&
                                        !ObjectPropertyManagerProperties.ClassIsVetoed(rxClass2,
                                            !ReferenceEquals(((MenuGroupItemsCollection) objectTypes).Owner.RolloverTooltipObjectTypes,
                                                objectTypes)))
                                    {
                                        string displayName1 = null;
                                        Entity dynClass = null;
                                        string parentClass = "";
                                        // Display-name lookup goes in this order: an object the
                                        // class creates itself in the scratch database, an
                                        // in-memory object it hands back, and then a plain
                                        // instance from rxClass2.Create().
                                        ObjectId objectId = ObjectPropertyManagerProperties.GiveClassChanceToCreate(rxClass2,
                                            scratchDatabase, ref dynClass, parentClass);
                                        if (!objectId.IsNull)
                                        {
                                            displayName1 = ObjectPropertyManagerProperties.GetDisplayName(objectId);
                                        }
                                        else if (dynClass != null)
                                        {
                                            displayName1 = ObjectPropertyManagerProperties.GetDisplayName(dynClass);
                                        }
                                        else
                                        {
                                            // Both using blocks dispose the created instance; if
                                            // it is not an Entity, the class is skipped.
                                            using (
                                                RXObject rxObject = rxClass2.Create())
                                            {
                                                using (
                                                    Entity createdObject = rxObject as Entity)
                                                {
                                                    if (createdObject != null)
                                                    {
                                                        try
                                                        {
                                                            // Objects that cannot be read outside a database are
                                                            // appended to the scratch model space first; the
                                                            // rest give their display name directly.
                                                            if (!ObjectPropertyManagerPropertyUtility.ObjectSupportsNonDBResidency(createdObject))
                                                            {
                                                                BlockTable blockTable = (BlockTable)
                                                                    transaction.GetObject(
                                                                        scratchDatabase.BlockTableId,
                                                                        OpenMode.ForWrite,
                                                                        false);
                                                                BlockReference blockReference = createdObject as BlockReference;
                                                                if (blockReference != null)
                                                                {
                                                                    // A block reference needs a block table record to
                                                                    // point at, so an anonymous "*U" record is added to
                                                                    // the scratch database before the reference is
                                                                    // appended.
                                                                    BlockTableRecord blockTableRecord =
                                                                        new BlockTableRecord
                                                                        {
                                                                            Name = "*U"
                                                                        };
                                                                    blockTable.Add(blockTableRecord);
                                                                    transaction.AddNewlyCreatedDBObject(blockTableRecord, true);
                                                                    blockReference.BlockTableRecord = blockTableRecord.Id;
                                                                }
                                                                ObjectId id = ((BlockTableRecord)
                                                                    transaction.GetObject(
                                                                        blockTable[
                                                                            BlockTableRecord.ModelSpace],
                                                                        OpenMode.ForWrite)).AppendEntity(
                                                                        createdObject);
                                                                if (createdObject != null)
                                                                {
                                                                    // The entity is lowered to read mode while the name
                                                                    // is read by id, then raised back to write mode so
                                                                    // it can be erased from the scratch model space.
                                                                    createdObject.DowngradeOpen();
                                                                    displayName1 =
                                                                        ObjectPropertyManagerProperties.
                                                                            GetDisplayName(id);
                                                                    createdObject.UpgradeOpen();
                                                                    createdObject.Erase();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                displayName1 =
                                                                    ObjectPropertyManagerProperties.GetDisplayName
                                                                        (createdObject);
                                                            }
                                                        }
                                                        catch (System.Exception)
                                                        {
                                                            // Any failure while creating or naming the sample
                                                            // skips just this class and moves to the next
                                                            // dictionary entry.
                                                            continue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                        // Without a display name the DXF name is used; a class
                                        // with neither is left out of the list.
                                        if (displayName1 == null ||
                                            String.Compare(displayName1, "", StringComparison.Ordinal) == 0)
                                        {
                                            displayName1 = rxClass2.DxfName;
                                            if (displayName1 == null ||
                                                String.Compare(displayName1, "", StringComparison.Ordinal) == 0)
                                            {
                                                continue;
                                            }
                                        }
                                        if (HasObjectType(rxClass2.Name))
                                            continue;
                                        string name;
                                        // The proxy wrapper class is listed under the zombie
                                        // entity class name with the fixed display name
                                        // "ACAD_PROXY_ENTITY", so it matches that name in
                                        // objectTypes.
                                        if (
                                            String.Compare(rxClass2.Name, "AcDbProxyEntityWrapper", StringComparison.Ordinal) ==
                                            0)
                                        {
                                            name = "AcDbZombieEntity";
                                            displayName1 = "ACAD_PROXY_ENTITY";
                                        }
                                        else
                                        {
                                            name = rxClass2.Name;
                                        }
                                        // A match in the customization collection means the entry
                                        // is built from the stored type and its stored subtypes
                                        // are reconciled below.
                                        ObjectType objectType = objectTypes.FindWithName(name);
                                        if (objectType == null)
                                        {
                                            uiObjectType = new UIObjectType(name, displayName1);
                                        }
                                        else
                                        {
                                            uiObjectType = new UIObjectType(objectType.ClassName, objectType.DisplayName, 1);
                                        }
                                        // Loads the property-manager extension module when its
                                        // service is not registered, before asking for subtypes.
                                        if (!SystemObjects.ServiceDictionary.Contains("AdskAcOpmExt"))
                                        {
                                            SystemObjects.DynamicLinker.LoadModule("AcOpmExt.arx", false, false);
                                        }
                                        StringCollection displayNames = new StringCollection();
                                        StringCollection subtypeIdList = new StringCollection();
                                        // GetSubtypes fills two parallel collections; pairs are
                                        // read in step, and reading stops at the end of the
                                        // shorter one.
                                        if (ObjectPropertyManagerProperties.GetSubtypes(rxClass2, subtypeIdList, displayNames))
                                        {
                                            StringEnumerator enumerator1 = displayNames.GetEnumerator();
                                            StringEnumerator enumerator2 = subtypeIdList.GetEnumerator();
                                            while (enumerator1.MoveNext() && enumerator2.MoveNext())
                                            {
                                                string current1 = enumerator1.Current;
                                                string current2 = enumerator2.Current;
                                                bool flag = false;
                                                UIObjectSubType uiObjectSubType = null;
                                                if (objectType != null)
                                                {
                                                    // Matches stored subtypes by GUID with an ordinal
                                                    // compare. A match takes the current display name
                                                    // and is rebuilt with state 1, while a GUID with no
                                                    // stored match is added as enabled.
                                                    foreach (ObjectSubtype objectSubtype in objectType.SubtypeList)
                                                    {
                                                        if (string.Compare(objectSubtype.GUID, current2, StringComparison.Ordinal) ==
                                                            0)
                                                        {
                                                            flag = true;
                                                            objectSubtype.DisplayName = current1;
                                                            uiObjectSubType = new UIObjectSubType(uiObjectType,
                                                                objectSubtype.ClassName, objectSubtype.DisplayName,
                                                                objectSubtype.GUID)
                                                            {
                                                                state = 1
                                                            };
                                                            break;
                                                        }
                                                    }
                                                    if (!flag)
                                                    {
                                                        UIObjectSubType subType = new UIObjectSubType(uiObjectType, rxClass2.Name, current1,
                                                            current2)
                                                        {
                                                            isEnabled = true
                                                        };
                                                        uiObjectType.SubTypes.Add(subType);
                                                    }
                                                    else
                                                    {
                                                        // Removing before adding keeps a single copy of the
                                                        // matched subtype in SubTypes, now at the end.
                                                        uiObjectType.SubTypes.Remove(uiObjectSubType);
                                                        uiObjectType.SubTypes.Add(uiObjectSubType);
                                                    }
                                                }
                                                else
                                                {
                                                    // With no stored type, each subtype is added with
                                                    // its constructor defaults.
                                                    UIObjectSubType subType = new UIObjectSubType(uiObjectType, rxClass2.Name, current1,
                                                        current2);
                                                    uiObjectType.SubTypes.Add(subType);
                                                }
                                            }
                                        }
                                        List.Add(uiObjectType);
                                    }
                                }
                            }
                        }
                    }
                    // Runs inside the same using block so makeXref can still use the scratch
                    // database before it is disposed.
                    makeXref(scratchDatabase, objectTypes);
                }
            }
            catch (Runtime.Exception)
            {
            }
            // Keys are class names; only the first string of each value is used as the display
            // name.
            Dictionary<string, StringCollection> nonEntityObjectTypes = ObjectPropertyManagerProperties.
                GetNonEntityObjectTypes(ReferenceEquals(((MenuGroupItemsCollection) objectTypes).Owner.RolloverTooltipObjectTypes, objectTypes));
            if (nonEntityObjectTypes.Count > 0)
            {
                foreach (KeyValuePair<string, StringCollection> keyValuePair in nonEntityObjectTypes)
                {
                    string key = keyValuePair.Key;
                    StringEnumerator enumerator;
                    if (!(enumerator = keyValuePair.Value.GetEnumerator()).MoveNext())
                        break;
                    string current = enumerator.Current;
                    if (objectTypes.FindWithName(key) == null)
                    {
                        // As with entities, the extra 1 argument is passed only when objectTypes
                        // already contains the class.
                        uiObjectType = new UIObjectType(key, current);
                    }
                    else
                    {
                        uiObjectType = new UIObjectType(key, current, 1);
                    }
                    // Non-entity entries are flagged as such and enabled.
                    uiObjectType.IsEntityType = false;
                    uiObjectType.isEnabled = true;
                    List.Add(uiObjectType);
                }
            }
            // Types saved in the customization but not found at run time are still listed,
            // disabled and with state 1, along with their stored subtypes also disabled.
            // "AcDbEntity" is never added this way.
            foreach (ObjectType objectType in (CollectionBase) objectTypes)
            {
                if (!HasObjectType(objectType.ClassName) &&
                    (string.Compare(objectType.ClassName, "AcDbEntity", StringComparison.Ordinal) != 0))
                {
                    UIObjectType uiObjectType1 = new UIObjectType(objectType.ClassName, objectType.DisplayName)
                    {
                        isEnabled = false,
                        state = 1
                    };
                    foreach (ObjectSubtype objectSubtype in objectType.SubtypeList)
                    {
                        UIObjectSubType uiObjectSubType = new UIObjectSubType(uiObjectType1, objectSubtype.ClassName,
                            objectSubtype.DisplayName, objectSubtype.GUID)
                        {
                            isEnabled = false
                        };
                        uiObjectType1.SubTypes.Add(uiObjectSubType);
                    }
                    List.Add(uiObjectType1);
                }
            }
        }
        
        /// <summary>
        /// Returns the underlying ArrayList itself, so edits made through it change this collection
        /// directly and bypass CollectionBase's On* hooks.
        /// </summary>
        public ArrayList ObjectTypeList
        {
            get
            {
                return InnerList;
            }
        }

        /// <summary>
        /// Returns the first entry whose class name matches ordinally, or null when none does.
        /// </summary>
        public UIObjectType GetObjectType(string className)
        {
            foreach (UIObjectType t in List)
            {
                if (t.ClassName == className)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Orders entries by display name with an ordinal compare, so "Zebra" sorts before "apple";
        /// if either name is null the pair counts as equal.
        /// </summary>
        private class NameSortHelper : IComparer
        {
            public int Compare(Object x, Object y)
            {
                UIObjectType tx = (UIObjectType) x;
                UIObjectType ty = (UIObjectType) y;
                if ((tx.DisplayName != null) && (ty.DisplayName != null))
                    return string.Compare(tx.DisplayName, ty.DisplayName, StringComparison.Ordinal);
                return 0;
            }
        }
    }

    /// <summary>
    /// One search hit: the object that matched (a tree node or a command list entry) and its
    /// property matches, or null for a command hit with no property detail.
    /// </summary>
    public class ObjectHits
    {
        object m_obj;
        ArrayList m_propertyHits;
        public ObjectHits(object obj, ArrayList propertyHits)
        {
            m_obj = obj;
            m_propertyHits = propertyHits;
        }

        public MenuMacro Reference
        {
            get
            {
                // Only objects implementing IReference have a macro reference; anything else
                // yields null.
                if (m_obj is IReference)
                    return ((IReference)m_obj).MenuMacroReference;
                else
                    return null;
            }
        }
        public bool isTreeNode
        {
            get
            {
                // Tests for any WinForms TreeNode, while TreeNode below casts to CUITreeNode and
                // returns null for other node types.
                return m_obj is System.Windows.Forms.TreeNode;
            }
        }
        public CUITreeNode TreeNode
        {
            get
            {
                return m_obj as CUITreeNode;
            }
        }
        public CommandListEntry CommandListEntry
        {
            get
            {
                return m_obj as CommandListEntry;
            }
        }
        public ArrayList PropertyHits
        {
            get
            {
                return m_propertyHits;
            }
        }
        /// <summary>
        /// A null property list marks a hit on the command itself rather than on its properties.
        /// </summary>
        public bool IsDummyCommandHit
        {
            get
            {
                return m_propertyHits == null;
            }
        }
        /// <summary>
        /// propertyHits holds pairs, a spec followed by its list of hits, so six items mean three
        /// specs.
        /// </summary>
        public int nPropertySpecs
        {
            get
            {
                return (IsDummyCommandHit) ? 0 : m_propertyHits.Count / 2;
            }
        }
        /// <summary>
        /// Sums the hit lists at odd indexes; with items [s0, [a,b], s1, [c]] this gives 2 + 1 = 3.
        /// A dummy command hit counts as one hit.
        /// </summary>
        public int nHits
        {
            get
            {
                if (IsDummyCommandHit)
                    return 1;
                int result = 0;
                int n = nPropertySpecs;
                for (int i = 0; i < n; i++)
                {
                    // Item 2i+1 is expected to be the ArrayList of hits for spec i.
                    ArrayList hits = m_propertyHits[i + i + 1] as ArrayList;
                    result += hits.Count;
                }
                return result;
            }
        }

        /// <summary>
        /// Builds a new bag on every read and returns null for dummy command hits. Tree nodes fill
        /// it from the node's Tag element and CUI file; command entries fill it from the macro
        /// found by uid in the entry's customization section.
        /// </summary>
        public PropertyBag PropertyBag
        {
            get
            {
                PropertyBag properties = null;
                if (!IsDummyCommandHit)
                {
                    if (isTreeNode)
                    {
                        CUITreeNode node = TreeNode;
                        CustomizationElement element = node.Tag as CustomizationElement;
                        properties = new PropertyBagWithObjects(node.CUIFile);
                        element.FillPropertyBag(properties);
                    }
                    else
                    {
                        CommandListEntry entry = CommandListEntry;
                        string uid = entry.Uid;
                        CustomizationSection cui = entry.Cui;
                        MenuMacro macro = cui.getMenuMacro(uid);
                        properties = new PropertyBagWithObjects(cui);
                        macro.FillPropertyBag(properties);
                    }
                }
                return properties;
            }
        }
    }

}
