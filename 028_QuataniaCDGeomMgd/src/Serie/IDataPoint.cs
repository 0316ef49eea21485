using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Serie
{
    public interface IDataPoint : ICDObjectMgd
    {
        /// <summary>
        /// One-byte bool marshalling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();

        /// <summary>
        /// The point's chainage, value, text, colour, state and element type (SERIE_DATA point codes).
        /// </summary>
        double XValue { get; }
        double YValue { get; }
        string Desc { get; }
        CDColor Color { get; }
        CDState State { get; }
        CDElemType Type { get; }
    }
}
