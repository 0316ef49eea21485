/*
 * Builds and holds a typed list of CommandListEntry items that describe the user-interface
 * controls which can be placed on toolbars and ribbons. populateControlElements first walks the
 * ControlType values below 5000 other than CustomControl. For each one it looks up a native flag
 * through GetFlagForControlType and adds a toolbar entry only when Internal.Utils.IsFlagOn reports
 * that flag as on. It then asks RibbonContent once for every ribbon control, caches the id/name
 * pairs in _ribbonControlDict, and adds one ribbon entry per cached pair, so a second call appends
 * a second set of entries without repeating the ribbon query. Sort reorders the stored entries in
 * place through CommandListEntryComparer.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Internal;
using System.Diagnostics.CodeAnalysis;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Typed wrapper over CollectionBase: entries are stored as objects in the base list and cast
    /// back to CommandListEntry on read, so anything added through the base IList must be a
    /// CommandListEntry or the indexer's cast throws.
    /// </summary>
    public class CommandList : System.Collections.CollectionBase
    {
        #region Native methods to get the system controls

        #region Control flags defined in platform/acapp/arxsdk/UI/adui/inc/dlw/IAdDlwControlEnhanced.h
        // control flag integers for the controls
        const uint IDS_STR_MLDSTYLECONTROL_ON = 0x000000e9u /* 233 */;
        const uint IDS_STR_NAMEDVIEWCONTROL_ON = 0x0000011fu /* 287 */;
        const uint IDS_STR_VIEWCONTROL_ON = 0x00000120u /* 288 */;
        const uint IDS_STR_COLORCONTROL_ON = 0x0000012au /* 298 */;
        const uint IDS_STR_DIMSTYLECONTROL_ON = 0x00000122u /* 290 */;
        const uint IDS_STR_LAYERCONTROL_ON = 0x00000123u /* 291 */;
        const uint IDS_STR_LTYPECONTROL_ON = 0x00000124u /* 292 */;
        const uint IDS_STR_LINEWEIGHTCONTROL_ON = 0x00000125u /* 293 */;
        const uint IDS_STR_MREDO_R_ON = 0x00000126u /* 294 */;
        const uint IDS_STR_MREDO_U_ON = 0x00000127u /* 295 */;
        const uint IDS_STR_PLOTSTYLECONTROL_ON = 0x00000128u /* 296 */;
        const uint IDS_STR_REFBLKNAMECONTROL_ON = 0x00000129u /* 297 */;
        const uint IDS_STR_TBLSTYLECONTROL_ON = 0x0000012au /* 298 */;
        const uint IDS_STR_TEXTSTYLECONTROL_ON = 0x0000012bu /* 299 */;
        const uint IDS_STR_UCSCONTROL_ON = 0x0000012cu /* 300 */;
        const uint IDS_STR_VIEWPORTSCALECONTROL_ON = 0x0000012du /* 301 */;
        const uint IDS_STR_WORKSPACESCONTROL_ON = 0x0000012eu /* 302 */;
        const uint IDS_STR_ARRAYEDITCONTROL_ON = 0x00000133u /* 307 */;
        const uint IDS_STR_FINDTEXTCONTROL_ON = 0x0000014bu /* 331 */;

        #region Dashboard controls
        const uint IDS_STR_DB_3DN_COMBO_CONTROL = 0x0000011fu /* 287 */;
        const uint IDS_STR_DB_3DN_POINT_TRIPLET1_CONTROL = 0x00000120u /* 288 */;
        const uint IDS_STR_DB_3DN_POINT_TRIPLET2_CONTROL = 0x00000121u /* 289 */;
        const uint IDS_STR_DB_RENDER_PROGRESS_CONTROL = 0x0000013eu /* 318 */;
        const uint IDS_STR_DB_RENDER_STYLE_CONTROL = 0x00000177u /* 375 */;
        const uint IDS_STR_DB_2D_LAYER_FILTER_COMBO_CONTROL = 0x00000149u /* 329 */;
        #endregion
        #endregion

        /// <summary>
        /// Maps a ControlType to the numeric flag that populateControlElements hands to IsFlagOn,
        /// for example LayerControl gives IDS_STR_LAYERCONTROL_ON (291); any type not listed falls
        /// to the default and yields 0.
        /// </summary>
        static uint GetFlagForControlType(ControlType type)
        {
            switch (type)
            {
                // Dialog controls
                case ControlType.LayerControl: return IDS_STR_LAYERCONTROL_ON;
                case ControlType.LineTypeControl: return IDS_STR_LTYPECONTROL_ON;
                case ControlType.OPTColorControl: return IDS_STR_COLORCONTROL_ON;
                case ControlType.LineWeightControl: return IDS_STR_LINEWEIGHTCONTROL_ON;
                case ControlType.RefblknameControl: return IDS_STR_REFBLKNAMECONTROL_ON;
                case ControlType.ViewportScaleControl: return IDS_STR_VIEWPORTSCALECONTROL_ON;
                case ControlType.ViewControl: return IDS_STR_VIEWCONTROL_ON;
                case ControlType.PlotStyleControl: return IDS_STR_PLOTSTYLECONTROL_ON;
                case ControlType.UCSControl: return IDS_STR_UCSCONTROL_ON;
                case ControlType.DimStyleControl: return IDS_STR_DIMSTYLECONTROL_ON;
                case ControlType.UndoSkinnyButtonControl: return IDS_STR_MREDO_U_ON;
                case ControlType.RedoSkinnyButtonControl: return IDS_STR_MREDO_R_ON;
                case ControlType.TxtStyleControl: return IDS_STR_TEXTSTYLECONTROL_ON;
                case ControlType.TblStyleControl: return IDS_STR_TBLSTYLECONTROL_ON;
                case ControlType.NamedViewControl: return IDS_STR_NAMEDVIEWCONTROL_ON;
                case ControlType.WorkspacesControl: return IDS_STR_WORKSPACESCONTROL_ON;
                case ControlType.MldStyleControl: return IDS_STR_MLDSTYLECONTROL_ON;
                case ControlType.FindTextControl: return IDS_STR_FINDTEXTCONTROL_ON;
                case ControlType.ArrayEditNameControl: return IDS_STR_ARRAYEDITCONTROL_ON;

                // Some of the Dashboard Controls actually belongs to Dialog Box Controls category.
                // Group to Dashboard Controls Flags
                case ControlType.S3N_COMBO_CONTROL: return IDS_STR_DB_3DN_COMBO_CONTROL;
                // The suffixes shift by one here: the enum's TRIPLET2 pairs with the TRIPLET1 flag
                // and TRIPLET3 with TRIPLET2, matching the same pairing used for the control-name
                // strings.
                case ControlType.S3N_POINT_TRIPLET2_CONTROL: return IDS_STR_DB_3DN_POINT_TRIPLET1_CONTROL;
                case ControlType.S3N_POINT_TRIPLET3_CONTROL: return IDS_STR_DB_3DN_POINT_TRIPLET2_CONTROL;
                case ControlType.RENDER_PROGRESS_CONTROL: return IDS_STR_DB_RENDER_PROGRESS_CONTROL;
                case ControlType.RENDER_PRESET_LIST: return IDS_STR_DB_RENDER_STYLE_CONTROL;
                case ControlType.T2D_LAYER_FILTER_COMBO_CONTROL: return IDS_STR_DB_2D_LAYER_FILTER_COMBO_CONTROL;
                // Types with no flag of their own, such as CustomControl or the lights sliders,
                // get 0, and populateControlElements still passes that 0 to IsFlagOn rather than
                // skipping the type here.
                default: return 0;
            }
        }
        #endregion ~ Native methods

        // control type to string
        #region Toolbar and Ribbon control names
        const string ACADTB_LAYERCONTROL = "LayerControl";
        const string ACADTB_LINETYPECONTROL = "LineTypeControl";
        const string ACADTB_LINEWEIGHTCONTROL = "LineWeightControl";
        const string ACADTB_OPTCOLORCONTROL = "OPTColorControl";
        const string ACADTB_REFBLKNAMECONTROL = "RefblknameControl";
        const string ACADTB_ARRAYEDITNAMECONTROL = "ArrayEditNameControl";
        const string ACADTB_VIEWPORTSCALECONTROL = "ViewportScaleControl";
        const string ACADTB_VIEWCONTROL = "ViewControl";
        const string ACADTB_PLOTSTYLECONTROL = "PlotStyleControl";
        const string ACADTB_UCSCONTROL = "UCSControl";
        const string ACADTB_DIMSTYLECONTROL = "DimStyleControl";
        const string ACADTB_TXTSTYLECONTROL = "TxtStyleControl";
        const string ACADTB_TBLSTYLECONTROL = "TblStyleControl";
        const string ACADTB_MLDSTYLECONTROL = "MldStyleControl";
        const string ACADTB_NAMEDVIEWCONTROL = "NamedViewControl";
        const string ACADTB_UNDOSKINNYBUTTONCONTROL = "UndoSkinnyButtonControl";
        const string ACADTB_REDOSKINNYBUTTONCONTROL = "RedoSkinnyButtonControl";
        const string ACADTB_WORKSPACESCONTROL = "WorkspacesControl";
        const string ACADTB_FINDTEXTCOMBOCONTROL = "FindTextControl";

        /// <summary>
        /// Holds the same text as ACADTB_FINDTEXTCOMBOCONTROL; GetStringForControlType returns the
        /// COMBO constant for FindTextControl.
        /// </summary>
        const string ACADTB_FINDTEXTCONTROL = "FindTextControl";        
        /// <summary>
        /// Name returned for ControlType.CustomControl, the one type populateControlElements leaves
        /// out of the toolbar list.
        /// </summary>
        const string ACADDB_CUSTOMCONTROL = "CustomControl";
        #endregion
        #region Dashboard Control Names

        #region 3D Nav and Other Constants

        /// <summary>
        /// Unlike the toolbar names above, these strings do not repeat the enum member names, so
        /// S3N_ZOOM_SLIDER_CONTROL maps to "Nav3DLensLengthSlider"; code that needs the control
        /// name must go through GetStringForControlType rather than ControlType.ToString().
        /// </summary>
        const string ACADDB_3DNAVVIEWCOMBOCTRL = "3DNavViewComboCtrl";
        const string ACADDB_3DNAVZOOMSLIDERCONTROL = "Nav3DLensLengthSlider";
        const string ACADDB_3DNAVSTEPSIZESLIDERCONTROL = "Nav3DStepSizeSlider";
        const string ACADDB_3DNAVSTEPSPERSECSLIDERCONTROL = "Nav3DStepVelocitySlider";
        const string ACADDB_3DNAVPOINTTRIPLET1 = "3DNavPointTriplet1";
        const string ACADDB_3DNAVPOINTTRIPLET2 = "3DNavPointTriplet2";

        #endregion

        #region Lights Constants

        const string ACADDB_LIGHTSLIDERCONTROL1 = "LightsDateSlider";
        const string ACADDB_LIGHTSLIDERCONTROL2 = "LightsTimeSlider";
        const string ACADDB_LIGHTSLIDERCONTROL3 = "LightsBrightnessSlider";
        const string ACADDB_LIGHTSLIDERCONTROL4 = "LightsContrastSlider";
        const string ACADDB_LIGHTSLIDERCONTROL5 = "LightsMidTonesSlider";
        const string ACADDB_LIGHTCOLORCORRECTCTRL = "LightColorCorrectCtrl";

        #endregion

        #region Render Constants

        const string ACADDB_RENDERSTYLECONTROL = "RenderPresetList";
        const string ACADDB_RENDERPROGRESSCONTROL = "RenderProgressControl";
        const string ACADDB_RENDERIMAGEQUALITYCONTROL = "RenderQualitySlider";
        const string ACADDB_RENDEROUTPUTFILECONTROL = "RenderOutputFileButton";
        const string ACADDB_RENDEROUTPUTSIZECONTROL = "OutputSizeList";

        #endregion

        #region VS Constants

        const string ACADDB_VSSTYLESCOMBOCONTROL = "VisualStyleCombo";
        const string ACADDB_VSEDGECOLORCONTROL = "VisualStyleEdgeColor";
        const string ACADDB_VSEDGEOVERHANGSLIDERCONTROL = "VisualStyleEdgeOverhangSlider";
        const string ACADDB_VSJITTEREDGESLIDERCONTROL = "VisualStyleEdgeJitterSlider";
        const string ACADDB_VSSILHOUETTEEDGEWIDTHSLIDERCONTROL = "VisualStyleSilouetteEdgesJitterSlider";
        const string ACADDB_VSOBSCUREDEDGECOLORCONTROL = "VisualStyleObscuredEdgeColor";
        const string ACADDB_VSINTERSECTIONEDGECOLORCONTROL = "VisualStyleIntersectionEdgeColor";

        const string ACADDB_LAYERSTATECOMBOCONTROL = "LayerStateCombo";
        const string ACADDB_LAYERLOCKTRANSPARENCYSLIDERCONTROL = "LockedLayerFadingSlider";
        const string ACADDB_LAYERFILTERCOMBOCONTROL = "LayerFilterComboControl";

        #endregion

        const string ACADDB_TEXTHEIGHTCOMBOCONTROL = "IPEFontSizeCombo";

        #endregion

        #region Control dictionaries

		#region Control flags defined in platform/acapp/arxsdk/UI/adui/inc/dlw/IAdDlwControlEnhanced.h
        #region Ribbon Control Flags
		const uint IDS_STR_RIBBONFINDTEXTCONTROL = 0x00000122u /* 290 */;
		const uint IDS_STR_RIBBONTEXTBOXITEM = 0x00000123u /* 291 */;
		const uint IDS_STR_RENDEROUTPUTFILETEXTBOX = 0x00000124u /* 292 */;
		const uint IDS_STR_RENDEROUTPUTFILETOGGLEBUTTON = 0x0000014du /* 333 */;
		const uint IDS_STR_RENDEROUTPUTFILEBUTTON = 0x0000014eu /* 334 */;
		const uint IDS_STR_TOOLPALETTETOGGLE = 0x0000014fu /* 335 */;
		const uint IDS_STR_PROPERTIESTOGGLE = 0x00000150u /* 336 */;
		const uint IDS_STR_QUICKCALCTOGGLE = 0x00000151u /* 337 */;
		const uint IDS_STR_EXTERNALREFERENCESTOGGLE = 0x00000152u /* 338 */;
		const uint IDS_STR_SHEETSETMANAGERTOGGLE = 0x00000153u /* 339 */;
		const uint IDS_STR_MARKUPSETMANAGERTOGGLE = 0x00000154u /* 340 */;
		const uint IDS_STR_DESIGNCENTERTOGGLE = 0x00000155u /* 341 */;
		const uint IDS_STR_LIGHTSTOGGLE = 0x00000156u /* 342 */;
		const uint IDS_STR_MATERIALSTOGGLE = 0x00000157u /* 343 */;
		const uint IDS_STR_VISUALSTYLESTOGGLE = 0x00000158u /* 344 */;
		const uint IDS_STR_ADVANCEDRENDERSETTINGSTOGGLE = 0x00000159u /* 345 */;
		const uint IDS_STR_DBCONNECTTOGGLE = 0x0000015au /* 346 */;
		const uint IDS_STR_DRAWINGSTATUSBARTOGGLE = 0x0000015cu /* 348 */;
		const uint IDS_STR_RIBBONTEXTBOX = 0x0000015du /* 349 */;
		const uint IDS_STR_VISUALSTYLECOMBO = 0x0000015fu /* 351 */;
		const uint IDS_STR_TABLESTYLECOMBO = 0x00000160u /* 352 */;
		const uint IDS_STR_LINETYPECOMBO = 0x00000161u /* 353 */;
		const uint IDS_STR_LINEWEIGHTCOMBO = 0x00000162u /* 354 */;
		const uint IDS_STR_TEXTSTYLECOMBO = 0x00000163u /* 355 */;
		const uint IDS_STR_DIMENSIONSTYLECOMBO = 0x00000164u /* 356 */;
		const uint IDS_STR_MULTILEADERSTYLECOMBO = 0x00000165u /* 357 */;
		const uint IDS_STR_VIEWPORTLIST = 0x00000166u /* 358 */;
		const uint IDS_STR_RENDERPRESETLIST = 0x00000167u /* 359 */;
		const uint IDS_STR_OUTPUTSIZELIST = 0x00000168u /* 360 */;
		const uint IDS_STR_PLOTSTYLECOMBO = 0x00000169u /* 361 */;
		const uint IDS_STR_VISUALSTYLEEDGECOLOR = 0x0000016au /* 362 */;
		const uint IDS_STR_VISUALSTYLEOBSCUREDEDGETOGGLE = 0x0000016bu /* 363 */;
		const uint IDS_STR_VISUALSTYLEOBSCUREDEDGECOLOR = 0x0000016cu /* 364 */;
		const uint IDS_STR_VISUALSTYLEINTERSECTIONEDGETOGGLE = 0x0000016du /* 365 */;
		const uint IDS_STR_VISUALSTYLEINTERSECTIONEDGECOLOR = 0x0000016eu /* 366 */;
		const uint IDS_STR_LOCKEDLAYERFADINGTOGGLE = 0x0000016fu /* 367 */;
		const uint IDS_STR_LOCKEDLAYERFADINGSLIDER = 0x00000170u /* 368 */;
		const uint IDS_STR_VISUALSTYLEEDGEOVERHANGTOGGLE = 0x00000171u /* 369 */;
		const uint IDS_STR_VISUALSTYLEEDGEOVERHANGSLIDER = 0x00000172u /* 370 */;
		const uint IDS_STR_VISUALSTYLEEDGEJITTERTOGGLE = 0x00000173u /* 371 */;
		const uint IDS_STR_VISUALSTYLEEDGEJITTERSLIDER = 0x00000174u /* 372 */;
		const uint IDS_STR_VISUALSTYLESILOUETTEEDGESJITTERTOGGLE = 0x00000175u /* 373 */;
		const uint IDS_STR_VISUALSTYLESILOUETTEEDGESJITTERSLIDER = 0x0000015bu /* 347 */;
		const uint IDS_STR_LIGHTSDATESLIDER = 0x0000015eu /* 350 */;
		const uint IDS_STR_LIGHTSTIMESLIDER = 0x0000014au /* 330 */;
		const uint IDS_STR_LIGHTSBRIGHTNESSSLIDER = 0x00000146u /* 326 */;
		const uint IDS_STR_LIGHTSCONTRASTSLIDER = 0x00000147u /* 327 */;
		const uint IDS_STR_LIGHTSMIDTONESSLIDER = 0x00000148u /* 328 */;
		const uint IDS_STR_RENDERQUALITYSLIDER = 0x00000140u /* 320 */;
		const uint IDS_STR_NAV3DLENSLENGTHSLIDER = 0x00000141u /* 321 */;
		const uint IDS_STR_NAV3DSTEPSIZESLIDER = 0x00000142u /* 322 */;
		const uint IDS_STR_NAV3DSTEPVELOCITYSLIDER = 0x00000143u /* 323 */;
		const uint IDS_STR_TFONTSIZECOMBO = 0x0000013du /* 317 */;
		const uint IDS_STR_OPENDRAWINGSLIST = 0x0000013bu /* 315 */;
		const uint IDS_STR_STATUSBARPANESCHECKLIST = 0x0000013cu /* 316 */;
		const uint IDS_STR_RIBBONLOCKINGBUTTON = 0x00000145u /* 325 */;
		const uint IDS_STR_OBJECTCOLORCOMBO = 0x00000144u /* 324 */;
		const uint IDS_STR_SUNPROPERTIESTOGGLE = 0x00000176u /* 374 */;
		const uint IDS_STR_DEFAULTLIGHTINGTOGGLE = 0x00000178u /* 376 */;
		const uint IDS_STR_SUNSTATUSENABLEDTOGGLE = 0x0000013fu /* 319 */;
		const uint IDS_STR_ISXRAYMODETOGGLE = 0x00000135u /* 309 */;
		const uint IDS_STR_DRAWINGRECOVERYMANAGERTOGGLE = 0x00000136u /* 310 */;
		const uint IDS_STR_LAYERSTATECOMBO = 0x00000137u /* 311 */;
		const uint IDS_STR_LIGHTGLYPHDISPLAYTOGGLE = 0x00000138u /* 312 */;
		const uint IDS_STR_CAMERASDISPLAYTOGGLE = 0x00000139u /* 313 */;
		const uint IDS_STR_LAYERTOGGLE = 0x0000013au /* 314 */;
		const uint IDS_STR_VIEWCUBETOGGLE = 0x00000179u /* 377 */;
		const uint IDS_STR_COMMANDLINETOGGLE = 0x0000017au /* 378 */;
        #endregion
        #endregion

        /// <summary>
        /// Ribbon control cache keyed by ribbon control Id with its Name as value; it stays null
        /// until the first populateControlElements call, after which it is never rebuilt for the
        /// life of this list.
        /// </summary>
        private Dictionary<string, string> _ribbonControlDict = null;
        #endregion
        
        /// <summary>
        /// Localized label for the placeholder section that groups toolbar control entries; the
        /// resource lookup runs again on every read, so the value follows the current resources
        /// rather than being captured once.
        /// </summary>
        internal static string kControl
        {
            get { return LocalResources.GetString("DLG_CONTROL"); }
        }

        /// <summary>
        /// Localized label for the placeholder section that groups ribbon control entries, read
        /// from resources on each access like kControl.
        /// </summary>
        internal static string kRibbonControl
        {
            get { return LocalResources.GetString("DLG_RIBBONCONTROL"); }
        }

        #region ControlType -> internal control name
        /// <summary>
        /// Translates a ControlType into the control's internal name string. For the toolbar-style
        /// types the result equals the enum member name (LayerControl gives "LayerControl"), while
        /// dashboard types get their own names (RENDER_PRESET_LIST gives "RenderPresetList").
        /// </summary>
        public static string GetStringForControlType(ControlType type)
        {
            switch (type)
            {
                case ControlType.LayerControl: return ACADTB_LAYERCONTROL;
                case ControlType.LineTypeControl: return ACADTB_LINETYPECONTROL;
                case ControlType.LineWeightControl: return ACADTB_LINEWEIGHTCONTROL;
                case ControlType.OPTColorControl: return ACADTB_OPTCOLORCONTROL;
                case ControlType.RefblknameControl: return ACADTB_REFBLKNAMECONTROL;
                case ControlType.ArrayEditNameControl: return ACADTB_ARRAYEDITNAMECONTROL;
                case ControlType.ViewportScaleControl: return ACADTB_VIEWPORTSCALECONTROL;
                case ControlType.ViewControl: return ACADTB_VIEWCONTROL;
                case ControlType.PlotStyleControl: return ACADTB_PLOTSTYLECONTROL;
                case ControlType.UCSControl: return ACADTB_UCSCONTROL;
                case ControlType.DimStyleControl: return ACADTB_DIMSTYLECONTROL;
                case ControlType.TxtStyleControl: return ACADTB_TXTSTYLECONTROL;
                case ControlType.TblStyleControl: return ACADTB_TBLSTYLECONTROL;
                case ControlType.MldStyleControl: return ACADTB_MLDSTYLECONTROL;
                case ControlType.NamedViewControl: return ACADTB_NAMEDVIEWCONTROL;
                case ControlType.UndoSkinnyButtonControl: return ACADTB_UNDOSKINNYBUTTONCONTROL;
                case ControlType.RedoSkinnyButtonControl: return ACADTB_REDOSKINNYBUTTONCONTROL;
                case ControlType.WorkspacesControl: return ACADTB_WORKSPACESCONTROL;
                case ControlType.FindTextControl: return ACADTB_FINDTEXTCOMBOCONTROL;
                case ControlType.CustomControl: return ACADDB_CUSTOMCONTROL;
                case ControlType.S3N_COMBO_CONTROL: return ACADDB_3DNAVVIEWCOMBOCTRL;
                case ControlType.S3N_ZOOM_SLIDER_CONTROL: return ACADDB_3DNAVZOOMSLIDERCONTROL;
                case ControlType.S3N_STEP_POS_SLIDER_CONTROL: return ACADDB_3DNAVSTEPSIZESLIDERCONTROL;
                case ControlType.S3N_STEP_SECS_SLIDER_CONTROL: return ACADDB_3DNAVSTEPSPERSECSLIDERCONTROL;
                case ControlType.S3N_POINT_TRIPLET2_CONTROL: return ACADDB_3DNAVPOINTTRIPLET1;
                case ControlType.S3N_POINT_TRIPLET3_CONTROL: return ACADDB_3DNAVPOINTTRIPLET2;
                case ControlType.LIGHTS_DATE_SLIDER_CONTROL: return ACADDB_LIGHTSLIDERCONTROL1;
                case ControlType.LIGHTS_TIME_SLIDER_CONTROL: return ACADDB_LIGHTSLIDERCONTROL2;
                case ControlType.LIGHTS_BRIGHTNESS_SLIDER_CONTROL: return ACADDB_LIGHTSLIDERCONTROL3;
                case ControlType.LIGHTS_CONTRAST_SLIDER_CONTROL: return ACADDB_LIGHTSLIDERCONTROL4;
                case ControlType.LIGHTS_MIDTONES_SLIDER_CONTROL: return ACADDB_LIGHTSLIDERCONTROL5;
                case ControlType.LIGHTS_COLOR_CORRECT_TEMP_CONTROL: return ACADDB_LIGHTCOLORCORRECTCTRL;
                case ControlType.RENDER_PRESET_LIST: return ACADDB_RENDERSTYLECONTROL;
                case ControlType.RENDER_PROGRESS_CONTROL: return ACADDB_RENDERPROGRESSCONTROL;

                case ControlType.RENDER_IMAGE_QUALITY_CONTROL: return ACADDB_RENDERIMAGEQUALITYCONTROL;
                case ControlType.RENDER_OUTPUT_FILE_CONTROL: return ACADDB_RENDEROUTPUTFILECONTROL;

                case ControlType.RENDER_OUTPUT_SIZE_CONTROL: return ACADDB_RENDEROUTPUTSIZECONTROL;
                case ControlType.VSSTYLES_COMBO_CONTROL: return ACADDB_VSSTYLESCOMBOCONTROL;
                case ControlType.VS_EDGE_COLOR_CONTROL: return ACADDB_VSEDGECOLORCONTROL;
                case ControlType.VS_EDGE_OVERHANG_SLIDER_CONTROL: return ACADDB_VSEDGEOVERHANGSLIDERCONTROL;
                case ControlType.VS_EDGE_JITTER_SLIDER_CONTROL: return ACADDB_VSJITTEREDGESLIDERCONTROL;
                case ControlType.VS_SILHOUETTE_EDGE_WIDTH_SLIDER_CONTROL: return ACADDB_VSSILHOUETTEEDGEWIDTHSLIDERCONTROL;
                case ControlType.VS_OBSCURED_EDGE_COLOR_CONTROL: return ACADDB_VSOBSCUREDEDGECOLORCONTROL;
                case ControlType.VS_INTERSECTION_EDGE_COLOR_CONTROL: return ACADDB_VSINTERSECTIONEDGECOLORCONTROL;
                case ControlType.LAYER_STATES_COMBO_CONTROL: return ACADDB_LAYERSTATECOMBOCONTROL;
                case ControlType.LOCKEDLAYER_TRANSPARENCY_SLIDER_CONTROL: return ACADDB_LAYERLOCKTRANSPARENCYSLIDERCONTROL;
                case ControlType.T2D_LAYER_FILTER_COMBO_CONTROL: return ACADDB_LAYERFILTERCOMBOCONTROL;
                case ControlType.ACAD_IPE_TEXT_HEIGHT_COMBO_CONTROL: return ACADDB_TEXTHEIGHTCOMBOCONTROL;
            }
            // Any type without a case, including values added to ControlType later, comes back as
            // null, so callers must check before using the name.
            return null;
        }
        #endregion

        #region Add to map method
        /// <summary>
        /// Appends at the end of the list with no duplicate check, so calling
        /// populateControlElements twice yields repeated entries.
        /// </summary>
        public void Add(CommandListEntry a)
        {
            int index = List.Count;

            this.List.Add(a);
        }
        #endregion

        #region Accessing an entry by index
        /// <summary>
        /// Reads cast the stored object back to CommandListEntry, and writes go through
        /// CollectionBase.List so its validation hooks run; an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public CommandListEntry this[int index]
        {
            get
            {
                return (CommandListEntry)this.List[index];
            }
            set { this.List[index] = value; }
        }
        #endregion

        /// <summary>
        /// Adds an entry with a null display name, the form used for toolbar controls whose id is
        /// the enum member name.
        /// </summary>
        private void addControlEntry(CustomizationSection cui, CommandListFilter filter, string id)
        {
            Add(new CommandListEntry(cui, id, filter, null));
        }

        /// <summary>
        /// Adds an entry carrying an explicit display name, the form used for ribbon controls whose
        /// id and name both come from the ribbon query.
        /// </summary>
        private void addControlEntry(CustomizationSection cui, CommandListFilter filter, string id, string displayName)
        {
            Add(new CommandListEntry(cui, id, filter, displayName));
        }

        #region control as list of controls and from where they are available
        /// <summary>
        /// Fills the list in two passes. The first adds toolbar entries for enabled control types,
        /// and the second adds ribbon entries from a cache that is loaded on the first call only.
        /// Each entry points at one of two placeholder sections whose localized labels serve as the
        /// entry's source, and at a filter that records whether it belongs to toolbars or ribbons.
        /// Existing entries are kept, and new ones are appended after them.
        /// </summary>
        public void populateControlElements(MenuGroup menuGroup)
        {
            //
            // Lets have those controls in the command list as well since they can be
            // added in the UI (same set as toolbars allow)
            //

            CommandListFilter ribbonElem = new CommandListFilter(CommandListFilter.ControlElement.Ribbon);
            // Filter attached to every entry of the enum pass, marking it as a toolbar control.
            CommandListFilter toobarElem = new CommandListFilter(CommandListFilter.ControlElement.Toolbar);

            // New placeholder sections are created on each call, so entries from different calls
            // refer to different section objects that carry the same labels.
            DummyCustomizationSection tb = new DummyCustomizationSection(kControl);
            DummyCustomizationSection ribbon = new DummyCustomizationSection(kRibbonControl);
            
            //
            // Dialog controls
            //
            foreach (ControlType type in System.Enum.GetValues(typeof(ControlType))) {
                if (type != ControlType.CustomControl)      // Not an actual control
                {
                    // Only values under 5000 reach the flag check; for example a type valued 5001
                    // is passed over here without ever calling GetFlagForControlType.
                    if ((int)type < 5000) { // Dashboard controls code is valued from 5000...
                        // Types missing from GetFlagForControlType get 0 here and are still passed
                        // to IsFlagOn.
                        uint flag = GetFlagForControlType(type);
                        // The entry is added only when IsFlagOn returns true, so a disabled
                        // control simply does not appear in the list.
                        bool value = Autodesk.AutoCAD.Internal.Utils.IsFlagOn(flag, true);
                        if (value == true) {
                            string displayName = LocalResources.GetString("PROP_Value_" + type.ToString());
                            // The id is the enum member name, for example "LayerControl", which
                            // for these types matches what GetStringForControlType returns.
                            addControlEntry(tb, toobarElem, type.ToString());
                        }
                    }
                }
            }

            // Retrieve the ribbon controls, cache result
            if (_ribbonControlDict == null) {
                // 150 is only the starting capacity; the dictionary grows if the ribbon reports
                // more controls.
                _ribbonControlDict = new Dictionary<string, string>(150);
                // If the query returns null, the cache is left empty but non-null, so later calls
                // neither query again nor add any ribbon entries.
                var ctrlDict = Internal.Windows.RibbonContent.GetAllRibbonControls();
                if (ctrlDict != null) {
                    foreach (var ctrl in ctrlDict) {
                        // Ids must be unique, because Dictionary.Add throws ArgumentException on a
                        // repeated key, and that would leave the cache non-null and only partly
                        // filled.
                        _ribbonControlDict.Add(ctrl.Id, ctrl.Name);
                    }
                }
            }

            // Insert all the ribbon items into the command list we created.
            foreach (var ctrl in _ribbonControlDict) {
                // Entries follow the dictionary's enumeration order, which is not sorted; call
                // Sort afterwards if order matters.
                addControlEntry(ribbon, ribbonElem, ctrl.Key, ctrl.Value);
            }
        }
        #endregion controls

        // sort commandlist
        internal void Sort(CommandListEntryComparer.ColumnName column, bool ascending)
        {
            // An empty or single-entry list is already ordered, so the comparer is never built.
            if (List.Count < 2) {
                return;
            }

            // Comparer picks Name or Source and the direction once, then every pairwise comparison
            // during the sort uses those choices.
            CommandListEntryComparer a = new CommandListEntryComparer(column, ascending);
            // Sorting InnerList bypasses CollectionBase's change hooks; ArrayList.Sort is not
            // stable, so entries with equal keys may change their relative order.
            InnerList.Sort(a);
        }
    }
}
