/*
 * Maps a customization tree node to the content of its information panel. The constructor looks at
 * the node type and picks a help topic id and a help link label. For some types it also picks a
 * prefix, based on whether the node sits directly under a workspace node. Header, Body and
 * LinkText then build a resource key from a fixed prefix, that optional prefix, the node type name
 * and a section name, and look it up in LocalResources on every read. HasInformation is true only
 * when a topic id was chosen; for any other node type, TopicId and HelpfileName stay null.
 */
using System.Text;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// This class hold the hard coded content for the information panel's help link.
    /// </summary>
    public class InformationRetriever
    {
        /// <summary>
        /// The leading part of every resource key built by getResource.
        /// </summary>
        private const string kPrefix = "INF_";
        NodeTypes m_nodeType;
        /// <summary>
        /// Set only from whether a topic id was assigned, so it stays false for node types that no
        /// branch below matches.
        /// </summary>
        bool m_haveInformation;
        /// <summary>
        /// Either empty or "All_". It is inserted into resource keys so that nodes outside a
        /// workspace read their own set of strings.
        /// </summary>
        string m_all_prefix;
        string m_helpfileName;
        string m_topicId;

        public InformationRetriever(CUITreeNode node)
        {
            m_nodeType = node.NodeType;
            m_all_prefix = "";
            m_helpfileName = null;
            m_topicId = null;

            if (m_nodeType == NodeTypes.Workspaces)
            {
                m_helpfileName = "Link to User's Guide... Use Workspaces";
                m_topicId = "UseWorkspaces";
            }
            else if (m_nodeType == NodeTypes.Panels)
            {
                // For Panels, RibbonTabSet, RibbonPanels, ToolBars, Menus, RibbonRoot and
                // RibbonContextualTabStates, the prefix is empty under a workspace node and "All_"
                // elsewhere. For example, a Menus node under another parent reads
                // "INF_All_Menus_Header".
                m_all_prefix = ((node.Parent is CUIWorkspaceNode) ? "" : "All_");
                m_topicId = "CustomizeDashboardPanels";
            }
            else if (m_nodeType == NodeTypes.RibbonTabSet)
            {
                m_all_prefix = ((node.Parent is CUIWorkspaceNode) ? "" : "All_");
                m_topicId = "CustomizeRibbonTabs";
            }
            else if (m_nodeType == NodeTypes.RibbonPanels)
            {
                m_all_prefix = ((node.Parent is CUIWorkspaceNode) ? "" : "All_");
                m_topicId = "CustomizeRibbonPanels";
            }
            else if (m_nodeType == NodeTypes.ToolBars)
            {
                m_all_prefix = ((node.Parent is CUIWorkspaceNode) ? "" : "All_");
                m_topicId = "CustomizeToolbars";
            }
            else if (m_nodeType == NodeTypes.Menus)
            {
                m_all_prefix = ((node.Parent is CUIWorkspaceNode) ? "" : "All_");
                m_topicId = "CustomizeMenus";
            }
            else if (m_nodeType == NodeTypes.ShortcutMenus)
            {
                m_topicId = "CustomizeShortcutMenus";
            }
            else if (m_nodeType == NodeTypes.LispFiles)
            {
                m_topicId = "CustomizeLISPFiles";
            }
            else if (m_nodeType == NodeTypes.MouseButtons)
            {
                m_topicId = "CustomizeMouseButtons";
            }
            else if (m_nodeType == NodeTypes.Legacy)
            {
                m_topicId = "CustomizeLegacyInterfaceElements";
            }
            else if (m_nodeType == NodeTypes.PartialCUIFiles)
            {
                m_topicId = "CustomizePartialCUIFiles";
            }
            else if (m_nodeType == NodeTypes.TabletButtons)
            {
                m_topicId = "CustomizeTabletButtons";
            }
            else if (m_nodeType == NodeTypes.TabletMenus)
            {
                m_topicId = "CustomizeTabletMenus";
            }
            else if (m_nodeType == NodeTypes.ScreenMenus)
            {
                m_topicId = "CustomizeScreenMenus";
            }
            else if (m_nodeType == NodeTypes.ImageMenus)
            {
                m_topicId = "CustomizeImageTileMenus";
            }
            else if (m_nodeType == NodeTypes.KeyboardShortCuts)
            {
                // KeyboardShortCuts, ShortcutKeys and TemporaryOverrides share one topic id, but
                // their resource keys still differ by node type name.
                m_topicId = "CustomizeKeyboardShortcuts";
            }
            else if (m_nodeType == NodeTypes.ShortcutKeys)
            {
                m_topicId = "CustomizeKeyboardShortcuts";
            }
            else if (m_nodeType == NodeTypes.TemporaryOverrides)
            {
                m_topicId = "CustomizeKeyboardShortcuts";
            }
            else if (m_nodeType == NodeTypes.DoubleClickActions)
            {
                m_topicId = "CreateDoubleClickAction";
            }
            else if (m_nodeType == NodeTypes.QuickProperty)
            {
                m_topicId = "CustomizeQuickProperties";
            }
            else if (m_nodeType == NodeTypes.RibbonRoot)
            {
                m_all_prefix = ((node.Parent is CUIWorkspaceNode) ? "" : "All_");
                m_topicId = "CustomizeRibbon";
            }
            else if (m_nodeType == NodeTypes.RibbonContextualTabStates)
            {
                m_all_prefix = ((node.Parent is CUIWorkspaceNode) ? "" : "All_");
                m_topicId = "CustomizeRibbonContextualTabStates";
            }
            else if (m_nodeType == NodeTypes.QuickAccessToolbars)
            {
                m_topicId = "CustomizeQuickAccessToolbars";
            }
            // Computed after the whole chain, so any branch that sets a topic id counts as having
            // information.
            m_haveInformation = (m_topicId != null);
            // Only Workspaces sets its own help link label above; every other matched type gets
            // this generic label.
            if (m_haveInformation && m_helpfileName == null)
            {
                m_helpfileName = "Link to Customization Guide.";
            }
        }
        public bool HasInformation
        {
            get
            {
                return m_haveInformation;
            }
        }

        /// <summary>
        /// The member names become the last segment of resource keys, so renaming a member changes
        /// which resource is looked up.
        /// </summary>
        enum Section { Header, Body, LinkText };
        string getResource(Section section)
        {
            // Rebuilt on every property read, with nothing cached. For example, a Workspaces node
            // gives "INF_" + "" + "Workspaces" + "_" + "Header" = "INF_Workspaces_Header".
            string id = kPrefix +
                        m_all_prefix +
                        m_nodeType.ToString() +
                        "_" +
                        section.ToString();
            return LocalResources.GetString(id);
        }

        /// <summary>
        /// Header, Body and LinkText form and look up a key even when HasInformation is false,
        /// since the key depends only on the node type and the prefix.
        /// </summary>
        public string Header {
            get { return getResource(Section.Header); }
        }
        public string Body {
            get { return getResource(Section.Body); }
        }
        public string LinkText {
            get { return getResource(Section.LinkText); }
        }
        /// <summary>
        /// Null whenever HasInformation is false.
        /// </summary>
        public string HelpfileName {
            get { return m_helpfileName; }
        }
        public string TopicId {
            get
            {
                return m_topicId;
            }
        }
    }
}
