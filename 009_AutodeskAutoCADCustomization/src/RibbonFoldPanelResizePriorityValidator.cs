/*
 * Accepts a ribbon fold panel resize priority only when the value is an int from 0 through 1000
 * inclusive. A value of any other type makes the cast throw and is rejected.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    class RibbonFoldPanelResizePriorityValidator : IValidator
    {
        bool IValidator.isValid(PropertySpecEventArgs e)
        {
            PropertySpecEventArgs uiEventArgs = e as PropertySpecEventArgs;
            if (uiEventArgs == null)
            {
                return false;
            }

            try {
                int value = (int)uiEventArgs.Value;
                return (value >= 0 && !(value > 1000)) ? true : false;
            }
            catch {
                return false;
            }
        }
    }
}
