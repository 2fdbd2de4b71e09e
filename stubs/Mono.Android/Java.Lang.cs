// Stand-in for Mono.Android's Java.Lang bindings (java.lang.Object, boxed values, exceptions, Iterable)
// as the Firebase stand-ins hand them to the app.
namespace Java.Lang
{
    public class Object
    {
        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public static implicit operator Object(bool value) => new Boolean(value);

        public static implicit operator Object(int value) => new Integer(value);

        public static implicit operator Object(long value) => new Long(value);

        public static implicit operator Object(double value) => new Double(value);
    }

    public sealed class String : Object
    {
        readonly string _value;

        public String() : this(string.Empty)
        {
        }

        public String(string value)
        {
            _value = value;
        }

        public override string ToString() => _value;
    }

    public sealed class Boolean : Object
    {
        readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;

        public override string ToString() => _value ? "true" : "false";
    }

    public abstract class Number : Object
    {
        public abstract long LongValue();

        public abstract double DoubleValue();
    }

    public sealed class Integer : Number
    {
        readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public override long LongValue() => _value;

        public override double DoubleValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Long : Number
    {
        readonly long _value;

        public Long(long value)
        {
            _value = value;
        }

        public override long LongValue() => _value;

        public override double DoubleValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Double : Number
    {
        readonly double _value;

        public Double(double value)
        {
            _value = value;
        }

        public override long LongValue() => (long)_value;

        public override double DoubleValue() => _value;

        public override string ToString() => _value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    /// <summary>java.lang.Iterable: walked with Iterator() as in Java, or with foreach.</summary>
    public interface IIterable : System.Collections.IEnumerable
    {
        Java.Util.IIterator Iterator();
    }
}

namespace Java.Util
{
    public interface IIterator
    {
        bool HasNext { get; }

        Java.Lang.Object Next();
    }

    /// <summary>java.util.HashMap: a map value written to or read from the database.</summary>
    public class HashMap : Java.Lang.Object
    {
        internal readonly System.Collections.Generic.Dictionary<string, Java.Lang.Object> Entries =
            new System.Collections.Generic.Dictionary<string, Java.Lang.Object>();

        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
        {
            Entries.TryGetValue(key.ToString(), out var previous);
            Entries[key.ToString()] = value;
            return previous;
        }
    }
}
