/*
 * Turns layout values, either plain strings or System.Text.Json elements, into runtime text,
 * numbers, booleans, colors and collections by substituting '{…}' data expressions and '[…]'
 * localization keys. Init first registers the data objects for a render under fixed names. After
 * that, the string resolvers look expressions up in those objects, in the block's current item, or
 * in the current layer's variables, optionally passing the result through a named converter. The
 * typed resolvers build on ResolveString and ResolveObject. Byte arrays met during resolution are
 * kept as local images that GetImageRaw returns later, and reflection helpers read and write
 * dotted property paths.
 */
using System.Collections;
using System.Collections.Immutable;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using JaltaNor.FlexRenderer.Models;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models.RenderObjects;
using JaltaNor.FlexRenderer.Models.RenderObjects.Penalties;
using JaltaNor.FlexRenderer.Models.RenderObjects.Statistcs;
using JaltaNor.DAL;
using SixLabors.Fonts;
using SixLabors.ImageSharp;

namespace JaltaNor.FlexRenderer.Services
{
    /// <summary>
    /// All state is static: the named data objects and the local images live until the next Init,
    /// so every resolve call made between two Init calls sees the same registry.
    /// </summary>
    internal static class DataResolver
    {
        /// <summary>
        /// Registry of data objects keyed by the fixed names Init assigns. ResolveUsingDataObjects
        /// looks up the part of an expression before its first dot here, e.g. 'Session' in
        /// {Session.Name}.
        /// </summary>
        private static Dictionary<string, object> _objects = new Dictionary<string, object>();

        #region Local images

        // collection of locally generated images as raw bytes, keyed by a generated name
        private static Dictionary<string, byte[]> _localImages = new Dictionary<string, byte[]>();

        #endregion

        #region Regex stuff

        // localization {[][test]}
        private static string patternLocalization = @"\\?\[.*?\]";
        /// <summary>
        /// Lazy match from an optional backslash and '[' to the nearest ']', so 'A [x] B [y]' gives
        /// two matches, '[x]' and '[y]'. Singleline lets a key span line breaks.
        /// </summary>
        private static Regex regexLocalization = new Regex(
            patternLocalization,
            RegexOptions.Compiled | RegexOptions.Singleline |
            RegexOptions.CultureInvariant);

        // regex and pattern for expressions
        private static string patternExpression = @"\\?{.*?}";
        /// <summary>
        /// Runs from an optional comma to the end of the expression, so for 'Points,
        /// Converter=Round, Parameter=2' the match is ', Converter=Round, Parameter=2', with the
        /// Parameter part still included.
        /// </summary>
        private static string patternConverter = @",?\s*[cC]onverter=.*";
        /// <summary>
        /// The lookbehind takes everything after the first '=' of the converter match: 'Round,
        /// Parameter=2' in the example above.
        /// </summary>
        private static string patternConverterName = @"(?<==).*";
        /// <summary>
        /// Applied to that converter name, this isolates ', Parameter=2'.
        /// </summary>
        private static string patternConverterParameterPart = @",?\s*[pP]arameter=.*";
        /// <summary>
        /// Gives the text after the first '=' of the parameter part, here '2'.
        /// </summary>
        private static string patternConverterParameterName = @"(?<==).*";
        /// <summary>
        /// A lazy match from an optional backslash and '{' to the nearest '}', so each {…} in 'Lap
        /// {ItemIndex} of {Session.Laps}' is a separate match.
        /// </summary>
        private static Regex regexExpression = new Regex(
            patternExpression,
            RegexOptions.Compiled | RegexOptions.Singleline |
            RegexOptions.CultureInvariant);

