using System.Collections;

namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// Contract for reading and changing layers by name; the int results are status codes from the
    /// implementation.
    /// </summary>
    public interface ILayerMgd
    {
        // ritorna la lista dei layer presenti
        ArrayList LayerList();
        
        // verifica se un dato layer e' presente nel disegno corrente
        bool FindLayer(string layerName);

        // modifica lo status del layer
        int SetLayerStatus(string layerName, bool isFrozen, bool isOff, bool isLocked);

        // restituisce lo status di un layer
        int GetLayerStatus(string layerName, out bool isFrozen, out bool isOff, out bool isLocked);

        // aggiunge un layer
        int AddLayer(string layerName, int layerColor);

        // modifica il colore di un layer
        void SetLayerColor(string layerName, int layerColor);
        
        // modifica il tipo di linea di un layer
        void SetLayerLineType(string layerName, string layerLineType);
    };
}
