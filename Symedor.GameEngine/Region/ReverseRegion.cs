/*
 * Inverts another region. It reports itself as infinite, with int.MinValue to int.MaxValue bounds
 * on both axes, and counts a region as colliding exactly when that region does not collide with
 * InnerRegion. So any region overlapping the inner region does not collide, and one wholly outside
 * it does.
 */
namespace Symedor.GameEngine.Region
{
    /// <summary>
    /// 他の領域と衝突することの判定を、逆にした領域。
    /// 領域A、Bで考えた時、Aには外部から入れず、Aの外にはBが必ず存在するということになる。
    /// </summary>
    public class ReverseRegion : RegionBase
    {
        /// <summary>
        /// 内部領域。
        /// </summary>
        public IRegion InnerRegion { get; set; }

        /// <summary>
        /// <code>true</code>です。
        /// </summary>
        public override bool Infinite
        {
            get { return true; }
        }

        /// <summary>
        /// 下位の値です。
        /// </summary>
        public override int MinX
        {
            get { return int.MinValue; }
        }
        /// <summary>
        /// 上位の値です。
        /// </summary>
        public override int MaxX
        {
            get { return int.MaxValue; }
        }

        /// <summary>
        /// 下位の値です。
        /// </summary>
        public override int MinY
        {
            get { return int.MinValue; }
        }
        /// <summary>
        /// 上位の値です。
        /// </summary>
        public override int MaxY
        {
            get { return int.MaxValue; }
        }

        public ReverseRegion(IRegion region)
        {
            InnerRegion = region;
        }

        public override bool? CollidesIfKnownType(IRegion other)
        {
            // Always gives a definite answer, never null, whatever the other region's type;
            // InnerRegion must be set before this is called.
            return !InnerRegion.Collides(other);
        }
    }
}
