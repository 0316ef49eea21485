/*
 * Checks a proposed minimum, default or maximum size for a ribbon fold panel against the panel's
 * other two current sizes.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    class RibbonFoldSizeValidator : IValidator
    {
        public bool isValid(PropertySpecEventArgs e)
        {
            PropertySpecEventArgs uiEventArgs = e as PropertySpecEventArgs;
            if (uiEventArgs == null)
            {
                return false;
            }

            try
            {
                RibbonFoldPanel foldPanel = (uiEventArgs.Bag.TreeNode as CUIRibbonFoldPanelNode).FoldPanel;
                // Starts from the panel's three current sizes and replaces only the one being
                // edited, matched by its localized property name. A property that matches none
                // leaves all three as they are.
                RibbonFoldPanelItemSize min = foldPanel.MinimumSize, max = foldPanel.MaximumSize, deft = foldPanel.DefaultSize;
                if (uiEventArgs.Property.Name == LocalAPIResources.GetString("PROP_Name_MinimumSize"))
                {
                    min = (RibbonFoldPanelItemSize)uiEventArgs.Value;
                }
                else if (uiEventArgs.Property.Name == LocalAPIResources.GetString("PROP_Name_DefaultSize"))
                {
                    deft = (RibbonFoldPanelItemSize)uiEventArgs.Value;
                }
                else if (uiEventArgs.Property.Name == LocalAPIResources.GetString("PROP_Name_MaximumSize"))
                {
                    max = (RibbonFoldPanelItemSize)uiEventArgs.Value;
                }
                return RibbonFoldPanel.ValidateMinMaxDefaultSize(min, max, deft);
            }
            catch
            {
                // A tree node that is not a fold panel node, or a value of another type, throws
                // and counts as invalid.
                return false;
            }
        }
    }
}
