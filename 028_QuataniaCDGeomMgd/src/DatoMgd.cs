/*
 * Holds one typed value: tipo says which of the fields is meant, TIPO lists the kinds and RES is a
 * set of bit flags. Both constructors zero every field and give punto its own point. getCopia
 * builds a new value field by field.
 */
using Quatania.CDGeomMgd;

namespace Quatania.CDGeomMgd
{
	public class DatoMgd
	{
		public enum TIPO
		{
			BOOLEANO= 1,
			INTERO = 2,
			REALE = 3,
			STRINGA= 4,
			CODBIT= 6,
			ANGOLO = 7,
			CODLIST= 8,
			PUNTO= 5,
			SEMAFORO= 9,
			BITMAP = 10
		}

		/// <summary>
		/// The values from 2 up are distinct powers of two, so several can be OR-ed into one
		/// result; OK is 1 and NO is 0.
		/// </summary>
		public enum RES
		{
			OK=		1,
			NO=		0,
			READWRITE=	2,
			READONLY = 4,
			CALCOLATO= 8,
			DAMEMORIZZARE = 16,
			INTERFACCIA = 32,
			XDATA = 64,
			YESNO = 128,
			BIT	= 256,
			READONLYPROFILO= 512,
			HASICDOBJECT =1024,
			HASICRANGE=2048,
			ISSEMAFORO = 4096,
			HASDWGSELECTION = 8192,
			HASICCOMBO = 16384
		}


		public int	tipo;
		public double reale;	
		public Punto3dMgd punto;
		public int intero;
		public bool booleano;
		public string stringa;
		public ICDObjectMgd	 cdObj;

		public DatoMgd(int t)
		{ 

			// tipo is zeroed first and set to t at the end. Any int is accepted, not only TIPO
			// members.
			this.tipo=0;	
			punto = new Punto3dMgd();
			this.reale =0;
			this.intero=0;
			this.booleano=false;
			this.stringa="";
			this.cdObj= null;
			this.tipo=t;
		}
		public DatoMgd()
		{
			this.tipo=0;	
			punto = new Punto3dMgd();
			this.reale =0;
			this.intero=0;
			this.booleano=false;
			this.stringa="";
			this.cdObj= null;

		}

		public DatoMgd getCopia()
		{
			DatoMgd DatoM=new DatoMgd();

			DatoM.tipo=this.tipo;
			DatoM.booleano=this.booleano;
			DatoM.intero=this.intero;

			// The coordinates go into the copy's own Punto3dMgd, so the two values do not share a
			// point. cdObj, however, is copied as a shared reference.
			Punto3dMgd pointm=DatoM.punto;
			pointm.X=this.punto.X;
			pointm.Y=this.punto.Y;
			pointm.Z=this.punto.Z;
            
			DatoM.reale		= this.reale;
			DatoM.stringa = "";
			// Appending "" turns a null stringa into an empty string in the copy.
			DatoM.stringa = this.stringa + "";
			DatoM.cdObj		= this.cdObj;
			return DatoM;
		}
	
	}
}
