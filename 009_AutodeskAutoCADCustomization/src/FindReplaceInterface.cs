/*
 * Drives a modeless find-and-replace dialog over customization elements shown in a tree view and a
 * command list. It has two modes that share one dialog. FindCommand steps through the tree
 * references of a single macro. Find and replace collect property hits across tree nodes and
 * command entries, then walk them with a three-level cursor: object, property, then hit position.
 * The m_restart flag makes the next step rebuild its state. The dialog's actions arrive at
 * findReplaceEventHandler, which dispatches to the step methods.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public partial class FindReplaceInterface
	{
		private MenuMacro m_menuMacro;

		private ArrayList m_commandReferences;

		private CommandListControl m_commandListControl;

		private MultiSelectTreeview m_treeview;

		private PropertyControl m_propertyControl;

		/// <summary>
		/// When true, tree nodes are not searched; only command-list entries are.
		/// </summary>
		private bool m_initiatedFromCommandList;

		private FindReplace m_dlg;

		private int m_replacementCount;

		/// <summary>
		/// Index of the current object hit, or of the current macro reference in FindCommand mode.
		/// </summary>
		private int m_iterationIndex;

		/// <summary>
		/// Index of the matched property in the current object's hits. Hits are stored in pairs, so
		/// the spec is at 2*index and its positions list at 2*index+1.
		/// </summary>
		private int m_propertyIndex;

		/// <summary>
		/// Position within the current property's list of hit positions.
		/// </summary>
		private int m_hitIndex;

		/// <summary>
		/// When true, the next step resets its cursor (and, for find/replace, recollects hits)
		/// before doing anything else.
		/// </summary>
		private bool m_restart;

		/// <summary>
		/// Created lazily on the first restart and cleared and refilled on each later one.
		/// </summary>
		private ArrayList m_objectHitsList;

		private int m_totalHitCount;

		/// <summary>
		/// Counts hits shown one at a time; Replace All steps do not increase it.
		/// </summary>
		private int m_visitedCount;

		private int m_nodesTotal;

		private int m_nodesVisited;

		/// <summary>
		/// Number of tree nodes and command entries that produced property hits in the last
		/// collection.
		/// </summary>
		private int m_hitNodes;

		private int m_hitCommands;

		/// <summary>
		/// Reuses the existing dialog instance when there is one. Otherwise it builds one that is
		/// read-only if any selected tree node belongs to a read-only customization file, and
		/// subscribes to its actions. A null or dummy uidPair leaves m_menuMacro null, which
		/// selects the prompt asking for a search string.
		/// </summary>
		public FindReplaceInterface(CommandListControl commandListControl, TreeView treeview, PropertyControl propertyControl, UidPair uidPair, bool replace, bool restrictToEnabled, bool initiatedFromCommandList)
		{
			m_initiatedFromCommandList = initiatedFromCommandList;
			m_commandListControl = commandListControl;
			m_propertyControl = propertyControl;
			m_nodesTotal = 0;
			m_treeview = treeview as MultiSelectTreeview;
			if (m_treeview != null)
			{
				m_nodesTotal = m_treeview.GetNodeCount(true);
				m_treeview.HideSelection = false;
				m_treeview.LoadNodes();
			}
			string name = null;
			if ((UidPair)null == uidPair || uidPair.IsDummy)
			{
				m_menuMacro = null;
				m_commandReferences = null;
			}
			else
			{
				CustomizationSection cui = uidPair.Cui;
				m_menuMacro = cui.getMenuMacro(uidPair.Uid);
				m_commandReferences = _getListRefMacro(cui, uidPair.Uid);
				// In FindCommand mode, the total is the number of references, or 0 when there are
				// none.
				m_totalHitCount = ((m_commandReferences == null) ? 0 : m_commandReferences.Count);
				name = m_menuMacro.macro.Name;
			}
			m_restart = true;
			m_dlg = FindReplace.Instance;
			if (m_dlg == null)
			{
				bool readOnly = false;
				if (m_treeview != null)
				{
					foreach (object selectedNode in m_treeview.SelectedNodes)
					{
						if ((selectedNode as CUITreeNode).CUIFile.ReadOnly)
						{
							readOnly = true;
							break;
						}
					}
				}
				m_dlg = new FindReplace(replace, name, restrictToEnabled, readOnly);
				// The dialog is owned by the tree's top-level form, or by the command list's when
				// there is no tree.
				Form form = (Form)((treeview != null) ? treeview.TopLevelControl : commandListControl.TopLevelControl);
				m_dlg.Owner = form;
				m_dlg.Icon = form.Icon;
				form.AddOwnedForm(m_dlg);
				m_dlg.EventHandler += findReplaceEventHandler;
			}
			m_dlg.showInfo((m_menuMacro == null) ? LocalResources.GetString("DLG_Find_Please_specify_search_string") : "");
			MainForm.mainTab.Enabled = false;
			m_dlg.Show();
			m_dlg.Focus();
		}

		/// <summary>
		/// Counts ancestors, so a root node is level 0 and its children level 1.
		/// </summary>
		private static int nodeLevel(TreeNode node)
		{
			int level = 0;
			while (node.Parent != null)
			{
				node = node.Parent;
				level++;
			}
			return level;
		}

		private static bool isTagToSkipInTree(object tag)
		{
			return false;
		}

		/// <summary>
		/// Removes screen-menu references when the SCREENMENU command is not defined. Walking
		/// backwards keeps RemoveAt from shifting entries still to be checked. Returns null when
		/// the section has no reference list.
		/// </summary>
		private ArrayList _getListRefMacro(CustomizationSection cui, string macUID)
		{
			ArrayList listRefMacro = cui.getListRefMacro(macUID);
			if (listRefMacro == null)
			{
				return listRefMacro;
			}
			bool screenMenuDefined = Autodesk.AutoCAD.Internal.Utils.IsCommandDefined("SCREENMENU");
			int index = listRefMacro.Count;
			while (true)
			{
				index--;
				if (-1 < index)
				{
					if (listRefMacro[index] is ScreenMenuItem && !screenMenuDefined)
					{
						listRefMacro.RemoveAt(index);
					}
					continue;
				}
				break;
			}
			return listRefMacro;
		}

		/// <summary>
		/// Partial accepts any section that is neither the enterprise nor the main file. A missing
		/// enterprise or main document excludes nothing there, but makes its own case return false.
		/// </summary>
		private bool matchesRestrictTo(CustomizationSection resolver)
		{
			switch (m_dlg.RestrictToCui)
			{
			case FindReplace.RestrictTo.All:
				return true;
			case FindReplace.RestrictTo.Enterprise:
			{
				Document enterpriseCUIDoc = Document.EnterpriseCUIDoc;
				return enterpriseCUIDoc != null && resolver == enterpriseCUIDoc.CUIFile;
			}
			case FindReplace.RestrictTo.Main:
			{
				Document mainCuiDoc = Document.MainCuiDoc;
				return mainCuiDoc != null && resolver == mainCuiDoc.CUIFile;
			}
			case FindReplace.RestrictTo.Partial:
			{
				Document enterpriseCUIDoc2 = Document.EnterpriseCUIDoc;
				Document mainCuiDoc2 = Document.MainCuiDoc;
				return (enterpriseCUIDoc2 == null || resolver != enterpriseCUIDoc2.CUIFile) && (mainCuiDoc2 == null || resolver != mainCuiDoc2.CUIFile);
			}
			default:
				return false;
			}
		}

		private void printNode(TreeNode tn, bool enterNode)
		{
			int level = nodeLevel(tn);
			string indent = "";
			for (int i = 0; i < level; i++)
			{
				indent += "  ";
			}
		}

		/// <summary>
		/// Every visited node is counted, even skipped ones. Only a CUITreeNode whose tag is a
		/// customization element in an allowed file is searched. An ObjectHits entry is added only
		/// when searchFor returns non-null.
		/// </summary>
		private void collectHitsInNodeProperties(ArrayList objectHits, TreeNode tn)
		{
			m_nodesVisited++;
			CustomizationElement customizationElement = tn.Tag as CustomizationElement;
			if (!(tn is CUITreeNode) || customizationElement == null || isTagToSkipInTree(customizationElement))
			{
				return;
			}
			CustomizationSection cuiFile = ((CUITreeNode)tn).CUIFile;
			if (!matchesRestrictTo(cuiFile))
			{
				return;
			}
			PropertyBag propertyBag = new PropertyBagWithObjects(cuiFile);
			customizationElement.FillPropertyBag(propertyBag);
			ArrayList hits = propertyBag.searchFor(m_dlg.FindText, m_dlg.IgnoreCase, includeRetainedSpecs: true);
			if (hits != null)
			{
				m_hitNodes++;
				ObjectHits value = new ObjectHits(tn, hits);
				objectHits.Add(value);
			}
		}

		/// <summary>
		/// Depth-first, pre-order: a parent's hits precede those of its children.
		/// </summary>
		private void collectHitsInTreeNode(ArrayList objectHits, TreeNode tn)
		{
			collectHitsInNodeProperties(objectHits, tn);
			foreach (TreeNode child in tn.Nodes)
			{
				collectHitsInTreeNode(objectHits, child);
			}
		}

		private void collectHitsInTree(ArrayList objectHits, TreeView treeview)
		{
			foreach (TreeNode tn in treeview.Nodes)
			{
				collectHitsInTreeNode(objectHits, tn);
			}
		}

		/// <summary>
		/// An entry with a section that passes the restriction is searched through its macro's
		/// properties. Any other entry is matched on its command name alone, which yields a hit
		/// with null property hits.
		/// </summary>
		private void collectHitsInCommandList(ArrayList objectHits, CommandListControl clc)
		{
			if (clc != null && clc.Entries != null)
			{
				foreach (CommandListEntry commandListEntry in clc.Entries)
				{
					if (commandListEntry.Cui != null && matchesRestrictTo(commandListEntry.Cui))
					{
						string uid = commandListEntry.Uid;
						ArrayList hits = null;
						CustomizationSection cui = commandListEntry.Cui;
						MenuMacro menuMacro = cui.getMenuMacro(uid);
						if (menuMacro != null)
						{
							PropertyBag propertyBag = new PropertyBagWithObjects(cui);
							((CustomizationElement)menuMacro).FillPropertyBag(propertyBag);
							hits = propertyBag.searchFor(m_dlg.FindText, m_dlg.IgnoreCase, includeRetainedSpecs: true);
							if (hits != null)
							{
								m_hitCommands++;
							}
						}
						if (hits != null)
						{
							ObjectHits value = new ObjectHits(commandListEntry, hits);
							objectHits.Add(value);
						}
					}
					else
					{
						string commandName = (m_dlg.IgnoreCase ? commandListEntry.CommandName.ToLower() : commandListEntry.CommandName);
						string findText = m_dlg.FindText;
						if (commandName.IndexOf(findText, StringComparison.Ordinal) > -1)
						{
							ObjectHits value2 = new ObjectHits(commandListEntry, null);
							objectHits.Add(value2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Tree hits are added before command-list hits, which fixes the order in which hits are
		/// visited.
		/// </summary>
		private void collectHits()
		{
			m_objectHitsList.Clear();
			if (!m_initiatedFromCommandList)
			{
				collectHitsInTree(m_objectHitsList, m_treeview);
			}
			if (m_commandListControl != null && m_commandListControl.Entries != null)
			{
				collectHitsInCommandList(m_objectHitsList, m_commandListControl);
			}
		}

		private void countHits()
		{
			m_totalHitCount = 0;
			foreach (ObjectHits objectHits in m_objectHitsList)
			{
				m_totalHitCount += objectHits.nHits;
			}
		}

		/// <summary>
		/// Refreshes the labels of every tree node that references the given macro, so a
		/// replacement made through a command-list entry shows in the tree.
		/// </summary>
		private void updateLabelsOfTreeNodes(UidPair uidPair)
		{
			CustomizationSection cui = uidPair.Cui;
			if (cui == null)
			{
				return;
			}
			ArrayList references = _getListRefMacro(cui, uidPair.Uid);
			if (references == null)
			{
				return;
			}
			foreach (IReference reference in references)
			{
				if (reference != null)
				{
					CUITreeNode cuiTreeNode = m_treeview.FindTreeNodeTag(reference) as CUITreeNode;
					if (cuiTreeNode != null)
					{
						cuiTreeNode.UpdateLabel();
					}
				}
			}
		}

		/// <summary>
		/// Example: with 3 references, successive calls report 1 of 3, 2 of 3 and 3 of 3, then the
		/// end message. That message sets m_restart, so the next call starts again at 0.
		/// </summary>
		private void handleFindCommandStep()
		{
			if (m_restart)
			{
				m_restart = false;
				m_iterationIndex = 0;
			}
			else
			{
				m_iterationIndex++;
			}
			string text = null;
			// With no references the total is 0, so this returns before m_commandReferences is
			// indexed.
			if (m_totalHitCount <= m_iterationIndex)
			{
				text = string.Format(LocalResources.GetString("DLG_Find_End_of_iteration"), m_totalHitCount);
				m_dlg.showInfo(text);
				m_restart = true;
				return;
			}
			TreeNode treeNode = m_treeview.FindTreeNodeTag(m_commandReferences[m_iterationIndex]);
			if (treeNode == null)
			{
				text = LocalResources.GetString("DLG_Find_Command_reference_not_found");
			}
			else
			{
				m_treeview.SelectedNode = treeNode;
				text = string.Format(LocalResources.GetString("DLG_Find_Command_reference_found"), treeNode.Text, m_iterationIndex + 1, m_totalHitCount);
			}
			m_dlg.showInfo(text);
		}

		/// <summary>
		/// On restart, it rebuilds the hit list and places the cursor on the first hit without
		/// replacing anything. Otherwise it may replace at the current hit and then advances the
		/// cursor. Finally it either reports the summary or shows the new current hit.
		/// </summary>
		private void handleFindReplaceStep(bool replace, bool replaceAll)
		{
			int objectCount;
			string text;
			if (m_restart)
			{
				m_visitedCount = 0;
				m_replacementCount = 0;
				m_hitNodes = 0;
				m_nodesVisited = 0;
				m_hitCommands = 0;
				if (m_objectHitsList == null)
				{
					m_objectHitsList = new ArrayList();
				}
				collectHits();
				countHits();
				objectCount = m_objectHitsList.Count;
				m_dlg.allowReplace(false);
				m_iterationIndex = 0;
				m_propertyIndex = 0;
				m_hitIndex = 0;
				m_restart = false;
			}
			else
			{
				ObjectHits objectHits = (ObjectHits)m_objectHitsList[m_iterationIndex];
				ArrayList propertyHits = objectHits.PropertyHits;
				objectCount = m_objectHitsList.Count;
				// Stays 1 for a name-only match, so the cursor still advances one hit.
				int hitCount = ((propertyHits == null) ? 1 : ((ArrayList)propertyHits[m_propertyIndex + m_propertyIndex + 1]).Count);
				PropertyBag propertyBag = objectHits.PropertyBag;
				// Replacement happens only for property hits in a writable section; in every other
				// case the cursor just advances.
				if (propertyHits != null && replace && !propertyBag.UidResolver.ReadOnly)
				{
					// Replace All over a tree node passes false as the last replaceIn argument;
					// every other replacement passes true.
					bool replaceAllInNode = replaceAll && objectHits.isTreeNode;
					PropertySpecWithMemberName propertySpec = (PropertySpecWithMemberName)propertyHits[m_propertyIndex + m_propertyIndex];
					ArrayList hitPositions = (ArrayList)propertyHits[m_propertyIndex + m_propertyIndex + 1];
					hitCount = hitPositions.Count;
					int index = propertyBag.Properties.IndexOfMemberName(propertySpec.MemberName);
					if (propertyBag.replaceIn(m_dlg.FindText, m_dlg.ReplaceText, index, m_hitIndex, hitPositions, !replaceAllInNode))
					{
						m_replacementCount++;
						if (objectHits.isTreeNode)
						{
							objectHits.TreeNode.UpdateLabel();
						}
						else
						{
							updateLabelsOfTreeNodes(objectHits.CommandListEntry.UidPair);
						}
						MainForm.mainTab.CustPagePropertyControl.Refresh2();
					}
				}
				// Example: an object with two matched properties holding 2 and 1 positions moves
				// (property 0, hit 0) to (0,1), to (1,0), then to the next object.
				m_hitIndex++;
				if (hitCount <= m_hitIndex)
				{
					m_hitIndex = 0;
					m_propertyIndex++;
					if (objectHits.nPropertySpecs <= m_propertyIndex)
					{
						m_propertyIndex = 0;
						m_iterationIndex++;
						if (objectCount <= m_iterationIndex)
						{
							m_restart = true;
						}
					}
				}
			}
			// Also catches an empty hit list right after a restart, where objectCount is 0.
			if (objectCount <= m_iterationIndex)
			{
				m_restart = true;
			}
			if (m_restart)
			{
				// With no hits this shows the end message; otherwise it reports replacements made
				// out of total hits.
				text = ((m_totalHitCount <= 0) ? string.Format(LocalResources.GetString("DLG_Find_End_of_iteration"), m_totalHitCount) : string.Format(LocalResources.GetString("DLG_Find_replacements_made"), m_replacementCount, m_totalHitCount));
				m_dlg.showInfo(text);
				m_dlg.allowReplace(false);
				return;
			}
			ObjectHits current = (ObjectHits)m_objectHitsList[m_iterationIndex];
			// Replace All skips selection and messages for each hit; only the final summary is
			// shown.
			if (!replaceAll)
			{
				m_visitedCount++;
				bool canReplace = true;
				string location;
				if (current.isTreeNode)
				{
					TreeNode treeNode = current.TreeNode;
					ArrayList selection = new ArrayList();
					selection.Add(treeNode);
					m_treeview.SelectNodes(selection);
					location = LocalResources.GetString("DLG_Find_tree_node") + " '" + treeNode.Text + "'";
				}
				else
				{
					CommandListEntry commandListEntry = current.CommandListEntry;
					m_commandListControl.ScrollToSingleUid2(commandListEntry.UidPair, commandListEntry.IsLegacy);
					location = LocalResources.GetString("DLG_Find_command") + " '" + commandListEntry.CommandName + "'";
				}
				ArrayList hits = current.PropertyHits;
				// A name-only match has no property to edit, so Replace is disabled for it.
				if (hits == null)
				{
					text = string.Format(LocalResources.GetString("DLG_Find_Search_string_found_in_dummy_command"), location, m_visitedCount, m_totalHitCount);
					canReplace = false;
				}
				else
				{
					PropertySpecWithMemberName foundSpec = (PropertySpecWithMemberName)hits[m_propertyIndex + m_propertyIndex];
					ArrayList foundPositions = (ArrayList)hits[m_propertyIndex + m_propertyIndex + 1];
					PropertyBag foundBag = current.PropertyBag;
					string memberName = foundSpec.MemberName;
					// Setting DefaultProperty to the matched member before the bag reaches the
					// property control focuses that property.
					foundBag.DefaultProperty = memberName;
					if (m_propertyControl != null)
					{
						m_propertyControl.SetProperties2(foundBag);
					}
					string format = LocalResources.GetString("DLG_Find_Search_string_found");
					text = string.Format(format, location, foundSpec.Name, foundPositions[m_hitIndex], m_visitedCount, m_totalHitCount);
				}
				m_dlg.showInfo(text);
				m_dlg.allowReplace(canReplace);
				m_dlg.BringToFront();
				m_dlg.Focus();
			}
		}

		/// <summary>
		/// Replace All repeats steps until one sets m_restart. If a restart is pending, the first
		/// step only collects hits, and an empty list ends the loop at once. A plain find or
		/// Replace takes one step and replaces only for Replace.
		/// </summary>
		private void findReplaceEventHandler(object dlg, FindReplace.Action action)
		{
			if (FindReplace.Action.Restart == action)
			{
				m_restart = true;
			}
			else if (FindReplace.Action.FindCommand == action)
			{
				handleFindCommandStep();
			}
			else if (FindReplace.Action.ReplaceAll == action)
			{
				do
				{
					handleFindReplaceStep(replace: true, replaceAll: true);
				}
				while (!m_restart);
			}
			else
			{
				bool replace = FindReplace.Action.Replace == action;
				handleFindReplaceStep(replace, replaceAll: false);
			}
		}
	}
}
