/*
 * Tests the converter form on the bundled u and v sample. Each test builds a form, and
 * construction alone is expected to fill the four named shared-memory objects. The test then reads
 * those objects back, or calls the form's parsing, math and serialization helpers directly.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Xunit;
using share_memory_test;

// 共有メモリの名前はプロセスで一つなので、テストを順に走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // 同梱のサンプル NC/gfs_above_msl-u.csv と -v.csv: [0,1] は u=3, v=4
    public class ConverterTests
    {
        [Fact]
        public void Start_WritesFourObjectsThatOutliveGarbageCollection()
        {
            using (var form = new Form1())
            {
                // Forcing a collection and pending finalizers first means the reads pass only if
                // the four objects stay readable after unreferenced objects are reclaimed.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.IsType<Form1.WindSpeedData>(form.ReadObjectFromMMF("windSpeedData"));
                Assert.IsType<Form1.WindDirectionData>(form.ReadObjectFromMMF("windDirectionData"));
                Assert.IsType<Form1.WeatherDataInfo>(form.ReadObjectFromMMF("windSpeedInfo"));
                Assert.IsType<Form1.WeatherDataInfo>(form.ReadObjectFromMMF("windDirectionInfo"));
            }
        }

        [Fact]
        public void Button2_ReadsSpeed()
        {
            using (var form = new Form1())
            {
                var wsd = (Form1.WindSpeedData)form.ReadObjectFromMMF("windSpeedData");
                // From the sample, u=3 and v=4 give sqrt(9+16)=5; a nan input cell stays the text
                // nan.
                Assert.Equal("5", wsd.spd_values[0, 1]);
                Assert.Equal("nan", wsd.spd_values[0, 3]);
            }
        }

        [Fact]
        public void Button3_ReadsDirection()
        {
            using (var form = new Form1())
            {
                var wdd = (Form1.WindDirectionData)form.ReadObjectFromMMF("windDirectionData");
                // 216.8699 is 180 plus atan2(3, 4) in degrees (36.8699) for the same sample cell.
                Assert.Equal(216.8699, double.Parse(wdd.dir_values[0, 1]), 4);
            }
        }

        [Theory]
        [InlineData("windDirectionInfo")] // button4
        [InlineData("windSpeedInfo")]     // button5
        public void Button4And5_ReadInfo(string name)
        {
            using (var form = new Form1())
            {
                // Both names are expected to hold identical info: three time layers on a 361 by
                // 720 grid.
                var wdi = (Form1.WeatherDataInfo)form.ReadObjectFromMMF(name);
                Assert.Equal((byte)'d', wdi.fileName[0]);
                Assert.Equal(3u, wdi.timeLayerNum);
                Assert.Equal(361u, wdi.latitudeNum);
                Assert.Equal(720u, wdi.longitudeNum);
                Assert.Equal(new[] { 0, 0.5, 90, 0.5 }, wdi.geoInfo);
            }
        }

        [Fact]
        public void Change_array_KeepsNanAndSplitsCrAndLf()
        {
            using (var form = new Form1())
            {
                // Rows split on CRLF, lone LF and lone CR, and columns split on commas. The
                // trailing CR adds no empty row, and nan text keeps its case.
                string[,] grid = form.Change_array("1.5,nan\r\n-2,NaN\n3,4\r");
                Assert.Equal(new[,] { { "1.5", "nan" }, { "-2", "NaN" }, { "3", "4" } }, grid);
            }
        }

        [Fact]
        public void SpeedAndDirection_ComputeValuesAndKeepNan()
        {
            using (var form = new Form1())
            {
                var u = new[,] { { "3", "0", "-1", "nan" } };
                var v = new[,] { { "-4", "2", "0", "nan" } };
                Assert.Equal(new[,] { { "5", "2", "1", "nan" } }, form.math_speed(u, v));
                // Each expected angle equals 180 plus atan2(u, v) in degrees: (3,-4) gives
                // 180+143.1301, (0,2) gives 180, and (-1,0) gives 180-90.
                string[,] dir = form.math_direction(u, v, Math.PI);
                Assert.Equal(180 + 143.1301, double.Parse(dir[0, 0]), 4);
                Assert.Equal(180.0, double.Parse(dir[0, 1]), 4);
                Assert.Equal(90.0, double.Parse(dir[0, 2]), 4);
                Assert.Equal("nan", dir[0, 3]);
            }
        }

        [Fact]
        public void Binder_RefusesUnexpectedType()
        {
            using (var form = new Form1())
            {
                // ObjectToByteArray accepts an ArrayList, but ByteArrayToObject's binder refuses
                // it on the way back.
                byte[] bytes = form.ObjectToByteArray(new ArrayList { 1 });
                Assert.Throws<SerializationException>(() => form.ByteArrayToObject(bytes));
            }
        }
    }
}
