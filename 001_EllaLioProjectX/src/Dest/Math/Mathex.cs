// Stand-in for Dest.Math (double-precision geometry): scalar helpers.
namespace Dest.Math
{
    public static class Mathex
    {
        public const double Deg2Rad = System.Math.PI / 180.0;
        public const double Rad2Deg = 180.0 / System.Math.PI;

        /// <summary>Steepness of SigmoidInterp's S-curve.</summary>
        const double SigmoidSteepness = 10.0;

        public static double Clamp01(double value)
        {
            if (value < 0.0)
            {
                return 0.0;
            }
            return value > 1.0 ? 1.0 : value;
        }

        public static double LerpUnclamped(double value0, double value1, double factor)
        {
            return value0 + (value1 - value0) * factor;
        }

        /// <summary>
        /// Goes from value0 to value1 along a logistic S-curve: slow at both ends, fastest in the
        /// middle; factor 0 gives value0, 0.5 the midpoint and 1 value1.
        /// </summary>
        public static double SigmoidInterp(double value0, double value1, double factor)
        {
            factor = Clamp01(factor);
            double low = Logistic(-0.5 * SigmoidSteepness);
            double high = Logistic(0.5 * SigmoidSteepness);
            double s = (Logistic((factor - 0.5) * SigmoidSteepness) - low) / (high - low);
            return value0 + (value1 - value0) * s;
        }

        static double Logistic(double x)
        {
            return 1.0 / (1.0 + System.Math.Exp(-x));
        }
    }
}
