/*
 * xUnit facts covering how ModbusItems round-trips through XML: the element layout it writes, the
 * values it loads back (defaults included), and how it handles an empty path, a missing file and a
 * DTD. Each test uses its own temporary file.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using JaldeDor;
using Xunit;

public class ModbusItemsTests
{
    [Fact]
    public void SaveWritesRootInNamespaceAndItemValues()
    {
        string path = Path.GetTempFileName();
        ModbusItems items = new ModbusItems();
        items.Data.Add(new ModbusItems.ItemConfig(40, ModbusItems.ModbusArea.I, ModbusItems.ModbusType.UInt32, "speed", 2, 3, "code"));
        items.SaveToXml(path);
        XElement root = XDocument.Load(path).Root;
        // The file is deleted before the asserts run, so it is removed even when an assert fails.
        File.Delete(path);
        // Every element sits in the JaldeDor namespace, so a lookup by bare name would return
        // null.
        XNamespace ns = "JaldeDor";
        Assert.Equal(ns + "ModbusItems", root.Name);
        // Items are written as ItemConfig children of a Data wrapper element.
        XElement item = root.Element(ns + "Data").Element(ns + "ItemConfig");
        Assert.Equal("40", item.Element(ns + "DataAddr").Value);
        Assert.Equal("I", item.Element(ns + "DataArea").Value);
        Assert.Equal("UInt32", item.Element(ns + "DataType").Value);
        Assert.Equal("speed", item.Element(ns + "MemoInfo").Value);
    }

    [Fact]
    public void LoadGivesBackSavedItems()
    {
        string path = Path.GetTempFileName();
        ModbusItems items = new ModbusItems();
        items.Data.Add(new ModbusItems.ItemConfig(7, ModbusItems.ModbusArea.Q, ModbusItems.ModbusType.Int16));
        items.Data.Add(new ModbusItems.ItemConfig(300, ModbusItems.ModbusArea.V, ModbusItems.ModbusType.UTF8, "label", 3, 20, "WriteLabel"));
        items.SaveToXml(path);
        ModbusItems loaded = ModbusItems.LoadFromXml(path);
        File.Delete(path);
        Assert.Equal(2, loaded.Data.Count);
        ModbusItems.ItemConfig first = loaded.Data[0], second = loaded.Data[1];
        // The three-argument constructor leaves MemoInfo "", ByteOrder 0, DataCount 1 and Code "".
        Assert.Equal((7, ModbusItems.ModbusArea.Q, ModbusItems.ModbusType.Int16, "", 0, 1, ""),
            (first.DataAddr, first.DataArea, first.DataType, first.MemoInfo, first.ByteOrder, first.DataCount, first.Code));
        Assert.Equal((300, ModbusItems.ModbusArea.V, ModbusItems.ModbusType.UTF8, "label", 3, 20, "WriteLabel"),
            (second.DataAddr, second.DataArea, second.DataType, second.MemoInfo, second.ByteOrder, second.DataCount, second.Code));
    }

    [Fact]
    public void EmptyPathMissingFileAndDtdAreHandled()
    {
        // Unlike GetTempFileName, this path is never created, so LoadFromXml must return null for
        // it.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xml");
        Assert.Null(Record.Exception(() => new ModbusItems().SaveToXml("")));
        Assert.Null(ModbusItems.LoadFromXml(path));
        File.WriteAllText(path, "<!DOCTYPE ModbusItems [<!ENTITY e \"x\">]><ModbusItems xmlns=\"JaldeDor\" />");
        // Loading a file that contains a DTD must fail with InvalidOperationException, which wraps
        // the XmlException.
        Exception refused = Assert.Throws<InvalidOperationException>(() => ModbusItems.LoadFromXml(path));
        Assert.IsType<XmlException>(refused.InnerException);
        File.Delete(path);
    }
}
