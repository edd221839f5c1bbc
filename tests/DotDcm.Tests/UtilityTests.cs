/*
 * Checks that a fixed UTC instant converts to Unix seconds and back, both directly and by way of
 * local time.
 */
using System;
using Xunit;

namespace DotDcm.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void TimeTConversionsRoundTrip()
        {
            DateTime utc = new DateTime(2020, 5, 17, 10, 30, 15, DateTimeKind.Utc);
            long t = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(utc);
            Assert.Equal(1589711415L, t);
            Assert.Equal(utc, DotDcmLib.Utility.DateTimeFromLongTimeT_Long(t));
            // Going through local time and back must give the same seconds, whatever time zone the
            // test machine uses.
            Assert.Equal(t, DotDcmLib.Utility.DateTime2LongTimeT_long(DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(t)));
        }
    }
}
