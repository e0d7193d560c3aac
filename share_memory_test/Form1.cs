/*
 * Loads two CSV grids of u and v wind components, derives wind speed and direction for each cell,
 * and publishes these grids and a header record as named shared-memory mappings in the Global
 * namespace. Each object is turned into bytes with BinaryFormatter, and the bytes are written at
 * offset 0 of a mapping sized to fit them. The buttons read the mappings back by name, deserialize
 * them through a binder that accepts only a short list of types, and print values to the console.
 * Writes and reads both hold the same named mutex, "Global\\MyMutex".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Text;
namespace share_memory_test
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Grid values are kept as strings so that "nan" cells pass through unchanged.
        /// </summary>
        [Serializable()]
        public class WindSpeedData
        {
            public string[,] spd_values;
        }
        [Serializable()]
        public class WindDirectionData
        {
            public string[,] dir_values;
        }
        [Serializable()]
        public class WeatherDataInfo
        {
            public byte[] fileName = new byte[512];
            public uint timeLayerNum;
            public uint latitudeNum;
            public uint longitudeNum;
            public uint startTime;
            public uint intervalTime;
            public uint reserved;
            public double[] geoInfo = new double[4];
        }

        /// <summary>
        /// Limits what ByteArrayToObject can rebuild: the three data classes, primitives and
        /// strings, and arrays of primitives or strings.
        /// </summary>
        sealed class WeatherDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Returns null if the type can't be resolved, so element is null and the method
                // throws.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                // For an array such as string[,], the element type is checked, so
                // multi-dimensional string grids are accepted.
                Type element = (type != null && type.IsArray) ? type.GetElementType() : type;
                if (type == typeof(WindSpeedData) || type == typeof(WindDirectionData) || type == typeof(WeatherDataInfo)
                    || (element != null && (element.IsPrimitive || element == typeof(string))))
                    return type;
                throw new SerializationException("Unexpected type in shared memory: " + typeName);
            }
        }

        protected MemoryMappedFile mmf;
        /// <summary>
        /// Keeps a reference to each mapping that WriteObjectToMMF creates, because the mmf field
        /// is overwritten on every call.
        /// </summary>
        List<MemoryMappedFile> mmfList = new List<MemoryMappedFile>();
        /// <summary>
        /// Replaced by a new Mutex object on each WriteObjectToMMF call; every object uses the same
        /// system-wide name.
        /// </summary>
        Mutex mutex;

        MemoryMappedViewAccessor mmfWriter;
        MemoryMappedViewAccessor mmfReader;
        MemoryMappedFile mmf2;
        /// <summary>
        /// Runs all four writes during construction, so the mappings exist before any button reads
        /// them.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            //read csv files, to u and v vectors
            string csvFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.GfsCsvFolder);
            string allRead = File.ReadAllText(Path.Combine(csvFolder, "gfs_above_msl-u.csv"));
            string[,] u_array = Change_array(allRead);
            Console.WriteLine(u_array[0, 1]);
            allRead = File.ReadAllText(Path.Combine(csvFolder, "gfs_above_msl-v.csv"));
            string[,] v_array = Change_array(allRead);
            Console.WriteLine(v_array.GetLength(0));
            Console.WriteLine(v_array.GetLength(1));

            //math speed of 2D vector
            string[,] wind_speed = math_speed(u_array, v_array);
            WindSpeedData ws_data = new WindSpeedData();
            ws_data.spd_values = wind_speed;

            //math direction of 2D vector
            string[,] wind_dir = math_direction(u_array, v_array, Math.PI);
            WindDirectionData wd_data = new WindDirectionData();
            wd_data.dir_values = wind_dir;


            WeatherDataInfo wdi_data = new WeatherDataInfo();
            // Replaces the 512-byte array with the 9 UTF-8 bytes of "direction", so the serialized
            // array has length 9.
            wdi_data.fileName = System.Text.Encoding.UTF8.GetBytes("direction");
            wdi_data.timeLayerNum = 3;
            wdi_data.latitudeNum = 361;
            wdi_data.longitudeNum = 720;
            wdi_data.startTime = 0;
            wdi_data.intervalTime = 3;
            wdi_data.reserved = 0;
            wdi_data.geoInfo[0] = 0;
            wdi_data.geoInfo[1] = 0.5d;
            wdi_data.geoInfo[2] = 90;
            wdi_data.geoInfo[3] = 0.5d;

            WriteObjectToMMF("E:\\TELNEDOR\\GFS\\windSpeedData.MMF", ws_data, "Global\\windSpeedData");
            WriteObjectToMMF("E:\\TELNEDOR\\GFS\\windDirectionData.MMF", wd_data, "Global\\windDirectionData");
            // The same header object is written to both info mappings, so windSpeedInfo and
            // windDirectionInfo hold identical bytes.
            WriteObjectToMMF("E:\\TELNEDOR\\GFS\\windSpeedInfo.MMF", wdi_data, "Global\\windSpeedInfo");
            WriteObjectToMMF("E:\\TELNEDOR\\GFS\\windDirectionInfo.MMF", wdi_data, "Global\\windDirectionInfo");

        }

        private void Button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Computes sqrt(u² + v²) for each cell; for example, u=3 and v=4 give "5". Only the u cell
        /// is tested against the exact lowercase "nan". The output has u's dimensions, and v must
        /// be at least that large.
        /// </summary>
        public string[,] math_speed(string[,] u_data, string[,] v_data)
        {
            string[,] speed_data = new string[u_data.GetLength(0), u_data.GetLength(1)];
            for (int i = 0; i < u_data.GetLength(0); i++)
            {
                for (int j = 0; j < u_data.GetLength(1); j++)
                {
                    if (!(u_data[i, j].Equals("nan")))
                    {
                        double u_square = Math.Pow(Double.Parse(u_data[i, j]), 2);
                        double v_square = Math.Pow(Double.Parse(v_data[i, j]), 2);
                        double sum = u_square + v_square;
                        double speed = Math.Sqrt(sum);
                        speed_data[i, j] = speed.ToString();
                    }
                    else if (u_data[i, j].Equals("nan"))
                    { speed_data[i, j] = "nan"; }
                }

            }
            return speed_data;
        }
        /* math_direction */
        public string[,] math_direction(string[,] u_data, string[,] v_data, double pi)
        {
            string[,] direction_data = new string[u_data.GetLength(0), u_data.GetLength(1)];
            for (int i = 0; i < u_data.GetLength(0); i++)
            {
                for (int j = 0; j < u_data.GetLength(1); j++)
                {
                    if (!(u_data[i, j].Equals("nan")))
                    {
                        // Atan2(u, v) lies in [-π, π], so the result is in [0, 360]. For example,
                        // u=1 and v=0 give 180+90=270, and u=0 and v=-1 give 360.
                        double direction = 180 + (180 / pi) * (Math.Atan2(Double.Parse(u_data[i, j]), Double.Parse(v_data[i, j])));
                        direction_data[i, j] = direction.ToString();
                    }
                    else if (u_data[i, j].Equals("nan"))
                    { direction_data[i, j] = "nan"; }
                }

            }
            return direction_data;
        }
        /// <summary>
        /// Turns CSV text into a rows × columns string grid.
        /// </summary>
        public string[,] Change_array(string read_text)
        {
            // Turning '\n' into '\r' means LF and CRLF files both split into lines;
            // RemoveEmptyEntries then drops the empty pieces between "\r\r" and any blank lines.
            read_text = read_text.Replace('\n', '\r');

            string[] read_split = read_text.Split(new char[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
            int N = read_split.Length;
            // The column count comes from the first row only. A later row with fewer cells throws
            // IndexOutOfRangeException, and extra cells are ignored.
            int M = read_split[0].Split(new char[] { ',' }).Length;

            string[,] data = new string[N, M];
            for (int i = 0; i < N; i++)
            {
                string[] cells = read_split[i].Split(new char[] { ',' });

                for (int j = 0; j < M; j++)
                {
                    // Any cell containing "nan" in any letter case is copied verbatim. Every other
                    // cell goes through float.Parse and back to a string, which rounds it to
                    // single precision.
                    if (!cells[j].ToLower().Contains("nan"))
                    {
                        float val = float.Parse(cells[j]);
                        data[i, j] = val.ToString();
                    }
                    else { data[i, j] = cells[j]; }

                }

            }
            return data;
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            WindSpeedData ws_data = null;
            // "as" yields null if the mapping holds another type, and the next line would then
            // throw NullReferenceException.
            ws_data = ReadObjectFromMMF("windSpeedData") as WindSpeedData;

            System.Console.WriteLine("wsd:" + ws_data.spd_values[0, 1]);

        }

        public void WriteObjectToMMF(string mmfFile, Object objectData, string name)
        {
            bool createdNew;
            MutexSecurity m_security = new MutexSecurity();
            MemoryMappedFileSecurity security = new MemoryMappedFileSecurity();
            // Gives the World SID wait and release rights on the mutex, so other accounts can
            // synchronize on it.
            m_security.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow));
            security.AddAccessRule(new AccessRule<MemoryMappedFileRights>("Everyone", MemoryMappedFileRights.FullControl, AccessControlType.Allow));
            // Opens the existing mutex if one with this name already exists; createdNew is then
            // false, which is only logged, and the write still goes ahead.
            mutex = new Mutex(false, "Global\\MyMutex", out createdNew, m_security);
            if (!createdNew)
                System.Console.WriteLine("There has been an error creating the mutex");
            else
                System.Console.WriteLine("mutex created successfully");
            byte[] byteArray = ObjectToByteArray(objectData);
            // The capacity equals the serialized length. CreateOrOpen attaches to an existing
            // mapping of the same name instead of creating a new one.
            mmf = MemoryMappedFile.CreateOrOpen(name, byteArray.Length,
                      MemoryMappedFileAccess.ReadWrite, MemoryMappedFileOptions.DelayAllocatePages, security, HandleInheritability.Inheritable);
            mmfList.Add(mmf);
            using (mmfWriter = mmf.CreateViewAccessor())
            {
                System.Console.WriteLine(name);
                // Only the copy into the view is guarded, so a reader can't take a half-written
                // buffer while both sides use the mutex.
                mutex.WaitOne();
                mmfWriter.WriteArray(0, byteArray, 0, byteArray.Length);
                mutex.ReleaseMutex();
            };
        }

        public byte[] ObjectToByteArray(Object inputObject)
        {
            BinaryFormatter bin = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bin.Serialize(ms, inputObject);
            return ms.ToArray();
        }
        /// <summary>
        /// Prepends "Global\\" to the name. OpenExisting throws if no mapping or mutex with that
        /// name exists yet.
        /// </summary>
        public Object ReadObjectFromMMF(string name)
        {
            System.Console.WriteLine(name);
            using (mmf2 = MemoryMappedFile.OpenExisting("Global\\" + name, MemoryMappedFileRights.Read))
            using (mmfReader = mmf2.CreateViewAccessor(0, 0, MemoryMappedFileAccess.Read))
            {
                Mutex mutex = Mutex.OpenExisting("Global\\MyMutex");
                mutex.WaitOne();
                byte[] data = new byte[mmfReader.Capacity];
                mmfReader.ReadArray(0, data, 0, data.Length);
                mutex.ReleaseMutex();
                return ByteArrayToObject(data);
            };
        }
        public Object ByteArrayToObject(byte[] buffer)
        {
            BinaryFormatter bin = new BinaryFormatter();
            // Without this binder, Deserialize would rebuild whatever types the stream names.
            bin.Binder = new WeatherDataBinder();
            MemoryStream ms = new MemoryStream(buffer);
            return bin.Deserialize(ms);
        }
        private void Button3_Click(object sender, EventArgs e)
        {
            WindDirectionData wd_data = null;
            wd_data = ReadObjectFromMMF("windDirectionData") as WindDirectionData;

            System.Console.WriteLine("wdd:" + wd_data.dir_values[0, 1]);
        }

        private void Button4_Click(object sender, EventArgs e)
        {
            WeatherDataInfo wdi_data = null;
            wdi_data = ReadObjectFromMMF("windDirectionInfo") as WeatherDataInfo;
            System.Console.WriteLine("wdi_file:" + wdi_data.fileName.GetType() + "// " + wdi_data.fileName[0]);
            System.Console.WriteLine("wdi_timeLayerNum:" + wdi_data.timeLayerNum.GetType() + "// " + wdi_data.timeLayerNum);
            System.Console.WriteLine("wdi_lat:" + wdi_data.latitudeNum.GetType() + "// " + wdi_data.latitudeNum);
            System.Console.WriteLine("wdi_lon:" + wdi_data.longitudeNum.GetType() + "// " + wdi_data.longitudeNum);
            System.Console.WriteLine("wdi_startTime:" + wdi_data.startTime.GetType() + "// " + wdi_data.startTime);
            System.Console.WriteLine("wdi_intervalTime:" + wdi_data.intervalTime.GetType() + "// " + wdi_data.intervalTime);
            System.Console.WriteLine("wdi_reserved:" + wdi_data.reserved.GetType() + "// " + wdi_data.reserved);
            // An array's string form is its type name, so this prints "System.Double[]" rather
            // than the four values.
            System.Console.WriteLine("wdi_geoInfo:" + wdi_data.geoInfo.GetType() + "// " + wdi_data.geoInfo);
        }

        private void Button5_Click(object sender, EventArgs e)
        {
            WeatherDataInfo wdi_data = null;
            wdi_data = ReadObjectFromMMF("windSpeedInfo") as WeatherDataInfo;
            // Prints only the first byte of fileName.
            System.Console.WriteLine("wdi_file:" + wdi_data.fileName.GetType() + "// " + wdi_data.fileName[0]);
            System.Console.WriteLine("wdi_timeLayerNum:" + wdi_data.timeLayerNum.GetType() + "// " + wdi_data.timeLayerNum);
            System.Console.WriteLine("wdi_lat:" + wdi_data.latitudeNum.GetType() + "// " + wdi_data.latitudeNum);
            System.Console.WriteLine("wdi_lon:" + wdi_data.longitudeNum.GetType() + "// " + wdi_data.longitudeNum);
            System.Console.WriteLine("wdi_startTime:" + wdi_data.startTime.GetType() + "// " + wdi_data.startTime);
            System.Console.WriteLine("wdi_intervalTime:" + wdi_data.intervalTime.GetType() + "// " + wdi_data.intervalTime);
            System.Console.WriteLine("wdi_reserved:" + wdi_data.reserved.GetType() + "// " + wdi_data.reserved);
            System.Console.WriteLine("wdi_geoInfo:" + wdi_data.geoInfo.GetType() + "// " + wdi_data.geoInfo);
        }
    }
}
