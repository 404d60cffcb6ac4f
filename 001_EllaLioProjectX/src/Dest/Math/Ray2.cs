// Stand-in for Dest.Math (double-precision geometry): a 2D ray, Origin + t * Direction for t >= 0.
namespace Dest.Math
{
    public struct Ray2
    {
        public Vector2D Origin;
        public Vector2D Direction;

        public Ray2(Vector2D origin, Vector2D direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public Vector2D Eval(double t)
        {
            return Origin + Direction * t;
        }
    }
}
