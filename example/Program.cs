/*
 * Prints each argument's capabilities document, treating unsigned numeric arguments as product IDs
 * and others as names.
 */
using NationalInstruments.NIFgenCapabilities.Internal;
using System;

foreach (var argument in args)
{
    try
    {
        Console.WriteLine(ulong.TryParse(argument, out ulong productId)
            ? CapabilitiesProvider.GetCapabilities(productId)
            : CapabilitiesProvider.GetCapabilities(argument));
    }
    catch (ArgumentException exception)
    {
        // Unknown entries are reported without stopping the loop.
        Console.Error.WriteLine(exception.Message);
    }
}
