// Stand-in for Unity's script runtime helper (not its code): the call that the scripts make.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The number in the text (invariant culture), or NaN for text that is no number.</summary>
        public static float parseFloat(string value) =>
            float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN;
    }
}
