using System;
using System.Xml.Serialization;
using System.Xml;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
	[XmlType()]
	public class ButtonRoot : PostProcessable
	{
		/// <summary>
		/// The accessor for the button groups. The list of
		/// button groups.
		/// </summary>
		[XmlElement("ButtonGroup", typeof(ButtonGroup))]
		public ArrayList ButtonGroups;

		/// <summary>
		/// The prefix decides which aliases GetGroupByNumber treats as numbered standard groups.
		/// </summary>
		private BUTTONPREFIX prefix;
		public BUTTONPREFIX Prefix
		{
			get { return prefix; }
			set { prefix = value; }
		}
		
		[XmlIgnore]
		public new MenuRoot Parent
		{
			get { return (MenuRoot)base.Parent; }
			set { base.Parent = value; }
		}

		// default contstructor for Xml Serialization
		public ButtonRoot() : base(null) {}
		public ButtonRoot(MenuRoot par, string uid, BUTTONPREFIX pref) : base(par)
		{
			ButtonGroups = new ArrayList();
            Prefix = pref;
		}
		
		/// <summary>
		/// Creates a new ButtonGroup. The ButtonGroup list is
		/// created if necessary.
		/// </summary>
		/// <param name="aliasList">The aliasList for the group.</param>
		/// <returns></returns>
		public ButtonGroup AddButtonGroup(string[] aliasList)
		{
			if(ButtonGroups == null)
				ButtonGroups = new ArrayList();
			ButtonGroup bg = new ButtonGroup(this, aliasList);
			ButtonGroups.Add(bg);
			return bg;
		}
		public ButtonGroup mbGrp(int grpIndex)
		{
			// Throws when the index is outside the list.
			return (ButtonGroup)ButtonGroups[grpIndex];
		}
		
		/// <summary>
		/// Performs PostProcess on a ButtonRoot
		/// </summary>
		/// <param name="mr">the MenuRoot that was passed in</param>
		/// <seealso cref="PostProcessable">PostProcessable
		/// for more information regarding PostProcess</seealso>
		public override void PostProcess(PostProcessable mr)
		{
			base.PostProcess((MenuRoot)mr);
			if(ButtonGroups == null)
				ButtonGroups = new ArrayList();
			foreach(ButtonGroup bg in ButtonGroups)
			{
				bg.PostProcess(this);
			}
		}

		/// <summary>
		/// This function is supposed to find the
		/// group MNU+<paramref name="grpNum"/>, which is
		/// the button menu for:<br>ACAD.MNU 7-19-97</br>
		/// <c>
		///	BUTTONS1*
		///	***<br>
		///	ID_AnyBM<br>
		///	[mbToggle(_Toggle SNAP,width,_Toggle ORTHO,width, _Toggle GRID,width)]<br>
		///	ID_AnyBM<br>
		///	[mbToggle(_Toggle LTYPE,width,_Toggle LWDISPLAY,width, _Toggle HIGHLIGHT,width)]<br>
		///	ID_AnyBM<br>
		///	[mbToggle(_Toggle F11,width,_Toggle F12,width)]<br>
		///	ID_AnyBM<br>
		///	[mbToggle(_Toggle QSAVE,width,_Toggle QTEXTMODE,width)]<br>
		///	ID_AnyBM<br>
		///	[mbToggle(_Toggle SAVETIME,width,_Toggle ELEVATION,width,_Toggle THICKNESS,width)]<br>
		///	</c>
		/// </summary>
		/// <param name="grpNum">the number of the group to retrieve</param>
		/// <returns>The ButtonGroup that corresponds to MNU+<paramref name="grpNum"/></returns>
		public ButtonGroup GetGroupByNumber(int grpNum)
		{
			foreach(ButtonGroup bg in ButtonGroups)
			{
				foreach(string alias in bg.Aliases)
				{
					// The alias must start with the enum name of Prefix followed by a decimal
					// number. For example, with Prefix IMAGE_ONLY_BUTTON_GRP_, the alias
					// "IMAGE_ONLY_BUTTON_GRP_3" matches grpNum 3.
					if(alias.StartsWith(Prefix.ToString()))
					{
						try
						{
							// An alias whose suffix is not numeric is skipped rather than failing
							// the lookup. An out-of-range number still throws OverflowException.
							int num = Int32.Parse(alias.Substring(Prefix.ToString().Length));
							if(num == grpNum)
								return bg;
						}
						catch(System.FormatException)
						{}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Experimental. Will return a list of ButtonGroups that do
		/// NOT match the standard CUI Prefix.
		/// Used to display custom groups after all standard ones..
		/// </summary>
		/// <returns>list of the oddball groups</returns>
		public ArrayList GetCustomGroups()
		{
			// The copy is shallow, so the groups themselves stay shared with ButtonGroups.
			ArrayList retVal = new ArrayList(ButtonGroups);
			// Groups numbered 1 to 4 count as standard and are removed from the result. Everything
			// else is custom.
			for (int i = 1; i < 5; ++i)
			{
				ButtonGroup bgSearch = GetGroupByNumber(i);
				if (bgSearch != null)
				{
					retVal.Remove(bgSearch);
				}
			}
			return retVal;
		}
	}
}
