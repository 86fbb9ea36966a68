/*
 * Wraps a DX Library sound handle, mapping play, stop, volume and pan to the library's sound
 * calls; Looped chooses looping or one-shot background play when playback starts.
 */
using Symedor.GameEngine.Sound;

namespace Symedor.GameEngine.DxLib.Sound
{
    public class DxSound : ISound
    {
        public int Handle { get; private set; }

        /// <summary>
        /// Read only when Play or Resume starts playback; changing it during play has effect only
        /// from the next call.
        /// </summary>
        public bool Looped { get; set; }

        public virtual bool Playing
        {
            get
            {
                return DxLibDLL.DX.CheckSoundMem(Handle) != 0;
            }
        }

        public virtual int Volume
        {
            get
            {
                return DxLibDLL.DX.GetVolumeSoundMem(Handle);
            }
            set
            {
                DxLibDLL.DX.SetVolumeSoundMem(value, Handle);
            }
        }

        public virtual int Pan
        {
            get
            {
                return DxLibDLL.DX.GetPanSoundMem(Handle);
            }
            set
            {
                DxLibDLL.DX.SetPanSoundMem(value, Handle);
            }
        }

        public DxSound(int handle)
        {
            Handle = handle;
        }

        public virtual void Play()
        {
            // BACK returns at once while the sound plays; TRUE as the last argument starts from
            // the beginning, where Resume passes FALSE to continue from the stopped point.
            DxLibDLL.DX.PlaySoundMem(Handle, Looped ? DxLibDLL.DX.DX_PLAYTYPE_LOOP : DxLibDLL.DX.DX_PLAYTYPE_BACK, DxLibDLL.DX.TRUE);
        }

        public virtual void Resume()
        {
            DxLibDLL.DX.PlaySoundMem(Handle, Looped ? DxLibDLL.DX.DX_PLAYTYPE_LOOP : DxLibDLL.DX.DX_PLAYTYPE_BACK, DxLibDLL.DX.FALSE);
        }

        public virtual void Stop()
        {
            DxLibDLL.DX.StopSoundMem(Handle);
        }

        public static DxSound Load(string path)
        {
            return new DxSound(DxLibDLL.DX.LoadSoundMem(path));
        }
    }
}
