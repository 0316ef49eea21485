/*
 * Represents a mutable 3D point with X, Y and Z properties over private doubles, all starting at
 * 0. Because it is a class, it is shared by reference, which is why DatoMgd.getCopia copies the
 * coordinates one by one.
 */
namespace Quatania.CDGeomMgd
{
    public class Punto3dMgd
    {
        private double _x;
        private double _y;
        private double _z;
    
        public Punto3dMgd()
        {  
            this._z = 0;  
            this._y = 0;  
            this._x = 0;  
        }

        public double X
        {
            get {       return _x;}
            set { _x = value;}      
        }
        public double Y
        {
            get { return _y;}
            set { _y = value;}
        }
        public double Z
        {
            get { return _z;}
            set { _z = value;}
        }        
    }
}
