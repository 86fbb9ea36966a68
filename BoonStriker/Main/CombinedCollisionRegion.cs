/*
 * Region that treats a collection of scene objects as one shape. Its bounds are unlimited, and
 * another region collides with it when that region collides with any member's collision region.
 * The collection is held by reference, so later additions and removals are seen.
 */
using System.Collections.Generic;
using Symedor.GameEngine.Region;

namespace BoonStriker.Main
{
    public class CombinedCollisionRegion : RegionBase
    {
        public ICollection<MainSceneObjectBase> SceneObjects { get; private set; }

        public CombinedCollisionRegion(ICollection<MainSceneObjectBase> sceneObjects)
        {
            SceneObjects = sceneObjects;
        }

        public override int MinX
        {
            get { return int.MinValue; }
        }

        public override int MaxX
        {
            get { return int.MaxValue; }
        }

        public override int MinY
        {
            get { return int.MinValue; }
        }

        public override int MaxY
        {
            get { return int.MaxValue; }
        }

        public override bool? CollidesIfKnownType(IRegion other)
        {
            // With a null collection, nothing collides.
            if (SceneObjects == null) return false;
            foreach (var tmpSceneObject in SceneObjects)
            {
                if (other.Collides(tmpSceneObject.CollisionRegion)) return true;
            }
            return false;
        }
    }
}
