/*
 * Tests the frigobus client, the cfgFile reader and frigobusDictionary against the device from
 * deviceFixture, checking results in the device's registers as well as through the bus. A frigobus
 * connects when it is constructed and reports the outcome through getConnectionResult. ReadData
 * returns an object whose getData value is typed by the ID and whose getValid flag marks a failed
 * read. readCfg turns text lines into a parsed cfgFile. sendConf writes each entry, verifies it
 * and reports progress through four events, which sendAndRecord logs in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using frigoDevice;
using modbus_lib;
using Xunit;

namespace frigoTests
{
    public class modbusLibTests : deviceFixture
    {
        private cfgFile readCfg(params string[] lines)
        {
            // read runs before the file is deleted and the entries are used afterwards, so cfgFile
            // keeps what it parsed in memory.
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            cfgFile cfg = new cfgFile(new FileInfo(path));
            cfg.read();
            File.Delete(path);
            return cfg;
        }

        [Fact]
        public void ReadDataReturnsTypedValues()
        {
            device.set("0108=1");
            device.set("0109=2");
            frigobus bus = new frigobus(IP, 1000);
            Assert.Equal(FRIGOBUS_CONNECTION_RESULT.ACK, bus.getConnectionResult());

            // Signed NUM values come back as Int16 in tenths: -185 stands for -18.5.
            Assert.Equal((Int16)(-185), bus.ReadData(FRIGOBUS_ID.NUM_S1TEMP_DC).getData());
            Assert.Equal((UInt16)1, bus.ReadData(FRIGOBUS_ID.MISC_T06_TIPO_FRIGO).getData());
            Assert.Equal("FR-0042", bus.ReadData(FRIGOBUS_ID.STR_DEVICE_ID).getData());
            // The two registers set above join with the high word first, so 1 and 2 give
            // 0x00010002.
            Assert.Equal((UInt32)0x00010002, bus.ReadData(FRIGOBUS_ID.NUM_S1CONDSVC_MIN).getData());
        }

        [Fact]
        public void WriteDataStoresBigEndianBytes()
        {
            frigobus bus = new frigobus(IP, 1000);
            bus.WriteData(FRIGOBUS_ID.NUM_C01_TN_BT_2_DC, new byte[] { 0xFF, 0x47 });
            // The first byte lands in the high half of the register: FF then 47 gives 0xFF47, the
            // 16-bit form of -185.
            Assert.Equal(0xFF47, device.registers[0x200]);
        }

        [Fact]
        public void ConnectFailsWhenNothingListensOrTheIpIsMalformed()
        {
            device.stop();
            Assert.Equal(FRIGOBUS_CONNECTION_RESULT.NACK, new frigobus(IP, 1000).getConnectionResult());
            // Both failures end in NACK rather than an exception.
            Assert.Equal(FRIGOBUS_CONNECTION_RESULT.NACK, new frigobus("abc", 1000).getConnectionResult());
        }

        [Fact]
        public void ReadAfterTheDeviceIsGoneIsNotValid()
        {
            frigobus bus = new frigobus(IP, 1000);
            Assert.True(bus.ReadData(FRIGOBUS_ID.NUM_S1TEMP_DC).getValid());
            device.stop();
            // The bus object outlives the lost device; the failure shows up as an invalid result,
            // not a throw.
            Assert.False(bus.ReadData(FRIGOBUS_ID.NUM_S1TEMP_DC).getValid());
        }

        [Fact]
        public void ReadAndWriteReconnectAfterAFailedFirstConnect()
        {
            device.stop();
            frigobus writer = new frigobus(IP, 1000);
            frigobus reader = new frigobus(IP, 1000);
            // A write on a bus built with a malformed address returns without throwing.
            new frigobus("abc", 1000).WriteData(FRIGOBUS_ID.NUM_C01_TN_BT_2_DC, new byte[] { 0xFF, 0x47 });
            // A host whose queue is full drops the connection request: the connect times out.
            TcpListener full = new TcpListener(IPAddress.Loopback, 502);
            // Port 502 is the Modbus TCP port the bus dials, and the listener can bind it only
            // because device.stop freed it; the client below fills the single queue slot.
            full.Start(0);
            TcpClient queued = new TcpClient(IP, 502);
            frigobus timedOut = new frigobus(IP, 1000);
            Assert.Equal(FRIGOBUS_CONNECTION_RESULT.NACK, timedOut.getConnectionResult());
            queued.Close();
            // The listener must release the port before the new device binds it.
            full.Stop();
            // This replaces the fixture's device, so the assertions below read the new one.
            device = new frigoSlave();

            // The first call fails and reconnects; the next one goes through.
            writer.WriteData(FRIGOBUS_ID.NUM_C01_TN_BT_2_DC, new byte[] { 0xFF, 0x47 });
            writer.WriteData(FRIGOBUS_ID.NUM_C01_TN_BT_2_DC, new byte[] { 0xFF, 0x47 });
            Assert.Equal(0xFF47, device.registers[0x200]);
            // reader never connected and timedOut timed out; for each, the first read is invalid
            // and the second is valid.
            Assert.False(reader.ReadData(FRIGOBUS_ID.NUM_S1TEMP_DC).getValid());
            Assert.True(reader.ReadData(FRIGOBUS_ID.NUM_S1TEMP_DC).getValid());
            Assert.False(timedOut.ReadData(FRIGOBUS_ID.NUM_S1TEMP_DC).getValid());
            Assert.True(timedOut.ReadData(FRIGOBUS_ID.NUM_S1TEMP_DC).getValid());
        }

        [Fact]
        public void CfgFileKeepsOnlyWritableKnownEntries()
        {
            cfgFile cfg = readCfg("C01;-18,5", "S1TEMP;5", "NOPE;1", "SERIAL NUMBER;FR-0099");
            Assert.True(cfg.isValid());
            List<frigocfgEntry> conf = cfg.getConf();
            // Only C01 and SERIAL NUMBER survive, in file order; S1TEMP and the unknown NOPE are
            // dropped without making the file invalid.
            Assert.Equal(2, conf.Count);
            // -18,5 is read with a decimal comma as -185 tenths and stored as FF 47.
            Assert.Equal(new byte[] { 0xFF, 0x47 }, conf[0].getContent());
            Assert.Equal(FRIGOBUS_ID.STR_DEVICE_ID, conf[1].getID());
            // A string entry keeps its ASCII bytes.
            Assert.Equal(Encoding.ASCII.GetBytes("FR-0099"), conf[1].getContent());
        }

        [Fact]
        public void CfgFileIsNotValidWhenMissingReadOnlyOrBadNumber()
        {
            cfgFile missing = new cfgFile(new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg")));
            // read on a missing file does not throw; it leaves the file invalid.
            missing.read();
            Assert.False(missing.isValid());
            // One line with ALARM, or a non-number for C02, makes the whole file invalid even when
            // valid lines sit beside it.
            Assert.False(readCfg("S1TEMP;5", "ALARM;1").isValid());
            Assert.False(readCfg("C01;-18,5", "C02;abc").isValid());
        }

        private List<string> sendAndRecord(frigobus bus, cfgFile cfg)
        {
            List<string> events = new List<string>();
            bus.setWriteAmount += tot => events.Add("amount " + tot);
            bus.setWriteCount += tot => events.Add("written " + tot);
            bus.setVerifiedAmount += tot => events.Add("verified " + tot);
            bus.setFinished += () => events.Add("finished");
            bus.sendConf(cfg);
            return events;
        }

        [Fact]
        public void SendConfWritesAndVerifies()
        {
            frigobus bus = new frigobus(IP, 1000);
            List<string> events = sendAndRecord(bus, readCfg("C01;-18,5", "T02;1", "SERIAL NUMBER;FR-0099"));

            // amount gives the entry count first, then each entry raises written and then verified
            // with a running count, and finished comes last.
            Assert.Equal(new[] { "amount 3", "written 1", "verified 1", "written 2", "verified 2",
                                 "written 3", "verified 3", "finished" }, events);
            Assert.Equal(0xFF47, device.registers[0x200]);
            // T02;1 lands in register 0x21F, the same register that switched the panel tests to
            // Fahrenheit.
            Assert.Equal(1, device.registers[0x21F]);
            Assert.Equal("FR-0099", bus.ReadData(FRIGOBUS_ID.STR_DEVICE_ID).getData());

            // A caller with no progress handlers still gets its configuration written.
            new frigobus(IP, 1000).sendConf(readCfg("T02;0"));
            // Writing 0 shows the second send took effect, since the first one left 1 there.
            Assert.Equal(0, device.registers[0x21F]);
        }

        [Fact]
        public void SendConfCountsAnUnwritableValueWrittenButNotVerified()
        {
            frigobus bus = new frigobus(IP, 1000);
            List<string> events = sendAndRecord(bus, readCfg("C01;-18,5", "SERIAL NUMBER;FR-0099-TOO-LONG-X"));

            // The too-long serial counts as written 2 but raises no verified 2, finished still
            // follows, and the device keeps its old ID.
            Assert.Equal(new[] { "amount 2", "written 1", "verified 1", "written 2", "finished" }, events);
            Assert.Equal("FR-0042", bus.ReadData(FRIGOBUS_ID.STR_DEVICE_ID).getData());
        }

        [Fact]
        public void DictionaryLooksUpSidsAndIds()
        {
            frigobusDictionary dictionary = new frigobusDictionary();
            // A lookup by name gives a string that opens with the four-digit address and a space;
            // an unknown name gives an empty string.
            Assert.StartsWith("0300 ", dictionary.getStringFromId("SERIAL NUMBER"));
            Assert.Equal("", dictionary.getStringFromId("NOPE"));
            Assert.Equal(FRIGOBUS_ID.NUM_S1TEMP_DC, dictionary.getModbusIdFromId("0104"));
            // An unknown address maps to ALL_MODBUS_ID instead of throwing.
            Assert.Equal(FRIGOBUS_ID.ALL_MODBUS_ID, dictionary.getModbusIdFromId("9999"));
        }
    }
}
