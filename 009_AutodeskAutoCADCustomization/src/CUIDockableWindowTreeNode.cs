/*
 * Represents one dockable window inside a workspace as a tree node whose label is the window's
 * name and whose icon is picked by matching the window's class ID against a fixed set of ID
 * strings. The node has no context menu. When its label is asked to update, it fires the Modified
 * event of the workspace two levels up. The owning workspace node listens for that event and
 * relabels itself.
 */
namespace Autodesk.AutoCAD.Customization
{
	internal class CUIDockableWindowTreeNode : CUITreeNode
	{
		/// <summary>
		/// Text comes from esw.Name and the type is NodeTypes.Unknown. The base image is AutoCAD
		/// until the constructor body overwrites it.
		/// </summary>
		public CUIDockableWindowTreeNode(WorkspaceDockableWindow esw, CustomizationSection cui)
            : base(cui, esw, NodeTypes.Unknown, TreeNodeImageIndex.AutoCAD, esw.Name, false)
		{
            // Both indexes get the same value, so the icon does not change when the node is
            // selected.
            ImageIndex = SelectedImageIndex = getImageIndex(esw);
		}

        /// <summary>
        /// Maps the window's ClassName to an image index by comparing it with each constant in
        /// turn, and returns the first match cast to int.
        /// </summary>
        private int getImageIndex(WorkspaceDockableWindow w)
        {
            // These should only be windows that are supported in the DockablewindowCollection
            const string pcClass_CommandLine_COM = "{D5CF410D-3E11-4D0C-AE69-A75C9B788C47}";
            const string pcClass_Properties_COM = "{6D32A2D9-832E-11D2-A83C-0060B0872C0B}";
            const string pcClass_DesignCenter_COM = "{B371F8AA-7FF7-11D2-BA58-0060B0B5E151}";
            const string pcClass_ToolPalettes_COM = "{B17B40A6-2761-4BCC-BC48-2B8A465AA5EB}";
            const string pcClass_SheetSetMgr_COM = "{BEBBB318-2898-4C03-ADA2-360DC6B7AA69}";
            const string pcClass_InfoPalette_COM = "{941D0ACA-4F95-45E6-AA36-EEA7773D4924}";
            const string pcClass_DbConnect_COM = "{B6BCB9F4-84B2-11D2-A127-0060B0CE2DA0}";
            const string pcClass_MarkUp_COM = "{9403002C-2B99-4281-B9DD-F708E0858542}";
            const string pcClass_QuickCalc_COM = "{ACA19CF8-C061-4301-8E75-49DACFF072AD}";
            const string pcClass_ExtRef_COM = "{1A11B0B9-1AA0-4E71-95D1-C77737444340}";
            const string pcClass_RenderSettings_COM = "{888F0E83-D9B4-48A5-AEA9-3867A6121478}";
            const string pcClass_Dashboard_COM = "{12F4DCC5-8FDB-4937-8387-E628D5C2ABBF}";
            const string pcClass_Materials_COM = "{3DE1200A-089D-4CDF-9B39-EC44F585FE73}";
            const string pcClass_VisualStyle_COM = "{60284BE8-5CB0-474B-BD85-9D3335F5E471}";
            const string pcClass_LightsList_COM = "{0939E07C-FCEF-4C0D-8349-662031189B8A}";
            const string pcClass_SunProperties_COM = "{26C7CFE0-7187-4736-9B70-EF21C803A601}";
            const string pcClass_Ribbon_COM = "{B1AC3ED0-9573-4569-A97A-D9CAE382F5D2}";
            const string pcClass_LayerPropManager_COM = "{F1517EC6-62B7-4600-A00C-127FA2170291}";
            const string pcClass_MaterialLibraries_COM = "{9278AB26-9620-4FC2-87F1-E4C1187D2EEA}";
            const string pcClass_MaterialEditor_COM = "{2E558694-CA42-44DA-8B6B-9D455D210B2E}";
            const string pcClass_GeoLocation_COM = "{3F0454DB-405A-4AB5-986A-965A6E45675E}";
            const string pcClass_Blocks_Palette_COM = "{179F7AA7-82FB-4CD5-BBAA-D59AFFFE3CF2}";
            const string pcClass_CommandMacros_COM = "{DEF5EAB2-4398-460E-9934-46E2828818EF}";
            const string pcClass_ActivityInsights_COM = "{CE54472C-9C1E-4F64-8AC7-6E272AFD23CB}";
            const string pcClass_ActivityInsights_V2_COM = "{6B3144A6-1F3C-4A25-9FE4-B5B25ACF2565}";
            const string pcClass_PerfAnalyzer_COM = "{78C4B9F4-D811-44C2-BA26-467BDFD0BCA5}";
            const string pcClass_PushToAutodeskDocs_COM = "{9727DA32-10D8-440F-B46B-A578000C417E}";
            const string pcClass_AutodeskAssistant_COM = "{A2E6D88C-A87B-4051-B297-CE6E409B6301}";
            const string pcClass_TracePalette_COM = "{E62AF0F4-317D-4CF8-B210-E837C5A052C2}";
            const string pcClass_DraftAssist_COM = "{D1D3D3A4-3D3D-4D3D-8D3D-6D3D3D3D3D3D}";
            // The == comparison is ordinal and case-sensitive. A class ID written in different
            // letter case, or one not listed, falls through to the AutoCAD image.
            string sClassName = w.ClassName;
            // Starts at the fallback image, which the final else also assigns, so every path
            // returns a defined index.
            TreeNodeImageIndex imgInd = TreeNodeImageIndex.AutoCAD;

            if (sClassName == pcClass_CommandLine_COM)
                imgInd = TreeNodeImageIndex.ESWCommandLine;
            else if (sClassName == pcClass_Properties_COM)
                imgInd = TreeNodeImageIndex.ESWProperties;
            else if (sClassName == pcClass_DesignCenter_COM)
                imgInd = TreeNodeImageIndex.ESWDCCenter;
            else if (sClassName == pcClass_ToolPalettes_COM)
                imgInd = TreeNodeImageIndex.ESWToolPalettes;
            else if (sClassName == pcClass_SheetSetMgr_COM)
                imgInd = TreeNodeImageIndex.ESWSheetSetManager;
            else if (sClassName == pcClass_InfoPalette_COM)
                imgInd = TreeNodeImageIndex.ESWInfoPalette;
            else if (sClassName == pcClass_DbConnect_COM)
                imgInd = TreeNodeImageIndex.ESWDbConnect;
            else if (sClassName == pcClass_MarkUp_COM)
                imgInd = TreeNodeImageIndex.ESWMarkUp;
            else if (sClassName == pcClass_QuickCalc_COM)
                imgInd = TreeNodeImageIndex.ESWQuickCalc;
            else if (sClassName == pcClass_ExtRef_COM)
                imgInd = TreeNodeImageIndex.ESWExternalReferences;
            else if (sClassName == pcClass_RenderSettings_COM)
                imgInd = TreeNodeImageIndex.ESWRenderSettings;
            else if (sClassName == pcClass_Dashboard_COM)
                imgInd = TreeNodeImageIndex.ESWDashboard;
            else if (sClassName == pcClass_Materials_COM)
                imgInd = TreeNodeImageIndex.ESWMaterials;
            else if (sClassName == pcClass_VisualStyle_COM)
                imgInd = TreeNodeImageIndex.ESWVisualStyleManager;
            else if (sClassName == pcClass_LightsList_COM)
                imgInd = TreeNodeImageIndex.ESWLightList;
            else if (sClassName == pcClass_SunProperties_COM)
                imgInd = TreeNodeImageIndex.ESWSunProperties;
            else if (sClassName == pcClass_Ribbon_COM)
                imgInd = TreeNodeImageIndex.ESWRibbon;
            else if (sClassName == pcClass_LayerPropManager_COM)
                imgInd = TreeNodeImageIndex.ESWLayerPropManager;
            else if (sClassName == pcClass_MaterialLibraries_COM)
                imgInd = TreeNodeImageIndex.ESWMaterials;
            else if (sClassName == pcClass_MaterialEditor_COM)
                imgInd = TreeNodeImageIndex.ESWMaterialEditor;
            else if (sClassName == pcClass_GeoLocation_COM)
                imgInd = TreeNodeImageIndex.ESWDesignFeed;
            else if (sClassName == pcClass_Blocks_Palette_COM)
                imgInd = TreeNodeImageIndex.ESWBlocksPalette;
            else if (sClassName == pcClass_CommandMacros_COM)
                imgInd = TreeNodeImageIndex.ESWCommandMacros;
            else if (sClassName == pcClass_ActivityInsights_COM || sClassName == pcClass_ActivityInsights_V2_COM)
                imgInd = TreeNodeImageIndex.ESWActivityInsights;
            else if (sClassName == pcClass_PerfAnalyzer_COM)
                imgInd = TreeNodeImageIndex.ESWPerfAnalyzer;
            else if (sClassName == pcClass_PushToAutodeskDocs_COM)
                imgInd = TreeNodeImageIndex.ESWPushtoAutodeskDocs;
            else if (sClassName == pcClass_AutodeskAssistant_COM)
                imgInd = TreeNodeImageIndex.ESWAutodeskAssistant;
            else if (sClassName == pcClass_TracePalette_COM)
                imgInd = TreeNodeImageIndex.ESWTracePalette;
            else if (sClassName == pcClass_DraftAssist_COM)
                imgInd = TreeNodeImageIndex.ESWDraftAssist;
            else
                imgInd = TreeNodeImageIndex.AutoCAD;
            // Some IDs share an image: both ActivityInsights IDs give ESWActivityInsights, and the
            // Materials and MaterialLibraries IDs both give ESWMaterials.
            return (int)imgInd;
        }
        /// <summary>
        /// Always false, so this leaf node never shows a context menu in any tree view.
        /// </summary>
        protected override bool EnableContextMenu
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Does not change this node's text. It assumes the node sits under the dockable-windows
        /// container, which sits under a node tagged with a Workspace.
        /// </summary>
        internal override void UpdateLabel()
        {
            // update dockable windows gets updated that wsnode has been modified
            Workspace w = Parent.Parent.Tag as Workspace;
            // When the grandparent's Tag is not a Workspace, the update is silently dropped.
            if (w != null)
                w.FireModifiedEvent();
        }
    }
}
