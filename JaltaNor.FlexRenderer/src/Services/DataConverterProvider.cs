/*
 * Applies a converter by name: reflection finds a public method with that name on
 * DataConverterHost and invokes it on Env.DataConverterHost with the value and parameter.
 */
using System.IO;
using System.Reflection;
using JaltaNor.FlexRenderer.Services.DataConverters;

namespace JaltaNor.FlexRenderer.Services;

public static class DataConverterProvider
{
    public static object ConvertValue(object value, string converter, string converterParameter)
    {
        var dataConverterHostType = typeof(DataConverterHost);
        var method = dataConverterHostType.GetMethod(converter);
        // An unknown converter name fails here, before anything is invoked.
        if (method is null) throw new InvalidDataException($"Converter {converter} was not found");
        return method.Invoke(Env.DataConverterHost, new[] { value, converterParameter });
    }
}
