using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Customization;

namespace Autodesk.AutoCAD.AcSeamless
{
	/// <summary>What the ribbon shows of the updates: whether new highlights wait to be seen. The host stand-in has no
	/// ribbon, so the host's text window tells it.</summary>
	internal static class RibbonUtilContent
	{
		private static bool newHighlightsAvaliable;

		public static bool NewHighlightsAvaliable
		{
			get { return newHighlightsAvaliable; }
			set
			{
				newHighlightsAvaliable = value;
				Logger.Log(0, $"[Ribbon] New highlights available: {value}");
			}
		}
	}

	/// <summary>
	/// The ribbon tabs whose highlight badges the user has seen, kept in the product's update state (VisitedTabs).
	/// The host stand-in shows no ribbon, so no tab is visited while it runs: the tabs read at start are stored back.
	/// </summary>
	internal static class BadgeAnimationsManager
	{
		/// <summary>Puts the visited tabs into the current product's update state; false when there is none.</summary>
		public static bool SerializeVisitedTabs()
		{
			var state = Updates.CurrentProductUpdateState;
			if (state == null)
				return false;
			var updateState = state.Value;
			updateState.VisitedTabs = updateState.VisitedTabs ?? new byte[0];
			Updates.CurrentProductUpdateState = updateState;
			return true;
		}
	}

	internal static class RibbonHelper
	{
		/// <summary>The elements of a customization file (every element its UID table holds: menus and their items,
		/// toolbars, ribbon tabs, panels and their items, commands ...) that the predicate accepts; with firstOnly,
		/// at most the first one found.</summary>
		public static List<CustomizationElement> RecurseCUIElements(CustomizationSection section, Predicate<CustomizationElement> predicate, bool firstOnly)
		{
			var found = new List<CustomizationElement>();
			foreach (CustomizationElement element in section.UIDTable.Elements)
			{
				if (predicate(element))
				{
					found.Add(element);
					if (firstOnly)
						break;
				}
			}
			return found;
		}
	}

	/// <summary>The customization model's host callbacks under the name 004 gives them: 009's CustomizationHostServices.</summary>
	internal class CUIHostServices : Autodesk.AutoCAD.Customization.CustomizationHostServices { }
}
