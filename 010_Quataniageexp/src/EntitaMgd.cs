using System;
using System.Runtime.InteropServices;

namespace Quatania.ge_exp
{
    /// <summary>
    /// What GestioneDbAcad's SelezionaEntita returns: for each entity kind the number of point
    /// records and a pointer to them, one PuntoMgd after another.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EntitaMgd
    {
        public int nPuntiPunti;
        public IntPtr puntiPunto;
        public int nPuntiLinee;
        public IntPtr puntiLinee;
        public int nPuntiPoli2d;
        public IntPtr puntiPolilinee2d;
        public int nPuntiPoliLw;
        public IntPtr puntiPolilineeLw;
        public int nPuntiPoli3d;
        public IntPtr puntiPolilinee3d;
        public int nPuntiFacce;
        public IntPtr puntiFacce;
        public int nPuntiText;
        public IntPtr puntiText;
        public int nPuntiMText;
        public IntPtr puntiMText;
        public int nPuntiBlockRef;
        public IntPtr puntiBlockRef;
    }

    /// <summary>
    /// One point record: coordinates, vertex number within its polyline or face (0 starts one),
    /// colour and the entity's layer and text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PuntoMgd
    {
        public double val_1_X;
        public double val_2_Y;
        public double val_3_Z;
        public int nVertPoly;
        public int color_transparency;
        public int color_blue;
        public int color_green;
        public int color_red;
        public string layer;
        public string desc;
    }

    /// <summary>
    /// Three doubles, as TestDll2005's TrasformaPtArray converts them in place.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PtMgd
    {
        public double val_X;
        public double val_Y;
        public double val_Z;
    }

    public enum Language {
        Italian = 0,
        English = 1
    }
}
