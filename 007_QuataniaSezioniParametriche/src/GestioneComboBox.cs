using System;
using System.Windows.Forms;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// Shared handling of the value combos of the law controls: a value is empty, a preset item of the
	/// combo (RS, RD, -RS, -RD) or a number.
	/// </summary>
	public static class GestioneComboBox
	{
		/// <summary>Shows a value read from a record as the combo's text.</summary>
		public static void changeText(ComboBox comboBox, double valore)
		{
			comboBox.Text = valore.ToString();
		}

		/// <summary>"%" after a number given in percent (unit combo on "%"); nothing after an empty value or a preset.</summary>
		public static string percSimbol(ComboBox comboBoxUnita, ComboBox comboBoxValore)
		{
			if (comboBoxUnita.Text == "%" && comboBoxValore.Text != "" && !comboBoxValore.Items.Contains(comboBoxValore.Text))
				return "%";
			return "";
		}

		/// <summary>True when the slope text is empty, a preset or a number, so the law can be rebuilt from it.</summary>
		public static bool pendenzaChanged(ComboBox comboBox)
		{
			return comboBox.Items.Contains(comboBox.Text) || distanzaChanged(comboBox);
		}

		/// <summary>True when the distance text is empty or a number.</summary>
		public static bool distanzaChanged(ComboBox comboBox)
		{
			double valore;
			return comboBox.Text.Trim() == "" || Double.TryParse(comboBox.Text, out valore);
		}
	}
}
