/*
 * Shows a modal form for viewing and setting road or railway norm data. Static factories build a
 * wrapper around FormImpostaNormative for one norm type and show it. After the dialog closes,
 * ShowDialog copies the form's NormaAttiva into _normaRet. The editing factory hands the form a
 * copy of the caller's norm and writes a new copy back only when the result is OK.
 */
using Quatania.CDGeomMgd.Norma;
using System.Windows.Forms;

namespace Quatania.Normative
{
    public class ImpostaNormative
    {
        private INormaMgd _normaRet;

        /// <summary>
        /// ImpostaNormative - Normativa strada
        /// Questa classe wrappa la funzionalità di visualizzazione e impostazione dei dati di una normativa
        /// </summary>
        private Normative.Imposta.FormImpostaNormative _fin;

        public static void ImpostaNormativeStradaliFactory()
        {
            ImpostaNormative impNorma = new ImpostaNormative(TIPONORMA.NORMA_STR);
            impNorma.ShowDialog();
        }

        public static void ImpostaNormativeFerroviarieFactory()
        {
            ImpostaNormative impNorma = new ImpostaNormative(TIPONORMA.NORMA_FERROVIARIA);
            impNorma.ShowDialog();
        }

        /// <summary>
        /// An invalid norm gets a message box and DialogResult.None, with no form shown. The
        /// caller's reference is replaced only on OK, so on any other result it keeps the original.
        /// </summary>
        public static DialogResult ImpostaNormativaFactory(ref INormaMgd norma)
        {
            if (false == norma.isValido())
            {
                MessageBox.Show("Norma non valida!");
                return DialogResult.None;
            }
            ImpostaNormative impNorma = null;
            //lavoro su una copia, così il manager può controllare se è cambiato qualcosa
            INormaMgd normaClone = (INormaMgd)norma.getCopia();
            // isA returns an int, and only 1 counts as a match; the road type is tested before the
            // railway type.
            if (1 == normaClone.isA((int)TIPONORMA.NORMA_STR))
            {
                impNorma = new ImpostaNormative(TIPONORMA.NORMA_STR, normaClone);
            }
            else if (1 == normaClone.isA((int)TIPONORMA.NORMA_FERROVIARIA))
            {
                impNorma = new ImpostaNormative(TIPONORMA.NORMA_FERROVIARIA, normaClone);
            }
          
            DialogResult res =  impNorma.ShowDialog();
            if (res == DialogResult.OK)
            {
                // The copy is taken from the form's norm before liberaPtr is called on it.
                norma = (INormaMgd)impNorma._normaRet.getCopia();
                impNorma._normaRet.liberaPtr();
            }
            return res;
        }

        private ImpostaNormative(TIPONORMA tipoNorma)
        {
            _fin = new Imposta.FormImpostaNormative(tipoNorma);
        }

        private ImpostaNormative(TIPONORMA tipoNorma, INormaMgd norma)
        {
            _fin = new Imposta.FormImpostaNormative(tipoNorma, norma);
        }

        public DialogResult ShowDialog()
        {
            DialogResult tret = DialogResult.Cancel;
            tret = _fin.ShowDialog();
            // _normaRet is read after the form closes, whatever the dialog result.
            _normaRet = _fin.NormaAttiva;
            return tret;
        }

    }
}
