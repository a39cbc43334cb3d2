using NationalInstruments.NIFgenCapabilities.Internal;
using System;
using Xunit;

namespace NationalInstruments.NIFgenCapabilities.Tests
{
    public class CapabilitiesProviderTests
    {
        [Fact]
        public void UnknownProductIdOrNameThrowsArgumentException()
        {
            Assert.Equal("productId", Assert.Throws<ArgumentException>(() => CapabilitiesProvider.GetCapabilities(42UL)).ParamName);
            Assert.Equal("productName", Assert.Throws<ArgumentException>(() => CapabilitiesProvider.GetCapabilities("NI PXI-9999")).ParamName);
        }
    }
}
