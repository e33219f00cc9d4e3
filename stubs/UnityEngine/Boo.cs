// Stand-in for the Boo runtime (Boo.Lang.Runtime) that Unity's converted scripts call: unboxing only.
// Declaring Boo.Lang.Runtime also makes the namespace Boo.Lang that the scripts import exist.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static float UnboxSingle(object value) =>
            value is float f ? f : Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }
}
