/*
 * Provides named value converters for strings, numbers, dates and enums, which Env exposes as one
 * lazily created instance. Every method has the same shape, taking a data value and an optional
 * parameter and returning an object, so all of them can be called the same way. Most converters
 * pass a value of an unhandled type through unchanged, while the comparison converters return
 * false for it. The number converters work on int; the parameter may be an int or a numeric
 * string, and a string that will not convert raises InvalidDataException.
 */
using System.Globalization;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.SharedLibrary.Utils;

namespace JaltaNor.FlexRenderer.Services.DataConverters;

public class DataConverterHost
{
    /// <summary>
    /// A non-string value goes through ToString first; ToLower and ToUpper use the current culture,
    /// and null stays null.
    /// </summary>
    public object? StringToLowerString(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is string str)
        {
            return str.ToLower();
        }

        return data.ToString()!.ToLower();
    }

    public object? StringToUpperString(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is string str)
        {
            return str.ToUpper();
        }

        return data.ToString()!.ToUpper();
    }

    /// <summary>
    /// Both sides are compared as their ToString text, ignoring case under the invariant culture,
    /// so the int 5 and the string "5" are equal; null on either side gives false.
    /// </summary>
    public object? StringEquals(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return false;
        var val = data.ToString();
        var param = converterParameter.ToString();
        return val?.Equals(param, StringComparison.InvariantCultureIgnoreCase) ?? false;
    }

    /// <summary>
    /// The parameter is a maximum length, given as an int or as text that parses as one; a missing
    /// or unparsable parameter returns the data unchanged, and the cut itself is done by
    /// TruncateLongStringAtWord.
    /// </summary>
    public object? TruncateString(object? data, object? converterParameter)
    {
        if(data is null || converterParameter is null) return data;
        if(!int.TryParse(converterParameter.ToString(), out var maxLength)) return data;

        var val = data.ToString();
        return val!.TruncateLongStringAtWord(maxLength);
    }

    /// <summary>
    /// Negates StringEquals, so a null data or parameter gives true.
    /// </summary>
    public object? StringNotEquals(object? data, object? converterParameter)
    {
        return !(bool)StringEquals(data, converterParameter)!;
    }

    /// <summary>
    /// Null, blank or whitespace-only strings and empty List&lt;T&gt; instances give false; any
    /// other value, including the number 0, gives true.
    /// </summary>
    public object? EmptyObjectToFalse(object? data, object? converterParameter)
    {
        if(data == null) return false;
        if(data is string str)
        {
            if(string.IsNullOrWhiteSpace(str)) return false;
        }

        // Only a constructed List<T> is checked, by reading its Count through reflection; arrays
        // and other collection types always count as non-empty.
        if(data.GetType().IsGenericType && data.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var count = (int)data.GetType().GetProperty("Count")!.GetValue(data)!;
            if(count == 0) return false;
            return true;
        }
        return true;
    }

    /// <summary>
    /// Negation of EmptyObjectToFalse, so null, blank strings and empty lists give true.
    /// </summary>
    public object? EmptyObjectToTrue(object? data, object? converterParameter)
    {
        var input = (bool)EmptyObjectToFalse(data, converterParameter)!;
        return !input;
    }

    /// <summary>
    /// Null gives true, a bool is negated, and any other value gives false.
    /// </summary>
    public object? BoolReverse(object? data, object? converterParameter)
    {
        if(data == null) return true;
        if(data is bool b)
        {
            return !b;
        }

        return false;
    }

    /// <summary>
    /// Only an int 0 becomes null; a long or double zero passes through unchanged.
    /// </summary>
    public object? NumberZeroToEmpty(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is int i)
        {
            if(i == 0) return null;
        }

        return data;
    }

    /// <summary>
    /// Data must be an int, so the string "3" gives false even with parameter 3; a parameter of "3"
    /// or 3 with data 3 gives true, and a parameter of any type other than int or string gives
    /// false.
    /// </summary>
    public object? NumberEquals(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return false;
        if(data is int i)
        {
            int p = 0;
            try
            {
                if(converterParameter is int pi) p = pi;
                else if(converterParameter is string ps) p = Convert.ToInt32(ps);
                else return false;
            } catch
            {
                throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
            }

            if(i == p) return true;
        }

        return false;
    }

    /// <summary>
    /// Negates NumberEquals, so non-int or null data gives true.
    /// </summary>
    public object? NumberNotEquals(object? data, object? converterParameter)
    {
        return !(bool)NumberEquals(data, converterParameter)!;
    }

    /// <summary>
    /// Same data and parameter handling as NumberEquals; true only when the int data is strictly
    /// greater, e.g. 5 with "3".
    /// </summary>
    public object? NumberGreater(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return false;
        if(data is int i)
        {
            int p = 0;
            try
            {
                if(converterParameter is int pi) p = pi;
                else if(converterParameter is string ps) p = Convert.ToInt32(ps);
                else return false;
            } catch
            {
                throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
            }

            return i > p;
        }

        return false;
    }

    /// <summary>
    /// Same handling as NumberGreater; true only when the int data is strictly smaller.
    /// </summary>
    public object? NumberLess(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return false;
        if(data is int i)
        {
            int p = 0;
            try
            {
                if(converterParameter is int pi) p = pi;
                else if(converterParameter is string ps) p = Convert.ToInt32(ps);
                else return false;
            } catch
            {
                throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
            }

            return i < p;
        }

        return false;
    }

    /// <summary>
    /// Data may be an int or text that int.TryParse accepts, e.g. "7" with parameter 3 gives 10; a
    /// null data or parameter, or a parameter that is neither int nor string, returns the data
    /// unchanged, while unparsable data throws InvalidDataException.
    /// </summary>
    public object? NumberAdd(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        int param = 0;
        try
        {
            if(converterParameter is int pi) param = pi;
            else if(converterParameter is string ps) param = Convert.ToInt32(ps);
            else return data;
        } catch
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        return val + param;
    }

    /// <summary>
    /// Same input handling as NumberAdd, e.g. "7" with 3 gives 4.
    /// </summary>
    public object? NumberSubtract(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        int param = 0;
        try
        {
            if(converterParameter is int pi) param = pi;
            else if(converterParameter is string ps) param = Convert.ToInt32(ps);
            else return data;
        } catch
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        return val - param;
    }

    /// <summary>
    /// Same input handling as NumberAdd, e.g. "7" with 3 gives 21.
    /// </summary>
    public object? NumberMultiply(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        int param = 0;
        try
        {
            if(converterParameter is int pi) param = pi;
            else if(converterParameter is string ps) param = Convert.ToInt32(ps);
            else return data;
        } catch
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        return val * param;
    }

    /// <summary>
    /// Divides as float and rounds with Math.Round, which rounds halves to even: 5 / 2 = 2.5 gives
    /// 2 and 7 / 2 = 3.5 gives 4; a parameter of 0 yields infinity, which Convert.ToInt32 rejects
    /// with OverflowException.
    /// </summary>
    public object? NumberDivide(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        int param = 0;
        try
        {
            if(converterParameter is int pi) param = pi;
            else if(converterParameter is string ps) param = Convert.ToInt32(ps);
            else return data;
        } catch
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        return Convert.ToInt32(Math.Round(val / (float)param));
    }

    /// <summary>
    /// Only an int is made absolute; other numeric types pass through unchanged.
    /// </summary>
    public object? NumberAbs(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is int i)
        {
            return Math.Abs(i);
        }

        return data;
    }

    /// <summary>
    /// The day has no leading zero, e.g. "5" for the fifth, and is returned as a string.
    /// </summary>
    public object? DateToDayOfMonth(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is DateTime d)
        {
            return d.Day.ToString();
        }

        return data;
    }

    /// <summary>
    /// The date converters use the en-US culture whatever the current culture is; "MM" gives a
    /// two-digit month, e.g. "03" for March.
    /// </summary>
    public object? DateToMonth(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is DateTime d)
        {
            return d.ToString("MM", CultureInfo.CreateSpecificCulture("en-US"));
        }

        return data;
    }

    /// <summary>
    /// "MMMM" gives the full English month name, e.g. "March".
    /// </summary>
    public object? DateToMonthInWords(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is DateTime d)
        {
            return d.ToString("MMMM", CultureInfo.CreateSpecificCulture("en-US"));
        }

        return data;
    }

    /// <summary>
    /// "yyyy" gives the four-digit year as a string.
    /// </summary>
    public object? DateToYear(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is DateTime d)
        {
            return d.ToString("yyyy", CultureInfo.CreateSpecificCulture("en-US"));
        }

        return data;
    }

    /// <summary>
    /// A 24-hour clock with no leading zero on the hour, e.g. "9:05" or "21:05".
    /// </summary>
    public object? DateToTime(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is DateTime d)
        {
            return d.ToString("H:mm", CultureInfo.CreateSpecificCulture("en-US"));
        }

        return data;
    }

    /// <summary>
    /// Computes C * 1.8 + 32 and rounds, e.g. 21 gives 69.8, which becomes 70; only int input is
    /// converted.
    /// </summary>
    public object? TemperatureCelciusToFahrenheit(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is int i)
        {
            return Convert.ToInt32(Math.Round((i * 1.8) + 32));
        }

        return data;
    }

    /// <summary>
    /// Formats with n0 in the current culture and then swaps that culture's group separator for the
    /// parameter text, so 1234567 with "." gives "1.234.567" where the culture groups with commas;
    /// without a parameter the int is returned as is.
    /// </summary>
    public object? NumberGroupWithSeparator(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(data is int i && converterParameter != null)
        {
            return string.Format("{0:n0}", i).Replace(NumberFormatInfo.CurrentInfo.NumberGroupSeparator, converterParameter.ToString()!);
        }

        return data;
    }

    /// <summary>
    /// Compares the text of the enum value with the parameter text, both lower-cased, so a member
    /// Sunny matches "sunny" and "SUNNY".
    /// </summary>
    public object? EnumEquals(object? data, object? converterParameter)
    {
        if(data == null) return false;
        if(data is Enum enumVal)
        {
            if(converterParameter != null)
            {
                return enumVal.ToString().ToLower().Equals(converterParameter.ToString()!.ToLower());
            }
        }

        return false;
    }

    /// <summary>
    /// Appends the parameter text to the data, e.g. 5 with "px" gives "5px".
    /// </summary>
    public object? StringAdd(object? data, object? converterParameter)
    {
        if(data == null) return null;
        if(converterParameter != null)
        {
            return data + converterParameter.ToString();
        }

        return data;
    }

    /// <summary>
    /// Replaces each "SUB" in the data text with the parameter text, e.g. "SUB km" with "12" gives
    /// "12 km".
    /// </summary>
    public object? StringFormat(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return null;
        var str = data.ToString();
        var format = converterParameter.ToString();
        return str!.Replace("SUB", format);
    }

    /// <summary>
    /// Here the parameter is the template and the data fills it, e.g. "12" with "SUB km" gives "12
    /// km".
    /// </summary>
    public object? StringFormatReverse(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return null;
        var str = data.ToString();
        var format = converterParameter.ToString();
        return format!.Replace("SUB", str);
    }

    /// <summary>
    /// Computes data * (100 / parameter) and rounds, e.g. 50 with 200 gives 25; input handling is
    /// as in NumberAdd, and a parameter of 0 yields infinity, which Convert.ToInt32 rejects with
    /// OverflowException.
    /// </summary>
    public object? PercentOf(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        int param = 0;
        try
        {
            if(converterParameter is int pi) param = pi;
            else if(converterParameter is string ps) param = Convert.ToInt32(ps);
            else return data;
        } catch
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        return Convert.ToInt32(Math.Round(val * (100f / param)));
    }

    /// <summary>
    /// Gives the parameter as a percentage of the data, e.g. data 200 with parameter 50 gives 25;
    /// input handling is as in NumberAdd.
    /// </summary>
    public object? PercentTo(object? data, object? converterParameter)
    {
        if(data == null || converterParameter == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        int param = 0;
        try
        {
            if(converterParameter is int pi) param = pi;
            else if(converterParameter is string ps) param = Convert.ToInt32(ps);
            else return data;
        } catch
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        // Zero data has no percentage; it gives 0 instead of an infinite divisor.
        if(val == 0) return 0;
        return Convert.ToInt32(Math.Round(param * (100f / val)));
    }

    /// <summary>
    /// Null is returned as null, not false; numeric text such as "4" is parsed, and other text
    /// throws InvalidDataException.
    /// </summary>
    public object? NumberIsEven(object? data, object? converterParameter)
    {
        if(data == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        return val % 2 == 0;
    }

    public object? NumberIsOdd(object? data, object? converterParameter)
    {
        if(data == null) return data;
        int val;
        if(data is int i)
        {
            val = i;
        } else if(int.TryParse(data.ToString(), out var n))
        {
            val = n;
        } else
        {
            throw new InvalidDataException($"$Cannot convert '{converterParameter}' to number");
        }

        // The test uses != 0 rather than == 1 because C# remainders keep the sign: -3 % 2 is -1,
        // so -3 still counts as odd.
        return val % 2 != 0;
    }

    /// <summary>
    /// A positive int gets a leading "+"; zero gives "0", and a negative int keeps its own minus
    /// sign.
    /// </summary>
    public object? NumberToSignedString(object? data, object? converterParameter)
    {
        if(data == null) return data;
        if(data is int i)
        {
            if(i > 0) return $"+{i}";
            return i.ToString();
        }

        return data;
    }

    /// <summary>
    /// Null is returned as null; a non-int such as the string "0" gives false here and in
    /// NumberIsNotZero.
    /// </summary>
    public object? NumberIsZero(object? data, object? converterParameter)
    {
        if(data == null) return data;
        if(data is int i)
        {
            return i == 0;
        }

        return false;
    }

    public object? NumberIsNotZero(object? data, object? converterParameter)
    {
        if(data == null) return data;
        if(data is int i)
        {
            return i != 0;
        }

        return false;
    }
}
