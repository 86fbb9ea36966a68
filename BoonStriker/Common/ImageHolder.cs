/*
 * Holds every sprite the game draws as public fields marked with DxImageField, and the
 * constructor's single DxImageFieldLoader.Load call over data/image fills them all at once. Single
 * images are DxImage fields, while IList<DxImage> fields carry CountX, CountY, SizeX and SizeY
 * settings, and other code indexes into those lists, as HomingMissile does with splash_bullet.
 * Scene objects read these fields through SceneContext.Image every frame, so an ImageHolder has to
 * exist before any of them draws.
 */
using System.Collections.Generic;
using Symedor.GameEngine.DxLib.Graphics;

namespace BoonStriker.Common
{
    /// <summary>
    /// Every marked field is filled from data/image when constructed.
    /// </summary>
    public class ImageHolder
    {
        /// <summary>
        /// These three are loaded with default attribute settings, and the face groups below are
        /// too; every other field from menu_cursor onward sets UseTransparentKey.
        /// </summary>
        [DxImageField]
        public DxImage start;
        [DxImageField]
        public DxImage clear;
        [DxImageField]
        public DxImage game_over;
        /// <summary>
        /// A list field with 2 by 2 counts and 24-pixel sizes; any index used on it must stay
        /// within the entries the loader produces from these settings.
        /// </summary>
        [DxImageField(UseTransparentKey = true, CountX = 2, CountY = 2, SizeX = 24, SizeY = 24)]
        public IList<DxImage> menu_cursor;
        [DxImageField(UseTransparentKey = true)]
        public DxImage dead_ribbon;
        [DxImageField(UseTransparentKey = true)]
        public DxImage heart;

        /// <summary>
        /// Eight faces, one per enemy kind, each paired with a _gray field in the next group, so
        /// adding an enemy kind means adding to both groups.
        /// </summary>
        [DxImageField]
        public DxImage charge_enemy_face;
        [DxImageField]
        public DxImage slash_enemy_face;
        [DxImageField]
        public DxImage splash_enemy_face;
        [DxImageField]
        public DxImage laser_enemy_face;
        [DxImageField]
        public DxImage mist_enemy_face;
        [DxImageField]
        public DxImage crawl_enemy_face;
        [DxImageField]
        public DxImage weight_throwing_enemy_face;
        [DxImageField]
        public DxImage tornado_enemy_face;

        [DxImageField]
        public DxImage charge_enemy_face_gray;
        [DxImageField]
        public DxImage slash_enemy_face_gray;
        [DxImageField]
        public DxImage splash_enemy_face_gray;
        [DxImageField]
        public DxImage laser_enemy_face_gray;
        [DxImageField]
        public DxImage mist_enemy_face_gray;
        [DxImageField]
        public DxImage crawl_enemy_face_gray;
        [DxImageField]
        public DxImage weight_throwing_enemy_face_gray;
        [DxImageField]
        public DxImage tornado_enemy_face_gray;
        
        /// <summary>
        /// PlayerLifeGauge draws player_life_frame every frame, with its filled rectangle on the
        /// same text layer.
        /// </summary>
        [DxImageField(UseTransparentKey = true)]
        public DxImage player_life_frame;
        [DxImageField(UseTransparentKey = true)]
        public DxImage boss_life_frame;
        /// <summary>
        /// Centered is set here and on every sprite field below, except background and
        /// vertical_shutter.
        /// </summary>
        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage barrier;

        [DxImageField(UseTransparentKey = true, CountX = 4, CountY = 4, SizeX = 32, SizeY = 32, Centered = true)]
        public IList<DxImage> player;
        [DxImageField(UseTransparentKey = true, CountX = 2, CountY = 1, SizeX = 48, SizeY = 24, Centered = true)]
        public IList<DxImage> charge_enemy;
        [DxImageField(UseTransparentKey = true, CountX = 8, CountY = 1, SizeX = 32, SizeY = 32, Centered = true)]
        public IList<DxImage> slash_enemy;
        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage splash_enemy;
        [DxImageField(UseTransparentKey = true, CountX = 2, CountY = 1, SizeX = 48, SizeY = 48, Centered = true)]
        public IList<DxImage> laser_enemy;
        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage mist_enemy;
        [DxImageField(UseTransparentKey = true, CountX = 10, CountY = 1, SizeX = 48, SizeY = 48, Centered = true)]
        public IList<DxImage> crawl_enemy;
        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage crawl_enemy_bearer;
        [DxImageField(UseTransparentKey = true, CountX = 5, CountY = 1, SizeX = 64, SizeY = 112, Centered = true)]
        public IList<DxImage> weight_throwing_enemy;
        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage tornado_enemy_head;
        [DxImageField(UseTransparentKey = true, CountX = 6, CountY = 10, SizeX = 40, SizeY = 6, Centered = true)]
        public IList<DxImage> tornado_enemy_body;

        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage bullet;
        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage slash_bullet;
        /// <summary>
        /// Declared as two 24-pixel cells; HomingMissile switches between index 0 and 1 every four
        /// frames, so this list must yield at least two entries.
        /// </summary>
        [DxImageField(UseTransparentKey = true, CountX = 2, CountY = 1, SizeX = 24, SizeY = 24, Centered = true)]
        public IList<DxImage> splash_bullet;
        [DxImageField(UseTransparentKey = true, Centered = true)]
        public DxImage weight;
        [DxImageField(UseTransparentKey = true, CountX = 4, CountY = 2, SizeX = 72, SizeY = 72, Centered = true)]
        public IList<DxImage> mist;
        [DxImageField(UseTransparentKey = true, CountX = 8, CountY = 1, SizeX = 48, SizeY = 48, Centered = true)]
        public IList<DxImage> explosion;

        [DxImageField(UseTransparentKey = true, CountX = 16, CountY = 16, SizeX = 16, SizeY = 16)]
        public IList<DxImage> background;
        [DxImageField(UseTransparentKey = true)]
        public DxImage vertical_shutter;

        public ImageHolder()
        {
            // Loading runs inside the constructor, so creating an ImageHolder reads the whole
            // data/image set in one go.
            new DxImageFieldLoader().Load("data/image", this);
        }
    }
}
