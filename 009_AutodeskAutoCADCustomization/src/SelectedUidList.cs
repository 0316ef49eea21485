using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
    public class SelectedUidList : CollectionBase
    {
        public void Add( UidPair uidPair )
        {
            this.List.Add( uidPair );
            return;
        }

        public UidPair this[int index]
        {
            get
            {
                return ( UidPair )this.List[ index ];
            }
        }

        public override string ToString()
        {
            int count = ( this == null ) ? 0 : this.Count;
            string s = ( count == 0 ) ? "<none>" : "[" + this[ 0 ].ToString();
            if ( 1 < count )
            {
                for ( int i = 1 ; i < count ; i++ )
                {
                    s = s + "," + this[ i ].ToString();
                }
            }
            if ( 0 < count )
            {
                s += "]";
            }
            return s;
        }
	}
}
