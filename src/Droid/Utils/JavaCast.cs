namespace FenneMex.Droid.Utils
{
    /// <summary>
    /// Reads the value of a boxed Java leaf (String, Long, Double, Boolean) as its .NET value.
    /// </summary>
    public static class JavaCast
    {
        public static string ToString(Java.Lang.Object value)
        {
            return value.ToString();
        }

        public static long ToLong(Java.Lang.Object value)
        {
            return ((Java.Lang.Long)value).LongValue();
        }

        public static double ToDouble(Java.Lang.Object value)
        {
            return ((Java.Lang.Double)value).DoubleValue();
        }

        public static bool ToBool(Java.Lang.Object value)
        {
            return ((Java.Lang.Boolean)value).BooleanValue();
        }
    }
}
