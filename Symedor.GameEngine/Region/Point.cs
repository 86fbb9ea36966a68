/*
 * Represents a single coordinate on OffsettablePositionableBase. It is built either with absolute
 * X and Y or as an offset from a parent position, and either axis can be read or written by
 * number.
 */
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Region
{
    /// <summary>
    /// 一つの座標を表します。
    /// </summary>
    public class Point : OffsettablePositionableBase
    {
        /// <summary>
        /// 添え字で指定されたディメンションの座標値を取得・設定します。
        /// </summary>
        /// <param name="dimension">ディメンション（0以上2未満）</param>
        /// <returns>座標</returns>
        /// <exception cref="System.IndexOutOfRangeException">dimensionが指定した範囲にない</exception>
        public int this[int dimension]
        {
            get
            {
                // Dimension 0 maps to X and 1 to Y; any other value, negatives included, throws
                // IndexOutOfRangeException. For example, p[1] on new Point(3, 7) returns 7.
                switch (dimension)
                {
                    case 0: return X;
                    case 1: return Y;
                    default: throw new System.IndexOutOfRangeException();
                }
            }
            set
            {
                // Writes go through the same X and Y setters as the constructors, so p[0] = 5
                // behaves like p.X = 5.
                switch (dimension)
                {
                    case 0: X = value; return;
                    case 1: Y = value; return;
                    default: throw new System.IndexOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public Point() { }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="offsetX">親からのオフセット</param>
        /// <param name="offsetY">親からのオフセット</param>
        /// <param name="parent">親</param>
        public Point(int offsetX, int offsetY, IPositionable parent)
        {
            OffsetX = offsetX;
            OffsetY = offsetY;
            Parent = parent;
        }
    }
}
