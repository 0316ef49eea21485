/*
 * Contract each palette control needs before PropertyPaletteSet accepts it.
 */
using System;
using Quatania.CADInterfaceMgd;

namespace Quatania.ProjectManager
{
    public interface ICDPropertyPalette
    {
        void aggiorna(IObjectIdMgd objId);
        event EventHandler OnControlChanged;
    }
}
