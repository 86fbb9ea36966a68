/*
 * Player character. Each step, it moves by the externally set DX and DY, faces the direction of
 * the last nonzero horizontal move, and draws a walk-cycle frame plus a blinking barrier while
 * invincible. At zero life, it drops its damage shape and plays the large explosion.
 */
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;
using Math = System.Math;

namespace BoonStriker.Main
{
    public class Player : MainSceneObjectBase
    {
        private enum Direction
        {
            Right = 0,
            Left = 1
        }

        /// <summary>
        /// A 16-step cycle holds frame offsets 0, 1, 0 and 2 for four steps each; adding
        /// direction*4 gives image indexes 0 to 2 facing right and 4 to 6 facing left.
        /// </summary>
        private static readonly int[] WALK_INDEXES = new int[] { 0, 0, 0, 0, 1, 1, 1, 1, 0, 0, 0, 0, 2, 2, 2, 2 };

        public int DX { get; set; }
        public int DY { get; set; }

        /// <summary>
        /// Barrier state is the damage region's invincibility flag itself, not a separate field.
        /// </summary>
        public bool Barriered
        {
            get { return DamageRegion.Invincible; }
            set { DamageRegion.Invincible = value; }
        }

        public Player(MainScene scene) : base(scene, 32)
        {
            var tmpRegion = new RectangleRegion(-8, -8, 16, 24) {Parent = this};

            CollisionRegion = tmpRegion;
            DamageRegion = new RegionEx<TargetTypes>(tmpRegion, TargetTypes.Player, 100);
        }

        protected override IEnumerator<object> GetEnumerator()
        {
            var direction = Direction.Right;
            for(var i = 0;;i = (i+1) % WALK_INDEXES.Length)
            {
                if (Life == 0) break;
                if (DX < 0) direction = Direction.Left;
                else if (DX > 0) direction = Direction.Right;

                Move(DX, DY);

                AddDrawable(SceneContext.Image.player[(int)direction*4 + WALK_INDEXES[i]], SceneBase.ZOrder.CHARACTER, null);
                // i/2%2 is 0 for two steps and then 1 for two, so the barrier shows on alternate
                // pairs of steps.
                if (Barriered && i/2%2 == 0)
                    AddDrawable(SceneContext.Image.barrier, SceneBase.ZOrder.CHARACTER + 1, null);
                yield return null;
            }
            // Removes the damage shape before the explosion plays.
            DamageRegion.Region = null;
            var tmpEnumerator = GetExplodeDeathEnumerator();
            while (tmpEnumerator.MoveNext())
            {
                yield return null;
            }
        }
    }
}
