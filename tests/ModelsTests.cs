/*
 * Checks that DESProvider round-trips text and returns other text as it is. Also checks that the
 * parameter models exchanged with the server survive a Newtonsoft.Json round trip, including list
 * items, a local DateTime and a decimal quantity.
 */
using Dravinex.Scaner.Models;
using Dravinex.Scaner.Models.Params;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xunit;

namespace Dravinex.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void DesProviderRoundTripsAndLeavesForeignTextAlone()
        {
            var secret = DESProvider.Encrypt("12.5");
            // "12.5" fits in one 8-byte block, written out as 16 lowercase hex digits.
            Assert.Matches("^[0-9a-f]{16}$", secret);
            Assert.Equal("12.5", DESProvider.Decrypt(secret));
            // Text that is not a valid cipher, whether it is plain text or not hex at all, is
            // returned unchanged.
            Assert.Equal("12.5", DESProvider.Decrypt("12.5"));
            Assert.Equal("zz", DESProvider.Decrypt("zz"));
        }

        [Fact]
        public void ExchangedModelsSurviveJson()
        {
            var mappers = new BarcodeMapperParams() { LinkId = "L" };
            mappers.BarcodeMapperList.Add(new BarcodeMapper() { Barcode = "b", UserCode = "u" });
            var back = JsonConvert.DeserializeObject<BarcodeMapperParams>(JsonConvert.SerializeObject(mappers));
            Assert.Equal("u", back.BarcodeMapperList.Single().UserCode);

            var time = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Local);
            var push = new PushBarcodeParams() { LinkId = "L", BarcodeData = new BarcodeObject() { Barcode = "x", Quantity = 2.5m, Time = time } };
            var barcode = JsonConvert.DeserializeObject<PushBarcodeParams>(JsonConvert.SerializeObject(push)).BarcodeData;
            Assert.Equal(time, barcode.Time);
            Assert.Equal(2.5m, barcode.Quantity);
        }
    }
}
