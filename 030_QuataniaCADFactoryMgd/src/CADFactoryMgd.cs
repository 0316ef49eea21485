/*
 * Picks a CAD back end from an enum and hands out helper objects through virtual getters, which
 * return null in the base class. GetFactory maps CadType.Autocad to the internal subclass and
 * returns null for any other value. The subclass builds a new object, id or point wrapper on every
 * call. It builds each utility helper once and caches it, but only when AcadUtilsMgd.dll sits next
 * to the running assembly. While that file is missing, the utility getters return null and check
 * again on the next call.
 */
using System;
using System.Reflection;
using System.IO;

using Quatania.CADInterfaceMgd;

namespace Quatania.CADFactoryMgd
{
	public enum CadType
	{
		Autocad,
	}

	public class CADFactoryClass
	{
		#region Interface methods

		/// <summary>
		/// These base getters return null, so callers must check the result.
		/// </summary>
		public virtual ILayerMgd GetLayerUtils()       { return null; }
		public virtual IUtilsMgd GetGeneralUtils()     { return null; }
		public virtual IEntMgd GetEntityUtils()        { return null; }
		public virtual IPolylineMgd GetPolylineUtils() { return null; }
		public virtual ITextMgd GetTextUtils()         { return null; }
		public virtual IBlockMgd GetBlockUtils() 	   { return null; }
		public virtual IColorMgd GetColorUtils() 	   { return null; }

		public virtual IObjectMgd GetNewCADObject( int type ) { return null; }
		public virtual IObjectIdMgd GetNewCADObjectId()     { return null; }
		public virtual IPoint3DMgd GetNewCADPoint3D()		{ return null; }

		/// <summary>
		/// Each call returns a new factory, so cached helpers are not shared between factories.
		/// </summary>
		public static CADFactoryClass GetFactory( CadType cadType )
		{
			switch ( cadType )
			{				
				case CadType.Autocad:   return new AcadFactoryClass();
			}
			
			return null;
		}

		#endregion  /* Interface methods */		
	}

	internal class AcadFactoryClass : CADFactoryClass
	{
		#region Constructors

		public AcadFactoryClass() : base() { }
		
		#endregion /* Constructors */


		/// <summary>
		/// Unlike the utility getters, this getter and the two after it create a new instance per
		/// call and do no DLL check.
		/// </summary>
		public override IObjectMgd GetNewCADObject( int type )
		{
			return new Quatania.CADManager.AcadObjectMgd( type );
		}

		public override IObjectIdMgd GetNewCADObjectId()
		{
			return new Quatania.CADManager.AcadObjectIdMgd();
		}

		public override IPoint3DMgd GetNewCADPoint3D()
		{
			return new Quatania.CADInterfaceMgd.Point3DMgd();
		}

		public override ILayerMgd GetLayerUtils()
		{
			// The helper is built only while the field is null and the DLL exists, so later calls
			// reuse it. A missing file leaves the field null.
			if ( null == _layer && AcadDllExist() )
				_layer = new Quatania.CADManager.AcadLayerMgd();

			return _layer;
		}

		public override IUtilsMgd GetGeneralUtils()
		{
			if ( null == _utils && AcadDllExist() )
				_utils = new Quatania.CADManager.AcadUtilsMgd();

			return _utils;
		}

		public override IEntMgd GetEntityUtils()
		{
			if ( null == _ent && AcadDllExist() )
				_ent = new Quatania.CADManager.AcadEntMgd();

			return _ent;
		}

		public override IPolylineMgd GetPolylineUtils()
		{
			if ( null == _polyline && AcadDllExist() )
				_polyline = new Quatania.CADManager.AcadPolylineMgd();

			return _polyline;
		}

		public override ITextMgd GetTextUtils()
		{
			if ( null == _text && AcadDllExist() )
				_text = new Quatania.CADManager.AcadTextMgd();

			return _text;
		}

		public override IBlockMgd GetBlockUtils()
		{
			if ( null == _block && AcadDllExist() )
				_block = new Quatania.CADManager.AcadBlockMgd();

			return _block;
		}

		public override IColorMgd GetColorUtils()
		{
			if ( null == _color && AcadDllExist() )
				_color = new Quatania.CADManager.AcadColorMgd();

			return _color;
		}

		private bool AcadDllExist()
		{
			// CodeBase is a file URI. LocalPath turns it into a disk path, and '/' separators let
			// LastIndexOf find the folder, e.g. C:\app\x.dll becomes C:/app.
			string assemblyPath = Assembly.GetExecutingAssembly().CodeBase;
            assemblyPath = new Uri(assemblyPath).LocalPath.Replace('\\', '/');
            int len = assemblyPath.LastIndexOf("/");
            assemblyPath = assemblyPath.Substring(0, len);

            return File.Exists(assemblyPath + "/AcadUtilsMgd.dll");
		}
		
		/// <summary>
		/// Each field is filled lazily by the getter for the same interface.
		/// </summary>
		private ILayerMgd _layer = null;
		private IUtilsMgd _utils = null;
		private IEntMgd _ent = null;
		private IPolylineMgd _polyline = null;
		private ITextMgd _text = null;
		private IBlockMgd _block = null;
		private IColorMgd _color = null;
	}
}
