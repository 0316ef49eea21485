/*
 * Builds the object type list for quick properties or rollover tooltips from the types parsed out
 * of a CUI file. Non-entity types take their display name and property list from per-class name
 * and GUID strings. Entity types get their display name by creating a sample entity of their
 * registered runtime class in a throwaway database, falling back to the DXF name. Subtypes
 * reported by the class are renamed and moved into the reported order. Lookups search the built
 * list by exact class name, and a merge appends types not yet present.
 */
using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal.Customization;
using Autodesk.AutoCAD.Internal.PropertyInspector;

using Process = System.Diagnostics.Process;
using RXClass = Autodesk.AutoCAD.Runtime.RXClass;
using RXObject = Autodesk.AutoCAD.Runtime.RXObject;
using Windows_Shapes = System.Windows.Shapes;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Every entry is expected to be an ObjectType, because the lookups cast each one while
    /// iterating.
    /// </summary>
    public class ObjectTypeCollectionTree : System.Collections.CollectionBase
    {
        internal ObjectTypeCollectionTree() { }

        //Checks whether an object type or subtype whose classname=className exists in this collection tree
        public bool HasObjectType(string className)
        {
            // Compares class names with string ==, which is ordinal and case-sensitive, and looks
            // only at entries held in this list.
            foreach (ObjectType x in this.List)
            {
                if (x.ClassName == className) return true;
            }
            return false;
        }

        //GetObjectType function
        public ObjectType GetObjectType(string className)
        {
            // Returns the first entry whose class name matches exactly, or null when none does;
            // with duplicates the earlier entry wins.
            foreach (ObjectType x in this.List)
            {
                if (x.ClassName == className)
                {
                    return x;
                }
            }

            return null;
        }

        // Adds Object Types from CUI to the Quick Properties
        public void AddObjectTypesParsedFromCUIFile(ObjectTypeCollection objectTypes)
        {
            Autodesk.AutoCAD.Runtime.Dictionary classdict = SystemObjects.ClassDictionary;
            // The list is rebuilt from scratch on each call, so earlier entries, including ones
            // merged by updateFromCUIDocument, are dropped.
            List.Clear();
            // This is a reference comparison: the collection counts as the rollover set only when
            // it is the very object its owner holds as RolloverTooltipObjectTypes. That choice
            // selects which non-entity classes come back.
            bool isRollover = ((MenuGroupItemsCollection)objectTypes).Owner.RolloverTooltipObjectTypes == objectTypes;

            Dictionary<string, StringCollection> NonEntityPropAccessor = null;
            // Maps a class name to a string list laid out as the display name first, then property
            // name and GUID pairs. If the map is null or empty, no non-entity type is added.
            NonEntityPropAccessor = ObjectPropertyManagerProperties.GetNonEntityObjectTypes(isRollover);

            // An AutoCAD runtime exception anywhere in the loop ends the load silently, and
            // entries added before it stay in the list.
            try
            {
                // The temporary database and transaction exist only to host sample entities for
                // display-name lookup. The transaction is never committed, and both are disposed
                // when the loop ends.
                using (Autodesk.AutoCAD.DatabaseServices.Database db = new Database())
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectType objType in objectTypes)
                        {
                            if (objType.IsEntityType == false)
                            {

                                if (NonEntityPropAccessor != null && NonEntityPropAccessor.Count > 0)
                                {
                                    foreach (KeyValuePair<string, StringCollection> NonEntities in NonEntityPropAccessor)
                                    {
                                        string str;
                                        str = NonEntities.Key;
                                        String className1 = (String)str;
                                        // Matches the map key to this type ordinally. After a
                                        // match the inner loop breaks, so only one key is used per
                                        // type.
                                        if (String.Compare(className1, objType.ClassName, StringComparison.Ordinal) == 0)
                                        {
                                            StringEnumerator My_Enum = NonEntities.Value.GetEnumerator();
                                            // An empty string list adds nothing for this type, not
                                            // even the type itself.
                                            if (My_Enum.MoveNext())
                                            {
                                                String displayName = (String)My_Enum.Current;
                                                // The type is fetched again by class name from the
                                                // same collection, so the entry updated and added is
                                                // the first one with that name.
                                                ObjectType my_objType = objectTypes.FindWithName(className1);
                                                if (my_objType != null)
                                                {
                                                    my_objType.DisplayName = displayName;
                                                    my_objType.IsEntityType = false;
                                                    // The remaining strings are read two at a time as
                                                    // name then GUID. Example: D, P1, G1, P2, G2, P3
                                                    // gives display name D and properties P1 with G1 and
                                                    // P2 with G2; the lone P3 has no GUID and is dropped
                                                    // by the break.
                                                    while (My_Enum.MoveNext())
                                                    {
                                                        String propName = (String)My_Enum.Current;
                                                        if (My_Enum.MoveNext() == false)
                                                            break;
                                                        String guidName = (String)My_Enum.Current;
                                                        Boolean bwithfollowing = false;

                                                        // An existing property with the same GUID is
                                                        // removed, and its replacement starts in state
                                                        // ValueOn, so a property already present stays on
                                                        // while a new one keeps its default state.
                                                        ObjectPropertyBase oldProp = my_objType.PropCollection.FindWithGUID(guidName);
                                                        if (oldProp != null)
                                                        {
                                                            my_objType.PropCollection.Remove(oldProp);
                                                            bwithfollowing = true;
                                                        }

                                                        ObjectProperty my_prop = new ObjectProperty(my_objType, propName);
                                                        my_prop.guid = guidName;
                                                        my_prop.compareByGuid = true;
                                                        if (bwithfollowing)
                                                            my_prop.state = StateValues.ValueOn;
                                                        my_objType.PropCollection.Add(my_prop);
                                                    }
                                                    if (my_objType.PropCollection != null)
                                                    {
                                                        List.Add(my_objType);
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                            else //entity type object
                            {

                                // The AcDbEntity base type stays in the list but is marked
                                // invisible.
                                if (objType.ClassName != null && String.Compare(objType.ClassName, "AcDbEntity", StringComparison.Ordinal) == 0)
                                    objType.IsVisible = false;

                                RXClass my_class;
                                // Two class names are looked up under a substitute:
                                // AcDbZombieEntity uses AcDbProxyEntityWrapper and
                                // AcDbExternalReference uses AcDbBlockReference. Every other type
                                // uses its own class name.
                                if (String.Compare(objType.ClassName, "AcDbZombieEntity", StringComparison.Ordinal) == 0)
                                {
                                    my_class = classdict.At("AcDbProxyEntityWrapper") as RXClass;
                                }
                                else if (String.Compare(objType.ClassName, "AcDbExternalReference", StringComparison.Ordinal) == 0)
                                {
                                    my_class = classdict.At("AcDbBlockReference") as RXClass;
                                }
                                else
                                {
                                    my_class = classdict.At(objType.ClassName) as RXClass;
                                }

                                // A class that is not registered stays in the tree, disabled and
                                // forced On. Each subtype is disabled with it.
                                if (my_class == null)
                                {
                                    objType.isEnabled = false;
                                    objType.state = StateValues.ValueOn;

                                    int iWithSubtypes = objType.SubtypeList.Count;
                                    // Each subtype is cast to ObjectType to set its flag, so
                                    // subtypes must also be ObjectType instances.
                                    foreach (ObjectSubtype sub in objType.SubtypeList)
                                        ((ObjectType)sub).isEnabled = false;
                                    List.Add(objType);

                                    continue;
                                }

                                //We need to create an entity to get the right display name for this entity type
                                String displayName1 = null;
                                String layer = "";
                                Entity e = null;
                                // First, the class gets a chance to create its own sample. A
                                // non-null id means the sample is in db; otherwise e may hold an
                                // entity outside the database, and if neither holds, a default
                                // instance is created below.
                                ObjectId id = ObjectPropertyManagerProperties.GiveClassChanceToCreate(my_class, db, ref e, layer);
                                if (!id.IsNull)
                                {
                                    if (String.Compare(objType.ClassName, "AcDbExternalReference", StringComparison.Ordinal) == 0)
                                    {
                                        // Since we add the Object to the BlockTable so that we can access the 
                                        // Display Name property, it gets detected as Xref i.e. a part of one more
                                        // drawing so we cannot add dependent class properties like PropertyBox2 etc.
                                        // We therefore convert it to a block here. Note that this Xref is a dummy entity
                                        // and is not added to the block table
                                        ObjectPropertyManagerProperties.ConvertBlkrefToXref(id);
                                    }
                                    displayName1 = ObjectPropertyManagerProperties.GetDisplayName(id);
                                }
                                else if (e != null)
                                {
                                    displayName1 = ObjectPropertyManagerProperties.GetDisplayName(e);
                                }
                                else
                                {
                                    // As a fallback, a default instance is created from the
                                    // runtime class and disposed by the using blocks once its name
                                    // is read.
                                    using (RXObject obj1 = my_class.Create())
                                    {
                                        using (Autodesk.AutoCAD.DatabaseServices.Entity e1 = obj1 as Autodesk.AutoCAD.DatabaseServices.Entity)
                                        {
                                            if (e1 != null)
                                            {
                                                // Entities that cannot report their name outside a
                                                // database are appended to model space of the
                                                // temporary database first; the others are asked
                                                // directly.
                                                if (!ObjectPropertyManagerPropertyUtility.ObjectSupportsNonDBResidency(e1))
                                                {
                                                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                                                    //If e1 is a BlockReference(not a Xref)
                                                    //Create a dummy block record for the sole purpose of adding
                                                    //this entity into the block table record (to enable display 
                                                    //name calculation)
                                                    BlockReference block1 = e1 as BlockReference;
                                                    if (block1 != null)
                                                    {
                                                        // The dummy record gives the block reference a valid
                                                        // block table record to point at before it is
                                                        // appended.
                                                        BlockTableRecord dummybtr = new BlockTableRecord();
                                                        dummybtr.Name = "*U";
                                                        bt.Add(dummybtr);
                                                        tr.AddNewlyCreatedDBObject(dummybtr, true);
                                                        block1.BlockTableRecord = dummybtr.Id;
                                                    }

                                                    // The returned id is what GetDisplayName uses to
                                                    // read the appended entity's name.
                                                    ObjectId id1 = ((BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)).AppendEntity(e1);

                                                    if (e1 != null)
                                                    {
                                                        // The entity is downgraded to read while its name is
                                                        // read, then upgraded again so that Erase, which
                                                        // needs write access, can run.
                                                        e1.DowngradeOpen();
                                                        if (String.Compare(my_class.Name, "AcDbProxyEntityWrapper", StringComparison.Ordinal) != 0)
                                                        {
                                                            displayName1 = ObjectPropertyManagerProperties.GetDisplayName(id1);
                                                        }
                                                        else
                                                        {
                                                            displayName1 = "ACAD_PROXY_ENTITY";
                                                        }
                                                        e1.UpgradeOpen();
                                                        e1.Erase();
                                                    }
                                                }
                                                else
                                                {
                                                    displayName1 = ObjectPropertyManagerProperties.GetDisplayName(e1);
                                                }
                                            }
                                            else
                                            {
                                                // A class whose instance is not an Entity is skipped
                                                // entirely and never added. The continue leaves both
                                                // using blocks, so the instance is still disposed.
                                                continue;
                                            }
                                        }
                                    }
                                }
                                // An empty or missing display name falls back to the class's DXF
                                // name; if that is empty too, the type is left out of the list.
                                if (displayName1 == null || string.Compare(displayName1, "", StringComparison.Ordinal) == 0)
                                {
                                    //assign the class name as the display
                                    displayName1 = my_class.DxfName;

                                    if (displayName1 == null || string.Compare(displayName1, "", StringComparison.Ordinal) == 0)
                                        continue;
                                }

                                // As in the non-entity path, the entry renamed and added is found
                                // by class name in the source collection.
                                ObjectType my_objType1 = objectTypes.FindWithName(objType.ClassName);
                                if (my_objType1 != null)
                                {
                                    my_objType1.DisplayName = displayName1;

                                    // The AcOpmExt module is loaded on demand when its service is
                                    // not yet registered, before subtypes are queried.
                                    if (!SystemObjects.ServiceDictionary.Contains("AdskAcOpmExt"))
                                        SystemObjects.DynamicLinker.LoadModule("AcOpmExt.arx", false, false);
                                    StringCollection innerValues = new StringCollection();
                                    StringCollection outerValues = new StringCollection();

                                    //Update the display names of the subtypes and keep them in the defined order
                                    if (ObjectPropertyManagerProperties.GetSubtypes(my_class, outerValues, innerValues))
                                    {
                                        // innerValues holds the subtype names and outerValues
                                        // their GUIDs in the class's defined order. The two are
                                        // walked in step, and the walk stops at the shorter list.
                                        StringEnumerator nameEnum = innerValues.GetEnumerator();
                                        StringEnumerator valueEnum = outerValues.GetEnumerator();
                                        while (nameEnum.MoveNext() && valueEnum.MoveNext())
                                        {
                                            String subTypeName = nameEnum.Current;
                                            String subTypeGuid = valueEnum.Current;
                                            Boolean bFound = false;
                                            ObjectSubtype foundSubtype = null;
                                            foreach (ObjectSubtype subtype in my_objType1.SubtypeList)
                                            {
                                                if (String.Compare(subtype.GUID, subTypeGuid, StringComparison.Ordinal) == 0)
                                                {
                                                    bFound = true;
                                                    ((ObjectType)subtype).DisplayName = subTypeName;
                                                    foundSubtype = subtype;
                                                    break;
                                                }
                                            }
                                            // Each matched subtype is moved to the end, so after
                                            // the walk the matched subtypes follow the defined
                                            // order behind any unmatched ones. Example: with list
                                            // S3, S1, X and defined order S1, S2, S3, moving S1
                                            // gives S3, X, S1; S2 has no match; moving S3 gives X,
                                            // S1, S3.
                                            if (bFound)
                                            {
                                                my_objType1.SubtypeList.Remove(foundSubtype);
                                                my_objType1.SubtypeList.Add(foundSubtype);
                                                foundSubtype.ParentObjectType = my_objType1;
                                            }
                                        }
                                    }
                                    // An entity type is added even when it has no subtypes or the
                                    // subtype query fails.
                                    List.Add(my_objType1);
                                }
                            }
                        }
                    }
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
            }
        }
        public void updateFromCUIDocument(ObjectTypeCollection list)
        {
            // Appends the types from list that this collection does not already contain, in their
            // order; existing entries are neither removed nor reordered.
            foreach (ObjectType objType in list)
            {
                if (!(List.Contains(objType)))
                    List.Add(objType);
            }
        }
        // Calls internal this.InnerList
        public ArrayList ObjectTypeList { get { return this.InnerList; } }
    }
}
