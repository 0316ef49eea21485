/*
 * Static entry point that native code calls to hand over its project manager, keeping it in
 * process-wide fields that CDUtils, PropertyPaletteSet and HeaderCtrl read. inizializza must run
 * first, because Utils(), the assembly resolver and the palette constructor all depend on the
 * wrapper it creates. The property palette set is built once on first request and reused after
 * that. InvokeMethod loads a DLL from this assembly's folder and calls a parameterless static
 * method by its dotted name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;
using Quatania.projectManagerWrapper;
using System.Reflection;
using System.Globalization;
using System.Threading;


namespace Quatania.ProjectManager
{
    public class CDProjectManager
	{
        private static IntPtr _unmanagedPtr = IntPtr.Zero;
        private static PropertyPaletteSet _propertyPaletteSet = null;
        private static CDUtils _cdUtils = null;
        private static ICDProjectManagerWrapper _projManager = null;
        private static IDizionarioMgd _diz = null;
        public static void inizializza(IntPtr projManagerPtr)
        {
            // Translation dictionary for user messages; IsCDInizializzato loads it too if this has
            // not run.
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("projectManagerMgd.dll");
            AppDomain currDom = AppDomain.CurrentDomain;
            // From here on, assemblies the runtime cannot find are looked for in the CD folder
            // through currDom_AssemblyResolve.
            currDom.AssemblyResolve += new ResolveEventHandler(currDom_AssemblyResolve);
            _unmanagedPtr = projManagerPtr;
            _projManager = ICDProjectManagerWrapperFactory.getFactory(ICDProjectManagerWrapperFactory.wrapperType.NET_WRAPPER).getCDProjectManagerWrapper(projManagerPtr);
		}
        /// <summary>
        /// Takes the simple name before the first comma, so "Foo, Version=..." loads "Foo.dll" from
        /// the install folder. The folder path is concatenated directly, so it is expected to end
        /// with a separator. A name with no file there gives null without a message, as the runtime
        /// probes for assemblies that need not exist (satellites, serializers, UI automation).
        /// </summary>
        private static Assembly currDom_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            Assembly asm = null;
            int i = args.Name.IndexOf(",");
            string nomeAssembly = args.Name.Remove(i) + ".dll";
            string completePath = Utils().GetCDPath() + nomeAssembly;
            if (File.Exists(completePath))
                asm = Assembly.LoadFrom(completePath);
            else
                return null;

            if (asm == null)
            {
                MessageBox.Show("Assembly Unresolved: " + completePath + " Name: " + args.Name);
            }
            return asm;
        }

        public static IntPtr getUnmanagedPtr()
        {
            return _unmanagedPtr;
        }
        public static PropertyPaletteSet getPropertyPaletteSet()
        {
            return _propertyPaletteSet;
        }
		public static IntPtr inizializzaPropertyPaletteSet(IntPtr propertyPalSetPtr)
		{
			// Only the first call builds the set; later calls ignore their pointer and just show
			// the existing one.
			if (_propertyPaletteSet == null)
			{
				IPropertyPaletteSetWrapper ppset = ICDProjectManagerWrapperFactory.getFactory(ICDProjectManagerWrapperFactory.wrapperType.NET_WRAPPER).getCDPropertyPaletteSetWrapper(propertyPalSetPtr);
				_propertyPaletteSet = new PropertyPaletteSet(ppset);
			}
			_propertyPaletteSet.Show();
			// Returns the AutoCAD palette set's own native object, not the pointer received.
			return _propertyPaletteSet.UnmanagedPalSet;
		}
        public static CDUtils Utils()
        {
            // Stays null until inizializza has created the wrapper; after that the CDUtils
            // instance is built once and shared.
            if (_projManager == null)
                return null;
            if (_cdUtils == null)
            {
                _cdUtils = new CDUtils(_projManager);
            }
            return _cdUtils;
        }
		public static bool IsCDInizializzato()
		{
            if (_diz ==  null)
                _diz = IDizionarioFactoryMgd.getFactory().getDizionario("projectManagerMgd.dll");
			// Reports ready only when the wrapper exists and the native side says it is
			// initialized; otherwise it warns, in English if no dictionary loaded, else in
			// translated text.
			if ((_projManager != null) && _projManager.isInizializzato())
				return true;
            if (_diz == null)
                MessageBox.Show("Civil Design not initialized", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                MessageBox.Show(_diz.TrMsg("Civil Design non inizializzato"), _diz.TrMsg("Errore"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
        }
        public static void InvokeMethod(string nameDll, string nameStaticMethod)
        {
            Assembly thisCDAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string completePath = thisCDAssembly.Location;
            int lastSepPos = completePath.LastIndexOf(Path.DirectorySeparatorChar);
            // Keeps the folder with its trailing separator, so dir/pm.dll becomes dir/ and then
            // dir/ plus nameDll; unlike the resolver, this uses this assembly's own folder, not
            // the CD path.
            completePath = completePath.Remove(lastSepPos + 1);
            completePath += nameDll;
            if (!File.Exists(completePath))
            {
                string traduz = " non trovata.";
                traduz = _diz.TrMsg(traduz);
                string msg = completePath + traduz;
                traduz = "Errore";
                traduz = _diz.TrMsg(traduz);

                MessageBox.Show(msg, traduz, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Splits at the last dot: Ns.Cls.Run gives type Ns.Cls and method Run, and GetMethod
            // finds only public members.
            lastSepPos = nameStaticMethod.LastIndexOf(".");
            string nameSpaceAndClass = nameStaticMethod.Remove(lastSepPos);
            string methodName = nameStaticMethod.Substring(lastSepPos + 1);
            Assembly thisAssembly = System.Reflection.Assembly.LoadFrom(completePath);
            Type type = thisAssembly.GetType(nameSpaceAndClass);
            MethodInfo method = type.GetMethod(methodName);
            // The culture is cloned because the current one may be read-only; a comma separator
            // becomes a dot, and the change stays on the thread after the call.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
            {
                CultureInfo c = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                c.NumberFormat.NumberDecimalSeparator = ".";
                System.Threading.Thread.CurrentThread.CurrentCulture = c;
            }
            // Null arguments mean the method must take no parameters; the target instance is
            // ignored for a static method.
            method.Invoke(new object(), null);
        }
    }
}
