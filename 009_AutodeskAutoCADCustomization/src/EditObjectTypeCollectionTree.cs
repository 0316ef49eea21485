/*
 * Models the checkable object types and subtypes shown in an edit list, with a tri-state value
 * exposed to WPF binding through INotifyPropertyChanged. A type without subtypes stores its own 0
 * or 1; a type with subtypes derives its state from them. Setting a parent pushes the value down
 * to every subtype, and setting a subtype notifies its parent so the bound view re-reads the
 * derived value.
 */
using Autodesk.AutoCAD.Internal.PropertyInspector;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public class UIObjectType : INotifyPropertyChanged
	{
		String _className;
		String _displayName;
		bool _bIsEntityType;
		bool _bEnabled;
		int _state;
		List<UIObjectSubType> _subTypeList;
		bool _bIsSubType;

		/// <summary>
		/// Every constructor starts the type as enabled, as an entity type and with an empty
		/// subtype list; this one leaves both names null and state 0.
		/// </summary>
		internal UIObjectType()
		{
			_bIsSubType = false;
			_bEnabled = true;
			_subTypeList = new List<UIObjectSubType>();
			_bIsEntityType = true;
		}

		public UIObjectType(String className, String displayName)
		{
			_className = className;
			_displayName = displayName;
			_bIsSubType = false;
			_bEnabled = true;
			_subTypeList = new List<UIObjectSubType>();
			_bIsEntityType = true;
		}

		public UIObjectType(String className, String displayName, int state)
		{
			_className = className;
			_displayName = displayName;
			_state = state;
			_bIsSubType = false;
			_bEnabled = true;
			_subTypeList = new List<UIObjectSubType>();
			_bIsEntityType = true;
		}

		public UIObjectType(String className, String displayName, bool bIsSubType)
		{
			_className = className;
			_displayName = displayName;
			_bIsSubType = bIsSubType;
			_bEnabled = true;
			_subTypeList = new List<UIObjectSubType>();
			_bIsEntityType = true;
		}

		public String ClassName { get { return _className; } }
		public String DisplayName { get { return _displayName; } }

		public bool IsEntityType
		{
			get
			{
				return _bIsEntityType;
			}
			set
			{
				_bIsEntityType = value;
			}
		}

		public bool isEnabled
		{
			get
			{
				return _bEnabled;
			}

			set
			{
				_bEnabled = value;
			}
		}

		public void setSubItemState(int newVal)
		{
			if (SubTypes.Count > 0)
			{
				foreach (UIObjectSubType item in SubTypes)
				{
					item.state = newVal;
				}
			}
		}

		/// <summary>
		/// Without subtypes, returns the stored value; otherwise returns the state shared by every
		/// subtype, or 2 as soon as two differ. Subtypes at 1 and 1 give 1; at 1 and 0 they give 2.
		/// </summary>
		public int state
		{
			get
			{
				if (SubTypes.Count == 0)
				{
					return _state;
				}

				int objectTypeState = 0;
				for (int i = 0; i < SubTypes.Count; i++)
				{
					UIObjectType subItem = SubTypes[i];

					if (i == 0)
					{
						objectTypeState = subItem.state;
					}
					else
					{
						if (objectTypeState != subItem.state)
						{
							return 2;
						}
					}
				}

				return objectTypeState;
			}

			set
			{
				// Only 0 and 1 can be set; 2 appears only as a derived value.
				if (value < 0 || value > 1)
				{
					throw new ArgumentOutOfRangeException(string.Format(LocalResources.GetString("ERROR_property_state_out_of_range")));
				}

				// Each subtype takes the new value and raises its own change, so the derived
				// getter then returns that value.
				if (SubTypes.Count > 0)
				{
					setSubItemState(value);
					_state = value;
				}
				else
				{
					_state = value;
					// The parent is notified as well, because its derived state may have changed.
					if (_bIsSubType)
					{
						// here, we're setting the value of the subtype
						((this as UIObjectSubType).ParentUIObjectType).checkState();
					}
				}

				OnPropertyChanged("state");
			}
		}

		public void checkState()
		{
			// Notify the binding UI that the state was changed because one of the subtypes changed state
			OnPropertyChanged("state");
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(String name)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}

		public List<UIObjectSubType> SubTypes { get { return _subTypeList; } }

		public bool IsSubType
		{
			get
			{
				return _bIsSubType;
			}
			set
			{
				_bIsSubType = value;
			}
		}
	}

	/// <summary>
	/// A subtype carries a Guid and a reference to its parent type, which the state setter uses for
	/// notifications.
	/// </summary>
	public class UIObjectSubType : UIObjectType
	{
		String _guid;
		UIObjectType _parentUIObjectType;

		internal UIObjectSubType() : base()
		{
			_parentUIObjectType = null;
		}

		public UIObjectSubType(UIObjectType parent, String className, String displayName, String guid) : base(className, displayName, true)
		{
			_parentUIObjectType = parent;
			_guid = guid;
		}

		public String Guid { get { return _guid; } }

		public UIObjectType ParentUIObjectType
		{
			get
			{
				return _parentUIObjectType;
			}
			set
			{
				_parentUIObjectType = value;
			}
		}
	}

}
