/*
 * Wraps System.Math's double functions as float functions for angles in radians. Atan2 takes y
 * first. Deg2Rad turns 15 degrees into about 0.2618.
 */
namespace PRILARIX
{
    /// <summary>
    /// Float maths for the game, in radians.
    /// </summary>
    public static class Math
    {
        public static float Atan2(float y, float x)
        {
            return (float)System.Math.Atan2(y, x);
        }

        public static float Deg2Rad(float deg)
        {
            return deg * (float)System.Math.PI / 180f;
        }

        public static float Cos(float rad)
        {
            return (float)System.Math.Cos(rad);
        }

        public static float Sin(float rad)
        {
            return (float)System.Math.Sin(rad);
        }
    }
}
