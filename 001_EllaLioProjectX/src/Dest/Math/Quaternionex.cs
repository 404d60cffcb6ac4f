// Stand-in for Dest.Math (double-precision geometry): the packing of an angle in degrees into 16
// bits (a full turn is 65536 steps) and back.
namespace Dest.Math
{
    public static class Quaternionex
    {
        const double StepsPerTurn = 65536.0;

        /// <summary>Packs an angle in degrees, taken modulo 360, into 0..65535.</summary>
        public static ushort GetRotationUInt16(double rotationValue)
        {
            double turns = rotationValue / 360.0;
            turns -= System.Math.Floor(turns);
            long steps = (long)System.Math.Round(turns * StepsPerTurn);
            return (ushort)(steps % (long)StepsPerTurn);
        }

        /// <summary>Unpacks a value made by GetRotationUInt16 to degrees in [0, 360).</summary>
        public static double GetRotationDouble(uint rotationInt)
        {
            return (rotationInt % (uint)StepsPerTurn) * 360.0 / StepsPerTurn;
        }
    }
}
