/*
 * Loads sounds for fields whose files have the listed audio extensions; an optional attribute
 * picks music or sound loading and sets looping.
 */
using System.Collections.Generic;
using System;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.DxLib.Sound
{
    public class DxSoundFieldLoader : FieldLoaderBase<DxSound, DxSoundFieldAttribute>
    {
        public DxSoundFieldLoader()
        {
            Extensions.Add(".wav");
            Extensions.Add(".mp3");
            Extensions.Add(".ogg");
            Extensions.Add(".mid");
        }

        protected override DxSound LoadFromFile(string path, IList<DxSoundFieldAttribute> attributes)
        {
            DxSoundFieldAttribute attribute = null;
            switch (attributes.Count)
            {
                case 0:
                    // No attribute means an ordinary sound that does not loop.
                    attribute = new DxSoundFieldAttribute();
                    break;
                case 1:
                    attribute = attributes[0];
                    break;
                default:
                    // More than one attribute throws.
                    throw new ArgumentException("Count of attributes != 1");
            }

            // Music loads as DxMusic but is returned as DxSound; its overrides still send calls to
            // the music functions.
            DxSound sound = attribute.Music ? DxMusic.Load(path) : DxSound.Load(path);
            sound.Looped = attribute.Looped;
            return sound;
        }

        /// <summary>
        /// A sound file holds one sound, so the list has that one.
        /// </summary>
        protected override IList<DxSound> LoadListFromFile(string path, IList<DxSoundFieldAttribute> attributes)
        {
            return new List<DxSound> { LoadFromFile(path, attributes) };
        }
    }
}
