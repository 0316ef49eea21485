using Autodesk.AutoCAD.Internal.PropertyInspector;
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	///  Interaction logic for EditObjectTypeListWindow.xaml
	/// </summary>
	public partial class EditObjectTypeListWindow : Window
	{
		ObjectTypeCollection _objectTypes;
		CustomizeUtils _customizationUtils = new CustomizeUtils();

		/// <summary>
		/// The wait cursor covers the window load, which builds the whole type tree.
		/// </summary>
		public EditObjectTypeListWindow(ObjectTypeCollection objectTypes)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			InitializeComponent();

			_objectTypes = objectTypes;

			this.SourceInitialized += new EventHandler(EditObjectTypeListWindow_SourceInitialized);
		}

		/// <summary>
		/// Runs after the window handle exists; removing the minimize and maximize boxes before
		/// that has no handle to act on.
		/// </summary>
		private void EditObjectTypeListWindow_SourceInitialized(object sender, EventArgs e)
		{
			Win32Util.ModifyStyle(new System.Windows.Interop.WindowInteropHelper(this).Handle, Win32Util.WS_MAXIMIZEBOX|Win32Util.WS_MINIMIZEBOX, 0);
		}

		/// <summary>
		/// Setting each top-level node cascades to its subtypes, so this checks the whole tree.
		/// </summary>
		public void OnCheckAll(object sender, RoutedEventArgs e)
		{
			foreach (UIObjectType ot in EditObjectTypeCollectionTree.UIObjectTypeTree.ObjectTypeList)
			{
				ot.state = 1;
			}
		}

		public void OnUncheckAll(object sender, RoutedEventArgs e)
		{
			foreach (UIObjectType ot in EditObjectTypeCollectionTree.UIObjectTypeTree.ObjectTypeList)
			{
				ot.state = 0;
			}
		}

		/// <summary>
		/// Merges the tree into _objectTypes: unchecked types are removed, checked leaf types are
		/// updated or added, and checked or mixed parents sync their subtypes by Guid.
		/// firstObjectType records the first new item so it can be selected afterwards.
		/// </summary>
		public void OnOK(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// _objectTypes is the collection that we're updating

			ObjectType firstObjectType = null;

			foreach (UIObjectType uiot in EditObjectTypeCollectionTree.UIObjectTypeTree.ObjectTypeList)
			{
				bool bFoundMatch = false;
				if (_objectTypes != null)
				{
					// Every loop that changes a collection breaks right after the change, because
					// going on would use an enumerator over a modified list.
					if (uiot.state == 0)
					{
						// has been unchecked, so remove from _objectTypes if present
						foreach (ObjectType ot in _objectTypes)
						{
							if (uiot.ClassName == ot.ClassName)
							{
								_objectTypes.Remove(ot);
								break;
							}
						}
					}

					int nSubTypesCount = uiot.SubTypes.Count;

					// A parent with subtypes is handled below through its subtypes, not as a
					// single entry.
					if (uiot.state == 1 && nSubTypesCount == 0)
					{
						// here we have a non-subtype checked
						foreach (ObjectType ot in _objectTypes)
						{
							if (uiot.ClassName == ot.ClassName)
							{
								ot.state = 1;
								bFoundMatch = true;
								break;
							}
						}

						if (!bFoundMatch)
						{
							// we don't have a match - need to add it.
							ObjectType type = null;
							// Owner's tooltip collection decides whether the new type is built for
							// tooltips (true) or double-click (false).
							if (_objectTypes.Owner.RolloverTooltipObjectTypes == _objectTypes)
							{
								// this is the tooltip predicate
								type = new ObjectType(_objectTypes.Owner, uiot.ClassName, uiot.DisplayName, true);
							}
							else
							{
								// this is the double-click predicate
								type = new ObjectType(_objectTypes.Owner, uiot.ClassName, uiot.DisplayName, false);
							}

							type.IsEntityType = uiot.IsEntityType;

							// Entity types take the general property set; non-entity types get
							// only the properties listed for their class.
							if (type.IsEntityType)
							{
								_customizationUtils.InitializeObjectTypeToGeneralSettings(type, _objectTypes);
							}
							else
							{
								InitializeNonEntityTypeProperties(type);
							}

							type.isEnabled = uiot.isEnabled;

							if (firstObjectType == null)
							{
								firstObjectType = type;
							}
						}
					}

					bFoundMatch = false;
					// Mixed parents and fully checked parents both go through per-subtype sync,
					// which adds checked subtypes and drops unchecked ones.
					if (uiot.state == 2 || 
						(uiot.state == 1 && nSubTypesCount > 0))
					{
						foreach (ObjectType ot in _objectTypes)
						{
							if (uiot.ClassName == ot.ClassName)
							{
								bFoundMatch = true;

								foreach (UIObjectSubType uisubot in uiot.SubTypes)
								{
									if (uisubot.state == 1)
									{
										// need to check if it's already in the list
										bool bFoundMatchingSubType = false;
										foreach (ObjectSubtype subot in ot.SubtypeList)
										{
											if (uisubot.Guid == subot.GUID)
											{
												bFoundMatchingSubType = true;
												subot.state = 1;
												break;
											}
										}

										if (!bFoundMatchingSubType)
										{
											// add it
											ObjectSubtype subType = new ObjectSubtype(_objectTypes.Owner, uisubot.ClassName, uisubot.DisplayName, uisubot.Guid, ot);
											subType.state = 1;
											_customizationUtils.InitializeObjectTypeToGeneralSettings(subType, _objectTypes);
											subType.isEnabled = uisubot.isEnabled;

											ot.SubtypeList.Add(subType);

											if (firstObjectType == null)
											{
												firstObjectType = subType;
											}
										}
									}

									if (uisubot.state == 0)
									{
										// might also have been UNCHECKED - therefore, have to remove from
										// _objectTypes
										foreach (ObjectSubtype subot in ot.SubtypeList)
										{
											if (uisubot.Guid == subot.GUID)
											{
												// found it - wipe it out.
												ot.SubtypeList.Remove(subot);
												break;
											}
										}
									}
								}
								break;
							}
						}

						// When the parent is absent, a new supertype is built with only the
						// checked subtypes.
						if (!bFoundMatch)
						{
							// we don't have a match - need to add it to the list.
							ObjectType supertype = null;

							if (_objectTypes.Owner.RolloverTooltipObjectTypes == _objectTypes)
							{
								// this is the tooltip predicate
								supertype = new ObjectType(_objectTypes.Owner, uiot.ClassName, uiot.DisplayName, true);
							}
							else
							{
								// this is the double-click predicate
								supertype = new ObjectType(_objectTypes.Owner, uiot.ClassName, uiot.DisplayName, false);
							}

							foreach (UIObjectSubType uisubot in uiot.SubTypes)
							{
								if (uisubot.state == 1)
								{
									ObjectSubtype subtype = new ObjectSubtype(_objectTypes.Owner, uisubot.ClassName, uisubot.DisplayName, uisubot.Guid, supertype);
									subtype.state = 1;
									_customizationUtils.InitializeObjectTypeToGeneralSettings(subtype, _objectTypes);
									subtype.isEnabled = uisubot.isEnabled;

									supertype.SubtypeList.Add(subtype);

									if (firstObjectType == null)
									{
										firstObjectType = subtype;
									}
								}
							}
						}
					}
				}
			}

			// Sort before the loaded files and views are refreshed so they show the final order.
			_customizationUtils.SortByDisplayName(_objectTypes);

			bool bIsToolTip = false;
			if (_objectTypes.Owner.RolloverTooltipObjectTypes == _objectTypes)
			{
				bIsToolTip = true;
			}

			// Order matters: reset the lists, then apply overrides, then refresh the view.
			MainForm.mainTab.resetAllLoadedCUIsObjectTypeList(bIsToolTip);

			MainForm.mainTab.updateObjectTypeCollectionTreeForOverrides(_objectTypes);

			// we must update the dialog box after the overrides have been updated. Calling the two in reverse causes
			// the overrides to be NOT the default state for the item type that was used.
			MainForm.mainTab.UpdateObjectTypesView();

			if (firstObjectType != null)
			{
				MainForm.mainTab.SetObjectTypeAsCurrentSelection(firstObjectType);
			}

			Close();
		}

		public void OnCancel(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Rebuilds ot's properties from the non-entity table; each value list is flat
		/// property-name, GUID pairs after one leading entry, which is skipped. Returns false on an
		/// odd count or no matching class.
		/// </summary>
		bool InitializeNonEntityTypeProperties(ObjectType ot)
		{	
			// cannot assume that all non-entity properties will be added - need to only add those selected
			// by the user.

			if (ot != null)
			{
				System.Collections.Generic.Dictionary<string, StringCollection> nonEntityObjTypes = ObjectPropertyManagerProperties.GetNonEntityObjectTypes(_objectTypes.Owner.RolloverTooltipObjectTypes == _objectTypes);

				if (nonEntityObjTypes.Count > 0)
				{
					foreach (System.Collections.Generic.KeyValuePair<string, StringCollection> sc in nonEntityObjTypes)
					{
						string key = sc.Key;
						StringEnumerator enumer = sc.Value.GetEnumerator();

						// no elements
						if (!enumer.MoveNext())
						{
							// An empty list stops the whole search, not just this key.
							break;
						}

						if (key != null && string.Compare(key, ot.ClassName, System.StringComparison.Ordinal) == 0)
						{
							while (enumer.MoveNext())
							{
								string propertyName = enumer.Current;

								// check to verify that we have the right number of items in the collection.
								if (!enumer.MoveNext())
								{
									return false;
								}

								string guid = enumer.Current;

								bool bCheckState = false;
								// Properties already on the type are replaced but stay checked.
								ObjectPropertyBase propFromSource = ot.PropCollection.FindWithGUID(guid);
								if (propFromSource != null)
								{
									ot.PropCollection.Remove(propFromSource);
									bCheckState = true;
								}

								ObjectProperty prop = new ObjectProperty(ot, propertyName);
								prop.guid = guid;
								prop.compareByGuid = true;
								if (bCheckState)
								{
									prop.state = 1;
								}

								ot.PropCollection.Add(prop);
							}

							if (ot.PropCollection != null)
							{
								return true;
							}
						}
					} 
				}
			}

			return false;
		}

	}
}
