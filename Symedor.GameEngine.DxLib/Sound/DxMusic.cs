/*
 * A sound that plays through the library's music calls instead of its sound calls. Pan always
 * reads 0 and setting it has no effect.
 */
namespace Symedor.GameEngine.DxLib.Sound
{
    public class DxMusic : DxSound
    {
        public override bool Playing
        {
            get
            {
                return DxLibDLL.DX.CheckMusicMem(Handle) != 0;
            }
        }

        public override int Volume
        {
            set
            {
                DxLibDLL.DX.SetVolumeMusicMem(value, Handle);
            }
        }

        public override int Pan
        {
            get
            {
                return 0;
            }
            set
            {
                // do nothing
            }
        }

        public DxMusic(int handle) : base(handle)
        {
        }

        public override void Play()
        {
            DxLibDLL.DX.PlayMusicMem(Handle, Looped ? DxLibDLL.DX.DX_PLAYTYPE_LOOP : DxLibDLL.DX.DX_PLAYTYPE_BACK);
        }

        public override void Resume()
        {
            // Makes the same call as Play; no playback position is kept here.
            DxLibDLL.DX.PlayMusicMem(Handle, Looped ? DxLibDLL.DX.DX_PLAYTYPE_LOOP : DxLibDLL.DX.DX_PLAYTYPE_BACK);
        }

        public override void Stop()
        {
            DxLibDLL.DX.StopMusicMem(Handle);
        }

        /// <summary>
        /// Hides DxSound.Load, so the static type named at the call decides which loader runs.
        /// </summary>
        public static new DxMusic Load(string path)
        {
            return new DxMusic(DxLibDLL.DX.LoadMusicMem(path));
        }
    }
}
