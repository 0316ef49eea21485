namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// The plain 3D point that 030 creates for every CAD type.
    /// </summary>
    public class Point3DMgd : IPoint3DMgd
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
    }
}
