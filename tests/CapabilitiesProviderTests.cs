/*
 * Uses xUnit to check that CapabilitiesProvider returns a document for each listed product ID,
 * matches names regardless of case, and rejects unknown IDs and names with an ArgumentException
 * naming the parameter.
 */
using NationalInstruments.NIFGenCapabilities.Internal;
using NationalInstruments.NIFgenCapabilities.Internal;
using System;
using System.Text.Json;
using Xunit;

namespace NationalInstruments.NIFgenCapabilities.Tests
{
    public class CapabilitiesProviderTests
    {
        private static JsonElement GetDeviceCapabilities(ulong productId)
        {
            // Parsing fails the test if the result is not JSON or lacks the device capabilities
            // property.
            return JsonDocument.Parse(CapabilitiesProvider.GetCapabilities(productId)).RootElement.GetProperty(JsonConstants.DeviceCapabilitiesProperty);
        }

        [Fact]
        public void ProductIdReturnsThatModelsDocument()
        {
            // Channel lists of two and one entries show that these IDs get different documents.
            Assert.Equal(2, GetDeviceCapabilities(30934).GetProperty(JsonConstants.ChannelListProperty).GetArrayLength());
            Assert.Equal(1, GetDeviceCapabilities(30933).GetProperty(JsonConstants.ChannelListProperty).GetArrayLength());
            foreach (ulong productId in new ulong[] { 29080, 29155, 29032, 28684, 29079, 7760, 29154, 29031, 28683, 28943, 28945,
                30933, 30934, 30935, 30936, 30937, 30938, 1921762500, 1942275268, 1921893572 })
            {
                // Each ID only needs a parseable document holding the property, and its contents
                // go unchecked.
                GetDeviceCapabilities(productId);
            }
        }

        [Fact]
        public void ModelNameIgnoresCase()
        {
            Assert.Equal(CapabilitiesProvider.GetCapabilities(1942275268UL), CapabilitiesProvider.GetCapabilities("ni pxie-5450"));
        }

        [Fact]
        public void UnknownProductIdOrNameThrowsArgumentException()
        {
            Assert.Equal("productId", Assert.Throws<ArgumentException>(() => CapabilitiesProvider.GetCapabilities(42UL)).ParamName);
            Assert.Equal("productName", Assert.Throws<ArgumentException>(() => CapabilitiesProvider.GetCapabilities("NI PXI-9999")).ParamName);
        }
    }
}
