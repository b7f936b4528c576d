// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
using System;
using System.Globalization;

namespace LazyIO
{
    /// <summary>
    /// A number field; text is parsed and shown in the invariant culture.
    /// </summary>
    public abstract class Number<T> : MetaItemBase
    {
        public T Value { get; private set; }

        public void Update(T value)
        {
            Value = value;
        }

        /// <summary>
        /// Returns false, and keeps the value, when the text is not a number of this type.
        /// </summary>
        public bool Update(string text)
        {
            try
            {
                Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        public string GetStringType()
        {
            return GetType().Name;
        }

        public override string ToString()
        {
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }
}
