/*
 * Checks the reader form against data that the converter form places in shared memory. Also checks
 * that the reader's deserializer rejects a type it does not expect. Each test disposes its forms
 * at the end of its using blocks.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Tests
{
    // Mono では名前付き共有メモリは一つのプロセスの中だけなので、変換側と同じプロセスで読む
    public class ClientTests
    {
        [Fact]
        public void Button1_ReadsSpeedAndInfoThatTheConverterWrote()
        {
            // Constructing the converter form is expected to have written both objects, since
            // nothing else is called before the client reads them.
            using (new share_memory_test.Form1())
            using (var client = new memory_client.Form1())
            {
                var wsd = (memory_client.Form1.WindSpeedData)client.ReadObjectFromMMF("windSpeedData");
                Assert.Equal("5", wsd.spd_values[0, 1]);
                var wdi = (memory_client.Form1.WeatherDataInfo)client.ReadObjectFromMMF("windSpeedInfo");
                Assert.Equal((byte)'d', wdi.fileName[0]);
                Assert.Equal(361u, wdi.latitudeNum);
                Assert.Equal(720u, wdi.longitudeNum);
                Assert.Equal(new[] { 0, 0.5, 90, 0.5 }, wdi.geoInfo);
            }
        }

        [Fact]
        public void Binder_RefusesUnexpectedType()
        {
            using (var client = new memory_client.Form1())
            {
                var ms = new MemoryStream();
                // The ArrayList is serialized directly with BinaryFormatter, so the client's
                // binder receives a type outside its expected set.
                new BinaryFormatter().Serialize(ms, new ArrayList { 1 });
                Assert.Throws<SerializationException>(() => client.ByteArrayToObject(ms.ToArray()));
            }
        }
    }
}