        // converter of type {something, Converter=My_Converter}
        private static Regex regexConverter = new Regex(patternConverter,
            RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        // converter name of type {something, Converter=My_Converter}
        private static Regex regexConverterName = new Regex(
            patternConverterName,
            RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        // converter parameter of type {something, Converter=My_Converter, Parameter=My_Parameters}
        private static Regex regexConverterParameterPart = new Regex(
            patternConverterParameterPart,
            RegexOptions.Compiled | RegexOptions.Singleline |
            RegexOptions.CultureInvariant);

        // converter parameter name of type {something, Converter=My_Converter, Parameter=My_Parameters}
        private static Regex regexConverterParameterName = new Regex(
            patternConverterParameterName,
            RegexOptions.Compiled | RegexOptions.Singleline |
            RegexOptions.CultureInvariant);

        #endregion

        /// <summary>
        /// Registers each recognised object under a fixed name. Objects of other types match no
        /// case and are skipped, and so are null entries, because type patterns never match null.
        /// This must run before resolving any expression that names a data object, since the
        /// registry has no other source.
        /// </summary>
        public static void Init(object?[]? dataObjects)
        {
            // New dictionaries drop the data objects and byte images from any earlier Init, so
            // 'local:' names handed out before this call can no longer be fetched by GetImageRaw.
            _objects = new Dictionary<string, object>();
            _localImages = new Dictionary<string, byte[]>();
            if (dataObjects is not null)
            {
                foreach (var dataObject in dataObjects)
                {
                    switch (dataObject)
                    {
                        case RenderMetadata:
                            AddDataObject("Metadata", dataObject);
                            break;
                        case SessionRenderObject:
                            AddDataObject("Session", dataObject);
                            break;
                        case EventRenderObject:
                            AddDataObject("Event", dataObject);
                            break;
                        case SeasonRenderObject:
                            AddDataObject("Season", dataObject);
                            break;
                        case StandingsSeasonRenderObject:
                            AddDataObject("Standings", dataObject);
                            break;
                        case LineupsSeasonRenderObject:
                            AddDataObject("Lineups", dataObject);
                            break;
                        case EventsSeasonRenderObject:
                            AddDataObject("Events", dataObject);
                            break;
                        case StatisticsHost:
                            AddDataObject("Statistics", dataObject);
                            break;
                        // Both driver types share the name 'DriverInfo', and AddDataObject keeps
                        // the first entry, so when both are passed the one earlier in the array
                        // wins. The two penalties types behave the same way.
                        case DriverSessionRenderInfo:
                            AddDataObject("DriverInfo", dataObject);
                            break;
                        case DriverRenderInfo:
                            AddDataObject("DriverInfo", dataObject);
                            break;
                        case SeasonPenaltiesHostRenderObject:
                            AddDataObject("Penalties", dataObject);
                            break;
                        case PenaltiesHostRenderObject:
                            AddDataObject("Penalties", dataObject);
                            break;
                        case PenaltyItemRenderObject:
                            AddDataObject("Penalty", dataObject);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// First registration wins: a later object with the same name is ignored and does not
        /// replace the earlier one.
        /// </summary>
        private static void AddDataObject(string nameObject, object dataObject)
        {
            // Update the context
            if (!_objects.ContainsKey(nameObject))
                _objects.Add(nameObject, dataObject);
        }

        #region Localization

        /// <summary>
        /// Replaces each [key] with its value from the current layout's LocalizationVars and keeps
        /// the bare key when none exists. With Laps→Rounds, 'Lap [Laps]' becomes 'Lap Rounds';
        /// without that entry it becomes 'Lap Laps'. Null input and text without '[' return
        /// unchanged.
        /// </summary>
        public static string? ResolveLocalization(string? value)
        {
            if (value == null)
                return value;

            if (!value.Contains('[', StringComparison.InvariantCultureIgnoreCase))
                return value;

            var matchCollection = regexLocalization.Matches(value);
            if (matchCollection.Count > 0)
            {
                foreach (Match match in matchCollection)
                {
                    var matchedVal = match.Value;

                    // An escaped match such as '\[x]' is not looked up. Every '\[' in the text
                    // becomes a literal '[' at once, so any later escaped matches find nothing
                    // left to change.
                    if (matchedVal.StartsWith('\\'))
                    {
                        value = value.Replace("\\[", "[");
                    }
                    else
                    {
                        // delete first '['
                        var parameter = matchedVal.TrimStart('[');
                        parameter = parameter.TrimEnd(']');

                        // A match of '[]' or '[ ]' leaves nothing to look up and aborts the whole
                        // resolution with an exception.
                        if (string.IsNullOrWhiteSpace(parameter))
                            throw new InvalidDataException("Cannot resolve empty expression");

                        var val = ResolveUsingLocalization(parameter);
                        if (val == null)
                            // No localization found, keep the key itself
                            val = parameter;
                        // Replace swaps every occurrence of the same [key], so a repeated key is
                        // resolved once and its later matches find nothing to change.
                        value = value.Replace(matchedVal, val);
                    }
                }
            }

            return value;
        }

        #endregion

        #region Expressions

        /// <summary>
        /// Resolves each {…} in the text and substitutes its string form. Null input returns null,
        /// and text without '{' comes back unchanged. resolveObject carries the raw resolved value
        /// only when the text has exactly one match, which lets ResolveObject return numbers,
        /// colors or collections instead of their text.
        /// </summary>
        public static string? ResolveString(string? value, BlockDataContext? blockDataContext,
            out object? resolveObject)
        {
            resolveObject = null;
            if (value == null)
                return value;

            // Quick exit: text without '{' skips the regex and leaves resolveObject null.
            if (!value.Contains('{', StringComparison.InvariantCultureIgnoreCase))
                return value;

            var matchCollection = regexExpression.Matches(value);
            if (matchCollection.Count > 0)
            {
                foreach (Match match in matchCollection)
                {
                    var matchedVal = match.Value;

                    // '\{' marks a literal brace: every '\{' in the text becomes '{', and no
                    // lookup happens for this match.
                    if (matchedVal.StartsWith('\\'))
                    {
                        value = value.Replace("\\{", "{");
                    }
                    else
                    {
                        // delete first '{'
                        var parameter = matchedVal.TrimStart('{');
                        parameter = parameter.TrimEnd('}');

                        string? convertorName = null;
                        string? convertorParameter = null;
                        // Now check for possible data conversion
                        if (regexConverter.IsMatch(parameter))
                        {
                            // Worked example: for 'Points, Converter=Round, Parameter=2',
                            // convertorName first becomes 'Round, Parameter=2' and the expression
                            // is cut to 'Points'. The parameter step below then yields
                            // convertorParameter '2' and convertorName 'Round'.
                            var converterMatch = regexConverter.Match(parameter);
                            convertorName = regexConverterName.Match(converterMatch.Value).Value;

                            // Delete converter from expression
                            parameter = parameter.Replace(converterMatch.Value, "");

                            if (regexConverterParameterPart.IsMatch(convertorName))
                            {
                                var converterParameterMatch = regexConverterParameterPart.Match(convertorName);
                                convertorParameter = regexConverterParameterName.Match(converterParameterMatch.Value)
                                    .Value;

                                // Strip parameter part from name
                                convertorName = convertorName.Replace(converterParameterMatch.Value, "");
                            }
                        }

                        // This is checked after the converter is cut out, so '{, Converter=X}'
                        // fails here as an empty expression.
                        if (string.IsNullOrWhiteSpace(parameter))
                            throw new InvalidDataException("Cannot resolve empty expression");

                        object? val = null;
                        var result = string.Empty;

                        // Name dispatch: 'Item', 'ItemIndex' and 'ColumnIndex' read the block
                        // context, a dotted name goes to the data objects or the current item, and
                        // any other name is looked up among the current layer's variables.
                        if (parameter == "Item")
                        {
                            // With no block context, {Item} resolves to null, and its text is then
                            // removed from the result.
                            val = blockDataContext?.CurrentItem;
                            // Process case when value is a collection of bytes, either named collection
                            // of bytes, or array of bytes. We will resolve this to image/svg, replace source,
                            // and then process like an image or svg resource
                            val = TryConvertRawBytesToImage(val);
                        }
                        else if (parameter == "ItemIndex")
                        {
                            // A missing context gives index 0 rather than null, so {ItemIndex}
                            // always yields a number.
                            val = blockDataContext?.CurrentItemIndex ?? 0;
                        }
                        else if (parameter == "ColumnIndex")
                        {
                            val = blockDataContext?.CurrentColumnIndex ?? 0;
                        }
                        else if (parameter.Contains('.'))
                        {
                            // Always strict here: a dotted name whose head is neither 'Item' nor a
                            // registered data object throws instead of resolving to null.
                            val = ResolveUsingDataObjects(parameter, blockDataContext, true);
                        }
                        // A layer variable
                        else
                        {
                            // An unknown variable comes back as its own name, so '{Foo}' with no
                            // layer variable 'Foo' renders as 'Foo'.
                            val = ResolveUsingVars(parameter, true);
                        }

                        // Special treatment, if there is a converter
                        if (convertorName is not null)
                        {
                            // The converter sees the raw resolved value, before it becomes text,
                            // and its output replaces that value both in the text and in
                            // resolveObject.
                            val = DataConverterProvider.ConvertValue(val, convertorName, convertorParameter);
                        }

                        // A null value becomes a null replacement, which string.Replace treats as
                        // empty, so the expression text is removed.
                        result = val is not null ? val.ToString() : null;

                        // if the whole expression 'value' consists of a single resolvable
                        // rule, 'resolveObject' receives the whole val
                        if (matchCollection.Count == 1)
                            resolveObject = val;

                        // Replaces every identical occurrence at once. With 'x {A} {A}', the
                        // second match finds nothing left to replace, and because there are two
                        // matches resolveObject stays null.
                        value = value.Replace(matchedVal, result);
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Convenience form for callers that need only the text.
        /// </summary>
        public static string? ResolveString(string? value, BlockDataContext? blockDataContext)
        {
            return ResolveString(value, blockDataContext, out _);
        }

        /// <summary>
        /// Returns the raw value for text that is a single expression, e.g. '{Standings.Rows}'
        /// yields the collection object itself. With two or more matches, an escaped brace counting
        /// as one, the result is null, and isStrict turns that null into an exception.
        /// </summary>
        public static object? ResolveObject(string? value, BlockDataContext? blockDataContext,
            bool isStrict = false)
        {
            ResolveString(value, blockDataContext, out var resolveObject);
            if (isStrict && resolveObject == null)
                throw new InvalidDataException($"When resolving {value}, null was received");
            return resolveObject;
        }

        /// <summary>
        /// Layer variables may come from JSON, so JsonElement values are unwrapped to a string, an
        /// int, a bool or null, while objects and arrays come back as their raw JSON text. Values
        /// that are not JsonElements are returned as stored.
        /// </summary>
        private static object? ResolveUsingVars(string expression, bool isStrict = false)
        {
            if (!Env.CurrentLayer.Vars.ContainsKey(expression)) return expression;

            var expressionVal = Env.CurrentLayer.Vars[expression];

            if (expressionVal is JsonElement jsonElement)
            {
                switch (jsonElement.ValueKind)
                {
                    case JsonValueKind.String:
                        return jsonElement.GetString();
                    case JsonValueKind.Number:
                        // JSON numbers are read as 32-bit integers, so 12 yields the int 12.
                        return jsonElement.GetInt32();
                    case JsonValueKind.True:
                        return true;
                    case JsonValueKind.False:
                        return false;
                    case JsonValueKind.Null:
                        return null;
                    default:
                        return jsonElement.GetRawText();
                }
            }

            return expressionVal;
        }

        /// <summary>
        /// Null signals a missing key, so the caller can fall back to the key text.
        /// </summary>
        private static string? ResolveUsingLocalization(string expression)
        {
            if (Env.CurrentLayout.LocalizationVars.ContainsKey(expression))
                return Env.CurrentLayout.LocalizationVars[expression];

            return null;
        }

        /// <summary>
        /// Splits at the first dot: the head picks the source, and the rest is a property path that
        /// GetPropValue walks. So 'Session.Track.Name' reads Name of Track of the 'Session' object.
        /// </summary>
        private static object? ResolveUsingDataObjects(string expression, BlockDataContext? blockDataContext,
            bool isStrict = false)
        {
            var dotInd = expression.IndexOf('.');
            var objectName = expression.Substring(0, dotInd);
            var propName = expression.Substring(dotInd + 1);

            object? value = null;
            if (objectName == "Item")
            {
                // 'Item.Index' is answered from the context. Unlike {ItemIndex}, it needs a
                // context and throws without one.
                if (propName == "Index")
                {
                    if (blockDataContext == null)
                        throw new InvalidOperationException("BlockDataContext is null");

                    return blockDataContext.CurrentItemIndex;
                }

                // Property errors on the current item are swallowed and give null, while the same
                // errors on a named data object below are wrapped in InvalidDataException.
                if (blockDataContext is not null && blockDataContext.CurrentItem is not null)
                {
                    try
                    {
                        value = blockDataContext.CurrentItem.GetPropValue(propName);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            else
            {
                // With isStrict false, an unregistered name resolves to null; ResolveString always
                // passes true.
                if (!_objects.ContainsKey(objectName))
                {
                    if (isStrict)
                        throw new InvalidDataException(
                            $"Data object '{objectName}' while attempting resolving expression '{expression}' not found");
                    return null;
                }

                var obj = _objects[objectName];
                try
                {
                    // Only named data objects and the bare {Item} get byte arrays swapped for
                    // local image names. Values read through 'Item.X' are returned as read.
                    value = obj.GetPropValue(propName);

                    // Process case when value is a collection of bytes, either named collection
                    // of bytes, or array of bytes. We will resolve this to image/svg, replace source,
                    // and then process like an image or svg resource
                    value = TryConvertRawBytesToImage(value);
                }
                catch (Exception)
                {
                    // Any failure, including one while storing the image, is reported with the
                    // full expression text.
                    throw new InvalidDataException($"Invalid expression '{expression}'");
                }
            }

            return value;
        }

        /// <summary>
        /// A byte array is stored in _localImages under a new GUID and replaced by the string
        /// 'local:&lt;guid&gt;', so it can flow through text templates; GetImageRaw later returns
        /// the bytes for that GUID. Each call stores a new entry, even for the same array. Other
        /// values pass through unchanged.
        /// </summary>
        private static object? TryConvertRawBytesToImage(object? source)
        {
            if (source is byte[] imageBytes)
            {
                var name = Guid.NewGuid().ToString();
                _localImages[name] = imageBytes;
                source = "local:" + name;
            }

            return source;
        }

        /// <summary>
        /// Anything that already implements IEnumerable, a string included, is returned unchanged.
        /// Other values go through component-context substitution and must then be a string
        /// expression that resolves, as a single expression, to a collection. An unmatched context
        /// variable or a null result gives null, and a result that is not a collection throws.
        /// </summary>
        public static IEnumerable? ResolveEnumerable(object? obj, Models.Block? block)
        {
            if (obj is null) return null;

            if (!(obj is IEnumerable))
            {
                // '<var>' tokens from the block's ComponentContext are substituted first, so the
                // text handed to ResolveObject may be a '{…}' built from a component variable.
                obj = DataResolver.ResolveComponentContext(obj, block?.ComponentContext);

                string? expr = null;
                // A JSON value must be a JSON string here; other kinds throw through the strict
                // read.
                if (obj is string val)
                    expr = val;
                else if (obj is JsonElement jsonVal)
                    expr = GetFromJsonElementString(jsonVal, true);

                var resolved = ResolveObject(expr, block?.DataContext);

                if (resolved is null) return null;
                try
                {
                    // A resolved value that is not a collection makes the cast fail, and the
                    // caller sees an InvalidDataException naming the expression.
                    return (IEnumerable)resolved;
                }
                catch
                {
                    throw new InvalidDataException($"Invalid expression '{obj}'");
                }
            }

            return (IEnumerable)obj;
        }

        /// <summary>
        /// Accepts a plain string or a JSON string; other JSON kinds throw, and other object types
        /// give null. Expressions are resolved before localization, so text substituted from data
        /// that contains '[key]' is localized too: '{Session.Title}' → 'Lap [Laps]' → 'Lap Rounds'.
        /// </summary>
        public static string? ResolveString(object? obj, BlockDataContext? blockDataContext,
            bool resolveExpressions = true, bool resolveLocalization = true)
        {
            if (obj == null)
                return null;

            string? variable = null;
            if (obj is string val)
                variable = val;
            else if (obj is JsonElement jsonVal)
                variable = GetFromJsonElementString(jsonVal, true);

            if (resolveExpressions)
                variable = ResolveString(variable, blockDataContext);
            if (resolveLocalization)
                variable = ResolveLocalization(variable);

            return variable;
        }

        // Used in conditions when replacing expressions
        public static string? ResolveStringWithoutExpression(object? obj)
        {
            if (obj == null)
                return null;

            string? variable = null;
            if (obj is string val)
                variable = val;
            else if (obj is JsonElement jsonVal)
                variable = GetFromJsonElementString(jsonVal, true);

            return variable;
        }

        /// <summary>
        /// Without isAllowDataSource, expressions are resolved without the block's data item, so
        /// {Item...} cannot give the value.
        /// </summary>
        public static int? ResolveInt(object? obj, BlockDataContext? blockDataContext, bool isStrict = false, bool isAllowDataSource = true)
        {
            // Order of attempts: an int is returned as is, and a JSON number is read directly.
            // Otherwise the string or JSON string is resolved as an expression and parsed with
            // int.TryParse. '{ItemIndex}' at index 3 gives 3, while 'abc' gives null, or throws
            // when isStrict.
            if (obj == null)
                return null;

            if (obj is int valInt)
                return valInt;

            // A JSON string skips this branch, because only JSON numbers use
            // GetFromJsonElementInt. So a JSON '5th' is parsed by int.TryParse below, not by the
            // digit search.
            if (obj is JsonElement jsonValInt)
            {
                if (jsonValInt.ValueKind == JsonValueKind.Number)
                {
                    var safeResult = GetFromJsonElementInt(jsonValInt, isStrict);
                    if (safeResult != null)
                        return safeResult;
                }
            }

            // JSON kinds other than string are read non-strictly, become null, and end as a null
            // result.
            string? value = null;
            if (obj is string val)
                value = val;
            else if (obj is JsonElement jsonVal)
                value = GetFromJsonElementString(jsonVal, false);


            // Passing null as the context makes {Item} empty and {ItemIndex} 0 when
            // isAllowDataSource is false.
            value = ResolveString(value, isAllowDataSource ? blockDataContext : null);

            // An empty result, e.g. from an expression that resolved to null, gives null even in
            // strict mode.
            if (string.IsNullOrEmpty(value))
                return null;

            var flagConverted = int.TryParse(value, out var result);
            // IsStrict flag requires rethrow exception so that
            // layer validator can catch it
            if (!flagConverted && isStrict)
                throw new InvalidDataException($"Cannot resolve '{value}' to a number");

            if (flagConverted)
                return result;

            return null;
        }

        /// <summary>
        /// Accepts bools, JSON true, false and null, JSON numbers (non-zero is true), and strings
        /// that parse as a bool or an integer after expression resolution. 'True' and 'false' parse
        /// regardless of case, '0' is false and '2' is true. Anything else gives null, or an
        /// exception when isStrict.
        /// </summary>
        public static bool? ResolveBool(object? obj, BlockDataContext blockDataContext, bool isStrict = false)
        {
            if (obj == null)
                return null;

            if (obj is bool valBool)
                return valBool;

            if (obj is JsonElement jsonValBool)
            {
                if (jsonValBool.ValueKind == JsonValueKind.True)
                    return true;
                if (jsonValBool.ValueKind == JsonValueKind.False)
                    return false;
                if (jsonValBool.ValueKind == JsonValueKind.Null)
                    return null;

                if (jsonValBool.ValueKind == JsonValueKind.Number)
                    return jsonValBool.GetInt32() != 0;
            }

            string? value = null;
            if (obj is string val)
                value = val;
            else if (obj is JsonElement jsonVal)
                value = GetFromJsonElementString(jsonVal, false);


            value = ResolveString(value, blockDataContext);

            // An empty resolved string gives null regardless of isStrict.
            if (string.IsNullOrEmpty(value))
                return null;

            var flagConverted = bool.TryParse(value, out var result);
            if (flagConverted)
                return result;

            if (!flagConverted)
            {
                flagConverted = int.TryParse(value, out var resultInt);
                if (flagConverted)
                    return resultInt != 0;
            }


            // IsStrict flag requires rethrow exception so that
            // layer validator can catch it
            if (!flagConverted && isStrict)
                throw new InvalidDataException("Cannot resolve '" + value + "' to a boolean");

            return null;
        }

        // Resolving colors means getting a color object 'as is', if
        // matched, or resolving '#XXXX' value to a color. Returns null
        // in case of failure
        public static Color? ResolveColor(
            object? obj, BlockDataContext blockDataContext, bool isStrict = false)
        {
            if (obj == null)
                return null;

            if (obj is SixLabors.ImageSharp.Color valColor)
                return valColor;

            string? dataColor = null;
            if (obj is string val)
                dataColor = val;
            else if (obj is JsonElement jsonVal)
                dataColor = GetFromJsonElementString(jsonVal);

            // A single expression that resolves to a Color object, such as '{Item}' when the item
            // is a Color, is returned directly, before any hex parsing.
            var objRet = ResolveObject(dataColor, blockDataContext);
            if (objRet != null && objRet is SixLabors.ImageSharp.Color cret)
                return cret;

            // The text is resolved a second time to get the hex string, e.g. '#80FF0000' written
            // directly or held in a variable.
            dataColor = ResolveString(dataColor, blockDataContext);

            if (string.IsNullOrEmpty(dataColor))
                return null;

            // TrimStart drops every leading '#', and then the digit count picks the layout: 8
            // digits are read with alpha first, and 6 digits get full opacity.
            var clrValue = dataColor.TrimStart('#');
            var alpha = string.Empty;
            var rgb = string.Empty;

            if (clrValue.Length == 8)
            {
                // Alpha moves to the end because TryParseHex receives RRGGBBAA order: '80FF0000'
                // becomes 'FF000080', which is red at about half opacity.
                alpha = new string(clrValue.Take(2).ToArray());
                rgb = new string(clrValue.Skip(2).ToArray());
            }
            else if (clrValue.Length == 6)
            {
                // Assume max opacity
                alpha = "FF";
                rgb = clrValue;
            }
            else
            {
                // In non-strict mode with any other length, rgb and alpha stay empty, and the
                // parse below receives an empty string.
                if (isStrict)
                    throw new InvalidDataException("Cannot resolve color from '" + dataColor + "'");
            }

            var flagExtracted = SixLabors.ImageSharp.Color.TryParseHex(rgb + alpha, out var color);
            if (flagExtracted)
                return color;
            if (!flagExtracted && isStrict)
                throw new InvalidDataException("Cannot resolve color from '" + dataColor + "'");

            return null;
        }

        /// <summary>
        /// Expression example:
        /// true < < {modelimageDriver.DefaultAvatarRender}.image_masked > > &25&35
        /// 
        /// Resolves:
        /// true < < local_image_guid > > &25&35
        /// 
        /// Which after the expression resolver we get:
        /// local:local_image_guid
        /// 
        /// </summary>
        public static object? ResolveComponentContext(object? userValue, Dictionary<string, object>? vars)
        {
            // Substitutes one '<name>' token, taken from the first '<' to the first '>', with a
            // component variable. A null value, null vars or text without a usable token come back
            // unchanged, but a token naming an unknown variable makes the result null.
            if (userValue == null || vars == null)
                return userValue;

            string? expr = null;
            if (userValue is string val)
                expr = val;
            else if (userValue is JsonElement jVal)
                expr = GetFromJsonElementString(jVal);

            if (string.IsNullOrEmpty(expr)) return userValue;

            // Now expression must be in format <[var] opt [var] opt'[var]' opt [var]'>'
            var startTokenInd = expr.IndexOf('<');
            if (startTokenInd < 0) return userValue;

            var endTokenInd = expr.IndexOf('>');
            if (endTokenInd < 0 || endTokenInd < startTokenInd) return userValue;

            // The token keeps its angle brackets so the exact text can be replaced later. For
            // 'true <{driver.Small}> &25' it is '<{driver.Small}>'.
            var token = expr.Substring(startTokenInd, endTokenInd - startTokenInd + 1);

            // Keep the original token for the replacement
            var tempToken = token;

            // Strip '<' and '>'
            token = token.TrimStart('<');
            token = token.TrimEnd('>');

            // A token wrapped in braces is a 'pure' reference: its variable value is turned back
            // into a '{…}' expression for later resolution. A bare '<name>' is replaced by the
            // variable's text as is.
            var pureCtxVar = false;
            string? jsonVarToken = null;
            // Determine if we have to modify the result or keep it intact
            if (token[0] == '{' && token[token.Length - 1] == '}')
            {
                // This data element is 'pure' vars context data, we can resolve more data
                // afterwards
                pureCtxVar = true;
                token = token.TrimStart('{');
                token = token.TrimEnd('}');

                // Resolve Json Pointer from variable.'PointerToSomewhere'
                var pointerSeparatorInd = token.IndexOf('.');
                // Only the first dot splits, and only when it is not the first character:
                // '{driver.Small}' gives the variable 'driver' and the path 'Small', and further
                // dots stay in the path.
                if (pointerSeparatorInd > 0)
                {
                    jsonVarToken = token;

                    token = token.Substring(0, pointerSeparatorInd);

                    jsonVarToken = jsonVarToken.Substring(pointerSeparatorInd + 1);
                }
            }

            // Worked example: with vars {'driver': '{Item.Avatar}'} and the text 'true
            // <{driver.Small}>', the value becomes 'Item.Avatar', then 'Item.Avatar.Small', then
            // '{Item.Avatar.Small}'. The result is 'true {Item.Avatar.Small}', ready for
            // expression resolution.
            if (vars.TryGetValue(token, out var value))
            {
                if (pureCtxVar)
                {
                    // A JSON variable is used through its ToString, which for a JSON string gives
                    // the string's contents.
                    if (value is JsonElement jValue)
                        value = jValue.ToString();

                    // We will strip '{' and '}' operators around the element
                    // so that it is treated as an expression and not as a JSON object
                    if (value is string valString)
                    {
                        // Outer braces are stripped only when the value is longer than two
                        // characters and both starts and ends with one, so '{}' is kept. Repeated
                        // braces at the ends go too: '{{x}}' becomes 'x'.
                        if (!string.IsNullOrWhiteSpace(valString) &&
                            valString.Length > 2 &&
                            valString[0] == '{' &&
                            valString[valString.Length - 1] == '}')
                        {
                            value = valString.ToString().Trim('{').Trim('}');
                        }
                    }

                    // With no path, jsonVarToken is null and the result is "{value}".
                    if (jsonVarToken != null)
                        value = value + "." + jsonVarToken;
                    value = "{" + value + "}";
                }

                // Only the first '<…>' token is examined per call. Every copy of this token is
                // replaced, but a different second token stays as written.
                expr = expr.Replace(tempToken, value.ToString());
                return expr;
            }
            else
            {
                // var not found, stop processing
                return null;
            }
        }

        #endregion

        #region MISC

        // Width or height stretch
        public static bool IsSizeStretch(object? userValue, BlockDataContext blockDataContext)
        {
            // A plain string must be exactly '*', while a JSON string is trimmed and lowercased
            // first, so ' * ' counts only when it comes from JSON. Numbers and other values mean
            // no stretch.
            if (userValue is null) return false;

            if (userValue is string stringVal && stringVal == "*")
                return true;

            if (userValue is JsonElement jsonVal)
            {
                if (jsonVal.ValueKind == JsonValueKind.String)
                {
                    var jsonValString = jsonVal.GetString();
                    if (jsonValString.ToLower().Trim() == "*")
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the contents of a JSON string. Other kinds give null, or with isStrict an
        /// InvalidDataException whose message quotes the kind and the raw JSON.
        /// </summary>
        public static string? GetFromJsonElementString(JsonElement jsonValue, bool isStrict = false)
        {
            if (jsonValue.ValueKind == JsonValueKind.String)
                return jsonValue.GetString();
            if (isStrict)
                throw new InvalidDataException(
                    $"A value of type string was expected, but a value of type '{jsonValue.ValueKind.ToString()}' was received for object '{jsonValue.GetRawText()}'");
            return null;
        }

        // In some cases integer data may be encoded implicitly in the string, like 5th but we
        // will mostly deal with port data and numbers
        private static int? GetFromJsonElementInt(JsonElement jsonValue, bool isStrict = false)
        {
            // JSON numbers are read as Int32, and JSON strings yield their first run of digits:
            // '5th' gives 5 and 'Lap 12 of 30' gives 12. A string with no digit, or any other
            // kind, gives null, or throws when isStrict.
            if (jsonValue.ValueKind == JsonValueKind.Number)
            {
                return jsonValue.GetInt32();
            }
            else if (jsonValue.ValueKind == JsonValueKind.String)
            {
                var extractedString = jsonValue.GetString();

                // Match with an regex
                var match = Regex.Match(extractedString, @"\d+", RegexOptions.Compiled | RegexOptions.Singleline |
                                                                 RegexOptions.CultureInvariant);
                if (match.Success)
                {
                    // A digit run too large for Int32 makes Convert.ToInt32 throw
                    // OverflowException, whatever isStrict is.
                    return System.Convert.ToInt32(match.Value);
                }
                else if (isStrict)
                {
                    throw new InvalidDataException("Cannot resolve '" + extractedString + "' to a number");
                }
            }
            else if (isStrict)
            {
                throw new InvalidDataException("Cannot resolve '" + jsonValue.GetRawText() + "' to number");
            }

            return null;
        }

        /// <summary>
        /// Returns a new list sorted ascending by a property path, ignoring braces around the name,
        /// so '{Points}' and 'Points' sort the same way. Values are compared with the default
        /// comparer and must be comparable with each other; any failure is reported as an
        /// InvalidDataException naming the property. A name that matches no property gives null for
        /// every element, which keeps the original order because OrderBy is stable.
        /// </summary>
        public static List<object> SortListByPropertyName(IList<object> list, string propertyName)
        {
            propertyName = propertyName.Trim('{');
            propertyName = propertyName.Trim('}');

            List<object> result;
            try
            {
                result = list.OrderBy(o => o.GetPropValue(propertyName)).ToList();
            }
            catch (Exception)
            {
                throw new InvalidDataException("Cannot sort collection by property '" + propertyName + "'");
            }

            return result;
        }

        // Strips '{' and '}' around an expression
        internal static string? StripExpressionToken(string? input)
        {
            // Trim removes braces at both ends, so '{Points}' becomes 'Points'. A null stays null,
            // which is how the sort method below skips an unused level.
            if (input is null) return input;


            input = input.Trim('{');
            input = input.Trim('}');

            return input;
        }

        // Sort the collection with supported filters
        public static IEnumerable<object> SortIEnumerableByPropertiesName(IEnumerable<object> list,
            string? orderBy, string? orderBy2, string? orderBy3,
            string? orderByDescending, string? orderByDescending2, string? orderByDescending3)
        {
            // Up to three sort levels; at each level an ascending name wins over a descending one.
            orderBy = StripExpressionToken(orderBy);
            orderByDescending = StripExpressionToken(orderByDescending);
            orderByDescending2 = StripExpressionToken(orderByDescending2);
            orderByDescending3 = StripExpressionToken(orderByDescending3);
            orderBy2 = StripExpressionToken(orderBy2);
            orderBy3 = StripExpressionToken(orderBy3);

            // Levels are applied from least to most significant, relying on OrderBy being stable:
            // sorting by level 3, then 2, then 1 leaves level 1 as the primary key, with ties
            // settled by level 2 and then level 3. For example, orderBy 'Points' with
            // orderByDescending2 'Wins' ranks by Points, and equal Points by Wins, highest first.
            try
            {
                if (orderBy3 != null)
                {
                    list = OrderByProperty(list, orderBy3);
                }
                else if (orderByDescending3 != null)
                {
                    list = OrderByProperty(list, orderByDescending3, true);
                }

                if (orderBy2 != null)
                {
                    list = OrderByProperty(list, orderBy2);
                }
                else if (orderByDescending2 != null)
                {
                    list = OrderByProperty(list, orderByDescending2, true);
                }

                if (orderBy != null)
                {
                    list = OrderByProperty(list, orderBy);
                }
                else if (orderByDescending != null)
                {
                    list = OrderByProperty(list, orderByDescending, true);
                }

                return list;
            }
            catch (Exception)
            {
                throw new InvalidDataException("Cannot sort collection, invalid sort property");
            }
        }

        /// <summary>
        /// Returns a deferred LINQ ordering, so property reads and comparisons run only when the
        /// result is enumerated. A null name returns the source untouched.
        /// </summary>
        internal static IEnumerable<object> OrderByProperty(IEnumerable<object> source, string? propertyName,
            bool isDescending = false)
        {
            if (propertyName == null)
                return source;

            return isDescending
                ? source.OrderByDescending(o => o.GetPropValue(propertyName))
                : source.OrderBy(o => o.GetPropValue(propertyName));
        }

        /// <summary>
        /// Keeps the elements whose property value, as text, equals propertyValue by exact,
        /// case-sensitive string equality; e.g. Position 3 matches '3'. Elements whose property is
        /// null or missing are dropped.
        /// </summary>
        public static List<object> FilterListByPropertyValue(IList<object> list, string propertyName,
            string propertyValue)
        {
            propertyName = propertyName.Trim('{');
            propertyName = propertyName.Trim('}');

            List<object> result;
            try
            {
                result = list.Where(o => o.GetPropValue(propertyName)?.ToString()?.Equals(propertyValue) == true)
                    .ToList();
            }
            catch (Exception)
            {
                throw new InvalidDataException(
                    $"Cannot filter collection by property '{propertyName}' and value '{propertyValue}'");
            }

            return result;
        }

        #endregion

        // Returns image bytes from locally generated image objects
        public static byte[] GetImageRaw(string resourceName)
        {
            byte[] imageBytes;
            // Keys are the GUIDs from TryConvertRawBytesToImage without the 'local:' prefix.
            // Entries last until the next Init, and an unknown name throws.
            if (_localImages.TryGetValue(resourceName, out imageBytes))
            {
                return imageBytes;
            }
            else throw new InvalidOperationException("Cannot find local image resource by name " + resourceName);
        }

        #region Reflection extensions

        /// <summary>
        /// Walks a dotted path one public property per segment through reflection: 'Team.Name'
        /// reads obj.Team, then its Name. A null along the way, or a segment with no such property,
        /// gives null instead of an exception; an exception from a getter still propagates.
        /// </summary>
        public static object? GetPropValue(this object? obj, string name)
        {
            var splitted = name.Split('.');
            foreach (var part in splitted)
            {
                if (obj == null) return null;
                var type = obj.GetType();
                var info = type.GetProperty(part);
                if (info == null)
                    return null;
                obj = info.GetValue(obj, null);
            }

            return obj;
        }

        /// <summary>
        /// A null or unresolved path gives default(T), e.g. 0 for int.
        /// </summary>
        public static T? GetPropValue<T>(this object obj, string name)
        {
            var retval = GetPropValue(obj, name);
            if (retval == null) return default(T);

            // throws InvalidCastException if types are incompatible
            return (T)retval;
        }

        // Root object must be passed by reference
        public static void SetPropValue(this object? obj, string name, object? value)
        {
            // Intermediate segments are read with GetValue and only the last one is set, so
            // 'Style.Color' sets Color on the object held in Style. A null along the path or an
            // unknown segment throws ArgumentException.
            var splitted = name.Split('.');
            for (var i = 0; i < splitted.Length; i++)
            {
                var part = splitted[i];
                if (obj == null)
                    throw new ArgumentException();
                var type = obj.GetType();
                var info = type.GetProperty(part);
                if (info == null)
                    throw new ArgumentException();

                // Special treatment for type conversions, when using model data
                if (i == splitted.Length - 1)
                {
                    // Only for a property with generic type arguments, such as a nullable enum,
                    // whose first argument has one of the four names below, is the value parsed
                    // from its text with Enum.Parse. Enum.Parse matches names case-sensitively and
                    // throws on an unknown or empty name, including when the value is null. All
                    // other values are set as given.
                    if (info.PropertyType.GenericTypeArguments.Length > 0)
                    {
                        var nullablePropType = info.PropertyType.GenericTypeArguments.First();
                        if (nullablePropType.Name == "HorizontalAlignment")
                        {
                            Type enumType = typeof(SixLabors.Fonts.HorizontalAlignment);
                            value = (SixLabors.Fonts.HorizontalAlignment)Enum.Parse(enumType, value?.ToString() ?? string.Empty);
                        }
                        else if (nullablePropType.Name == "VerticalAlignment")
                        {
                            Type enumType = typeof(SixLabors.Fonts.VerticalAlignment);
                            value = (SixLabors.Fonts.VerticalAlignment)Enum.Parse(enumType, value?.ToString() ?? string.Empty);
                        }
                        else if (nullablePropType.Name == "PanelOrientation")
                        {
                            Type enumType = typeof(PanelOrientation);
                            value = (PanelOrientation)Enum.Parse(enumType, value?.ToString() ?? string.Empty);
                        }
                        else if (nullablePropType.Name == "TextAlignment")
                        {
                            Type enumType = typeof(SixLabors.Fonts.TextAlignment);
                            value = (SixLabors.Fonts.TextAlignment)Enum.Parse(enumType, value?.ToString() ?? string.Empty);
                        }
                    }

                    // Set value on the last level
                    info.SetValue(obj, value);
                }
                else
                {
                    // Go further inside
                    obj = info.GetValue(obj, null);
                }
            }
        }

        #endregion
    }
}
