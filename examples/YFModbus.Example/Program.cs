/*
 * Builds two item configurations, saves them as XML to the path given as the first argument (or
 * items.xml), then loads that file back and prints every field of each item.
 */
using System;
using JaldeDor;

string path = args.Length > 0 ? args[0] : "items.xml";
ModbusItems items = new ModbusItems();
items.Data.Add(new ModbusItems.ItemConfig(100, ModbusItems.ModbusArea.A, ModbusItems.ModbusType.Float, "temperature"));
// The trailing arguments are MemoInfo "name", ByteOrder 1, DataCount 16 and Code "ReadName", in
// that order.
items.Data.Add(new ModbusItems.ItemConfig(200, ModbusItems.ModbusArea.V, ModbusItems.ModbusType.ASCII, "name", 1, 16, "ReadName"));
items.SaveToXml(path);
foreach (ModbusItems.ItemConfig item in ModbusItems.LoadFromXml(path).Data)
{
    Console.WriteLine($"{item.DataArea}{item.DataAddr} {item.DataType} x{item.DataCount} order {item.ByteOrder} {item.MemoInfo} {item.Code}");
}
