/*
 * Holds a list of Modbus item definitions and saves or loads it as an XML file. SaveToXml writes
 * the whole object through XmlSerializer, and the static LoadFromXml builds a new instance from a
 * file, returning null when the file does not exist. Items are added to the public Data list
 * directly, and no address or count checks are made here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace JaldeDor
{
    /// <summary>
    /// Files must use this root element name and namespace, or deserialization fails.
    /// </summary>
    [XmlRootAttribute("ModbusItems", Namespace = "JaldeDor", IsNullable = false)]
    public class ModbusItems
    {

        /// <summary>
        /// XmlSerializer writes these enum members by name, so renaming one breaks existing files.
        /// </summary>
        public enum ModbusArea
        {
            Q = 0,
            I = 1,
            A = 2,
            V = 3
        }
        public enum ModbusType
        {
            Int16,      //Int16     signed
            UInt16,     //UInt16    Unsigned
            Int32,      //Int32     signed
            UInt32,     //UInt32    Unsigned
            Float,      //float     
            ASCII,      //ascii string
            UTF8,       //utf-8 string
        }
        public class ItemConfig
        {
            public ItemConfig()
            { }
            /// <summary>
            /// Only address, area and type are required; the defaults give one item, byte order 0,
            /// and an empty memo and code.
            /// </summary>
            public ItemConfig(int DataAddr, ModbusArea DataArea, ModbusType DataType, string MemoInfo = "", int ByteOrder = 0, int DataCount = 1, string Code = "")
            {
                this.DataAddr = DataAddr;
                this.DataCount = DataCount;
                this.MemoInfo = MemoInfo;
                this.DataArea = DataArea;
                this.DataType = DataType;
                this.ByteOrder = ByteOrder;
                this.Code = Code;
            }
            //数据存储地址
            public int DataAddr;
            public int DataCount;//如果是string,则为字节数，其他，为个数
            public string MemoInfo; //描述
            public ModbusArea DataArea;//量
            public ModbusType DataType;//存储类型 
            public int ByteOrder;
            //读写数据的代码
            public string Code;
        }

        /// <summary>
        /// 保存到XML
        /// </summary>
        /// <param name="filePath"></param>
        public void SaveToXml(string filePath)
        {
            // A null or empty path skips writing; otherwise StreamWriter overwrites any existing
            // file.
            if (!string.IsNullOrEmpty(filePath))
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(this.GetType(), new Type[] { 
                        typeof(ModbusItems.ModbusArea),
                        typeof(ModbusItems.ModbusType),                    
                        typeof(ModbusItems.ItemConfig),
                    });
                    serializer.Serialize(sw, this);
                }
            }
        }

        public static ModbusItems LoadFromXml(string filePath)
        {
            ModbusItems MyItems = null;
            // A missing file yields null rather than an exception, so callers must check the
            // result; malformed XML still throws from Deserialize.
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ModbusItems));
                    MyItems = (ModbusItems)serializer.Deserialize(xr);
                }
            }
            return MyItems;
        }



        /// <summary>
        /// A new instance starts with an empty list, and deserialization fills this list with items
        /// read from the file.
        /// </summary>
        public List<ItemConfig> Data = new List<ItemConfig>();
    }
}
