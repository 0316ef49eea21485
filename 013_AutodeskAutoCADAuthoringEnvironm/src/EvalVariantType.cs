/*
 * Gives each value kind a fixed integer code, not in numeric order.
 */
using System;

namespace Autodesk.AutoCAD.AuthoringEnvironment
{
    enum EvalVariantType
    {
        /// <summary>
        /// Negative, so it cannot clash with any other member's code.
        /// </summary>
        None = -9999,
        Double = 40,
        Point2d = 10,
        Short = 70,
        String = 1,
        OldId = 91,
        Point3d = 11,
        Long = 90
    }
}
