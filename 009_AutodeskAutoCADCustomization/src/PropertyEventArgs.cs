/*
 * Carries the action of a property event together with a UidPair built from the resolver section
 * and uid given to the constructor. Both are set only in the constructor and exposed read-only.
 */
using System;

namespace Autodesk.AutoCAD.Customization
{
    //
    // This class is passed as an argument for PropertyEvents
    //
    public class PropertyEventArgs : EventArgs
    {
        private PropertyEventAction m_action;
        private UidPair m_uidPair;

        //
        // constructor
        //
        public PropertyEventArgs(
            PropertyEventAction action,
            CustomizationSection resolver, string uid)
        {
            m_action = action;
            m_uidPair = new UidPair(resolver, uid);
        }

        //
        // Properties
        //
        public PropertyEventAction Action { get { return m_action; } }
        public UidPair UidPair { get { return m_uidPair; } }
        /// <summary>
        /// Only the action is printed, not the uid.
        /// </summary>
        public override string ToString()
        {
            return m_action.ToString();
        }
    }

}  // end namespace
