namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// Matches colours between RGB values and the drawing's indexed colour numbers.
    /// </summary>
    public interface IColorMgd
    {
        int getNearestACI(int red, int green, int blue);
        /// <summary>
        /// The packed value holds red in bits 16 to 23, green in 8 to 15 and blue in 0 to 7, so red
        /// 255, green 128, blue 0 packs to 0xFF8000.
        /// </summary>
        int getNearestACI(uint rgb); //shiftare a sinistra il verde e il rosso di 8 e 16 posizioni
        int getNearestRGB(uint colorIndex, out uint rgb);

    };
    
}
