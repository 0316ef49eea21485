using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Profilo;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDTranslatorMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CADFactoryMgd;
using Quatania.ProjectManager;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quatania.raccordiProfiloForm
{
	public class raccordiProfilo
	{
		public static void Start()
		{
			// The constructor does all the work; the instance itself is not kept.
			new raccordiProfilo();
		}
 
		public raccordiProfilo()
		{
			IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("raccordiProfiloForm.dll");
			if (diz==null)
			{
				MessageBox.Show("Errore nel caricamento del dizionario");
				return;
			}
			// 1) trovare il cartiglio attivo
			//
			if (!CDProjectManager.IsCDInizializzato())
				return;
			IObjectIdMgd soc = CDProjectManager.Utils().GetOggettoAttivo();
			long idtra = soc.asInt64();
			// An id of zero means there is no active object.
			if(idtra==0)
			{
				MessageBox.Show(diz.TrMsg("Nessun oggetto cartiglio attivo"));
				return;
			}
			int iret = 0;
			profiloForm frm = new profiloForm();
			Punto3dMgd stToMod = new Punto3dMgd();
			Punto3dMgd bck = new Punto3dMgd();
			// 2) Cerco il tipo di cartiglio e ne prendo l'origine.
			IGestioneOggettoFactoryMgd gFactory = 
				IGestioneOggettoFactoryMgd.getFactory(IGestioneOggettoFactoryMgd.CARTIGLIO);
			IGestioneOggettoMgd cart =  (IGestioneOggettoMgd)gFactory.getGestioneOggetto(IGestioneOggettoFactoryMgd.CARTIGLIO);
			cart.caricaDaId(idtra);
			
			// If the title block is not valid, stToMod and bck keep their newly constructed values
			// and no shift is applied.
			if (cart.isValido())
			{
				if (cart.getTipoCartiglio() == 3)
				{
					stToMod = cart.getOrigine();
					// bck is the negated origin. For example, origin (100,50,0) gives bck
					// (-100,-50,0), which moves the profile into local coordinates.
					bck.X=-stToMod.X;bck.Y=-stToMod.Y;bck.Z=-stToMod.Z;
				}
				else
				{
					MessageBox.Show(diz.TrMsg("Nessun oggetto cartiglio attivo"));
					return;
				}
			}
			// Carico profilo "vuoto".
			IProfiloFactoryMgd pFactory  = IProfiloFactoryMgd.getFactory(IProfiloFactoryMgd.GENERALE);
			frm.profilo = (IProfiloMgd)pFactory.getProfilo(IProfiloFactoryMgd.RACCORDI);
			// Faccio girare la form finchè non ho preso un profilo o ho premuto ok per creare un nuovo profilo.
			frm.profilo.setCartiglio(cart);
			INormaFactoryMgd nm = INormaFactoryMgd.getFactory(INormaFactoryMgd.INORMA);
			INormaMgd normaProfilo =(INormaMgd)nm.getNorma(INormaFactoryMgd.NORMA_RACCORDI);
			frm.profilo.setNorma(normaProfilo);
			frm.tracciatoAssociato= (ITracciato_0810)frm.profilo.getCartiglio().getTracciatoAssociato() ;
			frm.profilo.setFlagCoordinateLocali(1);
			frm.ShowDialog();
			long idPro = 0;
			long idCaricato = 0;
			// Continuo a ciclare finchè non premo OK e manco è stato selezionato un profilo.
			while(frm.Seleziona)
			{
				//Seleziona restituisce true solo sul pulsante "nuovo" (vedi set_Seleziona in profiloForm)
				//quindi devo prendere il profilo dal db invocando la select su questa form.
				//devo poi copiare il pointer ed abilitarlo al proprio uso e non eliminarlo.
				frm.profilo.seleziona(out idPro);
				// Zero means nothing was picked, so the form is shown again unchanged.
				if (idPro != 0)
				{	
					// Devo caricare un nuovo profilo, invocando la caricaDaId().
					IProfiloMgd tmpPro = (IProfiloMgd)pFactory.getProfilo(IProfiloFactoryMgd.RACCORDI);
					iret      = tmpPro.caricaDaId(idPro);								
					// Any positive result counts as loaded. A result of 2 also gets a fresh norma
					// attached.
					if (iret>0)
					{
						// The old profile and tracciato are freed before their references are
						// overwritten. Otherwise they could no longer be released.
						if(frm.profilo.isValido())    // se il profilo di partenza è valido lo elimino ma tiro su i suoi dati
							frm.profilo.liberaPtr();
						frm.profilo=tmpPro;
						idCaricato = idPro;
						if (iret== 2)
						{
							normaProfilo =(INormaMgd)nm.getNorma(INormaFactoryMgd.NORMA_RACCORDI);
							frm.profilo.setNorma(normaProfilo);
						}
					
						IGestioneOggettoMgd myCart = frm.profilo.getCartiglio();
						if (myCart.isValido())
						{
							// stToMod is updated as well, so the later trasla(stToMod) returns
							// this profile to its own title block's origin.
							stToMod = myCart.getOrigine();
							bck.X=-stToMod.X;bck.Y=-stToMod.Y;bck.Z=-stToMod.Z;
							frm.profilo.trasla(bck);
							frm.profilo.setFlagCoordinateLocali(1);
							if(((ITracciatoMgd)frm.tracciatoAssociato).isValido())
								((ITracciatoMgd)frm.tracciatoAssociato).liberaPtr();
							frm.tracciatoAssociato = (ITracciato_0810)myCart.getTracciatoAssociato() ;
						}
						else
						{
							stToMod = new Punto3dMgd();
						}
					}
					else
					{
						MessageBox.Show(diz.TrMsg("Profilo selezionato non valido"));
					}
					//=========================================================================
					//popolo i DataGrid 
					frm.popolaDataGrids();
					//=========================================================================
				}

				// Riaccendo la form per l'aggiornamento solo se ho premuto "Nuovo" altrimenti esco, perchè ho aggiornato e salvato
				// un profilo esistente.
				// In ogni caso riaccendo la form così all'uscita ho il codice che mi permette di disegnare il profilo se l'utente ha premuto OK.
				frm.ShowDialog();
			}
			// Shifting by stToMod undoes the earlier shift by bck. For example, local (0,0,0) goes
			// back to (100,50,0).
			if (frm.DialogResult == DialogResult.OK) 
			{
				//=========================================================================
				//riporto a zero
				frm.profilo.trasla(stToMod);
				//disegno il profilo
				if( frm.profilo.disegna(frm.Layer()) == 0)
				{
					MessageBox.Show(diz.TrMsg("Errore nel disegno del profilo"));
				}
				else if (!frm.MantieniOriginale() && idCaricato!=0)
				{
					CADFactoryClass factory = CADFactoryClass.GetFactory(CadType.Autocad);
					IObjectIdMgd objId = factory.GetNewCADObjectId();
					objId.setFromInt64(idCaricato);
					factory.GetEntityUtils().EraseObject(objId);
				}				  
				// The tracciato is redrawn only when its norma was changed in the form.
				if (frm._normativaTracciatoModificata)
				{
					frm.tracciatoAssociato.aggiornaDisegno();
				}
				//=========================================================================
			}
			//elimino i pointer (profilo e tracciato)
			if(frm.profilo.isValido())    // se il profilo di partenza è valido lo elimino ma tiro su i suoi dati
				frm.profilo.liberaPtr();
			if(((ITracciatoMgd)frm.tracciatoAssociato).isValido())
				((ITracciatoMgd)frm.tracciatoAssociato).liberaPtr();
		}
	}
}
