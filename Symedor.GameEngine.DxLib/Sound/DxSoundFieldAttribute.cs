/*
 * Field options for DxSoundFieldLoader: Music selects DxMusic, Looped sets looping.
 */
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.DxLib.Sound
{
    public class DxSoundFieldAttribute : FieldAttribute
    {
        public bool Music { get; set; }

        public bool Looped { get; set; }
    }
}
