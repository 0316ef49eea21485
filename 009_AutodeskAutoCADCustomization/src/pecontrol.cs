/*
 * Describes editable properties for a property grid and converts their values to and from text.
 * PropertySpec keeps the property type, editor and converter as type-name strings; it resolves the
 * converter with Type.GetType and creates a new instance on every conversion.
 * PropertySpecWithMemberName adds a member name and an optional IValidator.
 * PropertySpecWithMemberNameAndObject adds the owning object, and each of its constructors ends by
 * pushing that object's aliases and tags into static fields on AliasEditor and TagsEditorForm.
 * PropertySpecEventArgs carries a spec, a value and an Invalid flag through isValid.
 * NumberErrorReflector turns ints and numeric text into int values and returns unparsable text
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Collections;
using System.Reflection;
using System.Drawing.Design;
using System.Collections.Specialized;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Converter that turns ints and numeric strings into int values but hands back any string that
	/// fails to parse as it was, so "12" becomes 12 while "abc" stays "abc" instead of raising an
	/// error.
	/// </summary>
	public class NumberErrorReflector : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType)
		{
			// Only int and string sources are claimed here; every other source type is left to the
			// base converter's decision.
			if (typeof(int) == sourceType || typeof(string) == sourceType)
				return true;
			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,object value)
		{
			if (value is int || value is string)
			{
				// The -1 never reaches the caller: it is replaced by the cast or by the parsed
				// number, and a failed parse returns before this value is used.
				int val = -1;
				if (value is int)
					val = (int)value;
				else
				{
					// Both malformed text and out-of-range text such as "99999999999" throw from
					// Int32.Parse, and the catch turns either case into a return of the original
					// string.
					try
					{
						val = System.Int32.Parse((string)value);
					}
					catch
					{
						return value;
					}
				}
				return val;
			}
			return base.ConvertFrom (context, culture, value);
		}

		/// <summary>
		/// Claims every destination type; ConvertTo handles only int to string itself and passes
		/// all other pairs to the base class, which throws NotSupportedException for destinations
		/// it cannot produce.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType)
		{
			// Example: 42 with a string destination gives "42" through Int32.ToString in the
			// current culture.
			if (value is int && typeof(string) == destinationType)
				return ((int)value).ToString();
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Description of one property: name, category, description, default value, read-only flag, and
	/// the property, editor and converter types held as names rather than Type objects.
	/// </summary>
	public class PropertySpec
	{
		/// <summary>
		/// Shared by all instances and created on the first call to isCapitalFirstLowercaseRest.
		/// </summary>
		static Regex r;

		/// <summary>
		/// True when the name, after "ey(s)" is removed, is one capital letter followed only by
		/// lowercase letters, hyphens, spaces, 1 or 2; e.g. "Hotkey(s)" becomes "Hotk" and matches,
		/// while "Docked/Floating" fails the pattern and passes only through the literal
		/// comparison.
		/// </summary>
		private static bool isCapitalFirstLowercaseRest(string name)
		{
			if (r == null)
				r = new Regex(@"^[A-Z][-a-z 12]*$");

			// dealing with e(s) problems in command names
			name = name.Replace("ey(s)", "");
			
			return ("DIESEL expression" == name || "Docked/Floating" == name ||
				r.Match(name).Success);
		}

		//an array of attribute describing the property
		private Attribute[] attributes;
		//the category name of the property
		private string category;
		//the default value of the property
		private object defaultValue;
		//the description string
		private string description;
		//the type name of the editor
		private string editor;
		//the name of the property
		private string name;
		//the type name of the property
		private string type;
		//the type name of the converter
		private string typeConverter;

		/// <summary>
		/// Protected so that subclass constructors can assign it directly as well as through
		/// ReadOnly.
		/// </summary>
		protected bool readOnly = false;


		//constructors
		public PropertySpec(string name,string type) : this (name, type, null)
		{}

		/// <summary>
		/// Overloads that take a Type store its AssemblyQualifiedName so Type.GetType can find it
		/// again later; a null Type throws NullReferenceException here.
		/// </summary>
		public PropertySpec(string name,Type type) : this (name, type.AssemblyQualifiedName)
		{}

		public PropertySpec(string name,string type,string category) : this (name, type, category, null)
		{}

		public PropertySpec(string name,Type type,string category) : this (name, type.AssemblyQualifiedName, category)
		{}

		public PropertySpec(string name,string type,string category,string description) : this (name, type, category, description, null)
		{}

		/// <summary>
		/// Every other constructor eventually runs this one; it leaves editor and typeConverter
		/// null and sets attributes to null.
		/// </summary>
		public PropertySpec(string name,string type,string category,string description,object defaultValue)
		{
			this.name = name;
			this.type = type;
			this.category = category;
			this.description = description;
			this.defaultValue = defaultValue;
			this.attributes = null;
		}

		public PropertySpec(string name,Type type,string category,string description,object defaultValue) :
			this (name, type.AssemblyQualifiedName, category, description, defaultValue)
		{}

		/// <summary>
		/// Maps a PropertyConverters value to the assembly-qualified name of the matching converter
		/// type; this overload also takes the editor type name.
		/// </summary>
		public PropertySpec(string name,string type,
			string category,string description,
			object defaultValue,
			string editor,
			PropertyConverters typeConverter) : 
			this (name, type, category, description, defaultValue)
		{
			this.editor = editor;

			// Assembly-qualified names let Type.GetType in ConvertToString and ConvertFromString
			// resolve the converter even when it is not in the calling assembly.
			switch (typeConverter)
			{
				case PropertyConverters.eStringCollection:
					this.typeConverter = typeof(StringCollectionConverter).AssemblyQualifiedName;
					break;
				case PropertyConverters.eGroupEditor:
					this.typeConverter = typeof(DefaultGroupConverter).AssemblyQualifiedName;
					break;
				case PropertyConverters.eEnumConverter:
					this.typeConverter = typeof(EnumDescConverter).AssemblyQualifiedName;
					break;
				case PropertyConverters.eEnumConverterESLeftRight:
					this.typeConverter = typeof(EnumDescConverterESWOrientLeftRight).AssemblyQualifiedName;
					break;
				case PropertyConverters.eEnumConverterToolbar:
					this.typeConverter = typeof(EnumDescConverterToolbarControlType).AssemblyQualifiedName;
					break;
				case PropertyConverters.eEnumConverterControl:
					this.typeConverter = typeof(EnumDescConverterKnownControlType).AssemblyQualifiedName;
					break;
				case PropertyConverters.eIntOnOffConverter:
					this.typeConverter = typeof(LocalizedBooleanConverter).AssemblyQualifiedName;
					break;
				case PropertyConverters.eNumberErrorReflector:
					this.typeConverter = typeof(NumberErrorReflector).AssemblyQualifiedName;
					break;
				case PropertyConverters.eControlConverter:
					this.typeConverter = typeof(ControlConverter).AssemblyQualifiedName;
					break;
				case PropertyConverters.eFlyoutStyleConverter:
					this.typeConverter = typeof(FlyoutStyleConverter).AssemblyQualifiedName;
					break;
				case PropertyConverters.eButtonStyleConverter:
					this.typeConverter = typeof(ButtonStyleConverter).AssemblyQualifiedName;
					break;
				case PropertyConverters.eOrientatonConverter:
					this.typeConverter = typeof(OrientationConverter).AssemblyQualifiedName;
					break;
                case PropertyConverters.eVisibilityConverter:
                    this.typeConverter = typeof(VisibilityConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonSeparatorStlyeConverter:
                    this.typeConverter = typeof(RibbonSeparatorStyleConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonPanelResizeStyleConverter:
                    this.typeConverter = typeof(RibbonPanelResizeStyleConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonPanelOrientConverter:
                    this.typeConverter = typeof(RibbonPanelOrientConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonFoldPanelResizeStyleConverter:
                    // The generic converter is closed over the enum, and its assembly-qualified
                    // name includes that type argument.
                    this.typeConverter = typeof(CommonEnumConverter<RibbonFoldPanelResizeStyle>).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonFoldPanelItemSizeConverter:
                    this.typeConverter = typeof(CommonEnumConverter<RibbonFoldPanelItemSize>).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonFoldRowPanelResizeStyleConverter:
                    this.typeConverter = typeof(CommonEnumConverter<RibbonRowPanelResizeStyle>).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eYesNoIgnoreToggleConverter:
                    this.typeConverter = typeof(YesNoIgnoreToggleConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonSplitButtonListStyleConverter:
                    this.typeConverter = typeof(RibbonSplitButtonListStyleConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonImageSizeConverter:
                    this.typeConverter = typeof(RibbonImageSizeConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonSplitButtonBehaviorConverter:
                    this.typeConverter = typeof(RibbonSplitButtonBehaviorConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eRibbonButtonStyleConverter:
                    this.typeConverter = typeof(RibbonButtonStyleConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eGalleryDisplayModeConverter:
                    this.typeConverter = typeof(GalleryDisplayModeConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eContextualTabDisplayTypeConverter:
                    this.typeConverter = typeof(ContextualTabDisplayTypeConverter).AssemblyQualifiedName;
                    break;
                case PropertyConverters.eUpdateTypeConverter:
                    this.typeConverter = typeof(UpdateTypeConverter).AssemblyQualifiedName;
                    break;
				// Unmatched values store an empty string, which the conversion methods treat like
				// null and so do no conversion.
				default:
					this.typeConverter = "";
					break;
			}
		}

		public PropertySpec(string name,Type type,
			string category,string description,
			object defaultValue,
			string editor,
			PropertyConverters typeConverter) : 
			this (name, type.AssemblyQualifiedName, category, description, defaultValue, editor, typeConverter)
		{}

		/// <summary>
		/// The element classes name the converter by its type (and the editor by its type's full name).
		/// </summary>
		public PropertySpec(string name,Type type,string category,string description,object defaultValue,string editor,Type typeConverter) :
			this (name, type, category, description, defaultValue)
		{
			// The editor remains a plain string here, while the converter Type becomes its
			// assembly-qualified name; a null converter Type throws.
			this.editor = editor;
			this.typeConverter = typeConverter.AssemblyQualifiedName;
		}

		/// <summary>
		/// No constructor assigns this, so it stays null until set from outside.
		/// </summary>
		public Attribute[] Attributes
		{
			get {return attributes;}
			set {attributes=value;}
		}

		public string Category
		{
			get {return category;}
			set {category=value;}
		}
		public string ConverterTypeName
		{
			get {return this.typeConverter;}
			set {this.typeConverter = value;}
		}
		public object DefaultValue
		{
			get {return defaultValue;}
			set {defaultValue=value;}
		}
		public string Description
		{
			get {return description;}
			set {description=value;}
		}
		public string EditorTypeName
		{
			get {return editor;}
			set {editor=value;}
		}
		public string Name
		{
			get {return name;}
			set {name=value;}
		}
		public string TypeName
		{
			get {return type;}
			set {type=value;}
		}

		public bool ReadOnly
		{
			get {return readOnly;}
			set {readOnly=value;}
		}

		/// <summary>
		/// Strings are returned unchanged. Other values go through a converter instance created via
		/// its parameterless constructor on every call. With no converter name a non-string gives
		/// null, e.g. 7 gives null without a converter and "7" with NumberErrorReflector.
		/// </summary>
		public string ConvertToString(object o)
		{
			string newValue = o as string;
			if ((newValue == null) && (this.typeConverter != null) && (this.typeConverter != ""))
			{
				TypeConverter tc = (TypeConverter) Activator.CreateInstance(Type.GetType(typeConverter));
				newValue = tc.ConvertToString(o);
			}
				
			return newValue;
		}

		/// <summary>
		/// Null input and specs without a converter name return the string itself; otherwise the
		/// converter's ConvertFromString result is returned, e.g. "5" becomes 5 and "x" stays "x"
		/// under NumberErrorReflector.
		/// </summary>
		public object ConvertFromString(string valueString)
		{
			object newValue = valueString;
			if ((valueString != null) && (this.typeConverter != null) && (this.typeConverter != ""))
			{
				TypeConverter tc = (TypeConverter) Activator.CreateInstance(Type.GetType(typeConverter));
				newValue = tc.ConvertFromString(valueString);
			}
			return newValue;
		}

		/// <summary>
		/// Collects each start index of searchString in the text form of the default value; returns
		/// null rather than an empty list when there is no text or no match.
		/// </summary>
		public ArrayList searchFor(string searchString, bool ignoreCase)
		{
			ArrayList results = null;
			string defaultString = (defaultValue is string) ? (string)defaultValue : null;
			// Only null is tested here, so an empty converter name still reaches ConvertToString,
			// which then yields null for a non-string default and ends the search.
			if (defaultString == null && typeConverter != null) 
			{
				defaultString = ConvertToString(defaultValue);
			}

			if (defaultString != null)
			{
				// Only the default's text is lowercased; IndexOf below compares ordinally.
				if (ignoreCase) defaultString = defaultString.ToLower();
				int i=0;
				int ssLen = searchString.Length;
				// Each hit advances the start by the search length, so matches do not overlap:
				// searching "aa" in "aaaa" gives 0 and 2. An empty search string advances by one
				// and gives every index from 0 to length-1.
				while((i > -1) && (i < defaultString.Length))
				{
					i = defaultString.IndexOf(searchString,i,StringComparison.Ordinal);
					if(i > -1) 
					{
						if (results == null) results = new System.Collections.ArrayList();
						results.Add(i);
						i += Math.Max(ssLen, 1);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// The base spec accepts every value; subclasses override this to check values.
		/// </summary>
		public virtual bool isValid(PropertySpecEventArgs e)
		{
			return true;
		}
		
	}

	/// <summary>
	/// Adds the name of the member the property maps to and an optional validator consulted by
	/// isValid.
	/// </summary>
	public class PropertySpecWithMemberName : PropertySpec
	{
		//members: attributes and properties
		private string m_memberName;
		private IValidator m_validator;

		//constructors
		public PropertySpecWithMemberName(string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue) : 
			base (name, type, category, description, defaultValue)
		{
			m_memberName = memberName;
		}

		public PropertySpecWithMemberName(string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			bool readOnly) : 
			base (name, type, category, description, defaultValue)
		{
			m_memberName = memberName;
			ReadOnly = readOnly;
		}

		public PropertySpecWithMemberName(string memberName,string name,Type type,string category,string description,object defaultValue,
			string editor,
			PropertyConverters typeConverter) : 
			base (name, type, category, description, defaultValue, editor, typeConverter)
		{
			m_memberName = memberName;
		}

		public PropertySpecWithMemberName(string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			string editor,
			PropertyConverters typeConverter,
			string validator) : 
			base (name, type, category, description, defaultValue, editor, typeConverter)
		{
			// The validator arrives as a type name. If the type cannot be resolved, lacks a public
			// parameterless constructor, or does not implement IValidator, Validator stays null
			// and isValid only reads the Invalid flag.
			m_memberName = memberName;

			//create a new validator
			Type t = Type.GetType(validator);
			if (t != null)
			{
				//create an instance
				ConstructorInfo cInfo = t.GetConstructor(Type.EmptyTypes);
				if (cInfo != null)
					Validator = cInfo.Invoke(new object[]{}) as IValidator;
			}
		}

		public PropertySpecWithMemberName(string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			string editor,
			PropertyConverters typeConverter,
			bool readOnly) : 
			base (name, type, category, description, defaultValue, editor, typeConverter)
		{
			m_memberName = memberName;
			ReadOnly = readOnly;
		}


		public PropertySpecWithMemberName(string memberName,string name,Type type,string category,string description,object defaultValue,
			string editor,
			Type typeConverter) :
			base (name, type, category, description, defaultValue, editor, typeConverter)
		{
			m_memberName = memberName;
		}

		/// <summary>
		/// The editor Type is reduced to FullName, not the assembly-qualified name used for
		/// converters.
		/// </summary>
		public PropertySpecWithMemberName(string memberName,string name,Type type,string category,string description,object defaultValue,
			Type editor,
			Type typeConverter) :
			this (memberName, name, type, category, description, defaultValue, editor.FullName, typeConverter)
		{}

		public PropertySpecWithMemberName(string memberName,string name,Type type,string category,string description,object defaultValue,
			string editor,
			Type typeConverter,
			bool readOnly) :
			this (memberName, name, type, category, description, defaultValue, editor, typeConverter)
		{
			ReadOnly = readOnly;
		}

		/// <summary>
		/// Read-only: the member name can be set only through a constructor.
		/// </summary>
		public string MemberName
		{
			get 
			{
				return m_memberName;
			}
		}

		public IValidator Validator 
		{
			get 
			{
				return m_validator;
			}
			set
			{
				m_validator = value;
			}
		}

		/// <summary>
		/// A validator can only set Invalid, never clear it, so a flag already raised by earlier
		/// code stays raised; with no validator, fresh args give true.
		/// </summary>
		public override bool isValid(PropertySpecEventArgs e)
		{
			//defer to a possible validator
			if (m_validator != null)
			{
				if (!m_validator.isValid(e))
					e.Invalid = true;
			}
			
			return !e.Invalid;
		}

	}

	/// <summary>
	/// Spec bound to the object being edited. Each constructor stores the object and then runs
	/// AliasEditorHack and TagsEditorHack, which read it to fill static fields on the editors.
	/// </summary>
	public class PropertySpecWithMemberNameAndObject : PropertySpecWithMemberName
	{
		//members
		private object m_obj;

		/// <summary>
		/// ExistingAliases is static, so it holds the aliases from whichever spec was constructed
		/// most recently.
		/// </summary>
		void AliasEditorHackHelper (System.Collections.Specialized.StringCollection val)
		{
			AliasEditor.ExistingAliases = val;
		}

		void AliasEditorHack ()
		{
			// Aliases are cleared only for AliasEditor specs, but the type checks below run for
			// every spec.
			if (this.EditorTypeName != null &&
				this.EditorTypeName == "Autodesk.AutoCAD.Customization.AliasEditor")
			{
				AliasEditorHackHelper (null);
			}

			PopMenu pm = m_obj as PopMenu;
			ToolPanel tp = m_obj as ToolPanel;
			Toolbar tbar = m_obj as Toolbar;
			Panel p = m_obj as Panel;

			// Checked in order PopMenu, ToolPanel, Toolbar, Panel; the first match supplies the
			// parent collection's AllAliases.
			if (pm != null)
			{
				AliasEditorHackHelper(pm.Parent.PopMenus.AllAliases);
			}
			else if (tp != null)
			{
				AliasEditorHackHelper(tp.Parent.ToolPanels.AllAliases);
			}
			else if (tbar != null)
			{
				AliasEditorHackHelper(tbar.Parent.Toolbars.AllAliases);
			}
			else if (p != null)
			{
				AliasEditorHackHelper(p.Parent.Panels.AllAliases);
			}

		}

        /// <summary>
        /// Same pattern for tags: the static ExistingTags is cleared only for TagsEditor specs, and
        /// MacroName is set together with ExistingTags for each recognised owner type.
        /// </summary>
        void TagsEditorHack()
        {
            if (this.EditorTypeName != null &&
                this.EditorTypeName == "Autodesk.AutoCAD.Customization.TagsEditor")
            {
                TagsEditorForm.ExistingTags = null;
            }

            Autodesk.AutoCAD.Customization.Macro m = m_obj as Autodesk.AutoCAD.Customization.Macro;
            
            MenuMacro mm = m_obj as MenuMacro;
            PopMenuItem pmi = m_obj as PopMenuItem;
            ToolbarButton tb = m_obj as ToolbarButton;
            MenuAccelerator ma = m_obj as MenuAccelerator;

            if (m != null)
            {
                // A Macro reaches the MenuMacros collection through two Parent steps and supplies
                // its own name.
                TagsEditorForm.ExistingTags = m.Parent.Parent.MenuMacros.AllTags;
                TagsEditorForm.MacroName = m.Name;
            }
            else if (mm != null)
            {
                TagsEditorForm.ExistingTags = mm.Parent.MenuMacros.AllTags;
                TagsEditorForm.MacroName = mm.macro.Name;
            }
            else if (pmi != null)
            {
                // Separators and items without a macro reference leave the static tag fields as
                // they were.
                if (!pmi.IsSeparator && (null != pmi.MenuMacroReference))
                {
                    TagsEditorForm.ExistingTags = pmi.MenuMacroReference.Parent.MenuMacros.AllTags;
                    TagsEditorForm.MacroName = pmi.MenuMacroReference.macro.Name;
                }
            }
            else if (tb != null)
            {
                if (!tb.IsSeparator)
                {
                    TagsEditorForm.ExistingTags = tb.MenuMacroReference.Parent.MenuMacros.AllTags;
                    TagsEditorForm.MacroName = tb.MenuMacroReference.macro.Name;
                }
            }
            else if (ma != null)
            {
                // The accelerator is cast to CustomizationReference to reach its
                // MenuMacroReference.
                TagsEditorForm.ExistingTags = ((CustomizationReference)ma).MenuMacroReference.Parent.MenuMacros.AllTags;
                TagsEditorForm.MacroName = ((CustomizationReference)ma).MenuMacroReference.macro.Name;
            }
        }

		//constructors
		public PropertySpecWithMemberNameAndObject(object obj,string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue) : base (memberName, name, type, category, description, defaultValue)
		{
			// m_obj has to be assigned before the two calls below, since both read it to choose a
			// collection.
			m_obj = obj;

			AliasEditorHack ();
            TagsEditorHack();
		}

		public PropertySpecWithMemberNameAndObject(object obj,string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			bool readOnly) : base (memberName, name, type, category, description, defaultValue)
		{
			m_obj = obj;
			// The inherited protected field is set directly instead of through ReadOnly.
			this.readOnly = readOnly;

			AliasEditorHack ();
            TagsEditorHack();
		}

		public PropertySpecWithMemberNameAndObject(object obj,
			string memberName,
			string name,
			Type type,
			string category,
			string description,
			object defaultValue,
			string typeEditor,
			PropertyConverters converter,
			bool readOnly) : base (memberName, name, type, category, description, defaultValue, typeEditor, converter)
		{
			m_obj = obj;
			this.readOnly = readOnly;

			AliasEditorHack ();
            TagsEditorHack();
		}
		
		public PropertySpecWithMemberNameAndObject(object obj,string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			string editor,
			PropertyConverters typeConverter)
			: base (memberName, name, type, category, description, defaultValue, editor, typeConverter)
		{
			m_obj = obj;

			AliasEditorHack ();
            TagsEditorHack();
		}

		public PropertySpecWithMemberNameAndObject(object obj,string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			string editor,
			PropertyConverters typeConverter,
			string validator)
			: base (memberName, name, type, category, description, defaultValue, editor, typeConverter, validator)
		{
			m_obj = obj;

			AliasEditorHack ();
            TagsEditorHack();
		}

		/// <summary>
		/// Here readOnly goes to the base constructor together with the converter Type.
		/// </summary>
		public PropertySpecWithMemberNameAndObject(object obj,string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			bool readOnly,
			string editor,
			Type typeConverter)
			: base (memberName, name, type, category, description, defaultValue, editor, typeConverter, readOnly)
		{
			m_obj = obj;

			AliasEditorHack ();
            TagsEditorHack();
		}

		/// <summary>
		/// Chains to the Type-editor constructor, so both helpers have already run when readOnly is
		/// assigned.
		/// </summary>
		public PropertySpecWithMemberNameAndObject(object obj,string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			bool readOnly,
			Type editor)
			: this (obj, memberName, name, type, category, description, defaultValue, editor)
		{
			this.readOnly = readOnly;
		}

		public PropertySpecWithMemberNameAndObject(object obj,string memberName,string name,Type type,
			string category,
			string description,
			object defaultValue,
			Type editor)
			: base (memberName, name, type, category, description, defaultValue)
		{
			m_obj = obj;
			// The editor Type is stored by FullName after the base constructor leaves
			// EditorTypeName null.
			EditorTypeName = editor.FullName;

			AliasEditorHack ();
            TagsEditorHack();
		}

		//properties: m_obj is read-only
		public object Obj
		{
			get {return m_obj;}
		}

	}

	/// <summary>
	/// Carries the spec being checked, its candidate value and the bag, plus an Invalid flag that
	/// starts false.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		public PropertySpecEventArgs(PropertySpec property,object val,PropertyBag bag)
		{
			this.property=property;
			this.val=val;
			this.bag=bag;
		}

		private PropertySpec property;
		private object val;
		private PropertyBag bag;
		private bool invalid = false;

		public PropertySpec Property
		{
			get {return property;}
		}

		/// <summary>
		/// Settable so that a handler can replace the candidate value.
		/// </summary>
		public object Value
		{
			get {return val;}
			set {val=value;}
		}

		public PropertyBag Bag
		{
			get {return bag;}
		}

		/// <summary>
		/// Set by validators; PropertySpecWithMemberName.isValid returns its negation.
		/// </summary>
		public bool Invalid
		{
			get {return invalid;}
			set {invalid = value;}
		}
	}
}
