/*
 * Identifies a customization element by the section that holds it plus its uid string, optionally
 * tagged with the kind of interface it belongs to. Equality and hashing ignore that tag.
 */
namespace Autodesk.AutoCAD.Customization
{
    public class UidPair
    {
        CustomizationSection m_cui;
        string               m_uid;

        public UidPair( CustomizationSection cui, string uid )
        {
            m_cui = cui;
            m_uid = uid;
			this.UidType = ControlInterfaceType.NotSet;
        }
        
		public UidPair( CustomizationSection cui, string uid, ControlInterfaceType t )
        {
            m_cui = cui;
            m_uid = uid;
			this.UidType = t;
        }
        
		public CustomizationSection Cui
        {
            get
            {
                return m_cui;
            }
        }
        
		/// <summary>
		/// True when the section is a DummyCustomizationSection or derives from one.
		/// </summary>
		public bool IsDummy
		{
			get
			{
				return ( m_cui as DummyCustomizationSection) != null;
			}
		}

        public string Uid
        {
            get
            {
                return m_uid;
            }
        }

		public ControlInterfaceType UidType { get; private set; }

        /// <summary>
        /// The menu group name and the uid joined by a colon, for example "G:a".
        /// </summary>
        public override string ToString()
        {
            return m_cui.MenuGroupName + ":" + m_uid;
        }
    
        public override bool Equals( object obj )
        {
            return (this == ( UidPair )obj);
        }

        /// <summary>
        /// Hashes on the uid only, so pairs that compare equal always hash the same in
        /// hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            return m_uid == null ? 0 : m_uid.GetHashCode();
        }

        /// <summary>
        /// The same reference matches first, and a single null fails. When both sections are
        /// dummies, they match by menu group name, so two dummy objects for one group compare
        /// equal. Otherwise the sections themselves must compare equal with ==. UidType never takes
        /// part.
        /// </summary>
        public static bool operator == ( UidPair a, UidPair b)
        {
            if (object.ReferenceEquals(a, b))
                return true;
            if ((((object)a == null) || ((object)b == null)))
                return false;
            if (a.IsDummy && b.IsDummy)
            {
                return (a.Cui.MenuGroupName == b.Cui.MenuGroupName) && (a.Uid == b.Uid);
            }
            return (a.Cui == b.Cui) && (a.Uid == b.Uid);
        }

        public static bool operator != (UidPair a, UidPair b)
        {
            return !(a == b);
        }

		/// <summary>
		/// NotSet and NotAControl are fixed at 0 and 1; Toolbar, Ribbon and Dashboard follow as 2,
		/// 3 and 4.
		/// </summary>
		public enum ControlInterfaceType
		{
			NotSet = 0,
			NotAControl = 1,
			Toolbar,
			Ribbon,
			Dashboard
		}
	}
}
