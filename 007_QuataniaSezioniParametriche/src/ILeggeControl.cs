namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// Interfaccia per tutti i controlli che gestiscono le Leggi.
	/// </summary>
	public interface ILeggeControl
	{		
		// Viene generato l'evento di LeggeChanged
		event LeggeControlEventHandler LeggeChanged;

		//# Viene fatto il return della stringa attualmente impostata
		string getStringa();
	}

	// Firma della funzione chiamata alla modifica della Legge
	public delegate void LeggeControlEventHandler(object sender, LeggeControlEventArgs e);
}
