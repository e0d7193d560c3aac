/*
 * Reads two serialized objects out of named shared memory when the button is clicked and writes
 * their fields to the console. Button1_Click asks ReadObjectFromMMF for each mapping by name. That
 * method copies the mapped view into a byte array and passes it to ByteArrayToObject, which
 * deserializes it with BinaryFormatter. SharedDataBinder is attached to the formatter so that the
 * stream can only yield the two nested data classes.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;

namespace memory_client
{
    public partial class Form1 : Form
    {
        [Serializable]
        public class WindSpeedData
        {
            public string[,] spd_values;
        }

        [Serializable]
        public class WeatherDataInfo
        {
            public byte[] fileName = new byte[512];// 文件名大小为512字节

            public uint timeLayerNum;  // 时间图层个数
            public uint latitudeNum;   // 每一个图层行数
            public uint longitudeNum;  // 每一个图层列数

            public uint startTime;     // 第一个图层的开始时间标记
            public uint intervalTime;  // 时间间隔，和单位是秒
            public uint reserved;      // 预留

            public double[] geoInfo = new double[4];  // 地理信息，从左上角顺时针数据的数据经纬度信息
        }

        // 共有メモリから読み込む型を限定する
        private sealed class SharedDataBinder : SerializationBinder
        {
            /// <summary>
            /// Matches the full type name recorded in the stream, which places the classes under
            /// the share_memory_test namespace, and maps it onto the local nested class of the same
            /// name. The assembly name is ignored, and any other type stops deserialization with an
            /// exception.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == "share_memory_test.Form1+WindSpeedData")
                {
                    return typeof(WindSpeedData);
                }
                if (typeName == "share_memory_test.Form1+WeatherDataInfo")
                {
                    return typeof(WeatherDataInfo);
                }
                throw new SerializationException("Unexpected type: " + typeName);
            }
        }

        public Form1()
        {
            InitializeComponent();
        }

        //　読み込みボタン
        private void Button1_Click(object sender, EventArgs e)
        {

            WindSpeedData wsd = this.ReadObjectFromMMF("windSpeedData") as WindSpeedData;
            // Index [0,1] needs at least one row and two columns in the array.
            Console.WriteLine("wsd:" + wsd.spd_values[0,1]);

            WeatherDataInfo wdi = this.ReadObjectFromMMF("windSpeedInfo") as WeatherDataInfo;

            Console.WriteLine("wdi_file:"+ wdi.fileName.GetType()+ "// " + wdi.fileName[0]);
            Console.WriteLine("wdi_timeLayerNum:" + wdi.timeLayerNum.GetType() + "// " + wdi.timeLayerNum);
            Console.WriteLine("wdi_lat:" + wdi.latitudeNum.GetType() + "// " + wdi.latitudeNum);
            Console.WriteLine("wdi_lon:" + wdi.longitudeNum.GetType() + "// " + wdi.longitudeNum);
            Console.WriteLine("wdi_startTime:" + wdi.startTime.GetType() + "// " + wdi.startTime);
            Console.WriteLine("wdi_intervalTime:" + wdi.intervalTime.GetType() + "// " + wdi.intervalTime);
            Console.WriteLine("wdi_reserved:" + wdi.reserved.GetType() + "// " + wdi.reserved);
            Console.WriteLine("wdi_geoInfo:" + wdi.geoInfo.GetType() + "// " + wdi.geoInfo);
        }

        // 共有メモリから対象のデータを読み込む
        public object ReadObjectFromMMF(string name)
        {
            Console.WriteLine(name);
            // The Global\\ prefix looks the name up in the global kernel namespace. OpenExisting
            // throws if no mapping with that name exists.
            using (var mmf = MemoryMappedFile.OpenExisting("Global\\" + name, MemoryMappedFileRights.ReadWrite))
            {
                using (var accessor = mmf.CreateViewAccessor())
                {
                    // The view's capacity can exceed the serialized data because views are rounded
                    // up to whole pages. The formatter stops at the end of the object graph, so it
                    // ignores the trailing bytes.
                    var bytes = new byte[accessor.Capacity];
                    accessor.ReadArray(0, bytes, 0, bytes.Length);

                    return this.ByteArrayToObject(bytes);
                }
            }
        }
        //byte[]をオブジェクトに変換する
        public object ByteArrayToObject(byte[] buffer)
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new SharedDataBinder();
            var memoryStream = new MemoryStream(buffer);
            return binaryFormatter.Deserialize(memoryStream);
        }

    }
}
