/*
 * Declares a two-level quality option, a tonemapping mode choice, and a serializable record of a
 * field's name, type name and blend flag.
 */
using UnityEngine;

namespace AmplifyColor
{
    public enum Quality
    {
        Mobile,
        Standard
    }

    public enum Tonemapping
    {
        Disabled,
        Photographic,
        FilmicHable,
        FilmicACES,
    }

    [System.Serializable]
    public class VolumeEffectFieldFlags
    {
        public string fieldName;
        public string fieldType;
        public bool blendFlag;
    }
}
