/*
 * Shows the named bits of a record column as a checked list and keeps an integer mask in step with
 * the checks. setBits reads the column's bit list from the record. It rebuilds the items, checking
 * each one from the current CDCheckListBoxValue, then resizes the list to fit. After that, each
 * user check adds or removes that item's Bit in the mask. Set CDCheckListBoxValue before calling
 * setBits, because the items take their starting state from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;

namespace Quatania.GenericForms
{
    class CDCheckedListBox : CheckedListBox
    {
        /// <summary>
        /// True while setBits is filling Items, so the checks added there do not alter the mask.
        /// </summary>
        private bool addingItems = false;
        public CDCheckedListBox()
        {
            CheckOnClick = true;
        }
        
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (addingItems == false)
            {
                // The item index matches campoDiBits because items are added in that list's order.
                // Example: with value 5, unchecking the item with Bit 4 gives 1.
                if (ice.NewValue == CheckState.Checked)
                    cdCheckListBoxValue += campoDiBits[ice.Index].Bit;
                else
                    cdCheckListBoxValue -= campoDiBits[ice.Index].Bit;
            }
        }

        private int cdCheckListBoxValue;

        public int CDCheckListBoxValue
        {
            get { return cdCheckListBoxValue; }
            set { cdCheckListBoxValue = value; }
        }
        private List<Bits> campoDiBits = new List<Bits>();

        /// <summary>
        /// Returns false for a null record, when the getDato result lacks the 1024 flag, or when no
        /// items are produced. The bit list and items are rebuilt only when that flag is set.
        /// </summary>
        public bool setBits(IDatiRecord record, DatoMgd colonna)
        {
            if (record == null)
                return false;
            DatoMgd dato = new DatoMgd();
            ArrayList lista = new ArrayList();
            if ((((ICDObjectMgd)record).getDato(colonna.intero, dato) & 1024) == 1024)
            {
                campoDiBits.Clear();
                if (dato.cdObj is IBitDato)
                {
                    ((IBitDato)dato.cdObj).getListaBit(lista);
                    for (int cntBit = 0; cntBit < lista.Count; cntBit++)
                    {
                        Bits b = new Bits(((DatoMgd)lista[cntBit]).intero,
                                          ((DatoMgd)lista[cntBit]).stringa);
                        campoDiBits.Add(b);
                    }
                }

                Items.Clear();
                addingItems = true;
                foreach (Bits b in campoDiBits)
                {
                    // An item is checked when all bits of b.Bit are set in the mask. With mask 6,
                    // the item with Bit 2 is checked and the item with Bit 1 is not.
                    if ((cdCheckListBoxValue & b.Bit) == b.Bit)
                        Items.Add(b.Str, true);
                    else
                        Items.Add(b.Str, false);
                }
                addingItems = false;
                Height = 0;

                for (int i = 0; i < Items.Count; i++)
                {
                    System.Drawing.Rectangle itemRec = GetItemRectangle(i);

                    if (itemRec.Width > Width)
                        Width = itemRec.Width;

                    Height += itemRec.Height;
                }

                Width = PreferredSize.Width;
                Height = PreferredSize.Height;

                if (Items.Count > 0)
                    return true;
            }
            return false;
        }
        
    }
    class Bits
    {
        private int bit;

        public int Bit
        {
            get { return bit; }
            set { bit = value; }
        }
        private string str;

        public string Str
        {
            get { return str; }
            set { str = value; }
        }

        public Bits(int _bit, string _str)
        {
            bit = _bit;
            str = _str;
        }
    }
}
