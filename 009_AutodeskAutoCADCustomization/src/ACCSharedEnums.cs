/*
 * Declares the enumerations the customization model uses for toolbar, workspace, control, macro,
 * key and clone settings. Most are marked with XmlTypeAttribute, so XmlSerializer writes each
 * value as its member name, and many members carry a Description string such as PROP_Value_On.
 * Numeric values matter wherever a field keeps its default of zero: some sets start at 1 and leave
 * zero unnamed, while others start at 0. ToolbarControlType repeats the numbering of the first
 * fifteen ControlType members.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using System.ComponentModel;

using T = Autodesk.AutoCAD.Customization;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// An enumeration of on, off and ignore states
    /// </summary>
    [XmlTypeAttribute]
    public enum OnOffIgnoreToggle
    {
        /// <summary>
        /// Numbering starts at 1, so on is 1, off 2 and ignore 3. An unassigned field holds 0,
        /// which matches no member and which XmlSerializer cannot write as a name.
        /// </summary>
        [Description("PROP_Value_On")]
        on = 1,
        [Description("PROP_Value_Off")]
        off,
        [Description("PROP_Value_Ignore")]
        ignore
    } ;

    /// <summary>
    /// An enumeration of the toolbar orientations
    /// </summary>
    [XmlTypeAttribute]
    public enum ToolbarOrient
    {
        /// <summary>
        /// floating is 1 and right is 5; as in OnOffIgnoreToggle, zero names no orientation.
        /// </summary>
        [Description("PROP_Value_Floating")]
        floating = 1,
        [Description("PROP_Value_Top")]
        top,
        [Description("PROP_Value_Bottom")]
        bottom,
        [Description("PROP_Value_Left")]
        left,
        [Description("PROP_Value_Right")]
        right
    } ;

    /// <summary>
    /// Same orientations and values as ToolbarOrient, floating 1 to right 5, plus ignore as 6.
    /// </summary>
    [XmlTypeAttribute]
    public enum ESWOrient
    {
        [Description("PROP_Value_Floating")]
        floating = 1,
        [Description("PROP_Value_Top")]
        top,
        [Description("PROP_Value_Bottom")]
        bottom,
        [Description("PROP_Value_Left")]
        left,
        [Description("PROP_Value_Right")]
        right,
		[Description("PROP_Value_Ignore")]
		ignore
    } ;

    /// <summary>
    /// Starts at 0, so a field never set reads as hide.
    /// </summary>
    [XmlTypeAttribute]
    public enum ToolbarVisible
    {
        [Description("PROP_Value_Hide")]
        hide,
        [Description("PROP_Value_Show")]
        show
    } ;

    /// <summary>
    /// Model is 0, Layout 1 and ignore 2; zero is a valid member here, unlike in the orientation
    /// sets.
    /// </summary>
    [XmlTypeAttribute]
    public enum ModelLayoutIgnoreToggle
    {
        [Description("PROP_Value_Model")]
        Model,
        [Description("PROP_Value_Layout")]
        Layout,
        [Description("PROP_Value_Ignore")]
        ignore
    } ;



    /// <summary>
    /// no is 0, so a new field holds no rather than ignore.
    /// </summary>
    [XmlTypeAttribute]
    public enum YesNoIgnoreToggle
    {
        [Description("PROP_Value_No")]
        no,
        [Description("PROP_Value_Yes")]
        yes,
        [Description("PROP_Value_Ignore")]
        ignore
    } ;


    /// <summary>
    /// docked is 0, floating 1 and ignore 2.
    /// </summary>
    [XmlTypeAttribute]
    public enum DockedFloatingIgnoreToggle
    {
        [Description("PROP_Value_Docked")]
        docked,
        [Description("PROP_Value_Floating")]
        floating,
        [Description("PROP_Value_Ignore")]
        ignore
    } ;


    /// <summary>
    /// Required for XmlSerializer to work correctly.
    /// </summary>
    [XmlTypeAttribute]
    public enum ControlType
    {
        /// <summary>
        /// LayerControl is 1 and the count runs up to WorkspacesControl at 16; the members after it
        /// carry no Description and continue from 17.
        /// </summary>
        [Description("PROP_Value_LayerControl")]
        LayerControl = 1,
        [Description("PROP_Value_LineTypeControl")]
        LineTypeControl,
        [Description("PROP_Value_OPTColorControl")]
        OPTColorControl,
        [Description("PROP_Value_LineWeightControl")]
        LineWeightControl,
        [Description("PROP_Value_RefblknameControl")]
        RefblknameControl,
        [Description("PROP_Value_ViewportScaleControl")]
        ViewportScaleControl,
        [Description("PROP_Value_ViewControl")]
        ViewControl,
        [Description("PROP_Value_PlotStyleControl")]
        PlotStyleControl,
        [Description("PROP_Value_UCSControl")]
        UCSControl,
        [Description("PROP_Value_DimStyleControl")]
        DimStyleControl,
        [Description("PROP_Value_UndoSkinnyButtonControl")]
        UndoSkinnyButtonControl,
        [Description("PROP_Value_RedoSkinnyButtonControl")]
        RedoSkinnyButtonControl,
        [Description("PROP_Value_TxtStyleControl")]
        TxtStyleControl,
        [Description("PROP_Value_TblStyleControl")]
        TblStyleControl,
        [Description("PROP_Value_NamedViewControl")]
        NamedViewControl,
        [Description("PROP_Value_WorkspacesControl")]
        WorkspacesControl,
        // The controls the ribbon and dashboard panels show (no toolbar control type of their own).
        ACAD_IPE_TEXT_HEIGHT_COMBO_CONTROL,
        ArrayEditNameControl,
        CustomControl,
        DashboardColor,
        FindTextControl,
        LAYER_STATES_COMBO_CONTROL,
        LIGHTS_BRIGHTNESS_SLIDER_CONTROL,
        LIGHTS_COLOR_CORRECT_TEMP_CONTROL,
        LIGHTS_CONTRAST_SLIDER_CONTROL,
        LIGHTS_DATE_SLIDER_CONTROL,
        LIGHTS_MIDTONES_SLIDER_CONTROL,
        LIGHTS_TIME_SLIDER_CONTROL,
        LOCKEDLAYER_TRANSPARENCY_SLIDER_CONTROL,
        MldStyleControl,
        RENDER_IMAGE_QUALITY_CONTROL,
        RENDER_OUTPUT_FILE_CONTROL,
        RENDER_OUTPUT_SIZE_CONTROL,
        RENDER_PRESET_LIST,
        RENDER_PROGRESS_CONTROL,
        S3N_COMBO_CONTROL,
        S3N_POINT_TRIPLET2_CONTROL,
        S3N_POINT_TRIPLET3_CONTROL,
        S3N_STEP_POS_SLIDER_CONTROL,
        S3N_STEP_SECS_SLIDER_CONTROL,
        S3N_ZOOM_SLIDER_CONTROL,
        T2D_LAYER_FILTER_COMBO_CONTROL,
        VSSTYLES_COMBO_CONTROL,
        VS_EDGE_COLOR_CONTROL,
        VS_EDGE_JITTER_SLIDER_CONTROL,
        VS_EDGE_OVERHANG_SLIDER_CONTROL,
        VS_INTERSECTION_EDGE_COLOR_CONTROL,
        VS_OBSCURED_EDGE_COLOR_CONTROL,
        /// <summary>
        /// This member is 49, the highest value. Unset below is given 0 explicitly, so although it
        /// is declared last it is what an unassigned ControlType field holds.
        /// </summary>
        VS_SILHOUETTE_EDGE_WIDTH_SLIDER_CONTROL,
        /// <summary>No control chosen yet.</summary>
        Unset = 0
    } ;

    /// <summary>
    /// Required for XmlSerializer to work correctly.
    /// </summary>
    [XmlTypeAttribute]
    public enum MacroType
    {
        /// <summary>
        /// Any is 0, so an unassigned MacroType is Any; Legacy is 13.
        /// </summary>
        [Description("PROP_Value_Any")]
        Any = 0,
        [Description("PROP_Value_File")]
        File,
        [Description("PROP_Value_Edit")]
        Edit,
        [Description("PROP_Value_View")]
        View,
        [Description("PROP_Value_Insert")]
        Insert,
        [Description("PROP_Value_Format")]
        Format,
        [Description("PROP_Value_Tools")]
        Tools,
        [Description("PROP_Value_Draw")]
        Draw,
        [Description("PROP_Value_Dimension")]
        Dimension,
        [Description("PROP_Value_Modify")]
        Modify,
        [Description("PROP_Value_Window")]
        Window,
        [Description("PROP_Value_Help")]
        Help,
        [Description("PROP_Value_Overrides")]
        Overrides,
        [Description("PROP_Value_Legacy")]
        Legacy,
        // The kinds of elements the command list filters by (no macro has them as its type).
        Action,
        /// <summary>
        /// The count goes on from Action at 14, with Alias at 15, up to kNonLegacy at 26; none of
        /// these carry a Description.
        /// </summary>
        Alias,
        ContextMenu,
        DialogControl,
        KeyboardShortcut,
        ManufacturerMenu,
        MenuBarMacro,
        MenuMacro,
        MouseButton,
        ScreenMenu,
        TemporaryOverride,
        kLegacyOnly,
        kNonLegacy
    } ;



    /// <summary>
    /// Not marked with XmlTypeAttribute. Replace is 0, Rename 1 and Check 2, and the members after
    /// Check continue from 3.
    /// </summary>
    public enum ContainerCloneAction
    {
        Replace,
        Rename,
        Check,
        // What the editor's copy of a container does when the target holds one of that name.
        Copy,
        CreateNewUnique,
        Error,
        Override,
        Preserve,
        Skip
    } ;

    /// <summary>
    /// Required for XmlSerializer to work correctly.
    /// </summary>
    [XmlTypeAttribute]
    public enum AccelKeys
    {
        /// <summary>
        /// NONE is 0 and has no Description. Values run one by one, SHIFT 1, CTRL 2, ALT 3,
        /// SHIFTCTRL 4, so they are not bit flags: SHIFT | CTRL gives 3, which is ALT, not
        /// SHIFTCTRL.
        /// </summary>
        NONE,
        [Description("JT_Key_Shift")]
        SHIFT,
        [Description("JT_Key_Ctrl")]
        CTRL,
        [Description("JT_Key_Alt")]
        ALT,
        /// <summary>
        /// XmlEnumAttribute makes XmlSerializer write and read this member as SHIFT+CTRL instead of
        /// its name; the three combinations below work the same way.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("SHIFT+CTRL")]
        [Description("JT_Key_Ctrl_Shift")]
        SHIFTCTRL,
        [System.Xml.Serialization.XmlEnumAttribute("SHIFT+ALT")]
        [Description("JT_Key_Shift_Alt")]
        SHIFTALT,
        [System.Xml.Serialization.XmlEnumAttribute("CTRL+ALT")]
        [Description("JT_Key_Ctrl_Alt")]
        CTRLALT,
        [System.Xml.Serialization.XmlEnumAttribute("SHIFT+CTRL+ALT")]
        [Description("JT_Key_Ctrl_Shift_Alt")]
        SHIFTCTRLALT
    } ;


    /// <summary>
    /// kLayerControl through kNamedViewControl take 1 to 15, the same numbers as LayerControl
    /// through NamedViewControl in ControlType, so a cast between the two sets keeps the matching
    /// name for these fifteen.
    /// </summary>
    public enum ToolbarControlType
    {
        kLayerControl = 1,
        kLineTypeControl,
        kOPTColorControl,
        kLineWeightControl,
        kRefblknameControl,
        kViewportScaleControl,
        kViewControl,
        kPlotStyleControl,
        kUCSControl,
        kDimStyleControl,
        kUndoSkinnyButtonControl,
        kRedoSkinnyButtonControl,
        kTxtStyleControl,
        kTblStyleControl,
        kNamedViewControl
    } ;

    /// <summary>
    /// Tool types that are part of a toolbar.
    /// </summary>
    public enum ToolbarToolType
    {
        /// <summary>
        /// kToolbar is 0 and kToolbarSeparator is 4.
        /// </summary>
        kToolbar,
        kToolbarButton,
        kToolbarFlyout,
        kToolbarControl,
        kToolbarSeparator
    } ;


    /// <summary>
    /// Tool modifier values that appear on a toolbar button tool.
    /// </summary>
    public enum ToolbarFlags
    {
        /// <summary>
        /// Each value is a separate bit, so they combine with |: kShowTool | kOwnIcon is 5. There
        /// is no FlagsAttribute, so ToString on such a combined value prints the number rather than
        /// the member names.
        /// </summary>
        kShowTool = 0x0001,
        kListed = 0x0002,
        kOwnIcon = 0x0004,
        kHideOn = 0x0008
    } ;

    /// <summary>
    /// The types of things that can be attached to a button or an aux
    /// </summary>
    public enum BUTTONPREFIX
    {
        /// <summary>
        /// BUTTONS is 0 and AUX 1, so an unassigned field reads as BUTTONS.
        /// </summary>
        BUTTONS,
        AUX
    } ;

   /// <summary>
    /// an enumeration of the key states
   /// </summary>
    public enum OverrideKeyState
    {
        /// <summary>
        /// Down is 0, so an unassigned OverrideKeyState reads as Down.
        /// </summary>
        Down, 
        Up
    } ;
}
