using System;
using System.Collections;
namespace PointCloudForm
{
    //----------------------------------------------------------------
    //----------------------------------------------------------------
    public class CListViewSubject : IListViewSubject
    {

        //-------------------------------------------------------------
        //                   A T T R I B U T I
        //-------------------------------------------------------------
        private ArrayList observers;
        private String modelName;
        private String[] pointsSelectionName;
        //-------------------------------------------------------------
        //                   M E T H O D
        //-------------------------------------------------------------

        //-------------------------------------------------------------
        //Costruttore
        //-------------------------------------------------------------
        public CListViewSubject()
        {
            observers = new ArrayList();
        }
        //-------------------------------------------------------------
        //Registrazione di un observer
        //-------------------------------------------------------------
        public void RegisterObserver(IObserver obs)
        {
            observers.Add(obs);
        }
        //-------------------------------------------------------------
        //Rimozone di un observer
        //-------------------------------------------------------------
        public void RemoveObserver(IObserver obs)
        {
            // Removes only the first match, and does nothing if obs is not registered.
            Int32 obsIdx = observers.IndexOf(obs);
            if (obsIdx >= 0)
                observers.RemoveAt(obsIdx);
        }

        //-------------------------------------------------------------
        //Notifica dei cambiamenti
        //Chiama UpdateListView di tutti gli observers
        //Passando il nome del modello e la lista dei nomi dei punti
        //selezionati
        //-------------------------------------------------------------
        public void NotifyObservers()
        {
            // Observers get the last stored model name and selection, which may be null before the
            // first update.
            for (int i = 0; i < observers.Count; i++)
            {
                IObserver obs = (IObserver)observers[i];
                obs.UpdateListView(modelName, pointsSelectionName);
            }
        }
        //-------------------------------------------------------------
        //Richiama NotifyObservers ad ogni cambiamento della lista
        //-------------------------------------------------------------
        public void ListViewChanged()
        {
            NotifyObservers();
        }
        //--------------------------------------------------------------
        //Metodo per aggiornre i dati da inviare agli observers
        //'publico' per essere chiamato dall'esterno
        //--------------------------------------------------------------
        public void UpdateModelSelections(String modelName,
                                          String[] pointsSelectionName)
        {
            // Both values are stored before notifying, so every observer sees the same pair.
            this.modelName = modelName;
            this.pointsSelectionName = pointsSelectionName;
            ListViewChanged();
        }
    }
}
