using System;

namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// Provides standard mathematical operations.
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// Returns an integer computed by dividing the first argument by the second argument.
        /// A negative dividend is rounded toward negative infinity.
        /// </summary>
        /// <param name="x">The dividend.</param>
        /// <param name="y">The divisor.</param>
        /// <returns>The quotient.</returns>
        public static int Div(this int x, int y)
        {
            // Rounds toward negative infinity for a positive divisor, e.g. -1 Div 16 gives -1 and
            // -17 Div 16 gives -2, where / gives 0 and -1.
            return (x >= 0) ? (x / y) : (-((-x - 1) / y) - 1);
        }

        /// <summary>
        /// Computes the euclidean distance between the two arguments.
        /// </summary>
        /// <param name="x1">The x-coordinate of the first point.</param>
        /// <param name="y1">The y-coordinate of the first point.</param>
        /// <param name="x2">The x-coordinate of the second point.</param>
        /// <param name="y2">The y-coordinate of the second point.</param>
        /// <returns>The euclidean distance.</returns>
        public static int Distance(int x1, int y1, int x2, int y2)
        {
            return Abs(x1 - x2, y1 - y2);
        }

        /// <summary>
        /// Computes the euclidean distance between the argument and the origin.
        /// </summary>
        /// <param name="x">The x-coordinate of the other point.</param>
        /// <param name="y">The y-coordinate of the other point.</param>
        /// <returns>The euclidean distance.</returns>
        public static int Abs(int x,
            int y)
        {
            // Truncates toward zero, e.g. (3, 4) gives 5 but (1, 1) gives 1.
            return (int)Math.Sqrt(InnerProduct(x, y, x, y));
        }

        /// <summary>
        /// Computes the euclidean distance between the argument and the origin.
        /// </summary>
        /// <param name="x">The x-coordinate of the other point.</param>
        /// <param name="y">The y-coordinate of the other point.</param>
        /// <returns>The euclidean distance.</returns>
        public static long Abs(long x,
            long y)
        {
            return (long)Math.Sqrt(InnerProduct(x, y, x, y));
        }

        /// <summary>
        /// Computes the outer product of the arguments.
        /// </summary>
        /// <param name="x1">The x-coordinate of the first point.</param>
        /// <param name="y1">The y-coordinate of the first point.</param>
        /// <param name="x2">The x-coordinate of the second point.</param>
        /// <param name="y2">The y-coordinate of the second point.</param>
        /// <returns>The outer product.</returns>
        public static long OuterProduct(long x1,
            long y1,
            long x2,
            long y2)
        {
            // z part of the cross product; positive when the second vector lies counter-clockwise
            // of the first in y-up axes.
            return x1 * y2 - x2 * y1;
        }

        /// <summary>
        /// Computes the inner product of the arguments.
        /// </summary>
        /// <param name="x1">The x-coordinate of the first point.</param>
        /// <param name="y1">The y-coordinate of the first point.</param>
        /// <param name="x2">The x-coordinate of the second point.</param>
        /// <param name="y2">The y-coordinate of the second point.</param>
        /// <returns>The inner product.</returns>
        public static long InnerProduct(long x1,
            long y1,
            long x2,
            long y2)
        {
            // Computed in long so that squaring int coordinates does not overflow.
            return x1 * x2 + y1 * y2;
        }

        /// <summary>
        /// Rotates the specified vector around the origin.
        /// </summary>
        /// <param name="x">The x-coordinate of the vector to be rotated.</param>
        /// <param name="y">The y-coordinate of the vector to be rotated.</param>
        /// <param name="theta">The rotation angle in radians.</param>
        /// <param name="x2">The rotated x-coordinate of the vector.</param>
        /// <param name="y2">The rotated y-coordinate of the vector.</param>
        public static void Rotate(int x,
            int y,
            double theta,
            out int x2,
            out int y2)
        {
            double cos = Math.Cos(theta), sin = Math.Sin(theta);
            // Both results truncate toward zero, so repeated rotations accumulate error.
            x2 = (int)(x * cos - y * sin);
            y2 = (int)(x * sin + y * cos);
        }

        /// <summary>
        /// Rotates the specified vector around the origin.
        /// </summary>
        /// <param name="theta">The rotation angle in radians.</param>
        /// <param name="x">The x-coordinate of the vector to be rotated.</param>
        /// <param name="y">The y-coordinate of the vector to be rotated.</param>
        public static void Rotate(double theta,
            ref int x,
            ref int y)
        {
            // The out parameters alias the ref inputs, but Rotate reads x and y before writing
            // them, so the call works.
            Rotate(x, y, theta, out x, out y);
        }
    }
}
