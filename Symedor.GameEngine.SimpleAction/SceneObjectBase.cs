/*
 * Base class for a stepping scene object that holds life, combat zones and a fixed-point position.
 * Each step, the drawable queue is cleared before the step, the step's code queues drawables and
 * moves, and after the step the invincibility counter counts down and the position history records
 * the new position. Draw then replays the queue through the DrawItem strategy into the scene
 * context. Movement goes through the MoveFixedPoint strategy, which slides along terrain by
 * default, and Damaged applies another object's attack zone to Life.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.SimpleAction
{
    public abstract class SceneObjectBase<TTarget, TParameter, TContext> : EnumeratorSteppableBase
        , ISceneObject<TTarget> where TContext : ISceneContext<TParameter>
    {
        /// <summary>
        /// Newest position first; null whenever PositionHistoryCount is 0.
        /// </summary>
        IList<IPositionable> m_positionHistoryList;

        int m_positionHistoryCount;

        #region プロパティ
        public TContext SceneContext { get; set; }

        protected DrawItemDelegate DrawItem { get; set; }

        protected MoveFixedPointDelegate MoveFixedPoint { get; set; }

        public int MaxLife { get; protected set; }

        public int Life { get; set; }

        public RegionEx<TTarget> AttackRegion { get; protected set; }

        public RegionEx<TTarget> DamageRegion { get; protected set; }

        public IRegion CollisionRegion { get; protected set; }

        /// <summary>
        /// Frames of post-hit invincibility that remain; set from the attacker's window in Damaged
        /// and counted down once per AfterStep.
        /// </summary>
        protected int AfterDamageInvincibleCounter { get; private set; }

        /// <summary>
        /// Number of low bits of FixedPointX/Y that hold the fraction. With 4 bits, FixedPointX 35
        /// reads as X 2, and setting X to 3 stores 48, dropping any fraction.
        /// </summary>
        protected int PositionFractionalBitCount { get; set; }

        public int X
        {
            get { return FixedPointX >> PositionFractionalBitCount; }
            set { FixedPointX = value << PositionFractionalBitCount; }
        }

        public int Y
        {
            get { return FixedPointY >> PositionFractionalBitCount; }
            set { FixedPointY = value << PositionFractionalBitCount; }
        }

        public int FixedPointX { get; set; }

        public int FixedPointY { get; set; }

        public IList<IPositionable> PositionHistoryList
        {
            get
            {
                if (m_positionHistoryList == null)
                {
                    // Returns an empty array when history is off, so callers never get null.
                    return new IPositionable[0];
                }

                return m_positionHistoryList;
            }
        }

        public int PositionHistoryCount
        {
            get { return m_positionHistoryCount; }
            set
            {
                // Setting the count replaces the list, so any recorded history is discarded even
                // when the count is unchanged.
                m_positionHistoryCount = value;
                if (m_positionHistoryCount == 0)
                {
                    m_positionHistoryList = null;
                    return;
                }

                m_positionHistoryList = new List<IPositionable>(value);
            }
        }

        /// <summary>
        /// Drawables queued during the current step; cleared in BeforeStep and replayed by Draw.
        /// </summary>
        IList<DrawablePositionParameter> m_drawableList = new List<DrawablePositionParameter>();
        #endregion

        public SceneObjectBase()
        {
            // Subclasses can replace both strategies; unless changed, movement slides along
            // terrain.
            DrawItem = DrawItemDefault;
            MoveFixedPoint = MoveFixedPointSlide;
        }

        protected override void BeforeStep()
        {
            base.BeforeStep();
            m_drawableList.Clear();
        }

        protected override void AfterStep()
        {
            if (AfterDamageInvincibleCounter > 0)
            {
                AfterDamageInvincibleCounter--;
            }

            if (m_positionHistoryCount != 0)
            {
                // Drops the oldest entry at the end before inserting at index 0, keeping the list
                // at most PositionHistoryCount long; with a count of 3, after five steps it holds
                // the last three positions.
                if (m_positionHistoryList.Count == m_positionHistoryCount)
                {
                    m_positionHistoryList.RemoveAt(m_positionHistoryCount - 1);
                }
                m_positionHistoryList.Insert(0, new SimplePositionable(X, Y));
            }

            base.AfterStep();
        }

        public virtual void Attacked(ISceneObject<TTarget> target)
        {

        }

        public virtual void Damaged(ISceneObject<TTarget> attacker)
        {
            // A positive power harms, while zero or negative power goes through the same
            // DecreaseLife call and heals.
            if (attacker.AttackRegion.Power > 0)
            {
                if (AfterDamageInvincibleCounter > 0)
                {
                    return;
                }

                if (DamageRegion.Invincible)
                {
                    return;
                }

                // An invincible attack kills outright, but only after the target's own window and
                // invincibility have been checked.
                if (attacker.AttackRegion.Invincible)
                {
                    Die();
                    return;
                }

                // Damage is attacker power divided by this object's damage-zone power, using
                // integer division: 300 against the default 100 costs 3 life, while 50 costs none.
                DecreaseLife(attacker.AttackRegion.Power / DamageRegion.Power);
                // Starts the window that skips further positive hits and makes DrawItemDefault
                // blink.
                AfterDamageInvincibleCounter = attacker.AttackRegion.AfterDamageInvincibleWindow;
            }
            else
            {
                // Healing ignores the post-hit window and the target's invincibility.
                if (attacker.AttackRegion.Invincible)
                {
                    FullRecover();
                    return;
                }

                // A negative quotient raises Life: -200 against 100 gives -2, adding 2 up to
                // MaxLife, and no window starts.
                DecreaseLife(attacker.AttackRegion.Power / DamageRegion.Power);
            }
        }

        protected void DecreaseLife(int x)
        {
            // Clamps Life to the range 0..MaxLife, so negative amounts heal without going past
            // MaxLife.
            Life = Math.Min(Math.Max(Life - x, 0), MaxLife);
        }

        public void Die()
        {
            Life = 0;
        }

        protected void FullRecover()
        {
            Life = MaxLife;
        }

        /// <summary>
        /// The short forms draw at z-order 1, above a background drawn at 0.
        /// </summary>
        protected void AddDrawable(IDrawable<TParameter> drawable, int x, int y, int zOrder = 1, TParameter parameter = default(TParameter))
        {
            // Passes the object itself as the parent so the drawable follows its position.
            AddDrawable(drawable, this, x, y, zOrder, parameter);
        }

        protected void AddDrawable(IDrawable<TParameter> drawable, int zOrder = 1, TParameter drawParameter = default(TParameter))
        {
            AddDrawable(drawable, 0, 0, zOrder, drawParameter);
        }

        protected void AddDrawable(IDrawable<TParameter> drawable, IPositionable parent, int offsetX, int offsetY, int zOrder, TParameter parameter = default(TParameter))
        {
            // Null drawables are ignored.
            if (drawable != null)
            {
                DrawablePositionParameter param = new DrawablePositionParameter(drawable, new DrawablePosition(parent, offsetX, offsetY, zOrder), parameter);
                m_drawableList.Add(param);
            }
        }

        /// <summary>
        /// Replays the drawables queued in the latest step; it must run after the step has filled
        /// the queue, because BeforeStep empties it.
        /// </summary>
        public void Draw()
        {
            foreach (DrawablePositionParameter param in m_drawableList)
            {
                DrawItem(param.Drawable, param.Position, param.Parameter);
            }
        }

        protected MoveResult Move(int dx, int dy)
        {
            // Whole-pixel deltas are shifted into fixed point, so Move cannot express sub-pixel
            // motion; the current strategy then applies them.
            return MoveFixedPoint(dx << PositionFractionalBitCount, dy << PositionFractionalBitCount);
        }

        protected void DrawItemDefault(IDrawable<TParameter> drawable, DrawablePosition position, TParameter parameter)
        {
            // While alive and in the post-hit window, the drawable alternates two hidden frames
            // with two shown ones: counter values 1, 4 and 5 hide, while 2 and 3 show. Dead
            // objects always draw.
            if (Life > 0)
            {
                if (AfterDamageInvincibleCounter > 0 && ((AfterDamageInvincibleCounter / 2) % 2) == 0)
                {
                    return;
                }
            }

            SceneContext.AddDrawable(drawable, position.X, position.Y, position.ZOrder, parameter);
        }

        /// <summary>
        /// Moves with no terrain check and always reports OK.
        /// </summary>
        protected MoveResult MoveFixedPointIgnoreTerrain(int fpDX, int fpDY)
        {
            FixedPointX += fpDX;
            FixedPointY += fpDY;

            return MoveResult.OK;
        }

        /// <summary>
        /// Tries the whole move; on a terrain collision it backs up to the last free point along
        /// the straight path and reports COLLIDED.
        /// </summary>
        protected MoveResult MoveFixedPointNoSlide(int fpDX, int fpDY)
        {
            int oldFpX = FixedPointX;
            int oldFpY = FixedPointY;

            FixedPointX += fpDX;
            FixedPointY += fpDY;

            // Without a collision region or a terrain region, the move is accepted as made.
            if (CollisionRegion != null)
            {
                if (SceneContext.TerrainCollisionRegion != null)
                {
                    // Only FixedPointX/Y change between Collides calls, so these checks rely on
                    // CollisionRegion following the current position.
                    if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                    {
                        FixedPointX = oldFpX;
                        FixedPointY = oldFpY;

                        // Still colliding at the starting point means the object began inside
                        // terrain: it is left there and BURIED is returned.
                        if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                        {
                            return MoveResult.BURIED;
                        }

                        FixedPointX += fpDX;
                        FixedPointY += fpDY;

                        if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                        {
                            // Searches between the free start and the blocked end for the nearest
                            // free point.
                            BinarySearchResolveCollision(oldFpX, oldFpY, oldFpX + fpDX, oldFpY + fpDY);
                        }

                        return MoveResult.COLLIDED;
                    }
                }
            }

            return MoveResult.OK;
        }

        /// <summary>
        /// Like the no-slide move, but resolves X and Y separately, so a blocked axis does not stop
        /// the other and the object slides along walls.
        /// </summary>
        protected MoveResult MoveFixedPointSlide(int fpDX, int fpDY)
        {
            int oldFpX = FixedPointX;
            int oldFpY = FixedPointY;

            FixedPointX += fpDX;
            FixedPointY += fpDY;

            if (CollisionRegion != null)
            {
                if (SceneContext.TerrainCollisionRegion != null)
                {
                    if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                    {
                        FixedPointX = oldFpX;
                        FixedPointY = oldFpY;

                        if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                        {
                            return MoveResult.BURIED;
                        }

                        FixedPointX += fpDX;
                        if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                        {
                            // The search also resets FixedPointY to oldFpY, so the Y step below
                            // starts from the resolved X and the original Y.
                            BinarySearchResolveCollision(oldFpX, oldFpY, oldFpX + fpDX, oldFpY);
                        }

                        FixedPointY += fpDY;
                        if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                        {
                            int newFpX = FixedPointX;
                            // Searches only along Y, at the X just resolved.
                            BinarySearchResolveCollision(newFpX, oldFpY, newFpX, oldFpY + fpDY);
                        }

                        return MoveResult.COLLIDED;
                    }
                }
            }

            return MoveResult.OK;
        }

        /// <summary>
        /// Treats (oldFpX, oldFpY) as a free point and (fpX, fpY) as a blocked one, moving
        /// whichever end matches the midpoint until both axes differ by at most 1, then settles on
        /// the free end. For example, with a free 0 and a blocked 16 on X and the wall starting at
        /// 11, it probes 8, 12, 10 and 11 and ends at 10.
        /// </summary>
        private void BinarySearchResolveCollision(int oldFpX, int oldFpY, int fpX, int fpY)
        {
            while (Math.Abs(oldFpX - fpX) > 1 || Math.Abs(oldFpY - fpY) > 1)
            {
                int newFpX = (oldFpX + fpX) / 2;
                int newFpY = (oldFpY + fpY) / 2;

                FixedPointX = newFpX;
                FixedPointY = newFpY;
                if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                {
                    fpX = newFpX;
                    fpY = newFpY;
                }
                else
                {
                    oldFpX = newFpX;
                    oldFpY = newFpY;
                }
            }

            FixedPointX = oldFpX;
            FixedPointY = oldFpY;
        }

        /// <summary>
        /// Shifts the pixel difference to the target into fixed point and scales it by abs over the
        /// magnitude from MathUtil.Abs; when the target is at the same pixel, it returns (abs, 0).
        /// </summary>
        public void GetVector(IPositionable target, int abs, out int x, out int y)
        {
            long dx = (target.X - X) << PositionFractionalBitCount;
            long dy = (target.Y - Y) << PositionFractionalBitCount;

            long dabs = MathUtil.Abs(dx, dy);
            if (dabs == 0)
            {
                x = abs;
                y = 0;
                return;
            }
            x = (int)((dx * abs) / dabs);
            y = (int)((dy * abs) / dabs);
        }

        /// <summary>
        /// One queued drawable with its parent-relative position and draw parameter.
        /// </summary>
        protected class DrawablePositionParameter
        {
            public IDrawable<TParameter> Drawable { get; private set; }

            public DrawablePosition Position { get; private set; }

            public TParameter Parameter { get; private set; }

            public DrawablePositionParameter(IDrawable<TParameter> drawable, DrawablePosition position, TParameter parameter)
            {
                Drawable = drawable;
                Position = position;
                Parameter = parameter;
            }
        }

        /// <summary>
        /// OK means the object moved freely, COLLIDED means it stopped against terrain at the
        /// nearest free point, and BURIED means it was already inside terrain and was left at the
        /// start.
        /// </summary>
        protected enum MoveResult
        {
            OK,
            COLLIDED,
            BURIED,
        }

        protected delegate void DrawItemDelegate(IDrawable<TParameter> drawable, DrawablePosition position, TParameter parameter);

        protected delegate MoveResult MoveFixedPointDelegate(int fpDX, int fpDY);
    }
}
