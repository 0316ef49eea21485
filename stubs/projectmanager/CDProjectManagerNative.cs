// Stands in for the product's native project manager (absent here) behind the wrapper: initialised once
// the product's start has run, the product folder from the setting CD_PATH (environment; default: the
// folder of these assemblies), the id of the drawing's active object (the drawing's first title block in
// the engine stand-in) and the state of the property palette set.
using System;
using System.IO;
using System.Linq;
using CDEngine;

namespace Quatania.projectManagerWrapper
{
    public class CDProjectManagerNative
    {
        private static readonly CDProjectManagerNative _processo = new CDProjectManagerNative();

        public class PaletteSetState
        {
            public int ComboIndex = -1;
            public bool Locked;
            public bool Visible;
        }

        public bool Inizializzato { get; private set; }
        public long OggettoAttivo => Engine.Oggetti.Values.Where(o => o.Tipo == Engine.OT_GESTIONEOGGETTO && o.Istanza == CARTIGLIO).Select(o => o.Id).FirstOrDefault();
        private const int CARTIGLIO = 4;
        public PaletteSetState PaletteSet { get; } = new PaletteSetState();

        public string CDPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("CD_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.GetDirectoryName(typeof(CDProjectManagerNative).Assembly.Location);
                return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>The project manager of this process (the pointer IntPtr.Zero stands for it).</summary>
        public static CDProjectManagerNative Da(IntPtr ptr)
        {
            return _processo;
        }

        public void inizializza()
        {
            Inizializzato = true;
        }
    }
}
