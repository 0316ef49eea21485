/*
 * Manages the quick-property settings of AutoCAD object types. One path walks the AcDbEntity
 * type's properties recursively to collect those that are switched on, then switches on each
 * property of a given type that has the same name and category id. The other path sorts a type
 * collection by display name. It then reorders each type's subtypes into the GUID order that its
 * registered runtime class reports. Types with no registered class, or whose subtype query fails,
 * keep their subtype order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections;
using System.Collections.Specialized;

using Autodesk.AutoCAD.Internal.PropertyInspector;
using Autodesk.AutoCAD.Internal.CustomProperty;
using Autodesk.Windows;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Customization
{
    public class CustomizeUtils
    {
        public CustomizeUtils(){}

        /// <summary>
        /// Depth-first walk that appends every ObjectProperty in state ValueOn to the caller's
        /// list. Categories are descended into but are never added themselves, and a category whose
        /// PropertyList is null is skipped.
        /// </summary>
        private void GetPropertiesThatAreOn(PropertyCollection props, ArrayList propertyThatAreSetList)
        {
            foreach (ObjectPropertyBase c in props)
            {
                if (c is ObjectProperty)
                {
                    if (c.state == StateValues.ValueOn)
                    {
                        propertyThatAreSetList.Add(c);
                    }
                }
                else if (c is ObjectPropertyCategory )
                {
                    ObjectPropertyCategory cat = c as ObjectPropertyCategory ;
                    if (cat.PropertyList != null)
                    {
                        GetPropertiesThatAreOn(cat.PropertyList, propertyThatAreSetList);
                    }
                }

            }

        }
        public Boolean  InitializeObjectTypeToGeneralSettings(ObjectType ot, ObjectTypeCollection otc)
        {
            Boolean ret = false;
            if (ot != null)
            {
                
                // The AcDbEntity entry serves as the template of general settings; if it or its
                // property collection is missing, nothing on ot is changed.
                ObjectType baseClass = otc.FindWithName ( "AcDbEntity" );
                if (baseClass != null)
                {
                    if (baseClass.PropCollection != null)
                    {
                        ArrayList propertyThatAreSetList = new ArrayList ();
                        GetPropertiesThatAreOn (baseClass.PropCollection, propertyThatAreSetList);

                        int count = propertyThatAreSetList.Count;
                        for (int i = 0 ; i < count; i++)
                        {
                          ObjectProperty op = propertyThatAreSetList[i] as ObjectProperty;
                            if (op != null)
                            {
                                PropertyCollection objectTypePropCollction = ot.PropCollection;
                                // Only properties that sit directly under a category are carried
                                // over, because the category id is half of the lookup key; a
                                // property with no category parent is passed by.
                                ObjectPropertyCategory opc = op.Parent as ObjectPropertyCategory;
                                if (opc != null)
                                {
                                    int categoryId = opc.categoryId;
                                    
                                    // A property missing from ot under the same name and category
                                    // id is left alone. Only existing matches are switched on, and
                                    // nothing is ever switched off.
                                    ObjectPropertyBase objectTypePropBase = objectTypePropCollction.FindWithNameAndCatid (op.Name, categoryId);

                                    if (objectTypePropBase != null)
                                    {
                                        objectTypePropBase.state = StateValues.ValueOn;
                                    }
                                }
                            }
                                
                           }
                        }
                    }
                

            }

            return ret;
        }

        public void SortByDisplayName(ObjectTypeCollection otc)
        {
            otc.SortByDisplayName();
            SortSubTypesByDefinedOrder(otc);
        }
        private  void SortSubTypesByDefinedOrder(ObjectTypeCollection otc)
        {
            for (int i = 0; i < otc.Count; i++)
            {
                ObjectType objType = otc[i];
                // A type with zero or one subtype needs no ordering, so the class lookup is
                // skipped for it.
                int count = objType.SubtypeList.Count;

                if (count > 1)
                {
                    RXClass my_class = SystemObjects.ClassDictionary.At(objType.ClassName) as RXClass;

                    if (my_class == null)
                        continue;

                    //Get the Subtypes
                    StringCollection subTypeName = new StringCollection();
                    StringCollection subTypeValue = new StringCollection();
                    // subTypeValue receives the subtype GUIDs in the class's defined order, and
                    // the index of a GUID in it is the sort key.
                    if (ObjectPropertyManagerProperties.GetSubtypes(my_class, subTypeValue, subTypeName) == false)
                        continue;

                    // Bubble sort over adjacent pairs, with the range shrinking by one each pass.
                    // Example: with defined order A,B,C and list C,A,B, the first pass moves C
                    // past A and then past B, giving A,B,C, and the second pass swaps nothing. A
                    // GUID absent from subTypeValue has IndexOf -1, so such subtypes move ahead of
                    // all known ones.
                    for (; count > 1; count--)
                    {
                        for (int j = 0; j < count; j++)
                        {
                            if ( (j + 1) <  count)
                            {
                                ObjectSubtype subType1 = objType.SubtypeList[j];
                                ObjectSubtype subType2 = objType.SubtypeList[j + 1];
                                
                                if (subType1 != null && subType2 != null && subType1.GUID != null && subType2.GUID != null
                                    && subTypeValue.IndexOf(subType1.GUID) > subTypeValue.IndexOf(subType2.GUID))
                                {
                                    // Reversing a range of two swaps the adjacent pair in place.
                                    objType.SubtypeList.Reverse(j, 2);
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
