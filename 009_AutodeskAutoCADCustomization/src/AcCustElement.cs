/*
 * Gives a customization element a unique ID drawn from the UID table of the customization it
 * belongs to, but only when it has a parent; an element without a parent stores whatever ID it is
 * given. The ID prefix is "UID", with "U" added outside the build environment.
 */
namespace Autodesk.AutoCAD.Customization
{
	using System.Xml.Serialization;

	public class AcCustElement:CustomizationElement
	{
		#region Public Constructors
		public AcCustElement(PostProcessable parent) 
			: this(parent, null)
		{
        }

		public AcCustElement(PostProcessable parent, Revision revision)
		:
			base(parent,revision)
		{
			if (Parent!=null) 
			{
                // At construction only elements with a parent get an issued ID; one without a
                // parent keeps a null ID until UID is set.
                m_uid = GetCUI().UIDTable.IssueUID(null, GetUIDPrefix(), this);
			}

		}
		#endregion

		#region Public Properties
		[XmlAttribute(DataType="ID")]
		public string
            UID
		{
		    get
		    {
		        return m_uid;
		    }
		    set
		    {
				if (Parent==null)
				{
					m_uid=value;
				}
				else
				{
					// The table receives the requested value and may hand back a different ID, so
					// the stored ID is the table's answer, not the caller's value.
					m_uid = GetCUI().UIDTable.IssueUID(value, GetUIDPrefix(), this);
					UpdateRevision();
				}
            }
		}
		#endregion
		
		public override string ElementID
		{
			get { return UID; }
			set { UID = value; }
		}

		#region Public Methods
		public virtual string GetUIDPrefix()
		{
			// For example, "UIDU" outside the build environment and plain "UID" inside it.
			return "UID"+UserPrefix();
		}

		protected string UserPrefix()
		{
			if (CustWrap.IsBldEnv())
			{
				return "";
			}
			else
			{
				return "U";
			}
		}

		public override void PostProcess(PostProcessable parent)
		{
			base.PostProcess(parent);
			
			GetCUI().UIDTable.PostProcessElement(this);
		}
		#endregion

		#region Private Members
		private string 
            m_uid;
		#endregion
	}
}
