/*
 * Declares a 3D point with settable x, y and z double coordinates.
 */
namespace Quatania.CADInterfaceMgd
{
        public interface IPoint3DMgd
    {
        double x {get; set;}
        double y {get; set;} 
        double z {get; set;}
    }
}
