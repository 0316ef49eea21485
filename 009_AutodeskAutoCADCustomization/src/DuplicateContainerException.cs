namespace Autodesk.AutoCAD.Customization 
{
    /// <summary>
    /// Wrapper of DuplicateContainerException.
    /// </summary>
    /// 
    public class DuplicateContainerException : System.ApplicationException
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, which marks a container-name
        /// conflict rather than an alias conflict.
        /// </summary>
        private string m_conflictingAliasName = null;

        /// <summary>
        /// DuplicateContainerException Constructor.
        /// </summary>
        /// <returns>a CCWrap.DuplicateContainerException object.</returns>
        public DuplicateContainerException(){}
		
		/// <summary>
		/// DuplicateContainerException constructor.
		/// </summary>
		/// <param name="conflictingAliasName"></param>
		public DuplicateContainerException(string conflictingAliasName)
		{
			m_conflictingAliasName = conflictingAliasName;
		}
		
        /// <summary>
        /// Determines whether this instance represents an alias conflict.
        /// </summary>
        public bool IsAliasConflict
        {
            get
            {
                // A null alias name means the conflict is with a container name, so only the
                // single-argument constructor can make this true.
                return (null != m_conflictingAliasName);
            }
        }

        /// <summary>
        /// Provides a string representation of the conflicting alias name.
        /// </summary>
        public string ConflictingAliasName
        {
            get
            {
                return m_conflictingAliasName;
            }
        }
    }
}
