using System;

namespace FenmeZo.Utilities
{
    /// <summary>
    /// Plays the built-in sounds by the names of their BinaryResources, e.g. "click".
    /// </summary>
    public static class NoiseMaker
    {
        public static void MakeNoise(string name)
        {
            MP3Control.SetSource(Enum.Parse(typeof(Resources.BinaryResources), name, false));
            MP3Control.Play();
        }
    }
}
