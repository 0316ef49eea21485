/*
 * Builds and manages one AutoCAD palette set whose tabs each hold a HeaderCtrl above a user
 * control implementing ICDPropertyPalette. Combo index, lock and visibility are kept on the native
 * wrapper and shared by all tabs, while the selection-set ids are kept here. aggiorna loads the
 * ids and names and reloads every header. After that, a combo change or a tab activation maps the
 * shared index back to an id and refreshes the matching control through the name-keyed header
 * dictionary.
 */
using System;
using System.IO;
using System.Collections;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using Quatania.projectManagerWrapper;
using Quatania.CADInterfaceMgd;
using Windows = System.Windows.Forms;
using System.Collections.Generic;

namespace Quatania.ProjectManager
{
    public class CDPropertyPaletteChangedEventArgs : EventArgs
    {
        public object obj;  // interfaccia tra cad e la palette
        public IObjectIdMgd objId;
    }

    public class PropertyPaletteSet
    {
        private PaletteSet palSet;
        private IPropertyPaletteSetWrapper _propPalSet;
        private IntPtr unmanagedPalSet = IntPtr.Zero;

        private ArrayList controlList;
        /// <summary>
        /// Keyed by the name given to AddControl, which is also the HeaderCtrl's Name and the
        /// palette tab name.
        /// </summary>
        private Dictionary<string, HeaderCtrl> headerCtrlList;
        private ArrayList insiemeDiSelezioneIds;
        public IntPtr UnmanagedPalSet
        {
            get { return unmanagedPalSet; }
        }
        public ArrayList InsiemeDiSelezioneIds
        {
            get { return insiemeDiSelezioneIds; }
        }

        public int ComboIndex
        {
            get { return _propPalSet.getComboSelectionIndex(); }
            set { _propPalSet.setComboSelectionIndex(value); }
        }

        public bool Locked
        {
            get { return Convert.ToBoolean(_propPalSet.isLocked()); }
            set { _propPalSet.setLocked(value); }
        }

        public bool Visible
        {
            get { return Convert.ToBoolean(_propPalSet.isVisible()); }
            set { _propPalSet.setVisible(value); }
        }

        public PropertyPaletteSet(IPropertyPaletteSetWrapper propPalSet)
        {
            _propPalSet = propPalSet;
            // Needs CDProjectManager.inizializza to have run, since Utils() is null before it; the
            // path is concatenated directly, so it must end with a separator.
            string iconFilePath = CDProjectManager.Utils().GetCDPath() + "Civil_d.ico";
            Crea(iconFilePath);
        }
        public bool KeepFocus
        {
            get { return palSet.KeepFocus; }
            set { palSet.KeepFocus = value; }
        }

        public int AddControl(string name, Windows.Control ctrl)
        {
            // Controls without the interface are refused with a message, nothing is added and 0 is
            // returned.
            if (!(ctrl is ICDPropertyPalette))
            {
                Windows.MessageBox.Show("Il controllo deve implementare l'interfaccia ICDPropertyPalette");
                return 0;
            }
            Windows.ContainerControl container = new Windows.ContainerControl();
            container.Dock = Windows.DockStyle.Fill;

            // creo un header control per contenere la combo per la selezione dell'oggetto pick-before
            HeaderCtrl headerCtrl = new HeaderCtrl(palSet.Count);
            headerCtrl.OnComboChanged += new HeaderCtrl.ComboChangedEventHandler(headerCtrl_OnComboChanged);
            headerCtrl.Name = name;
            headerCtrl.Tag = ctrl; // la palette di riferimento
            container.Controls.Add(headerCtrl);

            container.Controls.Add(ctrl);
            // The name must be new: a repeat makes headerCtrlList.Add throw after the tab was
            // already added to the palette set.
            palSet.Add(name, container);
            headerCtrlList.Add(name, headerCtrl);
            controlList.Add(ctrl);


            // setto le dimensioni e il dock della combobox del pick-before
            headerCtrl.Location = new System.Drawing.Point(0, 0);
            headerCtrl.Width = container.ClientSize.Width;
            headerCtrl.Anchor = Windows.AnchorStyles.Top | Windows.AnchorStyles.Left | Windows.AnchorStyles.Right ;

            // setto le dimensioni e il dock del controllo da aggiungere
            ctrl.Location = new System.Drawing.Point(0, headerCtrl.Height);
            // The control fills what is left below the header, so a 220-high container with a
            // 30-high header leaves 190, and the anchors keep it sized with the container.
            ctrl.Height = container.ClientSize.Height - headerCtrl.Height;
            ctrl.Width = container.ClientSize.Width;
            ctrl.Anchor = Windows.AnchorStyles.Top | Windows.AnchorStyles.Bottom | Windows.AnchorStyles.Left | Windows.AnchorStyles.Right;

            return (controlList.Count - 1);
        }


