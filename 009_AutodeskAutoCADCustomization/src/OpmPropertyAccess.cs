/*
 * Copies the categories and properties reported for an object into an object type's customization
 * tree. ListProps walks the collected vector recursively. For each category that VisibleProperties
 * finds to hold a visible property anywhere below it, ListProps creates or reuses a property
 * category and recurses into it. A static flag on CustomizationSection is held true during the
 * walk and set back to its prior value afterward.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections.Specialized;

using Autodesk.AutoCAD.Internal.PropertyInspector;
using Autodesk.AutoCAD.Internal.CustomProperty;

using Autodesk.Windows;

namespace Autodesk.AutoCAD.Customization
{
    public class OpmPropertyAccess
    {
        public OpmPropertyAccess(){}

#region "Code Reused from OPM"

        /// <summary>
        /// Returns true on the first property, at any depth, that is visible and has a non-empty
        /// name; a null or empty vector gives false.
        /// </summary>
        private static Boolean VisibleProperties(CollectionVector cv, CustomizationElement parent)
        {
            if (cv == null)
                return false;

            for (int i = 0, max = cv.Count(); i < max; i++)
            {
                CollectableObject co = cv.Item(i);
                // The type tests use exact GetType equality, so items of a derived type match
                // neither branch and are ignored.
                if (co.GetType() == typeof(PropertyCollectable))
                {
                    PropertyCollectable pc = (PropertyCollectable)co;

                    //Skip the row and column style properties of tables, minsert blocks and xrefs
                    ObjectType objType_ = parent as ObjectType;
                    // The owning object type comes from parent directly or, when parent is a
                    // property or category, from its objectType.
                    if (objType_ == null)
                    {
                        ObjectPropertyBase objPropBase_ = parent as ObjectPropertyBase;
                        if (objPropBase_ != null)
                        {
                            objType_ = objPropBase_.objectType;
                        }
                    }

                    if (objType_ != null)
                    {
                        if (String.Compare(objType_.ClassName, "AcDbTable", StringComparison.Ordinal) == 0
                            || String.Compare(objType_.ClassName, "AcDbMInsertBlock", StringComparison.Ordinal) == 0
                            || String.Compare(objType_.ClassName, "AcDbExternalReference", StringComparison.Ordinal) == 0)
                        {
                            StringCollection name_ = new StringCollection();
                            if (ObjectPropertyManagerProperties.IsDynamicProperty(pc, name_))
                            {
                                // Two fixed dynamic-property ids are filtered out. The second is
                                // skipped for all three classes, and the first only for tables and
                                // xrefs, since the AcDbMInsertBlock test excludes it. A skipped
                                // property does not count toward visibility, but the search goes
                                // on with the next item.
                                if (name_[0] != null &&
                                    ((string.Compare(objType_.ClassName, "AcDbMInsertBlock", StringComparison.Ordinal) != 0 &&
                                      string.Compare(name_[0], "{0A7F463D-88F1-48EC-A27B-32740FAE3B3D}", StringComparison.Ordinal) == 0)
                                      || string.Compare(name_[0], "{98AE4556-95E9-406B-A0A4-0233683F68C3}", StringComparison.Ordinal) == 0))
                                    continue;
                            }
                        }
                    }

                    
                    if (pc.Visible != 0 && string.Compare(pc.Name, "", StringComparison.Ordinal) != 0)
                        return true;
                }
                else if (co.GetType() == typeof(CategoryCollectable))
                {
                    // Recurse
                    CategoryCollectable cc = (CategoryCollectable)co;
                    if (true == VisibleProperties(cc.Properties, parent))
                        return true;
                }
            }

            return false;
        }

        public static void ListProps(CustomizationElement parent,
                              CollectionVector cv, StringCollection GUIDs)
        {
            // The saved value is restored at the end, so nested recursive calls leave the flag
            // true and only the outermost call puts back the caller's value.
            bool oldflg = CustomizationSection.IsPopulatingQuickProperties;
            CustomizationSection.IsPopulatingQuickProperties = true;

            for (int i = 0, max = cv.Count(); i < max; i++)
            {
                CollectableObject co = cv.Item(i);
                if (co.GetType() == typeof(CategoryCollectable))
                {
                    // Recurse
                    CategoryCollectable cc = (CategoryCollectable)co;
                    CollectionVector listProperties = cc.Properties;
                    if (true == VisibleProperties(listProperties, parent))
                    {
                        PropertyCollection parentpropcoll = null;
                        if (parent is ObjectType)
                            parentpropcoll = ((ObjectType)parent).PropCollection;
                        else if (parent is ObjectPropertyCategory)
                            parentpropcoll = ((ObjectPropertyCategory)parent).PropertyList;

                        //First see if this items exists already.
                        ObjectPropertyBase category = null;
                        if (parentpropcoll != null)
                            category = parentpropcoll.FindWithName(cc.Name);

                        ObjectPropertyCategory opc = category as ObjectPropertyCategory;

                        // A category already under the parent with the same name is reused along
                        // with its children; otherwise a new one is made for an ObjectType or
                        // category parent.
                        if (opc == null)
                        {
                            if (parent is ObjectType)
                                opc = new ObjectPropertyCategory((ObjectType)parent, cc.Name, cc.CategoryId);
                            else if (parent is ObjectPropertyCategory)
                                opc = new ObjectPropertyCategory((ObjectPropertyCategory)parent, cc.Name, cc.CategoryId);
                        }

                        if (parentpropcoll != null && opc != null)
                        {
                            // Removing and re-adding moves the category to the end of the parent's
                            // collection, so categories end up in the order this walk meets them.
                            parentpropcoll.Remove(opc);
                            parentpropcoll.Add(opc);
                        }

                        // The category becomes the parent in the recursion, so its properties are
                        // looked up in the category's PropertyList.
                        ListProps(opc, listProperties, GUIDs);
                    }
                }
                else if (co.GetType() == typeof(PropertyCollectable))
                {
                    PropertyCollectable pc = (PropertyCollectable)co;

                    if (pc.Visible != 0)
                    {
                        PropertyCollection parentpropcoll = null;
                        if (parent is ObjectType)
                            parentpropcoll = ((ObjectType)parent).PropCollection;
                        else if (parent is ObjectPropertyCategory)
                            parentpropcoll = ((ObjectPropertyCategory)parent).PropertyList;

                        StringCollection guid = new StringCollection();
                        Boolean status = ObjectPropertyManagerProperties.IsDynamicProperty(pc, guid);

                        //For Category parent ... its receives the categoryId from ObjectPropertyCategory class
                        int catId = ObjectPropertyManagerProperties.GetCategoryId(pc);

                        //Get previous property 
                        ObjectPropertyBase prevprop = parentpropcoll.FindWithNameAndCatid(pc.Name, catId);
                        // A property already present under the same name and category id is
                        // removed first. Under a category parent, it is also passed to the new
                        // ObjectProperty's constructor.
                        if (prevprop != null)
                        {
                            parentpropcoll.Remove(prevprop);
                        }

                        ObjectProperty opc = null;
                        if (parent is ObjectType)
                            opc = new ObjectProperty((ObjectType)parent, pc.Name);
                        else if (parent is ObjectPropertyCategory)
                        {
                            if (prevprop != null)
                                opc = new ObjectProperty(prevprop, (ObjectPropertyCategory)parent);
                            else
                                opc = new ObjectProperty((ObjectPropertyCategory)parent, pc.Name);
                        }

                        opc.dispid = pc.dispid;

                        // guid is filled only for dynamic properties that report an id; otherwise
                        // it is set to an empty string.
                        if (status == true && guid[0] != null)
                            opc.guid = guid[0];
                        else
                            opc.guid = "";

                        opc.compareByGuid = false;

                        //To check whether the property has ACAD_ENTITY as its 
                        //appname_xdictionary value or its normal property
                        int count = GUIDs.Count;
                        // compareByGuid ends up true only when the property's dynamic id appears
                        // in GUIDs. Example: with GUIDs holding G1, a dynamic property with id G1
                        // sets it true, while one with G2, or a non-dynamic property, leaves it
                        // false.
                        if (status == true && count > 0 && guid[0] != null)
                        {
                            opc.compareByGuid = false; //We got new ACAD_ENTITY property

                            for (int t = 0; t < count; t++)
                            {
                                if (string.Compare(GUIDs[t], guid[0], StringComparison.Ordinal) == 0)
                                {
                                    opc.compareByGuid = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            CustomizationSection.IsPopulatingQuickProperties = oldflg;
        }
#endregion
    }
}
