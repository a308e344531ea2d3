// Stand-in for Unity's script runtime helpers (not their code): the calls that the scripts make.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>The + of two values, at least one a string: they are joined as text.</summary>
        public static string op_Addition(string lhs, object rhs) => lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture);
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The number in the text (invariant culture), or NaN for text that is no number.</summary>
        public static float parseFloat(string value) =>
            float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN;
    }
}