        protected int Crea(string iconFilePath)
        {
            palSet = new PaletteSet("Property");
            palSet.PaletteActivated += new PaletteActivatedEventHandler(palSet_PaletteActivated);
            controlList = new ArrayList();
            headerCtrlList = new Dictionary<string, HeaderCtrl>();
            palSet.Style = (PaletteSetStyles.ShowPropertiesMenu | PaletteSetStyles.ShowAutoHideButton | PaletteSetStyles.ShowCloseButton);
            palSet.KeepFocus = true;
            palSet.MinimumSize = new System.Drawing.Size(200, 200);
            palSet.Size = new System.Drawing.Size(216, 220);
            palSet.Name = "CDEDIT - Civil Design";
            FileInfo iconInfo = new FileInfo(iconFilePath);
            if (iconInfo.Exists)
            {
                System.Drawing.Icon icon = new System.Drawing.Icon(iconFilePath);
                palSet.Icon = icon;
            }
            // Captured once here; inizializzaPropertyPaletteSet hands it back to native code.
            unmanagedPalSet = palSet.UnmanagedObject;

            return 1;
        }

        public PaletteSet Get()
        {
            return palSet;
        }

        public int Show()
        {
            palSet.Visible = true;
            return 1;
        }

        public void aggiorna(IObjectIdMgd objId, ArrayList ssIds, ArrayList ssNames)
        {
            insiemeDiSelezioneIds = ssIds;
            // A null id keeps the previous combo index; otherwise the index is reset to -1 and set
            // to the first position whose id Equals objId, so ids [a, b, c] with b gives 1, and no
            // match leaves -1.
            if (!objId.isNull())
            {
                ComboIndex = -1;
                int i = 0;
                i = 0;
                while (i < insiemeDiSelezioneIds.Count)
                {
                    IObjectIdMgd selId = insiemeDiSelezioneIds[i] as IObjectIdMgd;
                    if (selId.Equals(objId))
                    {
                        ComboIndex = i;
                        break;
                    }
                    i++;
                }
            }
            foreach (KeyValuePair<string, HeaderCtrl> item in headerCtrlList)
            {
                // ssNames is read in parallel with ssIds, so name i labels id i; selecting the
                // index in each combo can raise OnComboChanged and refresh that palette.
                item.Value.caricaComboSelezione(ssNames, ComboIndex);
                item.Value.setLock(Locked);
            }
        }

        private void palSet_PaletteActivated(object sender, PaletteActivatedEventArgs e)
        {
            string activated;
            try
            {
                activated = new string(e.Activated.Name.ToCharArray());
            }catch
            {
                return;
            }
            HeaderCtrl test;
            if (!headerCtrlList.TryGetValue(activated, out test))
                return;
            // Each tab has its own combo, so the newly shown one is synced to the shared index and
            // lock; -1 or an index past the ids leaves it as is.
            if (ComboIndex >= 0 && ComboIndex < InsiemeDiSelezioneIds.Count)
            {
                test.setComboSelezioneIndex(ComboIndex);
                test.setLock(Locked);
            }
        }

        private void headerCtrl_OnComboChanged(string paletteName)
        {
            // The Tag set in AddControl holds the palette control, and the id at the shared index
            // is passed to its aggiorna.
            ICDPropertyPalette test = (ICDPropertyPalette)headerCtrlList[paletteName].Tag;
            if (ComboIndex >= 0 && ComboIndex < InsiemeDiSelezioneIds.Count)
            {
                test.aggiorna((IObjectIdMgd)InsiemeDiSelezioneIds[ComboIndex]);
            }
        }

        public void reset()
        {
            foreach (Windows.Control item in controlList)
            {
                // Empties each registered control and drops all headers and ids kept here, so
                // later aggiorna calls reload no headers.
                item.Controls.Clear();
            }
            controlList.Clear();
            headerCtrlList.Clear();
            insiemeDiSelezioneIds = new ArrayList();
        }
    }
}
