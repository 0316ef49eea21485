/*
 * Serializes an in-memory customization model to XML through the XmlSerializationWriter helpers,
 * entering at Write64_CustSection, which writes the prolog and a comment and then hands the root
 * to Write1_CustSection. Each WriteN method opens one element, writes its attributes, then writes
 * its children by calling the writers for its members, so control walks down the tree from
 * CustSection through Header and MenuGroup to menus, toolbars and macros. Nearly all element
 * writers share one contract: a null object writes nothing unless isNullable asks for an xsi:nil
 * tag, and with needType false the runtime type must match exactly or the write throws. Small
 * converters turn enum values into attribute text, and WriteElement writes further objects by
 * reflecting over their XML attributes.
 */
#pragma warning disable 1591

namespace Autodesk.AutoCAD.Customization {
    using System;
    using System.IO;
    using System.Collections;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Globalization;
    using Autodesk.AutoCAD.Runtime;
    using System.Text;
    using Autodesk.AutoCAD.LayerManager;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.DatabaseServices;

    /// <summary>
    /// Declares no fields; every byte of output goes through the XmlWriter and helpers inherited
    /// from XmlSerializationWriter, so any state, such as which elements are open, lives in the
    /// base class and every start call must be matched by an end call in reverse order.
    /// </summary>
    public class XmlSerializationWriter1 : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Does nothing on purpose; the type switches call it in branches that must not dispatch
        /// anywhere and must fall through to the generic element writing after the if-else chain.
        /// </summary>
        void NullStatement(){}
    
