using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quatania.CDTranslatorMgd;

using Autodesk.AutoCAD.Customization;
using Autodesk;
using Autodesk.AutoCAD.EditorInput;
using System.Runtime.InteropServices;

namespace cdribbon
{
    public class CDribbonInfo
    {
        IDizionarioMgd diz;

        CustomizationSection cs;
        CustomizationSection cd_cs;
        CustomizationSection cd_custom_cs;
        Dictionary<string, PopMenuItem> cdCommandList;//contiene il puntatore al macro del comando relativamente ad alcune informazioni
        Dictionary<string, ArrayList> cdTabs;//contiene l'elenco delle Schede di CD con annessi i gruppi di macro
        Dictionary<string, string> newPanels;//serve per contenere i gruppi di macro gia' creati in altre schede

        string cdCuixFile, cdpath, bitmapPath, currentWSname;
        Workspace currentWS;
        CustomizationSection[] partials;
        int numPartialFiles;

        ArrayList tabIds;
        string fileIni;

        [DllImport("acad.exe", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int acedCmd(IntPtr vlist);

        [DllImport("acad.exe", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ads_queueexpr(byte[] command);

        Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
        public CDribbonInfo (string civDesPath,
                             string file_cd_cCUIX,
                             IDizionarioMgd cd_dictionary, 
                             CustomizationSection mainCuix, 
                             CustomizationSection[] partialCuixFiles,
                             int partialsCount,
                             CustomizationSection cd8_cuix,
                             string currentWorspaceName)
        {
            cdpath = civDesPath;
            cdCuixFile = file_cd_cCUIX;
            diz = cd_dictionary;
            cs = mainCuix;
            partials = partialCuixFiles;
            numPartialFiles = partialsCount;
            cd_cs = cd8_cuix;
            currentWSname = currentWorspaceName;

            init();
        }

        private void init()
        {
            // cdpath is joined without a separator, so it must end with a backslash for the
            // bitmap, ini and template paths to be valid.
            bitmapPath = cdpath + @"bitmap\";
            currentWS = cs.getWorkspace(currentWSname);

            fileIni = cdpath + "cdribbon.ini";

            tabIds = new ArrayList();
            // The template is opened as its own section and is only read; its tabs and panels are
            // copied into cd_cs, never into the template.
            cd_custom_cs = new CustomizationSection(cdpath + @"CD_ribbon_template.cuix");

            cdCommandList = new Dictionary<string,PopMenuItem>();
            // Commands must be collected before the tabs are read, because building panels looks
            // every button up in cdCommandList.
            getCDcommandsDATA(cdCommandList, cd_cs);

            cdTabs = new Dictionary<string, ArrayList>();
            newPanels = new Dictionary<string, string>();
            getCDtabs(cdTabs, cd_custom_cs);
        }

        
        public static void cdrib()
        {
            //se non sono caricati i programmi CD esco
            if (!Quatania.ProjectManager.CDProjectManager.IsCDInizializzato())
                return;

            string cdpath = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath();
            string file_cd_cCUIX = "cd-c.cuix";
            IDizionarioMgd cd_dictionary = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdribbon.dll");

            Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            
            //carico il menu ribbon principale
            CustomizationSection mainCuix;
            string file_main_menu_cui = (string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME");
            file_main_menu_cui = file_main_menu_cui + ".cuix";

            mainCuix = new CustomizationSection(file_main_menu_cui);

            //carico tutti i menu parziali associati a questa personalizzazione
            CustomizationSection[] partialCuixFiles = new CustomizationSection[mainCuix.PartialCuiFiles.Count];
            CustomizationSection cd_c_cuix = null;

            //carico solo i file che effettivamente esistono passati dalla variabile MENUFILE e creo una sola variabile
            //con l'esatto numero di file che effettivamente esistono. Come sempre viene perso il file separator "|"
            int k;
            int i = 0;//conta i parcial file che realmente esistono
            // Only partial files that exist are kept and packed from index 0; k holds how many,
            // and the rest of the array stays null, which is why saveCui loops only to
            // numPartialFiles.
            foreach (string partialFile in mainCuix.PartialCuiFiles)
            {
                if (System.IO.File.Exists(partialFile))
                {
                    // The CD partial is matched by a file name ending, case-insensitively, so any
                    // path ending in cd-c.cuix qualifies.
                    if (partialFile.ToLower().EndsWith(file_cd_cCUIX.ToLower()))
                    {
                        partialCuixFiles[i] = new CustomizationSection(partialFile);
                        cd_c_cuix = partialCuixFiles[i];
                        i++;
                    }
                    else
                    {
                        partialCuixFiles[i] = new CustomizationSection(partialFile);
                        i++;
                    }
                }
            }
            k = i;

            if (cd_c_cuix == null)
            {
                ed.WriteMessage(cd_dictionary.TrMsg(@"File di personalizzazione parziale cd-c.cuix non caricato"));
                return;
            }
            if (!File.Exists(cdpath + @"CD_ribbon_template.cuix"))
            {
                ed.WriteMessage(cd_dictionary.TrMsg(@"File di personalizzazione parziale CD_ribbon_template.cuix non trovato"));
                return;
            }

            string currentWSname = (string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("WSCURRENT");
            // An empty WSCURRENT would make getWorkspace return no workspace, so the run stops
            // before building anything.
            if (currentWSname == null || currentWSname == "")
            {
                ed.WriteMessage(cd_dictionary.TrMsg(@"Impossibile proseguire: non e' stata selezionata nessuna area di lavoro.") + "\n" + cd_dictionary.TrMsg("Selezionare un'area di lavoro e riprovare."));
                return;
            }

            CDribbonInfo cdr = new CDribbonInfo(cdpath, 
                                                file_cd_cCUIX, 
                                                cd_dictionary, 
                                                mainCuix, 
                                                partialCuixFiles,
                                                k,
                                                cd_c_cuix, 
                                                currentWSname);

            ArrayList tabIdsBackup = new ArrayList();
            string line;

            try
            {
                // Each line of cdribbon.ini is a tab element ID written by the previous run. A
                // missing or unreadable file simply means there is nothing to remove.
                if (System.IO.File.Exists(cdr.fileIni))
                {
                    using (System.IO.StreamReader file = new System.IO.StreamReader(cdr.fileIni))
                    {
                        while ((line = file.ReadLine()) != null)
                        {
                            line = line.Trim();
                            tabIdsBackup.Add(line);
                        }
                    }
                }
            }
            catch { /* file not accessible for reading */ }

            // Old tabs are detached from every workspace before the tab and its panels are
            // deleted, so no workspace is left pointing at a removed tab ID.
            foreach (string tabId in tabIdsBackup)
            {
                foreach (Workspace ws in cdr.cs.Workspaces)
                {
                    cdr.removeTabFromWorkspace(ws, tabId);
                }

                cdr.removeTabAndPanels(tabId);
            }

            foreach (KeyValuePair<string, ArrayList> CDtabElement in cdr.cdTabs)
            {
                RibbonTabSource newtab = cdr.addNewTab(CDtabElement.Key, cdr.cd_cs.MenuGroup.RibbonRoot);
                cdr.tabIds.Add(newtab.ElementID);

                ArrayList panelNames = CDtabElement.Value;
                foreach (string panelNameCustomTemplate in panelNames)
                {
                    // copia il gruppo di casella senza aggiungerlo ai gruppi del menu originale
                    // in modo da poterne leggere le proprieta'
                    int index = cdr.cd_custom_cs.MenuGroup.RibbonRoot.RibbonPanelSources.IndexOf(panelNameCustomTemplate);
                    RibbonPanelSource panelTemplate = cdr.cd_custom_cs.MenuGroup.RibbonRoot.RibbonPanelSources[index];

                    //se il panel e' gia' stato creato lo aggiungo solamente alla scheda
                    if (cdr.newPanels.ContainsKey(panelTemplate.Name))
                    {
                        RibbonPanelSourceReference panelRef = new RibbonPanelSourceReference(newtab);
                        panelRef.PanelId = cdr.newPanels[panelTemplate.Name];
                        newtab.Items.Add(panelRef);
                    }
                    else
                    {
                        // se non e' mai stata creata la creo, la inserisco e aggiungo una referenza alla scheda
                        RibbonPanelSource newPanel = cdr.createCDpanel(cdr.cd_cs.MenuGroup.RibbonRoot, panelTemplate);


                        //inserisco il nuovo gruppo nei gruppi del menu originale
                        cdr.cd_cs.MenuGroup.RibbonRoot.RibbonPanelSources.Add(newPanel);

                        //creo una referenza di questo gruppo da aggiungere al tab item
                        RibbonPanelSourceReference panelRef = new RibbonPanelSourceReference(newtab);
                        panelRef.PanelId = newPanel.ElementID;
                        newtab.Items.Add(panelRef);

                        //e la aggiungo all'elenco dei gruppi dove sono concentrati tutti i gruppi di CD
                        cdr.newPanels.Add(panelTemplate.Name, newPanel.ElementID);
                    }
                }

                // New tabs are shown only in the workspace current at start-up; other workspaces
                // are only cleaned up, not given the tabs.
                cdr.AddTabToWorkspace(cdr.currentWS, newtab.ElementID);
            }

            // saveCui runs before the ID file is rewritten, so a failed save leaves the old IDs in
            // place for the next run.
            cdr.saveCui(false);
            
            //faccio il backup degli id dei nuovi tab creati

            using (File.Create(cdr.fileIni)) { }
            string idTabs = null;
            foreach (string id in cdr.tabIds)
            {
                idTabs = idTabs + id + "\n";
            }

            System.IO.File.AppendAllText(cdr.fileIni, idTabs);
        }

        //Copies all of the RibbonItems originally contained within
        //the template RibbonRow and its Ribbon Items into new rows within the new RibbonRow
        private void scanRowElements(RibbonItem parent, RibbonRow templateRow, RibbonRow newRow)
        {
            RibbonItemCollection items = templateRow.Items;
            foreach (RibbonItem ribbonItem in items)
            {
                // The catch below discards any item whose copy throws, so a single bad template
                // item never stops the rest of the row from being copied.
                try
                {
                    Type ribbonType = ribbonItem.GetType();
                    switch (ribbonType.Name)
                    {
                        case @"RibbonCommandButton":
                            RibbonCommandButton response = (RibbonCommandButton)ribbonItem;
                            string command = ribbonItem.GetMenuMacro().macro.Command.ToUpper();

                            //i comandi di CD sono registrati con il prefisso ^C^C
                            string keyToSearch = "";
                            // A key is prefixed with ^C^C only when the command lacks it, so
                            // "CDCMD" becomes "^C^CCDCMD" to match the keys in cdCommandList,
                            // which hold the upper-case macro text of the partial menu. A command
                            // that is not found there is dropped from the new row.
                            if (command.IndexOf(@"^C^C") == -1)
                                keyToSearch = @"^C^C";

                            if (cdCommandList.ContainsKey(keyToSearch+command))
                            {
                                PopMenuItem commandInfo = cdCommandList[keyToSearch+command];
                                RibbonCommandButton button = createNewButton(newRow, commandInfo, response, bitmapPath);
                                newRow.Items.Add(button);
                            }
                            break;

                        case @"RibbonSplitButton":
                            RibbonSplitButton sbutton = new RibbonSplitButton(newRow);
                            RibbonSplitButton oldButton = (RibbonSplitButton)ribbonItem;
                            sbutton.Text = diz.TrMsg(oldButton.Text);
                            sbutton.ButtonStyle = oldButton.ButtonStyle;
                            sbutton.ListStyle = oldButton.ListStyle;
                            sbutton.Behavior = oldButton.Behavior;
                            string smallimg = oldButton.SmallImage;
                            string largeimg = oldButton.LargeImage;
                            if (smallimg != null && smallimg.Length > 0)
                                sbutton.SmallImage = bitmapPath + smallimg;
                            if (largeimg != null && largeimg.Length > 0)
                                sbutton.LargeImage = bitmapPath + largeimg;

                            foreach (RibbonItem subButton in oldButton.Items)
                            {
                                // Every item of a split button is cast to RibbonCommandButton; any
                                // other item type throws, and the catch around the switch then
                                // drops the whole split button.
                                RibbonCommandButton butt = (RibbonCommandButton)subButton;
                                string subCommand = subButton.GetMenuMacro().macro.Command.ToUpper();

                                //i comandi di CD sono registrati con il prefisso ^C^C
                                string keyToSubSearch = "";
                                // Sub-buttons of a split button get the same ^C^C prefixing as
                                // single buttons, so a split button keeps only the commands that
                                // exist in the CD partial menu.
                                if (subCommand.IndexOf(@"^C^C") == -1)
                                    keyToSubSearch = @"^C^C";

                                if (cdCommandList.ContainsKey(keyToSubSearch + subCommand))
                                {
                                    PopMenuItem commandInfo = cdCommandList[keyToSubSearch+subCommand];
                                    RibbonCommandButton button = createNewButton(sbutton, commandInfo, butt, bitmapPath);
                                    sbutton.Items.Add(button);
                                }
                            }

                            // A split button whose sub-buttons were all dropped is left out of the
                            // new row rather than added empty.
                            if (sbutton.Items.Count > 0)
                                newRow.Items.Add(sbutton);
                            break;

                        case @"RibbonRowPanel":
                            RibbonRowPanel panelSource = (RibbonRowPanel)ribbonItem;
                            RibbonRowPanel newPanelSource = new RibbonRowPanel(parent);
                            RibbonItemCollection ribbonRow = panelSource.Items;
                            foreach (RibbonItem x in ribbonRow)
                            {
                                RibbonRow row = new RibbonRow(newPanelSource);
                                // The recursion passes newPanelSource as the parent, so buttons
                                // nested in a row panel are created under the row panel and not
                                // under the outer panel.
                                scanRowElements(newPanelSource, (RibbonRow)x, row);
                                newPanelSource.Items.Add(row);
                            }
                            newRow.Items.Add(newPanelSource);
                            break;

                        case @"RibbonSeparator":
                            RibbonSeparator sep = (RibbonSeparator)ribbonItem;
                            RibbonSeparator newSep = new RibbonSeparator(newRow);
                            newSep.SeparatorStyle = sep.SeparatorStyle;
                            newRow.Items.Add(newSep);
                            break;

                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }//end
        }//end func

        private RibbonPanelSource createCDpanel(RibbonRoot mainRibbonRoot, RibbonPanelSource templatePanel)
        {
            RibbonPanelSource panel = new RibbonPanelSource(mainRibbonRoot);
            panel.Name = diz.TrMsg(templatePanel.Name);
            panel.Text = diz.TrMsg(templatePanel.Text);

            foreach (RibbonItem x in templatePanel.Items)
            {
                Type ribbonType = x.GetType();
                switch (ribbonType.Name)
                {
                    case @"RibbonRow":
                        RibbonRow templateRow, newRow;

                        // newRow is added to the panel both before and after it is filled.
                        newRow = new RibbonRow();
                        panel.Items.Add(newRow);
                        templateRow = (RibbonRow)x;
                        scanRowElements(panel, templateRow, newRow);
                        panel.Items.Add(newRow);
                        break;

                    case @"RibbonPanelBreak":
                        RibbonPanelBreak panelBreak = new RibbonPanelBreak(panel);
                        panel.Items.Add(panelBreak);
                        break;

                    default:
                        break;
                }
            }

            return panel;
        }

        private RibbonCommandButton createNewButton(RibbonItem buttonParent, PopMenuItem menuItemRef, RibbonCommandButton buttonTemplate, string bitmapPath)
        {
            RibbonCommandButton button = new RibbonCommandButton(buttonParent);
            try
            {
                button.MacroID = menuItemRef.MacroID;
                button.ButtonStyle = buttonTemplate.ButtonStyle;

                if (button.ButtonStyle == RibbonButtonStyle.SmallWithText)
                {
                    // The Text field receives the macro name padded with leading blanks when no
                    // small image exists, so a SmallWithText button without an icon still shows
                    // indented text.
                    if (button.MenuMacroReference.macro.SmallImage == null || button.MenuMacroReference.macro.SmallImage == "")
                        button.Text = "     " + menuItemRef.MenuMacroReference.macro.Name;
                }
                else if (button.ButtonStyle == RibbonButtonStyle.SmallWithoutText)
                {
                    if (button.MenuMacroReference.macro.SmallImage == null || button.MenuMacroReference.macro.SmallImage == "")
                    {
                        // A button meant to show only a small image but with none is switched to
                        // SmallWithText, so it still shows its name instead of appearing blank.
                        button.ButtonStyle = RibbonButtonStyle.SmallWithText;
                        button.Text = menuItemRef.MenuMacroReference.macro.Name;
                    }
                }
                else if (button.ButtonStyle == RibbonButtonStyle.LargeWithText || button.ButtonStyle == RibbonButtonStyle.LargeWithHorizontalText)
                {
                    button.Text = optimizeStringOn2Lines(menuItemRef.MenuMacroReference.macro.Name);
                }

                return button;
            }
            catch
            {
                // On any failure the caller receives null and adds that null to the row; the
                // surrounding catch in scanRowElements does not run for it.
                return null;
            }

        }//end func

        private string optimizeStringOn2Lines(string stringToOptimize)
        {
            //ritorna esattamente la divisione dell'intero con due approssimato.
            //non ha nessuna importanza se l'intero contiene o meno il punto decimale
            int optPoint =  (int)Math.Round((decimal)stringToOptimize.Length / 2, MidpointRounding.ToEven);
            
            int numWords = 1;
            string tempStr = stringToOptimize;
            // This counts words as spaces plus one, so doubled spaces count as extra words.
            while (tempStr.IndexOf(" ") != - 1)
            {
                tempStr = tempStr.Substring(tempStr.IndexOf(" ")+1);
                numWords++;
            }

            // With exactly two words the single space becomes the line break, whatever the word
            // lengths.
            if (numWords == 2)
            {
                stringToOptimize = stringToOptimize.Replace(" ", "\n");

                return stringToOptimize;
            }
            else if (numWords > 2)
            {
                //verifico se cade esattamente in un carattere "spazio" in modo tale che potro'
                //sostituirlo con il carattere newline "\n"
                if (stringToOptimize.Substring(optPoint, 1) == " ")
                {
                    stringToOptimize = stringToOptimize.Remove(optPoint, 1);
                    stringToOptimize = stringToOptimize.Insert(optPoint, "\n");

                    return stringToOptimize;
                }
                else//non cade esattamente in uno spazio e quindi cerco lo spazio piu' vicino
                {
                    //converto la stringa in un'array splittando la stringa ad "ogni spazio"
                    string[] wordsArray = new string[numWords];
                    wordsArray = stringToOptimize.Split(' ');

                    //seleziono l'esatta parola di divisione
                    int i, lenRef;

                    i = 0;
                    lenRef = 0;
                    // This walks the words adding each length plus one for its space, and stops on
                    // the word that first reaches past optPoint. For "Tratto di strada", with
                    // optPoint 8, "Tratto" brings lenRef to 7 and i goes to 1, then "di" brings it
                    // to 10 and i stays 1.
                    while (lenRef < optPoint)
                    {
                        lenRef = lenRef + 1 + wordsArray[i].Length;//il +1 serve per comprendere il carattere spazio
                        if (lenRef <= optPoint)
                            i++;//conservo il valore dell'indice
                    }
                    //quando esco dal loop a me interessa solo il valore dell'indice a cui la lunghezza warda e' maggiore a optPoint

                    //ricavo start & end point dell'elemento wordsArray[i]
                    int start = stringToOptimize.IndexOf(wordsArray[i]);
                    int end = start + wordsArray[i].Length - 1;

                    //confronto le due distanze verso optPoint per inserire il newline "\n" alla giusta posizione.
                    int optParcial = start + (int)Math.Round((decimal)(end - start) / 2, MidpointRounding.ToEven);

                    if (optPoint <= optParcial)//cambio il primo carattere di "wordsArray[i]" 
                    {
                        // This replaces the space before the word; start is at least 1 here
                        // because the word is not the first one, whose length always keeps lenRef
                        // at or below optPoint.
                        stringToOptimize = stringToOptimize.Remove(start - 1, 1);
                        stringToOptimize = stringToOptimize.Insert(start - 1, "\n");
                    }
                    else//cambio il secondo carattere di "wordsArray[i]"
                    {
                        stringToOptimize = stringToOptimize.Remove(end + 1, 1);
                        stringToOptimize = stringToOptimize.Insert(end + 1, "\n");
                    }
                }

            }//end condition >2

            return stringToOptimize;
        }//end func

        private void getCDtabs(Dictionary<string, ArrayList> cdTabs, CustomizationSection custom_cs)
        {
            MenuGroup cd_mngroup = custom_cs.MenuGroup;
            RibbonRoot cd_riboot = cd_mngroup.RibbonRoot;
            RibbonTabSourceCollection tabs = cd_riboot.RibbonTabSources;

            foreach (RibbonTabSource tab in tabs)
            {
                RibbonPanelSourceReferenceCollection panels = tab.Items;
                ArrayList tempList = new ArrayList();

                foreach (RibbonPanelSourceReference x in panels)
                {
                    // These are the panel element IDs in tab order; cdrib uses them as indexes
                    // into the template's panel sources.
                    tempList.Add(x.PanelId);
                }

                // Tab keys are the translated tab names, so two template tabs that translate to
                // the same name throw on Add and stop init.
                cdTabs.Add(diz.TrMsg(tab.Name), tempList);
            }
        }

        //getCDcommandsDATA
        //Collects the commands of all the pop menu items of the CD partial menu,
        //keyed by the upper-case macro command.
        private void getCDcommandsDATA(Dictionary<string, PopMenuItem> cdCommandList, CustomizationSection cdcs)
        {
            // This reads the cd_cs field rather than the cdcs parameter; both are the same section
            // when called from init.
            MenuGroup cd_mngroup = cd_cs.MenuGroup;
            PopMenuCollection cd_popMnColl = cd_mngroup.PopMenus;
            foreach (PopMenu cd_popMnSrc in cd_popMnColl)
            {
                //NOTA: non c'e' un metodo in grado di cercare un oggetto tramite il suo campo Name come nei precedenti modelli.
                //IndexOf in questo caso e' inutilizzabile percio' conviene ciclare l'array fino a trovare l'oggetto aspettato.
                //frutto di questo mio ragionamento impediamo anche la duplicazione delle voci di menu.

                PopMenuItemCollection cd_popMnItemCollWk = cd_popMnSrc.PopMenuItems;
                foreach (PopMenuItemBase cd_item in cd_popMnItemCollWk)
                {
                    Type ribbonType = cd_item.GetType();
                    if (ribbonType.Name == @"PopMenuItem")
                    {
                        PopMenuItem cd_popMnItmTmp = (PopMenuItem)cd_item;
                        if (!cd_popMnItmTmp.IsSeparator)
                        {
                            try
                            {
                                //alcuni comandi non hanno l'associazione tra macrowid e istruzione e quindi non c'e' bisogno di salvarsele

                                string tempQuery = cd_popMnItmTmp.MenuMacroReference.macro.Command.ToUpper();

                                // If Command is null, ToUpper throws first and the catch skips the
                                // item, so the null test here never decides anything.
                                if (tempQuery == "" || tempQuery == null)
                                    continue;
                                else
                                {
                                    // Only the first pop menu item for a given command is kept, so
                                    // duplicate menu entries map to one button source.
                                    bool containTheKey = cdCommandList.ContainsKey(tempQuery);
                                    if (!containTheKey)
                                        cdCommandList.Add(cd_popMnItmTmp.MenuMacroReference.macro.Command.ToUpper(), cd_popMnItmTmp);
                                }
                            }
                            catch
                            {
                                //ignore exception
                            }
                        }
                    }
                }
            }//end foreach cicle
        }

        // Method to add a new tab to a RibbonRoot.
        /// <param name="tabName">Give a custom name to a new tab that will be added to the RibbonRoot</param>
        /// <param name="ribbonRoot">a RibbonRoot object.</param>
        private RibbonTabSource addNewTab(string tabName, RibbonRoot ribbonRoot)
        {
            RibbonTabSource ribbonTab = null;
            // Create and initialize a RibbonTabSource object.
            ribbonTab = new RibbonTabSource(ribbonRoot);
            ribbonTab.Text = tabName;
            ribbonTab.Name = tabName;
            // Add the tab to the collection of tabs in the RibbonRoot object.
            ribbonRoot.RibbonTabSources.Add(ribbonTab);
            return ribbonTab;
        }

        //removeTabAndPanels
        private void removeTabAndPanels(string tabID)
        {
            int indexInRoot;

            indexInRoot = cd_cs.MenuGroup.RibbonRoot.RibbonTabSources.IndexOf(tabID);
            if (indexInRoot != -1)
            {
                RibbonTabSource tab = cd_cs.MenuGroup.RibbonRoot.RibbonTabSources[indexInRoot];
                RibbonPanelSourceReferenceCollection tabElements = tab.Items;
                int panelIndex;
                foreach (RibbonPanelSourceReference tabElement in tabElements)
                {
                    // Panels are looked up by the IDs referenced from the tab, so panels still
                    // shared with another removed tab may already be gone and are skipped when
                    // IndexOf returns -1.
                    panelIndex = cd_cs.MenuGroup.RibbonRoot.RibbonPanelSources.IndexOf(tabElement.PanelId);
                    if (panelIndex != -1)
                    {
                        try
                        {
                            cd_cs.MenuGroup.RibbonRoot.RibbonPanelSources.Remove(panelIndex);
                        }
                        catch
                        {
                            ed.WriteMessage(diz.TrMsg("Impossibile rimuovere il gruppo:") + " " + cd_cs.MenuGroup.RibbonRoot.RibbonPanelSources[panelIndex].Text);
                        }
                    }
                }
                try
                {
                    // The tab is removed after its panels, so a failure removing one panel still
                    // lets the tab itself go.
                    cd_cs.MenuGroup.RibbonRoot.RibbonTabSources.Remove(tab);
                }
                catch
                {
                    ed.WriteMessage(diz.TrMsg("Impossibile rimuovere la scheda:") + " " + cd_cs.MenuGroup.RibbonRoot.RibbonPanelSources[indexInRoot].Text);
                }
            }
        }

        private void removeTabFromWorkspace(Workspace ws, string strTabID)
        {
            WSRibbonRoot wsRibbonRoot = null;
            WorkspaceRibbonTabCollection wsTabsCollection = null;
            WSRibbonTabSourceReference wsTabRef = null;

            try
            {
                // Get a reference to the object that contains the set of ribbon tabs 
                // that are shown for this workspace.
                wsRibbonRoot = ws.WorkspaceRibbonRoot;

                if (wsRibbonRoot == null)
                    return;

                // Get a reference to the requested ribbon tab
                wsTabRef = wsRibbonRoot.FindTabReference(cd_cs.MenuGroupName, strTabID);
                if (wsTabRef != null)
                {
                    // Get a reference to the collection of ribbon tab references in this workspace
                    wsTabsCollection = wsRibbonRoot.WorkspaceTabs;

                    // Remove the tab reference
                    wsTabsCollection.Remove(wsTabRef);
                }
            }
            catch { }
        }

        // Function to add a new tab reference to a workspace.
        /// <param name="ws">Workspace class object.</param>
        private void AddTabToWorkspace(Workspace ws, string strTabID)
        {
            WSRibbonRoot wsRibbonRoot = null;
            WorkspaceRibbonTabCollection wsTabsCollection = null;
            WSRibbonTabSourceReference wsTabRef = null;

            try
            {
                wsRibbonRoot = ws.WorkspaceRibbonRoot;
                if (wsRibbonRoot == null)
                    return;

                // Get a reference to the requested ribbon tab
                wsTabRef = wsRibbonRoot.FindTabReference(cs.MenuGroupName, strTabID);
                if (wsTabRef == null)
                {
                    // If it does not already exist, create one
                    wsTabRef = createWSRibbonTabSrcReference(strTabID, cd_cs);
                    if (wsTabRef == null)
                        return;
                }

                // Get a reference to the collection of ribbon tab references in this workspace
                wsTabsCollection = wsRibbonRoot.WorkspaceTabs;

                // Add the tab reference
                int iInitCnt = wsTabsCollection.Count;
                // The reference must have the workspace root as parent before it is added to that
                // root's tab collection.
                wsTabRef.SetParent(wsRibbonRoot);
                wsTabsCollection.Add(wsTabRef);

                // Check to see if the tab was added
                if (wsTabsCollection.Count != (iInitCnt + 1))
                    return;
            }
            catch (Exception ex)
            {
                ed.WriteMessage(ex.Message);
            }
            finally
            {
                if (wsRibbonRoot != null)
                    wsRibbonRoot = null;
                if (wsTabRef != null)
                    wsTabRef = null;
                if (wsTabsCollection != null)
                    wsTabsCollection = null;
            }
        }

        // Function to create a new workspace reference to a ribbon tab.
        /// <param name="sTabId">A string to insert into new tab reference object.</param>
        /// <param name="custSection">A customization section object to obtain tabs from a starting CUIx file.</param>
        private WSRibbonTabSourceReference createWSRibbonTabSrcReference(string sTabId, CustomizationSection custSection)
        {
            RibbonTabSource tab = null;
            RibbonRoot ribbonRoot = null;
            WSRibbonTabSourceReference newTab = null;

            // Get a reference to the menu group of the original customization file
            ribbonRoot = custSection.MenuGroup.RibbonRoot;
            if (ribbonRoot == null)
                return null;

            // Get a reference to the requested ribbon tab
            tab = ribbonRoot.FindTab(sTabId);
            if (tab == null)
                return null;

            // Create the new WSRibbonTabSourceReference
            newTab = WSRibbonTabSourceReference.Create(tab);
            return newTab;
        }//end func

        public void saveCui(bool updateOnly)
        {
            if (cs.IsModified)
                cs.Save();

            for (int x = 0; x < numPartialFiles; x++)
            {
                if (partials[x].IsModified)
                    partials[x].Save();
            }

            //Suppress the FileDialog
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("FILEDIA", 0);
            string file_name = cs.MenuGroup.Name;

            //Unload menu file.
            // Note that the SendStringToExecute() method is used in this case because the unload and reload of the menu file 
            // cause a change in the number of top-level commands in the application
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("_cuiunload " + file_name + " ", false, false, true);

            //Reload initial menu file (allow time for the above to finish )
            string temppath = cs.CUIFileName;
            //eliminate the path and load the file by its name only
            temppath = temppath.Substring(temppath.LastIndexOf(@"\") + 1);
            string newPath = "\"" + temppath + "\"";
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("_cuiload " + newPath + "\n", false, false, true);
            // partials is resized to the full list but never filled, so after this call the array
            // holds only null entries.
            partials = new CustomizationSection[cs.PartialCuiFiles.Count];
            foreach (string partialFile in cs.PartialCuiFiles)
            {
                if (System.IO.File.Exists(partialFile))
                {
                    // This compares the full partial path with the bare file name cd-c.cuix, and
                    // on a match prefixes it with cdpath.
                    if (partialFile == cdCuixFile)
                    {
                        string tempCDCui = "\"" + cdpath + partialFile + "\"";
                        Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("_cuiload " + tempCDCui + "\n", false, false, true);
                    }
                    else
                    {
                        string tempCUIX = "\"" + partialFile + "\"";
                        Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("_cuiload " + tempCUIX + "\n", false, false, true);
                    }
                }
            }

            if (!updateOnly)
            {
                //for some reason issuing the ribbon command is 
                //the only way to see the new tab. the ribbon reloads itself.
                string command = "MENUBAR 1\n";
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command, false, false, true);

                //Restore the FileDialog setting
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("filedia 1 ", false, false, true);

                //set workspace to the current one
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("WSCURRENT ", false, false, true);
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(currentWSname + "\n", false, false, true);
                
                //reload ribbon
                command = "RIBBON ";
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command, false, false, true);
            }
        }
    }
}
