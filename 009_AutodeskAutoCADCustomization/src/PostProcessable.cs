using System;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Base for objects rebuilt from XML whose parent link is restored after loading by a top-down
	/// PostProcess pass.
	/// </summary>
	public abstract class PostProcessable : ElementBase
	{
		private PostProcessable m_parent;

		protected PostProcessable(PostProcessable parent)
		{
			m_parent = parent;
		}

		public virtual void PostProcess(PostProcessable parent)
		{
			this.Parent = parent;
		}

		[XmlIgnore]
		public PostProcessable Parent
		{
			get{ return m_parent; }
			// The parent may be set once; setting it again to the same object is allowed, so
			// PostProcess can run more than once.
			set
			{
				if (null == value)
					throw new ArgumentNullException("PostProcessable.Parent cannot be set to null.");
				if ((null != m_parent) && (!ReferenceEquals(m_parent, value)))
					throw new ArgumentNullException("PostProcessable.Parent cannot be reset.");
				m_parent = value;
			}
		}

		/// <summary>
		/// Climbs to the root, which must be a CustSection whose CUI is set, or the cast fails.
		/// </summary>
		/// <summary>The file the element belongs to.</summary>
		[XmlIgnore]
		public CustomizationSection CustomizationSection => Parent == null ? null : GetCUI() as CustomizationSection;

		/// <summary>Marks the element changed (a new revision) and its file modified.</summary>
		public void SetIsModified()
		{
			(this as Versionable)?.UpdateRevision();
			if (Parent != null)
				GetCUI()?.makeDirty();
		}

		public CustWrap GetCUI()
		{
			PostProcessable pParent = this.Parent;
			// Throws NullReferenceException if this object has no parent yet, so call only after
			// PostProcess or on a constructed tree.
			while (null != pParent.Parent)
			{
				pParent = pParent.Parent;
			}
			return ((CustSection)pParent).CUI;
		}
	}
}