        /// <summary>
        /// Writes the root element with FileVersion, Header and MenuGroup as child elements, in
        /// that order. A null o produces an xsi:nil tag only when isNullable is true and otherwise
        /// nothing; with needType false any class derived from CustSection throws, because this
        /// writer only knows CustSection's own members and would silently drop a subclass's extra
        /// data.
        /// </summary>
        void Write1_CustSection(string n, string ns, CustSection o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            // The test against System.Object can never match a parameter typed CustSection; the
            // test that matters is that the runtime type equals CustSection exactly, so a derived
            // object raises the unknown-type exception here rather than being written in part.
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(CustSection))
                    throw CreateUnknownTypeException(o);
            }

            // Passing o lets the base class record the object as in use until the matching
            // WriteEndElement(o), which is how an object reached again from inside itself is
            // reported as a circular reference instead of recursing without end.
            WriteStartElement(n, ns, o);
    
            // xsi:type is only written when needType is true, which happens when a dispatcher such
            // as Write2_AcCustElement or Write4_Object routed the object here, so the type name
            // can be recovered from an element whose name n belongs to a more general type.
            if (needType) WriteXsiType("CustSection", null);
    
            // Children are written with isNullable false, so a null FileVersion, Header or
            // MenuGroup just leaves its element out instead of writing xsi:nil, and with needType
            // false, so each child object must be exactly its declared type.
            Write3_FileVersion("FileVersion", null, ((Autodesk.AutoCAD.Customization.CustSection)o).FileVersion, false, false);
    
            Write5_Header("Header", null, ((Autodesk.AutoCAD.Customization.CustSection)o).Header, false, false);

            Write23_MenuGroup("MenuGroup", null, ((Autodesk.AutoCAD.Customization.CustSection)o).MenuGroup, false, false);

            // Must pair with the WriteStartElement that received the same object: it closes the
            // root element and removes o from the set of objects in use.
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Dispatches on the exact runtime type of o: for each listed derived element type it
        /// forwards to that type's writer with needType true, so the element keeps the name n but
        /// carries an xsi:type naming the concrete class. An object whose type is exactly
        /// AcCustElement falls through to an element holding only its Revision, and any unlisted
        /// type, including a class derived from a listed one, throws.
        /// </summary>
        void Write2_AcCustElement(string n, string ns, AcCustElement o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            // With needType true the whole chain is skipped and o is written as a plain
            // AcCustElement with xsi:type AcCustElement whatever its runtime type, so only its
            // Revision is written.
            if (!needType) {
                System.Type t = o.GetType();
                    if (t == typeof(System.Object)) {
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.AcCustElement)) {
                    // Exact AcCustElement needs no forwarding, so control leaves the chain and
                    // continues with the generic element writing below.
                    NullStatement();
    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.TabletMenuItem)) {
                        // Each forward passes isNullable on unchanged and needType true, then
                        // returns at once so the generic AcCustElement element is not written a
                        // second time. A TabletMenuItem passed here, for example, becomes an
                        // element named n with xsi:type TabletMenuItem and the item's own
                        // attributes.
                        Write63_TabletMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.TabletMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.TabletMenu)) {
                        Write62_TabletMenu(n, ns, ((Autodesk.AutoCAD.Customization.TabletMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ImageMenuItem)) {
                        Write60_ImageMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.ImageMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ImageMenu)) {
                        Write59_ImageMenu(n, ns, ((Autodesk.AutoCAD.Customization.ImageMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ScreenMenuItem)) {
                        Write57_ScreenMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.ScreenMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ScreenMenu)) {
                        Write56_ScreenMenu(n, ns, ((Autodesk.AutoCAD.Customization.ScreenMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarButton)) {
                        Write53_ToolbarButton(n, ns, ((Autodesk.AutoCAD.Customization.ToolbarButton)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarFlyout)) {
                        Write52_ToolbarFlyout(n, ns, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarControl)) {
                        Write50_ToolbarControl(n, ns, ((Autodesk.AutoCAD.Customization.ToolbarControl)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Toolbar)) {
                        Write49_Toolbar(n, ns, ((Autodesk.AutoCAD.Customization.Toolbar)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.PopMenuRef)) {
                        Write47_PopMenuRef(n, ns, ((Autodesk.AutoCAD.Customization.PopMenuRef)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.PopMenuItem)) {
                        Write46_PopMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.PopMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.PopMenu)) {
                        Write45_PopMenu(n, ns, ((Autodesk.AutoCAD.Customization.PopMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ButtonItem)) {
                        Write43_ButtonItem(n, ns, ((Autodesk.AutoCAD.Customization.ButtonItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ButtonGroup)) {
                        Write42_ButtonGroup(n, ns, ((Autodesk.AutoCAD.Customization.ButtonGroup)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Override)) {
                        Write38_Override(n, ns, ((Autodesk.AutoCAD.Customization.Override)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MenuAccelerator)) {
                        Write31_MenuAccelerator(n, ns, ((Autodesk.AutoCAD.Customization.MenuAccelerator)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MenuMacro)) {
                        Write25_MenuMacro(n, ns, ((Autodesk.AutoCAD.Customization.MenuMacro)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSESW)) {
                        Write19_WSESW(n, ns, ((Autodesk.AutoCAD.Customization.WSESW)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSToolbar)) {
                        Write16_WSToolbar(n, ns, ((Autodesk.AutoCAD.Customization.WSToolbar)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSPop)) {
                        Write14_WSPop(n, ns, ((Autodesk.AutoCAD.Customization.WSPop)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Workspace)) {
                        Write12_Workspace(n, ns, ((Autodesk.AutoCAD.Customization.Workspace)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WorkspaceConfig)) {
                        Write10_WorkspaceConfig(n, ns, ((Autodesk.AutoCAD.Customization.WorkspaceConfig)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.CommonItems)) {
                        Write7_CommonItems(n, ns, ((Autodesk.AutoCAD.Customization.CommonItems)o), isNullable, true);
                        return;
                    }
                    else
                        throw CreateUnknownTypeException(o);
            }
    
            // Reached only for an object of exact type AcCustElement or when the caller already
            // asked for xsi:type.
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("AcCustElement", null);
    
            // Revision is the only member the base type contributes; members of derived types
            // appear only through their own writers.
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.AcCustElement)o).Revision, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes a Revision element whose three version numbers become attributes, each converted
        /// with XmlConvert so the text does not depend on the current culture. Versioned writers in
        /// this class call it under the name Revision with isNullable false, so a null Revision
        /// simply leaves the element out.
        /// </summary>
        void Write3_Revision(string n, string ns, Revision o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(Revision))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("Revision", null);
    
            // The XML attribute names drop the Serialized prefix: MajorVersion holds
            // SerializedMajorVersion, MinorVersion holds SerializedMinorVersion and UserVersion
            // holds SerializedUserVersion.
            WriteAttribute("MajorVersion", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.Revision)o).SerializedMajorVersion));

            WriteAttribute("MinorVersion", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.Revision)o).SerializedMinorVersion));

            WriteAttribute("UserVersion", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.Revision)o).SerializedUserVersion));

            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the file format version as four attributes on one element; in this class only
        /// Write1_CustSection calls it, always under the name FileVersion, and neither dispatcher
        /// lists FileVersion.
        /// </summary>
        void Write3_FileVersion(string n, string ns, FileVersion o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(FileVersion))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("FileVersion", null);
    
            // Attributes appear in the output in call order: MajorVersion, MinorVersion,
            // IncrementalVersion, then UserVersion, each as culture-independent text from
            // XmlConvert.
            WriteAttribute("MajorVersion", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.FileVersion)o).SerializedMajorVersion));
    
            WriteAttribute("MinorVersion", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.FileVersion)o).SerializedMinorVersion));
    
            WriteAttribute("IncrementalVersion", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.FileVersion)o).SerializedIncrementalVersion));

            WriteAttribute("UserVersion", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.FileVersion)o).SerializedUserVersion));

            WriteEndElement(o);
        }

        /// <summary>
        /// Most general dispatcher: matches the exact runtime type of o against every model class
        /// and enum this writer knows and forwards with needType true, so the result is an element
        /// named n whose xsi:type names the concrete type. A bare System.Object becomes an empty
        /// element, and a type that is not listed goes to WriteTypedPrimitive.
        /// </summary>
        void Write4_Object(string n, string ns, object o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                    // A bare object has no members to write, so it drops through to the empty
                    // element written after the chain.
                    if (t == typeof(System.Object)) {
                    NullStatement();
    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.AccelKeyCombo)) {
                        // Class types are forwarded exactly as in Write2_AcCustElement; this chain
                        // also covers types that Write2_AcCustElement does not list, such as
                        // AccelKeyCombo, XlateString, the various Root containers, Header,
                        // CustSection and Revision.
                        Write33_AccelKeyCombo(n, ns, ((Autodesk.AutoCAD.Customization.AccelKeyCombo)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.XlateString)) {
                        Write11_XlateString(n, ns, ((Autodesk.AutoCAD.Customization.XlateString)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.AcCustElement)) {
                        Write2_AcCustElement(n, ns, ((Autodesk.AutoCAD.Customization.AcCustElement)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.TabletMenuItem)) {
                        Write63_TabletMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.TabletMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.TabletMenu)) {
                        Write62_TabletMenu(n, ns, ((Autodesk.AutoCAD.Customization.TabletMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.TabletMenuRoot)) {
                        Write61_TabletMenuRoot(n, ns, ((Autodesk.AutoCAD.Customization.TabletMenuRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ImageMenuItem)) {
                        Write60_ImageMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.ImageMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ImageMenu)) {
                        Write59_ImageMenu(n, ns, ((Autodesk.AutoCAD.Customization.ImageMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ImageMenuRoot)) {
                        Write58_ImageMenuRoot(n, ns, ((Autodesk.AutoCAD.Customization.ImageMenuRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ScreenMenuItem)) {
                        Write57_ScreenMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.ScreenMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ScreenMenu)) {
                        Write56_ScreenMenu(n, ns, ((Autodesk.AutoCAD.Customization.ScreenMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ScreenMenuRoot)) {
                        Write55_ScreenMenuRoot(n, ns, ((Autodesk.AutoCAD.Customization.ScreenMenuRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarButton)) {
                        Write53_ToolbarButton(n, ns, ((Autodesk.AutoCAD.Customization.ToolbarButton)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarFlyout)) {
                        Write52_ToolbarFlyout(n, ns, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarControl)) {
                        Write50_ToolbarControl(n, ns, ((Autodesk.AutoCAD.Customization.ToolbarControl)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Toolbar)) {
                        Write49_Toolbar(n, ns, ((Autodesk.AutoCAD.Customization.Toolbar)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarRoot)) {
                        Write48_ToolbarRoot(n, ns, ((Autodesk.AutoCAD.Customization.ToolbarRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.PopMenuRef)) {
                        Write47_PopMenuRef(n, ns, ((Autodesk.AutoCAD.Customization.PopMenuRef)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.PopMenuItem)) {
                        Write46_PopMenuItem(n, ns, ((Autodesk.AutoCAD.Customization.PopMenuItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.PopMenu)) {
                        Write45_PopMenu(n, ns, ((Autodesk.AutoCAD.Customization.PopMenu)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.PopMenuRoot)) {
                        Write44_PopMenuRoot(n, ns, ((Autodesk.AutoCAD.Customization.PopMenuRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ButtonItem)) {
                        Write43_ButtonItem(n, ns, ((Autodesk.AutoCAD.Customization.ButtonItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ButtonGroup)) {
                        Write42_ButtonGroup(n, ns, ((Autodesk.AutoCAD.Customization.ButtonGroup)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ButtonRoot)) {
                        Write41_ButtonRoot(n, ns, ((Autodesk.AutoCAD.Customization.ButtonRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.OverrideItem)) {
                        Write40_OverrideItem(n, ns, ((Autodesk.AutoCAD.Customization.OverrideItem)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.OverrideKey)) {
                        Write39_OverrideKey(n, ns, ((Autodesk.AutoCAD.Customization.OverrideKey)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Override)) {
                        Write38_Override(n, ns, ((Autodesk.AutoCAD.Customization.Override)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.OverrideRoot)) {
                        Write37_OverrideRoot(n, ns, ((Autodesk.AutoCAD.Customization.OverrideRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MenuAccelerator)) {
                        Write31_MenuAccelerator(n, ns, ((Autodesk.AutoCAD.Customization.MenuAccelerator)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.AcceleratorRoot)) {
                        Write30_AcceleratorRoot(n, ns, ((Autodesk.AutoCAD.Customization.AcceleratorRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MenuRoot)) {
                        Write29_MenuRoot(n, ns, ((Autodesk.AutoCAD.Customization.MenuRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Macro)) {
                        Write26_Macro(n, ns, ((Autodesk.AutoCAD.Customization.Macro)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MenuMacro)) {
                        Write25_MenuMacro(n, ns, ((Autodesk.AutoCAD.Customization.MenuMacro)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MacroGroup)) {
                        Write24_MacroGroup(n, ns, ((Autodesk.AutoCAD.Customization.MacroGroup)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MenuGroup)) {
                        Write23_MenuGroup(n, ns, ((Autodesk.AutoCAD.Customization.MenuGroup)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSESW)) {
                        Write19_WSESW(n, ns, ((Autodesk.AutoCAD.Customization.WSESW)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSESWRoot)) {
                        Write18_WSESWRoot(n, ns, ((Autodesk.AutoCAD.Customization.WSESWRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSToolbar)) {
                        Write16_WSToolbar(n, ns, ((Autodesk.AutoCAD.Customization.WSToolbar)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSToolbarRoot)) {
                        Write15_WSToolbarRoot(n, ns, ((Autodesk.AutoCAD.Customization.WSToolbarRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSPop)) {
                        Write14_WSPop(n, ns, ((Autodesk.AutoCAD.Customization.WSPop)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WSPopRoot)) {
                        Write13_WSPopRoot(n, ns, ((Autodesk.AutoCAD.Customization.WSPopRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Workspace)) {
                        Write12_Workspace(n, ns, ((Autodesk.AutoCAD.Customization.Workspace)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WorkspaceConfig)) {
                        Write10_WorkspaceConfig(n, ns, ((Autodesk.AutoCAD.Customization.WorkspaceConfig)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WorkspaceConfigRoot)) {
                        Write9_WorkspaceConfigRoot(n, ns, ((Autodesk.AutoCAD.Customization.WorkspaceConfigRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.WorkspaceRoot)) {
                        Write8_WorkspaceRoot(n, ns, ((Autodesk.AutoCAD.Customization.WorkspaceRoot)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.CommonItems)) {
                        Write7_CommonItems(n, ns, ((Autodesk.AutoCAD.Customization.CommonItems)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.CommonConfiguration)) {
                        Write6_CommonConfiguration(n, ns, ((Autodesk.AutoCAD.Customization.CommonConfiguration)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Header)) {
                        Write5_Header(n, ns, ((Autodesk.AutoCAD.Customization.Header)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.CustSection)) {
                        Write1_CustSection(n, ns, ((Autodesk.AutoCAD.Customization.CustSection)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.Revision)) {
                        Write3_Revision(n, ns, ((Autodesk.AutoCAD.Customization.Revision)o), isNullable, true);
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarOrient)) {
                        // Enums have no element writer of their own, so the element is built
                        // directly on the underlying XmlWriter: start tag, xsi:type naming the
                        // enum, the text from the matching converter, end tag. A
                        // ToolbarOrient.left value, for instance, gives an element n with xsi:type
                        // ToolbarOrient and the text left.
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("ToolbarOrient", null);
                        base.Writer.WriteString(Write17_ToolbarOrient(((Autodesk.AutoCAD.Customization.ToolbarOrient)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.DockedFloatingIgnoreToggle)) {
                        // Same pattern for each remaining enum; xsi:type has to be written before
                        // WriteString because an XmlWriter accepts no attributes once element text
                        // has started.
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("DockedFloatingIgnoreToggle", null);
                        base.Writer.WriteString(Write20_DockedFloatingIgnoreToggle(((Autodesk.AutoCAD.Customization.DockedFloatingIgnoreToggle)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.YesNoIgnoreToggle)) {
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("YesNoIgnoreToggle", null);
                        base.Writer.WriteString(Write21_YesNoIgnoreToggle(((Autodesk.AutoCAD.Customization.YesNoIgnoreToggle)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.OnOffIgnoreToggle)) {
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("OnOffIgnoreToggle", null);
                        base.Writer.WriteString(Write22_OnOffIgnoreToggle(((Autodesk.AutoCAD.Customization.OnOffIgnoreToggle)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.MacroType)) {
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("MacroType", null);
                        base.Writer.WriteString(Write28_MacroType(((Autodesk.AutoCAD.Customization.MacroType)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.AccelKeys)) {
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("AccelKeys", null);
                        base.Writer.WriteString(Write34_AccelKeys(((Autodesk.AutoCAD.Customization.AccelKeys)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ControlType)) {
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("ControlType", null);
                        base.Writer.WriteString(Write51_ControlType(((Autodesk.AutoCAD.Customization.ControlType)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ToolbarVisible)) {
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("ToolbarVisible", null);
                        base.Writer.WriteString(Write54_ToolbarVisible(((Autodesk.AutoCAD.Customization.ToolbarVisible)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else if (t == typeof(Autodesk.AutoCAD.Customization.ModelLayoutIgnoreToggle)) {
                        base.Writer.WriteStartElement(n, ns);
                        WriteXsiType("ModelLayoutIgnoreToggle", null);
                        base.Writer.WriteString(Write65_ModelLayoutIgnoreToggle(((Autodesk.AutoCAD.Customization.ModelLayoutIgnoreToggle)o)));
                        base.Writer.WriteEndElement();
                        return;
                    }
                    else {
                        // Any type not matched above, such as a string or a number, is handed to
                        // the base class, which writes it as a typed primitive carrying an
                        // xsi:type attribute.
                        WriteTypedPrimitive(n, ns, o, true);
                        return;
                    }
            }
    
            // Only reached for a bare System.Object or when needType was true on entry, and in
            // both cases the element is written with no attributes and no content.
            WriteStartElement(n, ns, o);
    
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the Header element: CommonConfiguration first, then WorkspaceRoot, which is where
        /// the workspace part of the document begins.
        /// </summary>
        void Write5_Header(string n, string ns, Header o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(Header))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("Header", null);
    
            Write6_CommonConfiguration("CommonConfiguration", null, ((Autodesk.AutoCAD.Customization.Header)o).CommonConfiguration, false, false);

            Write8_WorkspaceRoot("WorkspaceRoot", null, ((Autodesk.AutoCAD.Customization.Header)o).WorkspaceRoot, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Thin wrapper element whose only child is CommonItems; a null CommonItems leaves it
        /// empty.
        /// </summary>
        void Write6_CommonConfiguration(string n, string ns, CommonConfiguration o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(CommonConfiguration))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("CommonConfiguration", null);
    
            Write7_CommonItems("CommonItems", null, ((Autodesk.AutoCAD.Customization.CommonConfiguration)o).CommonItems, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the Revision and then one PartialMenuFile text element for each entry of
        /// PartialMenuFiles. Each path is shortened to its file name unless the host's lookup of
        /// that name throws an AutoCAD runtime exception, in which case the full path is kept.
        /// </summary>
        void Write7_CommonItems(string n, string ns, CommonItems o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(CommonItems))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("CommonItems", null);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.CommonItems)o).Revision, false, false);
    
            // Entries are cast to string, so a non-string element in the ArrayList throws
            // InvalidCastException and aborts the whole write.
            System.Collections.ArrayList a6 = ((Autodesk.AutoCAD.Customization.CommonItems)o).PartialMenuFiles;
            if (a6 != null) {
                for (int ia6 = 0; ia6 < a6.Count; ia6++) {
                    string path = (string) a6[ia6];
                    // Path.GetFileName keeps only the last path segment: a path ending in
                    // menus\extra.cuix gives extra.cuix.
                    string fileName = Path.GetFileName(path);
                    try {
                        // The FindFile result is discarded; the call matters only for whether it
                        // throws. Without a current host the lookup is skipped altogether and the
                        // short name is written unchecked.
                        if (HostApplicationServices.Current != null) {
                            HostApplicationServices.Current.FindFile(fileName, null, FindFileHint.Default);
                        }
                        path = fileName; // just filename. Loader will search path.
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception) {
                        // unknown path - just save full path
                    }
                    // Reached in both outcomes: path is the bare name when FindFile returned
                    // normally or no host existed, and the original full path when FindFile threw
                    // an AutoCAD runtime exception. Exceptions of any other type are not caught
                    // and stop serialization.
                    WriteElementString("PartialMenuFile", null, path);
                }
            }
    
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes WorkspaceConfigRoot first and then one Workspace element for each entry of
        /// Workspaces, in list order.
        /// </summary>
        void Write8_WorkspaceRoot(string n, string ns, WorkspaceRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WorkspaceRoot))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WorkspaceRoot", null);
    
            Write9_WorkspaceConfigRoot("WorkspaceConfigRoot", null, ((Autodesk.AutoCAD.Customization.WorkspaceRoot)o).WorkspaceConfigRoot, false, false);
    
            System.Collections.ArrayList a10 = ((Autodesk.AutoCAD.Customization.WorkspaceRoot)o).Workspaces;
            if (a10 != null) {
                // A null entry yields no element, because Write12_Workspace returns early for null
                // when isNullable is false; an entry of another type throws InvalidCastException
                // at the cast. The other ArrayList loops in this class follow the same rule.
                for (int ia10 = 0; ia10 < a10.Count; ia10++) {
                    Write12_Workspace("Workspace", null, ((Autodesk.AutoCAD.Customization.Workspace)a10[ia10]), false, false);
                }
            }
    
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Container element listing every WorkspaceConfig in WorkspaceConfigs; it has no
        /// attributes of its own.
        /// </summary>
        void Write9_WorkspaceConfigRoot(string n, string ns, WorkspaceConfigRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WorkspaceConfigRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WorkspaceConfigRoot", null);
    
            System.Collections.ArrayList a13 = ((Autodesk.AutoCAD.Customization.WorkspaceConfigRoot)o).WorkspaceConfigs;
            if (a13 != null) {
                for (int ia13 = 0; ia13 < a13.Count; ia13++) {
                    Write10_WorkspaceConfig("WorkspaceConfig", null, ((Autodesk.AutoCAD.Customization.WorkspaceConfig)a13[ia13]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes Display, myWorkspace and UID as attributes, then Revision and the translatable
        /// Name as child elements.
        /// </summary>
        void Write10_WorkspaceConfig(string n, string ns, WorkspaceConfig o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WorkspaceConfig))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WorkspaceConfig", null);
    
            WriteAttribute("Display", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WorkspaceConfig)o).Display));
    
            // XmlConvert text does not depend on the current culture, so the file reads the same
            // on any machine.
            WriteAttribute("myWorkspace", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WorkspaceConfig)o).myWorkspace));
    
            // UID is a string written as is; WriteAttribute leaves the attribute out entirely when
            // the value is null rather than writing an empty one.
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.WorkspaceConfig)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.WorkspaceConfig)o).Revision, false, false);
    
            // SerializedName supplies the content, written under the element name Name with xlate
            // and UID attributes from Write11_XlateString.
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.WorkspaceConfig)o).SerializedName, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes a translatable string: the xlate flag and UID as attributes and the text as
        /// element content. Many writers use it for Name, Description, HelpString, DialogTitle and
        /// FlyoutName children, always with needType false, so the object must be exactly
        /// XlateString.
        /// </summary>
        void Write11_XlateString(string n, string ns, XlateString o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(XlateString))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("XlateString", null);
    
            WriteAttribute("xlate", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.XlateString)o).xlate));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.XlateString)o).UID);
    
            // The text must come after both attributes: once element content has been written the
            // XmlWriter accepts no further attributes.
            WriteValue(((Autodesk.AutoCAD.Customization.XlateString)o).Text);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes one workspace: toggle attributes for the start space and the parts of the
        /// interface, UID and an optional DefaultWorkspace flag, then Revision, Name, Description,
        /// the lists of workspace menus, toolbars and windows, and last two parts written by
        /// reflection through WriteElement.
        /// </summary>
        void Write12_Workspace(string n, string ns, Workspace o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(Workspace))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("Workspace", null);
    
            // Each toggle passes through its converter, so ModelLayoutIgnoreToggle.Model becomes
            // Model and a value outside the named members becomes its integer text.
            WriteAttribute("StartOn", @"", Write65_ModelLayoutIgnoreToggle(((Autodesk.AutoCAD.Customization.Workspace)o).StartOn));
    
            WriteAttribute("ScrollBars", @"", Write22_OnOffIgnoreToggle(((Autodesk.AutoCAD.Customization.Workspace)o).ScrollBars));
    
            WriteAttribute("ScreenMenus", @"", Write22_OnOffIgnoreToggle(((Autodesk.AutoCAD.Customization.Workspace)o).ScreenMenus));
    
            WriteAttribute("LayoutModelTabs", @"", Write22_OnOffIgnoreToggle(((Autodesk.AutoCAD.Customization.Workspace)o).LayoutModelTabs));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.Workspace)o).UID);
            // DefaultWorkspace is written only when true, so a false value leaves no attribute at
            // all and its absence stands for false in the output.
            if (o.DefaultWorkspace) WriteAttribute("DefaultWorkspace", "", "true");
            // o is already typed Workspace, so reading these members without a cast gives the same
            // values as the cast form used above.
            WriteAttribute("StatusBar", @"", Write22_OnOffIgnoreToggle(o.StatusBar));
            WriteAttribute("NavigationBar", @"", Write22_OnOffIgnoreToggle(o.NavigationBar));
            WriteAttribute("MenuBar", @"", Write22_OnOffIgnoreToggle(o.MenuBar));
            // Script is written unconverted; a null Script leaves the attribute out.
            WriteAttribute("Script", @"", o.Script);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.Workspace)o).Revision, false, false);
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.Workspace)o).SerializedName, false, false);
    
            Write11_XlateString("Description", null, ((Autodesk.AutoCAD.Customization.Workspace)o).SerializedDescription, false, false);
    
            Write13_WSPopRoot("WSPopRoot", null, ((Autodesk.AutoCAD.Customization.Workspace)o).WSPopRoot, false, false);
    
            Write15_WSToolbarRoot("WSToolbarRoot", null, ((Autodesk.AutoCAD.Customization.Workspace)o).WSToolbarRoot, false, false);

            Write18_WSESWRoot("WSESWRoot", null, ((Autodesk.AutoCAD.Customization.Workspace)o).WSESWRoot, false, false);
            // WriteElement returns without writing for a null value, so a workspace with no ribbon
            // or quick-access toolbar settings simply lacks these elements. They come after every
            // attribute and after the other children.
            WriteElement("WorkspaceRibbonRoot", o.WorkspaceRibbonRoot);
            WriteElement("WorkspaceQuickAccessToolbar", o.WorkspaceQuickAccessToolbar);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists the workspace's WSPop entries in order; null entries are skipped as in the other
        /// lists.
        /// </summary>
        void Write13_WSPopRoot(string n, string ns, WSPopRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WSPopRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WSPopRoot", null);
    
            System.Collections.ArrayList a14 = ((Autodesk.AutoCAD.Customization.WSPopRoot)o).WSPops;
            if (a14 != null) {
                for (int ia14 = 0; ia14 < a14.Count; ia14++) {
                    Write14_WSPop("WSPop", null, ((Autodesk.AutoCAD.Customization.WSPop)a14[ia14]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes one workspace menu entry as attributes only, MenuGroup, pUID, RevisionLabel,
        /// Display and UID, plus the Revision child; null string attributes are omitted.
        /// </summary>
        void Write14_WSPop(string n, string ns, WSPop o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WSPop))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WSPop", null);
    
            WriteAttribute("MenuGroup", @"", ((Autodesk.AutoCAD.Customization.WSPop)o).MenuGroup);
    
            WriteAttribute("pUID", @"", ((Autodesk.AutoCAD.Customization.WSPop)o).pUID);
    
            WriteAttribute("RevisionLabel", @"", ((Autodesk.AutoCAD.Customization.WSPop)o).RevisionLabel);
    
            WriteAttribute("Display", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSPop)o).Display));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.WSPop)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.WSPop)o).Revision, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists the workspace's WSToolbar entries in order.
        /// </summary>
        void Write15_WSToolbarRoot(string n, string ns, WSToolbarRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WSToolbarRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WSToolbarRoot", null);
    
            System.Collections.ArrayList a15 = ((Autodesk.AutoCAD.Customization.WSToolbarRoot)o).WSToolbars;
            if (a15 != null) {
                for (int ia15 = 0; ia15 < a15.Count; ia15++) {
                    Write16_WSToolbar("WSToolbar", null, ((Autodesk.AutoCAD.Customization.WSToolbar)a15[ia15]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes a toolbar's placement in a workspace: menu group and pUID, display flag,
        /// orientation text, position xval and yval, rows, docking row and column, and UID, all as
        /// attributes, followed by Revision.
        /// </summary>
        void Write16_WSToolbar(string n, string ns, WSToolbar o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WSToolbar))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WSToolbar", null);
    
            WriteAttribute("MenuGroup", @"", ((Autodesk.AutoCAD.Customization.WSToolbar)o).MenuGroup);
    
            WriteAttribute("pUID", @"", ((Autodesk.AutoCAD.Customization.WSToolbar)o).pUID);
    
            WriteAttribute("RevisionLabel", @"", ((Autodesk.AutoCAD.Customization.WSToolbar)o).RevisionLabel);
    
            WriteAttribute("Display", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSToolbar)o).Display));
    
            // The converter writes floating, top, bottom, left or right; any value outside those
            // five is written as its number.
            WriteAttribute("ToolbarOrient", @"", Write17_ToolbarOrient(((Autodesk.AutoCAD.Customization.WSToolbar)o).ToolbarOrient));
    
            WriteAttribute("xval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSToolbar)o).xval));
    
            WriteAttribute("yval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSToolbar)o).yval));
    
            WriteAttribute("rows", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSToolbar)o).rows));
    
            WriteAttribute("dockrow", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSToolbar)o).dockrow));
    
            WriteAttribute("dockcolumn", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSToolbar)o).dockcolumn));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.WSToolbar)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.WSToolbar)o).Revision, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Maps each named ToolbarOrient to its lowercase name. The default branch keeps values
        /// outside the named members instead of failing: a value cast from 9 is written as 9,
        /// formatted with the invariant culture. Write4_Object also uses it for element text.
        /// </summary>
        string Write17_ToolbarOrient(Autodesk.AutoCAD.Customization.ToolbarOrient v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.ToolbarOrient.floating: s = @"floating"; break;
                case Autodesk.AutoCAD.Customization.ToolbarOrient.top: s = @"top"; break;
                case Autodesk.AutoCAD.Customization.ToolbarOrient.bottom: s = @"bottom"; break;
                case Autodesk.AutoCAD.Customization.ToolbarOrient.left: s = @"left"; break;
                case Autodesk.AutoCAD.Customization.ToolbarOrient.right: s = @"right"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Same mapping for ESWOrient, which adds ignore to the five orientations; Write19_WSESW
        /// uses it for the Orientation attribute.
        /// </summary>
        string Write17_ESWOrient(Autodesk.AutoCAD.Customization.ESWOrient v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.ESWOrient.floating: s = @"floating"; break;
                case Autodesk.AutoCAD.Customization.ESWOrient.top: s = @"top"; break;
                case Autodesk.AutoCAD.Customization.ESWOrient.bottom: s = @"bottom"; break;
                case Autodesk.AutoCAD.Customization.ESWOrient.left: s = @"left"; break;
                case Autodesk.AutoCAD.Customization.ESWOrient.right: s = @"right"; break;
                case Autodesk.AutoCAD.Customization.ESWOrient.ignore: s = @"ignore"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Unlike the other root containers, this one carries a Name attribute before its WSESW
        /// children.
        /// </summary>
        void Write18_WSESWRoot(string n, string ns, WSESWRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WSESWRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WSESWRoot", null);
    
            WriteAttribute("Name", @"", ((Autodesk.AutoCAD.Customization.WSESWRoot)o).Name);
    
            System.Collections.ArrayList a16 = ((Autodesk.AutoCAD.Customization.WSESWRoot)o).WSESWs;
            if (a16 != null) {
                for (int ia16 = 0; ia16 < a16.Count; ia16++) {
                    Write19_WSESW("WSESW", null, ((Autodesk.AutoCAD.Customization.WSESW)a16[ia16]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the layout of one window: visibility and dock toggles, orientation, auto-hide and
        /// transparency, floating position and size, docked position and size, group, class and
        /// command identifiers, and UID, all as attributes, with Revision and Name following as
        /// children.
        /// </summary>
        void Write19_WSESW(string n, string ns, WSESW o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(WSESW))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("WSESW", null);
    
            WriteAttribute("Display", @"", Write21_YesNoIgnoreToggle(((Autodesk.AutoCAD.Customization.WSESW)o).Display));
    
            WriteAttribute("DockFloat", @"", Write20_DockedFloatingIgnoreToggle(((Autodesk.AutoCAD.Customization.WSESW)o).DockFloat));
    
            WriteAttribute("Orientation", @"", Write17_ESWOrient(((Autodesk.AutoCAD.Customization.WSESW)o).Orientation));
    
            WriteAttribute("AllowDock", @"", Write21_YesNoIgnoreToggle(((Autodesk.AutoCAD.Customization.WSESW)o).AllowDock));
    
            WriteAttribute("AutoHide", @"", Write22_OnOffIgnoreToggle(((Autodesk.AutoCAD.Customization.WSESW)o).AutoHide));
    
            WriteAttribute("UseTransparency", @"", Write21_YesNoIgnoreToggle(((Autodesk.AutoCAD.Customization.WSESW)o).UseTransparency));
    
            // Follows the XmlSerializer Specified convention: TransparencyAmount appears only when
            // TransparencyAmountSpecified is true, so an unset amount is omitted rather than
            // written as its default value.
            if (((Autodesk.AutoCAD.Customization.WSESW)o).TransparencyAmountSpecified) {
                WriteAttribute("TransparencyAmount", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).TransparencyAmount));
            }
    
            WriteAttribute("xval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).xval));
    
            WriteAttribute("yval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).yval));
    
            WriteAttribute("Height", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).Height));
    
            WriteAttribute("Width", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).Width));
    
            WriteAttribute("dockxval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).dockxval));
    
            WriteAttribute("dockyval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).dockyval));
    
            WriteAttribute("dockwidth", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).dockwidth));
    
            WriteAttribute("dockheight", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).dockheight));
    
            // DefaultGroup, ClassName and CommandName are strings and disappear from the output
            // when null, while the converted numeric and toggle attributes around them are always
            // written.
            WriteAttribute("DefaultGroup", @"", ((Autodesk.AutoCAD.Customization.WSESW)o).DefaultGroup);
    
            WriteAttribute("ClassName", @"", ((Autodesk.AutoCAD.Customization.WSESW)o).ClassName);
    
            WriteAttribute("CommandName", @"", ((Autodesk.AutoCAD.Customization.WSESW)o).CommandName);
    
            WriteAttribute("CommandPosition", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.WSESW)o).CommandPosition));

            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.WSESW)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.WSESW)o).Revision, false, false);
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.WSESW)o).SerializedName, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Maps docked, floating and ignore to their names and any other value to its integer text;
        /// used for the DockFloat attribute of WSESW.
        /// </summary>
        string Write20_DockedFloatingIgnoreToggle(Autodesk.AutoCAD.Customization.DockedFloatingIgnoreToggle v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.DockedFloatingIgnoreToggle.docked: s = @"docked"; break;
                case Autodesk.AutoCAD.Customization.DockedFloatingIgnoreToggle.floating: s = @"floating"; break;
                case Autodesk.AutoCAD.Customization.DockedFloatingIgnoreToggle.ignore: s = @"ignore"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Converter for yes, no and ignore, used for WSESW attributes such as Display, AllowDock
        /// and UseTransparency.
        /// </summary>
        string Write21_YesNoIgnoreToggle(Autodesk.AutoCAD.Customization.YesNoIgnoreToggle v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.YesNoIgnoreToggle.yes: s = @"yes"; break;
                case Autodesk.AutoCAD.Customization.YesNoIgnoreToggle.no: s = @"no"; break;
                case Autodesk.AutoCAD.Customization.YesNoIgnoreToggle.ignore: s = @"ignore"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Converter for on, off and ignore; Workspace uses it for several interface parts and
        /// WSESW for AutoHide. A value outside the named members, such as 5, is written as 5.
        /// </summary>
        string Write22_OnOffIgnoreToggle(Autodesk.AutoCAD.Customization.OnOffIgnoreToggle v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.OnOffIgnoreToggle.on: s = @"on"; break;
                case Autodesk.AutoCAD.Customization.OnOffIgnoreToggle.off: s = @"off"; break;
                case Autodesk.AutoCAD.Customization.OnOffIgnoreToggle.ignore: s = @"ignore"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Writes the menu group: its Name, one MacroGroup per entry, the MenuRoot tree, and then
        /// the ribbon root and four lists written by reflection through WriteElement.
        /// </summary>
        void Write23_MenuGroup(string n, string ns, MenuGroup o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(MenuGroup))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("MenuGroup", null);
    
            WriteAttribute("Name", @"", ((Autodesk.AutoCAD.Customization.MenuGroup)o).Name);
    
            // MacroGroups is read through IList rather than ArrayList, so any list implementation
            // is accepted; null items are dropped and non-MacroGroup items throw at the cast.
            System.Collections.IList a24 = ((Autodesk.AutoCAD.Customization.MenuGroup)o).MacroGroups;
            if (a24 != null) {
                for (int ia24 = 0; ia24 < a24.Count; ia24++) {
                    Write24_MacroGroup("MacroGroup", null, ((Autodesk.AutoCAD.Customization.MacroGroup)a24[ia24]), false, false);
                }
            }
    
            // MenuRoot carries accelerators, overrides, buttons, menus and toolbars, and must come
            // after the macro groups so those child elements follow the macros in the output.
            Write29_MenuRoot("MenuRoot", null, ((Autodesk.AutoCAD.Customization.MenuGroup)o).MenuRoot, false, false);
            // RibbonRoot goes through WriteElement, which writes nothing for null.
            WriteElement("RibbonRoot", o.RibbonRoot);
            // Unlike MacroGroups, these four collections are enumerated without a null check, so
            // each must be non-null when a MenuGroup is written; every item becomes one element
            // named for its list and written by reflection.
            foreach (object qat in o.QuickAccessToolbars)
                WriteElement("QuickAccessToolbar", qat);
            foreach (object action in o.DoubleClickActions)
                WriteElement("DoubleClickAction", action);
            foreach (object type in o.QuickPropertiesObjectTypes)
                WriteElement("QuickPropertiesObjectType", type);
            foreach (object type in o.RolloverTooltipObjectTypes)
                WriteElement("RolloverTooltipObjectType", type);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the Name and Citizen attributes and then every MenuMacro of the group in list
        /// order.
        /// </summary>
        void Write24_MacroGroup(string n, string ns, MacroGroup o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(MacroGroup))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("MacroGroup", null);
    
            WriteAttribute("Name", @"", ((Autodesk.AutoCAD.Customization.MacroGroup)o).Name);
    
            WriteAttribute("Citizen", @"", ((Autodesk.AutoCAD.Customization.MacroGroup)o).Citizen);
    
            System.Collections.ArrayList a25 = ((Autodesk.AutoCAD.Customization.MacroGroup)o).MenuMacros;
            if (a25 != null) {
                for (int ia25 = 0; ia25 < a25.Count; ia25++) {
                    Write25_MenuMacro("MenuMacro", null, ((Autodesk.AutoCAD.Customization.MenuMacro)a25[ia25]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes UID and Revision, then one Macro element for each entry of Macros in list order.
        /// </summary>
        void Write25_MenuMacro(string n, string ns, MenuMacro o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(MenuMacro))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("MenuMacro", null);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.MenuMacro)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.MenuMacro)o).Revision, false, false);
    
            System.Collections.ArrayList a26 = ((Autodesk.AutoCAD.Customization.MenuMacro)o).Macros;
            if (a26 != null) {
                for (int ia26 = 0; ia26 < a26.Count; ia26++) {
                    Write26_Macro("Macro", null, ((Autodesk.AutoCAD.Customization.Macro)a26[ia26]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes one command macro: its type as a MacroType name, Revision, Name, the Command
        /// text, HelpString and the two image references, in that order.
        /// </summary>
        void Write26_Macro(string n, string ns, Macro o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(Macro))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("Macro", null);
    
            WriteAttribute("type", @"", Write28_MacroType(((Autodesk.AutoCAD.Customization.Macro)o).type));
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.Macro)o).Revision, false, false);
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.Macro)o).SerializedName, false, false);
    
            // WriteElementString writes nothing for a null Command, while an empty string still
            // produces an empty Command element.
            WriteElementString("Command", null, ((Autodesk.AutoCAD.Customization.Macro)o).Command);
    
            Write11_XlateString("HelpString", null, ((Autodesk.AutoCAD.Customization.Macro)o).SerializedHelpString, false, false);
    
            // Only the image name is written, as a reference; no image data goes into the
            // document.
            WriteImage("SmallImage", null, ((Autodesk.AutoCAD.Customization.Macro)o).SmallImage, false, false);
    
            WriteImage("LargeImage", null, ((Autodesk.AutoCAD.Customization.Macro)o).LargeImage, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes an image reference as an element with a single Name attribute holding imageName.
        /// A null name writes nothing when isNullable is false, which is how every caller in this
        /// class uses it. The start and end calls use the overloads without an object, so they pair
        /// only with each other.
        /// </summary>
        void WriteImage(string n, string ns, System.String imageName, bool isNullable, bool needType) {
            if (imageName == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            WriteStartElement(n, ns);
            if (needType) WriteXsiType("Image", null);
            WriteAttribute("Name", @"", imageName);
            WriteEndElement();
        }
    
        /// <summary>
        /// Maps each MacroType member, from Any through Legacy, to the identical name; values
        /// outside the named members are written as integers.
        /// </summary>
        string Write28_MacroType(Autodesk.AutoCAD.Customization.MacroType v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.MacroType.Any: s = @"Any"; break;
                case Autodesk.AutoCAD.Customization.MacroType.File: s = @"File"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Edit: s = @"Edit"; break;
                case Autodesk.AutoCAD.Customization.MacroType.View: s = @"View"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Insert: s = @"Insert"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Format: s = @"Format"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Tools: s = @"Tools"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Draw: s = @"Draw"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Dimension: s = @"Dimension"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Modify: s = @"Modify"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Window: s = @"Window"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Help: s = @"Help"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Overrides: s = @"Overrides"; break;
                case Autodesk.AutoCAD.Customization.MacroType.Legacy: s = @"Legacy"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Writes the body of a menu group in a fixed order: accelerators, overrides, mouse
        /// buttons, digitizer buttons, pull-down menus, toolbars, screen menus, image menus, tablet
        /// menus, and last the LSP files as text elements.
        /// </summary>
        void Write29_MenuRoot(string n, string ns, MenuRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(MenuRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("MenuRoot", null);
    
            WriteAttribute("Name", @"", ((Autodesk.AutoCAD.Customization.MenuRoot)o).Name);
    
            Write30_AcceleratorRoot("AcceleratorRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).AcceleratorRoot, false, false);
    
            Write37_OverrideRoot("OverrideRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).OverrideRoot, false, false);
    
            // The same ButtonRoot writer runs twice under different element names, MouseButtonRoot
            // and DigitizerButtonRoot, so only the element name tells the two sets apart in the
            // output.
            Write41_ButtonRoot("MouseButtonRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).MouseButtonRoot, false, false);
    
            Write41_ButtonRoot("DigitizerButtonRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).DigitizerButtonRoot, false, false);
    
            Write44_PopMenuRoot("PopMenuRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).PopMenuRoot, false, false);
    
            Write48_ToolbarRoot("ToolbarRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).ToolbarRoot, false, false);
    
            Write55_ScreenMenuRoot("ScreenMenuRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).ScreenMenuRoot, false, false);
    
            Write58_ImageMenuRoot("ImageMenuRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).ImageMenuRoot, false, false);
    
            Write61_TabletMenuRoot("TabletMenuRoot", null, ((Autodesk.AutoCAD.Customization.MenuRoot)o).TabletMenuRoot, false, false);
    
            // Each LSPFile entry is cast to string and written unchanged; unlike PartialMenuFile
            // paths in Write7_CommonItems, these are not shortened to a file name.
            System.Collections.ArrayList a66 = ((Autodesk.AutoCAD.Customization.MenuRoot)o).LSPFiles;
            if (a66 != null) {
                for (int ia66 = 0; ia66 < a66.Count; ia66++) {
                    WriteElementString("LSPFile", null, ((System.String)a66[ia66]));
                }
            }
    
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists the MenuAccelerator entries in order.
        /// </summary>
        void Write30_AcceleratorRoot(string n, string ns, AcceleratorRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(AcceleratorRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("AcceleratorRoot", null);
    
            System.Collections.ArrayList a31 = ((Autodesk.AutoCAD.Customization.AcceleratorRoot)o).MenuAccelerators;
            if (a31 != null) {
                for (int ia31 = 0; ia31 < a31.Count; ia31++) {
                    Write31_MenuAccelerator("MenuAccelerator", null, ((Autodesk.AutoCAD.Customization.MenuAccelerator)a31[ia31]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes UID and Revision, then hands the same object to Write32_Accelerator, which adds a
        /// nested Accelerator element holding the key combination and the macro link.
        /// </summary>
        void Write31_MenuAccelerator(string n, string ns, MenuAccelerator o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(MenuAccelerator))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("MenuAccelerator", null);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.MenuAccelerator)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.MenuAccelerator)o).Revision, false, false);
    
            // The same object is passed on; Write32_Accelerator opens its element without o, so o
            // is not registered a second time while the outer element is still open.
            Write32_Accelerator("Accelerator", null, ((Autodesk.AutoCAD.Customization.MenuAccelerator)o), false, false);

            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Accelerator child of a MenuAccelerator: the KeyCombo element followed by the
        /// macro link from WriteMacroID. The type check repeats the one in Write31_MenuAccelerator
        /// because both receive the same object.
        /// </summary>
        void Write32_Accelerator(string n, string ns, MenuAccelerator o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(MenuAccelerator))
                    throw CreateUnknownTypeException(o);
            }
    
            // Uses the start and end overloads without o: o is still open as the outer
            // MenuAccelerator element, and registering it again would be reported as a circular
            // reference.
            WriteStartElement(n, ns);
    
            if (needType) WriteXsiType("Accelerator", null);
    
            Write33_AccelKeyCombo("KeyCombo", null, ((Autodesk.AutoCAD.Customization.MenuAccelerator)o).KeyCombo, false, false);
            // WriteMacroID writes nothing when the ID counts as empty, which leaves Accelerator
            // holding only KeyCombo.
            WriteMacroID(o.MacroID);
            WriteEndElement();
        }
    
        /// <summary>
        /// Writes the key combination as attributes: accKeys through the AccelKeys converter,
        /// AccelChar and VirtualChar as strings omitted when null, and bUseVirtual through
        /// XmlConvert.
        /// </summary>
        void Write33_AccelKeyCombo(string n, string ns, AccelKeyCombo o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(AccelKeyCombo))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("AccelKeyCombo", null);
    
            WriteAttribute("accKeys", @"", Write34_AccelKeys(((Autodesk.AutoCAD.Customization.AccelKeyCombo)o).accKeys));
    
            WriteAttribute("AccelChar", @"", ((Autodesk.AutoCAD.Customization.AccelKeyCombo)o).AccelChar);
    
            WriteAttribute("VirtualChar", @"", ((Autodesk.AutoCAD.Customization.AccelKeyCombo)o).VirtualChar);
    
            WriteAttribute("bUseVirtual", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.AccelKeyCombo)o).bUseVirtual));

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Maps modifier values to text joined by plus signs: SHIFTCTRLALT becomes SHIFT+CTRL+ALT,
        /// so for the four combined values the written text differs from the member name. Any other
        /// value is written as its integer.
        /// </summary>
        string Write34_AccelKeys(Autodesk.AutoCAD.Customization.AccelKeys v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.AccelKeys.NONE: s = @"NONE"; break;
                case Autodesk.AutoCAD.Customization.AccelKeys.SHIFT: s = @"SHIFT"; break;
                case Autodesk.AutoCAD.Customization.AccelKeys.CTRL: s = @"CTRL"; break;
                case Autodesk.AutoCAD.Customization.AccelKeys.ALT: s = @"ALT"; break;
                case Autodesk.AutoCAD.Customization.AccelKeys.SHIFTCTRL: s = @"SHIFT+CTRL"; break;
                case Autodesk.AutoCAD.Customization.AccelKeys.SHIFTALT: s = @"SHIFT+ALT"; break;
                case Autodesk.AutoCAD.Customization.AccelKeys.CTRLALT: s = @"CTRL+ALT"; break;
                case Autodesk.AutoCAD.Customization.AccelKeys.SHIFTCTRLALT: s = @"SHIFT+CTRL+ALT"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }

        /// <summary>
        /// Writes an element of the parts of the model that the methods above do not know (ribbon, quick-access
        /// toolbars, workspace ribbon tabs) as its XML attributes say: a member marked XmlAttribute as an attribute,
        /// the Revision of a versioned element, then each member marked XmlElement as a child element (a list: one
        /// element an item, named by the item's type). XmlSerializationReader1 reads it back. A null writes nothing.
        /// </summary>
        void WriteElement(string n, object o) {
            // A null value ends here before any tag is opened, so callers may pass members that
            // are unset.
            if (o == null)
                return;
            // Passing o registers it as in use until the matching WriteEndElement(o), so an object
            // graph that reaches itself is reported instead of recursing without end.
            WriteStartElement(n, null, o);
            // Fields and properties are gathered once and scanned twice, so the attribute pass and
            // the element pass see the same members in the same order.
            System.Collections.Generic.List<System.Reflection.MemberInfo> members = new System.Collections.Generic.List<System.Reflection.MemberInfo>();
            // GetFields and GetProperties without binding flags return public members only, so a
            // non-public member is never written even if it carries an XML attribute.
            members.AddRange(o.GetType().GetFields());
            members.AddRange(o.GetType().GetProperties());
            foreach (System.Reflection.MemberInfo m in members) {
                // Only members that carry XmlAttribute are read; every other member, including an
                // indexer whose getter would need arguments, is never evaluated in this pass.
                XmlAttributeAttribute a = (XmlAttributeAttribute)Attribute.GetCustomAttribute(m, typeof(XmlAttributeAttribute));
                object v = a == null ? null : MemberValue(m, o);
                // A null value writes no attribute. A bool goes through XmlConvert to give
                // lowercase true or false, where Convert.ToString would give True; other values
                // use invariant-culture text, so 2.5 stays 2.5 under a culture with a decimal
                // comma. An empty AttributeName falls back to the member name.
                if (v != null)
                    WriteAttribute(a.AttributeName.Length > 0 ? a.AttributeName : m.Name, "", v is bool ? System.Xml.XmlConvert.ToString((bool)v) : Convert.ToString(v, CultureInfo.InvariantCulture));
            }
            // For a Versionable object the Revision element comes right after the attributes and
            // before any other child.
            if (o is Versionable)
                Write3_Revision("Revision", null, ((Versionable)o).Revision, false, false);
            // This pass must follow the attribute pass and Revision: once a child element has been
            // written, the XmlWriter can no longer add attributes to this element.
            foreach (System.Reflection.MemberInfo m in members) {
                XmlElementAttribute[] e = (XmlElementAttribute[])Attribute.GetCustomAttributes(m, typeof(XmlElementAttribute));
                // Members without XmlElement are skipped. For a list member every XmlElement
                // attribute is kept, to map item types to element names; a single value uses the
                // first attribute's ElementName, or the member name when that name is empty.
                object v = e.Length == 0 ? null : MemberValue(m, o);
                // Each list item is written once for every XmlElement whose Type equals the item's
                // exact runtime type, and an item matching none is left out; items must be
                // non-null, since GetType is called on each. With element name A for type X and B
                // for type Y, items x, y, x come out as A, B, A. Each element recurses into
                // WriteElement.
                if (v is IList) {
                    foreach (object item in (IList)v)
                        foreach (XmlElementAttribute x in e)
                            if (x.Type == item.GetType())
                                WriteElement(x.ElementName, item);
                }
                else if (v != null)
                    WriteElement(e[0].ElementName.Length > 0 ? e[0].ElementName : m.Name, v);
            }
            // Closes the element opened at the start and releases o from the set of objects in
            // use.
            WriteEndElement(o);
        }

        /// <summary>
        /// Reads a field or property value by reflection; any member that is not a FieldInfo is
        /// treated as a PropertyInfo, which holds for the lists WriteElement builds, and getters
        /// are called without index arguments.
        /// </summary>
        static object MemberValue(System.Reflection.MemberInfo m, object o) {
            return m is System.Reflection.FieldInfo ? ((System.Reflection.FieldInfo)m).GetValue(o) : ((System.Reflection.PropertyInfo)m).GetValue(o, null);
        }

        /// <summary>
        /// Writes the link from a menu item to its macro as MenuItem containing MacroRef, whose
        /// MenuMacroID attribute holds the ID; an ID of M1 gives MenuItem, MacroRef MenuMacroID=M1.
        /// Nothing is written when Util.IsEmpty returns true for the ID. Callers invoke it after
        /// their attributes and other children, right before closing their own element.
        /// </summary>
        void WriteMacroID(string macroID) {
          if (!Util.IsEmpty(macroID)) {
            WriteStartElement("MenuItem");
            WriteStartElement("MacroRef");
            WriteAttribute("MenuMacroID", @"", macroID);
            // The two end calls close MacroRef and then MenuItem, in reverse order of opening.
            WriteEndElement();
            WriteEndElement();
          }
        }
    
        /// <summary>
        /// Lists every Override in order.
        /// </summary>
        void Write37_OverrideRoot(string n, string ns, OverrideRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(OverrideRoot))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("OverrideRoot", null);
    
            System.Collections.ArrayList a39 = ((Autodesk.AutoCAD.Customization.OverrideRoot)o).Overrides;
            if (a39 != null) {
                for (int ia39 = 0; ia39 < a39.Count; ia39++) {
                    Write38_Override("Override", null, ((Autodesk.AutoCAD.Customization.Override)a39[ia39]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes an override definition: UID, Revision, the Key element, Name, Description, then
        /// each OverrideItem.
        /// </summary>
        void Write38_Override(string n, string ns, Override o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(Override))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("Override", null);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.Override)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.Override)o).Revision, false, false);
    
            // The element is named Key although its type is OverrideKey; Write39_OverrideKey gives
            // it only a Code attribute.
            Write39_OverrideKey("Key", null, ((Autodesk.AutoCAD.Customization.Override)o).Key, false, false);
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.Override)o).SerializedName, false, false);
    
            Write11_XlateString("Description", null, ((Autodesk.AutoCAD.Customization.Override)o).SerializedDescription, false, false);
    
            System.Collections.ArrayList a40 = ((Autodesk.AutoCAD.Customization.Override)o).OverrideItems;
            if (a40 != null) {
                for (int ia40 = 0; ia40 < a40.Count; ia40++) {
                    Write40_OverrideItem("OverrideItem", null, ((Autodesk.AutoCAD.Customization.OverrideItem)a40[ia40]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        void Write39_OverrideKey(string n, string ns, OverrideKey o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(OverrideKey))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("OverrideKey", null);
    
            WriteAttribute("Code", @"", ((Autodesk.AutoCAD.Customization.OverrideKey)o).Code);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the KeyState attribute from SerializedKeyState and then, when the ID is not
        /// empty, the macro link.
        /// </summary>
        void Write40_OverrideItem(string n, string ns, OverrideItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(OverrideItem))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("OverrideItem", null);
    
            WriteAttribute("KeyState", @"", ((Autodesk.AutoCAD.Customization.OverrideItem)o).SerializedKeyState);
            WriteMacroID(o.MacroID);
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists ButtonGroups; MenuRoot calls this writer for both mouse and digitizer buttons.
        /// </summary>
        void Write41_ButtonRoot(string n, string ns, ButtonRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ButtonRoot))
                    throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ButtonRoot", null);
    
            System.Collections.ArrayList a43 = ((Autodesk.AutoCAD.Customization.ButtonRoot)o).ButtonGroups;
            if (a43 != null) {
                for (int ia43 = 0; ia43 < a43.Count; ia43++) {
                    Write42_ButtonGroup("ButtonGroup", null, ((Autodesk.AutoCAD.Customization.ButtonGroup)a43[ia43]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes UID, Revision, each alias as an Alias text element, then each ButtonItem.
        /// </summary>
        void Write42_ButtonGroup(string n, string ns, ButtonGroup o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ButtonGroup))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ButtonGroup", null);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ButtonGroup)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ButtonGroup)o).Revision, false, false);
    
            // Aliases is a string array: a null array writes no Alias elements, and a null entry
            // inside it is skipped by WriteElementString.
            System.String[] @a44 = ((Autodesk.AutoCAD.Customization.ButtonGroup)o).Aliases;
            if (@a44 != null) {
                for (int ia44 = 0; ia44 < @a44.Length; ia44++) {
                    WriteElementString("Alias", null, ((System.String)@a44[ia44]));
                }
            }
    
            System.Collections.ArrayList a45 = ((Autodesk.AutoCAD.Customization.ButtonGroup)o).ButtonItems;
            if (a45 != null) {
                for (int ia45 = 0; ia45 < a45.Count; ia45++) {
                    Write43_ButtonItem("ButtonItem", null, ((Autodesk.AutoCAD.Customization.ButtonItem)a45[ia45]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the BlankLine flag and UID, then Revision and the macro link.
        /// </summary>
        void Write43_ButtonItem(string n, string ns, ButtonItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ButtonItem))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ButtonItem", null);
    
            WriteAttribute("BlankLine", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.ButtonItem)o).BlankLine));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ButtonItem)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ButtonItem)o).Revision, false, false);
            WriteMacroID(o.MacroID);
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists PopMenus in order.
        /// </summary>
        void Write44_PopMenuRoot(string n, string ns, PopMenuRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(PopMenuRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("PopMenuRoot", null);
    
            System.Collections.ArrayList a46 = ((Autodesk.AutoCAD.Customization.PopMenuRoot)o).PopMenus;
            if (a46 != null) {
                for (int ia46 = 0; ia46 < a46.Count; ia46++) {
                    Write45_PopMenu("PopMenu", null, ((Autodesk.AutoCAD.Customization.PopMenu)a46[ia46]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes a pull-down menu: hasDiesel and UID attributes, Revision, aliases, Name,
        /// Description, then its entries, each either a PopMenuItem or a PopMenuRef.
        /// </summary>
        void Write45_PopMenu(string n, string ns, PopMenu o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(PopMenu))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("PopMenu", null);
    
            WriteAttribute("hasDiesel", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.PopMenu)o).hasDiesel));

            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.PopMenu)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.PopMenu)o).Revision, false, false);
    
            System.String[] @a48 = ((Autodesk.AutoCAD.Customization.PopMenu)o).Aliases;
            if (@a48 != null) {
                for (int ia48 = 0; ia48 < @a48.Length; ia48++) {
                    WriteElementString("Alias", null, ((System.String)@a48[ia48]));
                }
            }
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.PopMenu)o).SerializedName, false, false);
    
            Write11_XlateString("Description", null, ((Autodesk.AutoCAD.Customization.PopMenu)o).SerializedDescription, false, false);
    
            // Each entry is tested with is, which also matches derived types, and then passed to a
            // writer that demands the exact type, so a class derived from PopMenuItem passes this
            // test and throws in Write46_PopMenuItem. A null entry is skipped, and any other type
            // throws an unknown-type exception.
            System.Collections.ArrayList a51 = ((Autodesk.AutoCAD.Customization.PopMenu)o).PopMenuItems;
            if (a51 != null) {
                for (int ia51 = 0; ia51 < a51.Count; ia51++) {
                    object ai47 = a51[ia51];
    
                    if (ai47 is Autodesk.AutoCAD.Customization.PopMenuItem) {
                        Write46_PopMenuItem("PopMenuItem", null, ((Autodesk.AutoCAD.Customization.PopMenuItem)ai47), false, false);
                    }
                    else if (ai47 is Autodesk.AutoCAD.Customization.PopMenuRef) {
                        Write47_PopMenuRef("PopMenuRef", null, ((Autodesk.AutoCAD.Customization.PopMenuRef)ai47), false, false);
                    }
                    else if (ai47 != null) throw CreateUnknownTypeException((object)ai47);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes IsSeparator, hasDiesel and UID, then Revision, the NameRef text and the macro
        /// link, in that order.
        /// </summary>
        void Write46_PopMenuItem(string n, string ns, PopMenuItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(PopMenuItem))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("PopMenuItem", null);
    
            WriteAttribute("IsSeparator", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.PopMenuItem)o).IsSeparator));
    
            WriteAttribute("hasDiesel", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.PopMenuItem)o).hasDiesel));

            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.PopMenuItem)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.PopMenuItem)o).Revision, false, false);
    
            // NameRef is an XlateStringRef, not an XlateString, so it goes through
            // WriteMM_XlateStringRef.
            WriteMM_XlateStringRef("NameRef", null, ((Autodesk.AutoCAD.Customization.PopMenuItem)o).SerializedNameRef, false, false);
            WriteMacroID(o.MacroID);
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes a translatable string reference like Write11_XlateString but with UID before
        /// xlate and the type checked against XlateStringRef; the text follows as element content
        /// after both attributes.
        /// </summary>
        void WriteMM_XlateStringRef(string n, string ns, XlateStringRef o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(XlateStringRef))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("XlateStringRef", null);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.XlateStringRef)o).UID);
    
            WriteAttribute("xlate", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.XlateStringRef)o).xlate));
    
            WriteValue(((Autodesk.AutoCAD.Customization.XlateStringRef)o).Text);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes a reference to another pull-down menu: pUID and UID attributes and Revision, with
        /// no content of its own.
        /// </summary>
        void Write47_PopMenuRef(string n, string ns, PopMenuRef o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(PopMenuRef))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("PopMenuRef", null);
    
            WriteAttribute("pUID", "", ((Autodesk.AutoCAD.Customization.PopMenuRef)o).pUID);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.PopMenuRef)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.PopMenuRef)o).Revision, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists Toolbars in order.
        /// </summary>
        void Write48_ToolbarRoot(string n, string ns, ToolbarRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ToolbarRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ToolbarRoot", null);
    
            System.Collections.ArrayList a52 = ((Autodesk.AutoCAD.Customization.ToolbarRoot)o).Toolbars;
            if (a52 != null) {
                for (int ia52 = 0; ia52 < a52.Count; ia52++) {
                    Write49_Toolbar("Toolbar", null, ((Autodesk.AutoCAD.Customization.Toolbar)a52[ia52]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes a toolbar: orientation, visibility, position, rows and UID as attributes, then
        /// Revision, aliases, Description, Name and its items.
        /// </summary>
        void Write49_Toolbar(string n, string ns, Toolbar o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(Toolbar))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("Toolbar", null);
    
            WriteAttribute("ToolbarOrient", @"", Write17_ToolbarOrient(((Autodesk.AutoCAD.Customization.Toolbar)o).ToolbarOrient));
    
            WriteAttribute("ToolbarVisible", @"", Write54_ToolbarVisible(((Autodesk.AutoCAD.Customization.Toolbar)o).ToolbarVisible));
    
            WriteAttribute("xval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.Toolbar)o).xval));
    
            WriteAttribute("yval", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.Toolbar)o).yval));
    
            WriteAttribute("rows", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.Toolbar)o).rows));

            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.Toolbar)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.Toolbar)o).Revision, false, false);
    
            System.String[] @a53 = ((Autodesk.AutoCAD.Customization.Toolbar)o).Aliases;
            if (@a53 != null) {
                for (int ia53 = 0; ia53 < @a53.Length; ia53++) {
                    WriteElementString("Alias", null, ((System.String)@a53[ia53]));
                }
            }
    
            // Description is written before Name here, the reverse of PopMenu and ScreenMenu;
            // element order in the output follows the order of these calls.
            Write11_XlateString("Description", null, ((Autodesk.AutoCAD.Customization.Toolbar)o).SerializedDescription, false, false);
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.Toolbar)o).SerializedName, false, false);
    
            System.Collections.ArrayList a54 = ((Autodesk.AutoCAD.Customization.Toolbar)o).ToolbarItems;
            if (a54 != null) {
                for (int ia54 = 0; ia54 < a54.Count; ia54++) {
                    object ai50 = a54[ia54];
    
                    // ToolbarFlyout is tested first, then ToolbarButton, then ToolbarControl;
                    // since is also matches derived types, if one of these classes derives from
                    // another, this order decides which writer receives the item, and that writer
                    // then requires the exact type. Null items are skipped and other types throw.
                    if (ai50 is Autodesk.AutoCAD.Customization.ToolbarFlyout) {
                        Write52_ToolbarFlyout("ToolbarFlyout", null, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)ai50), false, false);
                    }
                    else if (ai50 is Autodesk.AutoCAD.Customization.ToolbarButton) {
                        Write53_ToolbarButton("ToolbarButton", null, ((Autodesk.AutoCAD.Customization.ToolbarButton)ai50), false, false);
                    }
                    else if (ai50 is Autodesk.AutoCAD.Customization.ToolbarControl) {
                        Write50_ToolbarControl("ToolbarControl", null, ((Autodesk.AutoCAD.Customization.ToolbarControl)ai50), false, false);
                    }
                    else if (ai50 != null) throw CreateUnknownTypeException((object)ai50);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes which built-in control a toolbar slot holds as the Control attribute, plus UID
        /// and Revision.
        /// </summary>
        void Write50_ToolbarControl(string n, string ns, ToolbarControl o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ToolbarControl))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ToolbarControl", null);
    
            WriteAttribute("Control", @"", Write51_ControlType(((Autodesk.AutoCAD.Customization.ToolbarControl)o).Control));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ToolbarControl)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ToolbarControl)o).Revision, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Maps each ControlType member to the identical name; values outside the named members
        /// become integers.
        /// </summary>
        string Write51_ControlType(Autodesk.AutoCAD.Customization.ControlType v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.ControlType.LayerControl: s = @"LayerControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.LineTypeControl: s = @"LineTypeControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.OPTColorControl: s = @"OPTColorControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.LineWeightControl: s = @"LineWeightControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.RefblknameControl: s = @"RefblknameControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.ViewportScaleControl: s = @"ViewportScaleControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.ViewControl: s = @"ViewControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.PlotStyleControl: s = @"PlotStyleControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.UCSControl: s = @"UCSControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.DimStyleControl: s = @"DimStyleControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.UndoSkinnyButtonControl: s = @"UndoSkinnyButtonControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.RedoSkinnyButtonControl: s = @"RedoSkinnyButtonControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.TxtStyleControl: s = @"TxtStyleControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.TblStyleControl: s = @"TblStyleControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.NamedViewControl: s = @"NamedViewControl"; break;
                case Autodesk.AutoCAD.Customization.ControlType.WorkspacesControl: s = @"WorkspacesControl"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Writes UseOwnIcon, pTargetAlias and UID, then Revision, FlyoutName, Description and the
        /// two image references.
        /// </summary>
        void Write52_ToolbarFlyout(string n, string ns, ToolbarFlyout o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ToolbarFlyout))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ToolbarFlyout", null);
    
            WriteAttribute("UseOwnIcon", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).UseOwnIcon));
    
            WriteAttribute("pTargetAlias", @"", ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).pTargetAlias);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).Revision, false, false);
    
            Write11_XlateString("FlyoutName", null, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).SerializedFlyoutName, false, false);
    
            Write11_XlateString("Description", null, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).SerializedDescription, false, false);
    
            WriteImage("SmallImage", null, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).SmallImage, false, false);
    
            WriteImage("LargeImage", null, ((Autodesk.AutoCAD.Customization.ToolbarFlyout)o).LargeImage, false, false);

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes IsSeparator and UID, then Revision, Name and the macro link.
        /// </summary>
        void Write53_ToolbarButton(string n, string ns, ToolbarButton o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ToolbarButton))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ToolbarButton", null);
    
            WriteAttribute("IsSeparator", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.ToolbarButton)o).IsSeparator));

            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ToolbarButton)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ToolbarButton)o).Revision, false, false);
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.ToolbarButton)o).SerializedName, false, false);
            WriteMacroID(o.MacroID);
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Maps hide and show to their names and any other value to its integer text, for the
        /// ToolbarVisible attribute.
        /// </summary>
        string Write54_ToolbarVisible(Autodesk.AutoCAD.Customization.ToolbarVisible v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.ToolbarVisible.hide: s = @"hide"; break;
                case Autodesk.AutoCAD.Customization.ToolbarVisible.show: s = @"show"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    
        /// <summary>
        /// Lists ScreenMenus in order.
        /// </summary>
        void Write55_ScreenMenuRoot(string n, string ns, ScreenMenuRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ScreenMenuRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ScreenMenuRoot", null);
    
            System.Collections.ArrayList a56 = ((Autodesk.AutoCAD.Customization.ScreenMenuRoot)o).ScreenMenus;
            if (a56 != null) {
                for (int ia56 = 0; ia56 < a56.Count; ia56++) {
                    Write56_ScreenMenu("ScreenMenu", null, ((Autodesk.AutoCAD.Customization.ScreenMenu)a56[ia56]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes StartLine and UID, then Revision, aliases, Name, Description and each
        /// ScreenMenuItem.
        /// </summary>
        void Write56_ScreenMenu(string n, string ns, ScreenMenu o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ScreenMenu))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ScreenMenu", null);
    
            WriteAttribute("StartLine", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.ScreenMenu)o).StartLine));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ScreenMenu)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ScreenMenu)o).Revision, false, false);
    
            System.String[] @a57 = ((Autodesk.AutoCAD.Customization.ScreenMenu)o).Aliases;
            if (@a57 != null) {
                for (int ia57 = 0; ia57 < @a57.Length; ia57++) {
                    WriteElementString("Alias", null, ((System.String)@a57[ia57]));
                }
            }
    
            Write11_XlateString("Name", null, ((Autodesk.AutoCAD.Customization.ScreenMenu)o).SerializedName, false, false);
    
            Write11_XlateString("Description", null, ((Autodesk.AutoCAD.Customization.ScreenMenu)o).SerializedDescription, false, false);
    
            System.Collections.ArrayList a58 = ((Autodesk.AutoCAD.Customization.ScreenMenu)o).ScreenMenuItems;
            if (a58 != null) {
                for (int ia58 = 0; ia58 < a58.Count; ia58++) {
                    Write57_ScreenMenuItem("ScreenMenuItem", null, ((Autodesk.AutoCAD.Customization.ScreenMenuItem)a58[ia58]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the BlankLine flag and UID, then Revision and the macro link.
        /// </summary>
        void Write57_ScreenMenuItem(string n, string ns, ScreenMenuItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ScreenMenuItem))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ScreenMenuItem", null);
    
            WriteAttribute("BlankLine", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.ScreenMenuItem)o).BlankLine));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ScreenMenuItem)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ScreenMenuItem)o).Revision, false, false);
            WriteMacroID(o.MacroID);
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists ImageMenus in order.
        /// </summary>
        void Write58_ImageMenuRoot(string n, string ns, ImageMenuRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ImageMenuRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ImageMenuRoot", null);
    
            System.Collections.ArrayList a59 = ((Autodesk.AutoCAD.Customization.ImageMenuRoot)o).ImageMenus;
            if (a59 != null) {
                for (int ia59 = 0; ia59 < a59.Count; ia59++) {
                    Write59_ImageMenu("ImageMenu", null, ((Autodesk.AutoCAD.Customization.ImageMenu)a59[ia59]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes UID, Revision and aliases, then DialogTitle where other menus have Name, then
        /// Description and each ImageMenuItem.
        /// </summary>
        void Write59_ImageMenu(string n, string ns, ImageMenu o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ImageMenu))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ImageMenu", null);
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ImageMenu)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ImageMenu)o).Revision, false, false);
    
            System.String[] @a60 = ((Autodesk.AutoCAD.Customization.ImageMenu)o).Aliases;
            if (@a60 != null) {
                for (int ia60 = 0; ia60 < @a60.Length; ia60++) {
                    WriteElementString("Alias", null, ((System.String)@a60[ia60]));
                }
            }
    
            Write11_XlateString("DialogTitle", null, ((Autodesk.AutoCAD.Customization.ImageMenu)o).SerializedDialogTitle, false, false);
    
            Write11_XlateString("Description", null, ((Autodesk.AutoCAD.Customization.ImageMenu)o).SerializedDescription, false, false);
    
            System.Collections.ArrayList a61 = ((Autodesk.AutoCAD.Customization.ImageMenu)o).ImageMenuItems;
            if (a61 != null) {
                for (int ia61 = 0; ia61 < a61.Count; ia61++) {
                    Write60_ImageMenuItem("ImageMenuItem", null, ((Autodesk.AutoCAD.Customization.ImageMenuItem)a61[ia61]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Adds the SlideLibrary and SlideName string attributes, left out when null, to the
        /// BlankLine and UID attributes shared with other menu items, then Revision and the macro
        /// link.
        /// </summary>
        void Write60_ImageMenuItem(string n, string ns, ImageMenuItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(ImageMenuItem))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("ImageMenuItem", null);
    
            WriteAttribute("BlankLine", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.ImageMenuItem)o).BlankLine));
    
            WriteAttribute("SlideLibrary", @"", ((Autodesk.AutoCAD.Customization.ImageMenuItem)o).SlideLibrary);
    
            WriteAttribute("SlideName", @"", ((Autodesk.AutoCAD.Customization.ImageMenuItem)o).SlideName);

            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.ImageMenuItem)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.ImageMenuItem)o).Revision, false, false);
            WriteMacroID(o.MacroID);
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Lists TabletMenus in order.
        /// </summary>
        void Write61_TabletMenuRoot(string n, string ns, TabletMenuRoot o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(TabletMenuRoot))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("TabletMenuRoot", null);
    
            System.Collections.ArrayList a62 = ((Autodesk.AutoCAD.Customization.TabletMenuRoot)o).TabletMenus;
            if (a62 != null) {
                for (int ia62 = 0; ia62 < a62.Count; ia62++) {
                    Write62_TabletMenu("TabletMenu", null, ((Autodesk.AutoCAD.Customization.TabletMenu)a62[ia62]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes TabletArea, Rows and Columns as converted attributes with UID, then Revision,
        /// aliases and each TabletMenuItem.
        /// </summary>
        void Write62_TabletMenu(string n, string ns, TabletMenu o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(TabletMenu))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("TabletMenu", null);
    
            WriteAttribute("TabletArea", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.TabletMenu)o).TabletArea));
    
            WriteAttribute("Rows", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.TabletMenu)o).Rows));
    
            WriteAttribute("Columns", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.TabletMenu)o).Columns));
    
            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.TabletMenu)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.TabletMenu)o).Revision, false, false);
    
            System.String[] @a63 = ((Autodesk.AutoCAD.Customization.TabletMenu)o).Aliases;
            if (@a63 != null) {
                for (int ia63 = 0; ia63 < @a63.Length; ia63++) {
                    WriteElementString("Alias", null, ((System.String)@a63[ia63]));
                }
            }
    
            System.Collections.ArrayList a64 = ((Autodesk.AutoCAD.Customization.TabletMenu)o).TabletMenuItems;
            if (a64 != null) {
                for (int ia64 = 0; ia64 < a64.Count; ia64++) {
                    Write63_TabletMenuItem("TabletMenuItem", null, ((Autodesk.AutoCAD.Customization.TabletMenuItem)a64[ia64]), false, false);
                }
            }

            WriteEndElement(o);
        }
    
        /// <summary>
        /// Writes the BlankLine flag and UID, then Revision and the macro link.
        /// </summary>
        void Write63_TabletMenuItem(string n, string ns, TabletMenuItem o, bool isNullable, bool needType) {
            if (((object)o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
    
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(System.Object) && t != typeof(TabletMenuItem))
                    throw CreateUnknownTypeException(o);
            }
    
            WriteStartElement(n, ns, o);
    
            if (needType) WriteXsiType("TabletMenuItem", null);
    
            WriteAttribute("BlankLine", @"", System.Xml.XmlConvert.ToString(((Autodesk.AutoCAD.Customization.TabletMenuItem)o).BlankLine));

            WriteAttribute("UID", "", ((Autodesk.AutoCAD.Customization.TabletMenuItem)o).UID);
    
            Write3_Revision("Revision", null, ((Autodesk.AutoCAD.Customization.TabletMenuItem)o).Revision, false, false);
            WriteMacroID(o.MacroID);
            WriteEndElement(o);
        }
    
        /// <summary>
        /// Required by the base class; it registers nothing, since every type is handled by the
        /// writer methods in this class.
        /// </summary>
        protected override void InitCallbacks() {
        }
    
        /// <summary>
        /// Public entry point: writes the XML declaration, then a comment holding the localized
        /// Cui_edit_warning resource, then either an empty CustSection tag for null or the full
        /// tree. The object is cast to CustSection, so another type throws InvalidCastException; a
        /// derived class passes the cast but Write1_CustSection then rejects it.
        /// </summary>
        public void Write64_CustSection(object o) {
            // Must come first so the declaration precedes the comment; XML allows a comment before
            // the root element.
            WriteStartDocument();
    
            Writer.WriteComment(LocalResources.GetString("Cui_edit_warning"));
    
            if (o == null) {
                WriteEmptyTag("CustSection", null);
                return;
            }
            // Gives the base class a fresh table of objects in use, which the WriteStartElement
            // calls that take an object fill and the matching WriteEndElement calls empty, so
            // reference cycles in the tree are detected.
            TopLevelElement();
            Write1_CustSection("CustSection", null, ((Autodesk.AutoCAD.Customization.CustSection)o), false, false);
        }
    
        /// <summary>
        /// Maps Model, Layout and ignore to text for the Workspace StartOn attribute; values
        /// outside the named members become integers.
        /// </summary>
        string Write65_ModelLayoutIgnoreToggle(Autodesk.AutoCAD.Customization.ModelLayoutIgnoreToggle v) {
            string s = null;
            switch (v) {
                case Autodesk.AutoCAD.Customization.ModelLayoutIgnoreToggle.Model: s = @"Model"; break;
                case Autodesk.AutoCAD.Customization.ModelLayoutIgnoreToggle.Layout: s = @"Layout"; break;
                case Autodesk.AutoCAD.Customization.ModelLayoutIgnoreToggle.ignore: s = @"ignore"; break;
                default: s = ((int)v).ToString(CultureInfo.InvariantCulture); break;
            }
            return s;
        }
    }

}

#pragma warning restore 1591
