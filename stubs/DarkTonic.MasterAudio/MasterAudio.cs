// Stand-in for Dark Tonic's MasterAudio: plays nothing, records the name of each sound group played.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public const string NoGroupName = "[None]";

        public static readonly List<string> PlayedSounds = new List<string>();

        static MasterAudio() => StandInEngine.Resetting += PlayedSounds.Clear;

        public static void PlaySound(string sType)
        {
            if (!string.IsNullOrEmpty(sType) && sType != NoGroupName) PlayedSounds.Add(sType);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SoundGroupAttribute : Attribute { }
}
