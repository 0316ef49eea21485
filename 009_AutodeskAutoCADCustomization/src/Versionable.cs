/*
 * Tracks the revision stamp of a customization object and checks it against the current major and
 * minor version. Objects with a parent get a revision at construction, either the one passed in or
 * CustWrap.GetRev(). UpdateRevision re-stamps it, and the Modified event lets internal code learn
 * of changes.
 */
using System;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
	public abstract class Versionable:PostProcessable
	{
		protected Versionable(PostProcessable parent)
		: 
			this(parent,null)
		{
		}
		protected Versionable(PostProcessable parent, Revision revision)
		:   
			base(parent)
		{	
			if (parent!=null)
			{
				// An object without a parent keeps a null revision, which IsCompatible treats as
				// compatible.
				m_revision=(revision!=null?revision:CustWrap.GetRev());
			}
		}

		#region Public Properties
		[XmlIgnore()]
        public Revision Revision
		{
		    get
		    {
		        return m_revision;
		    }
		}

		public Revision SerializedRevision
		{
			// Assigns the revision directly, skipping the parent check and re-stamping that
			// UpdateRevision applies.
			set
			{
				m_revision=value;
			}
		}
		#endregion

		#region Public Methods
		public void UpdateRevision()
		{
			if (Parent!=null)
			{
				if (m_revision==null)
				{
					m_revision=CustWrap.GetRev();
				}
				// Major and minor are kept and the third component is replaced: 0 in the build
				// environment, otherwise 1.
				m_revision=new Revision(m_revision.MajorVersion, m_revision.MinorVersion,CustWrap.IsBldEnv()?0:1);
			}
		}

		public bool IsCompatible()
		{
			if (m_revision==null)
			{
				return true;
			}
			// With current version 18.1, revisions 17.9 and 18.1 pass, but 18.2 does not.
			return m_revision.MajorVersion<CustWrap.CurrMajorVer || (m_revision.MajorVersion==CustWrap.CurrMajorVer && m_revision.MinorVersion<=CustWrap.CurrMinorVer);
		}

		public virtual void setRev()
		{
			UpdateRevision();
		}

		public virtual void prepForUpdate()
		{
		}

		public virtual void duplicateMe(AcCustElement mac)
		{
		}

		#endregion

		#region Internal Events
		internal event EventHandler Modified;

		internal void FireModifiedEvent()
		{
			if (Modified != null)
			{
				Modified(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Private Members
		private Revision
            m_revision;
		#endregion
	}

}
