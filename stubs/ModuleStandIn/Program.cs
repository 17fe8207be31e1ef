// Stand-in for the wireless M-Bus radio module, which can't be had here. It plays the module of
// shared/module-protocol.md on its standard input and output, for socat to put on a pty: it keeps
// the module's key, its meter table and its telegram store, and every few seconds hears the meters
// of the file named on its command line. The readings are the file's own records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WMBus;

namespace ModuleStandIn
{
    class Meter
    {
        public UInt16 ID;
        public byte[] Ident;
        public byte[] Key = new byte[16];
    }

    // A line of the meters file: identificator, quality, data records.
    class OnAir
    {
        public byte[] Ident;
        public byte Quality;
        public byte[] Records;
    }

    class Telegram
    {
        public UInt16 ID;
        public byte[] Records;
    }

    static class Program
    {
        const int StoreSize = 8;

        static readonly Stream output = Console.OpenStandardOutput();
        static readonly object sync = new object();
        static readonly List<Meter> meters = new List<Meter>();
        static readonly List<Telegram> store = new List<Telegram>();
        static byte[] moduleKey = new byte[16];
        static UInt16 lastMeterID, lastTelegramID;
        static byte accessNumber;

        // Usage: ModuleStandIn.exe METERS_FILE [SECONDS]
        static void Main(string[] args)
        {
            List<OnAir> onAir = File.ReadAllLines(args[0])
                .Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(fields => fields.Length >= 2 && !fields[0].StartsWith("#"))
                .Select(fields => new OnAir
                {
                    Ident = Utils.ConvertHexStringToByteArray(fields[0]),
                    Quality = byte.Parse(fields[1]),
                    Records = Utils.ConvertHexStringToByteArray(string.Concat(fields.Skip(2))),
                }).ToList();
            int seconds = args.Length > 1 ? int.Parse(args[1]) : 5;

            Thread radio = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(seconds * 1000);
                    lock (sync) onAir.ForEach(Hear);
                }
            });
            radio.IsBackground = true;
            radio.Start();

            Stream input = Console.OpenStandardInput();
            List<byte> received = new List<byte>();
            byte[] buff = new byte[256];
            int count;
            while ((count = input.Read(buff, 0, buff.Length)) > 0)
            {
                received.AddRange(buff.Take(count));
                while (true)
                {
                    int start = received.IndexOf(0xFF);
                    received.RemoveRange(0, start < 0 ? received.Count : start);
                    if (received.Count < 3 || received.Count < 5 + received[2]) break;
                    int length = received[2];
                    byte[] frame = received.Take(5 + length).ToArray();
                    received.RemoveRange(0, 5 + length);
                    byte[] payload = frame.Skip(3).Take(length).ToArray();
                    lock (sync)
                    {
                        if (Utils.AddCrc(frame.Take(3 + length).ToArray()).SequenceEqual(frame)) Handle(frame[1], payload);
                        else Ack(frame[1], 0x01);
                    }
                }
            }
        }

        static void Handle(byte code, byte[] payload)
        {
            int length = payload.Length;
            Meter meter = length >= 2 ? meters.FirstOrDefault(m => m.ID == Utils.BytesToUInt16(payload, 0)) : null;
            switch (code)
            {
                case 0x01: // Ping
                case 0x02: // Reset
                    Ack(code, 0x00);
                    break;
                case 0x03: // Clean up lost telegrams
                    store.Clear();
                    Ack(code, 0x00);
                    break;
                case 0x04: // Get configuration
                    if (length != 1) Ack(code, 0x02);
                    else if (payload[0] != 0x01) Ack(code, 0x01);
                    else Answer(code, new byte[] { 0x01 }.Concat(moduleKey).ToArray());
                    break;
                case 0x05: // Set configuration
                    if (length != 17) Ack(code, 0x02);
                    else if (payload[0] != 0x01) Ack(code, 0x01);
                    else { moduleKey = payload.Skip(1).ToArray(); Ack(code, 0x00); }
                    break;
                case 0x06: // Add meter: ident, key when given
                    if (length != 8 && length != 24) { Ack(code, 0x02); break; }
                    byte[] ident = payload.Take(8).ToArray();
                    Meter added = meters.FirstOrDefault(m => m.Ident.SequenceEqual(ident));
                    if (added == null) meters.Add(added = new Meter { ID = ++lastMeterID, Ident = ident });
                    if (length == 24) added.Key = payload.Skip(8).ToArray();
                    Answer(code, Word(added.ID));
                    break;
                case 0x07: // Get identificator
                case 0x08: // Get meter key
                    if (length != 2) Ack(code, 0x02);
                    else if (meter == null) Ack(code, 0x03);
                    else Answer(code, code == 0x07 ? meter.Ident : meter.Key);
                    break;
                case 0x09: // Set meter key
                    if (length != 18) Ack(code, 0x02);
                    else if (meter == null) Ack(code, 0x03);
                    else { meter.Key = payload.Skip(2).ToArray(); Ack(code, 0x00); }
                    break;
                case 0x0A: // Remove meter, FF FF: all
                    if (length != 2) Ack(code, 0x02);
                    else if (payload[0] == 0xFF && payload[1] == 0xFF) { meters.Clear(); Ack(code, 0x00); }
                    else if (meter == null) Ack(code, 0x03);
                    else { meters.Remove(meter); Ack(code, 0x00); }
                    break;
                case 0x0B: // Count meters
                    if (length != 0) Ack(code, 0x02);
                    else Answer(code, Word((UInt16)meters.Count));
                    break;
                case 0x0C: // Read the whole telegram, then forget it
                    Telegram telegram = length == 2 ? store.FirstOrDefault(t => t.ID == Utils.BytesToUInt16(payload, 0)) : null;
                    if (length != 2) Ack(code, 0x02);
                    else if (telegram == null) Ack(code, 0x04);
                    else { store.Remove(telegram); Answer(code, telegram.Records); }
                    break;
                default:
                    Ack(code, 0x01);
                    break;
            }
        }

        // A meter in the table gets its telegram stored and announced; any other is a new meter.
        static void Hear(OnAir heard)
        {
            Meter meter = meters.FirstOrDefault(m => m.Ident.SequenceEqual(heard.Ident));
            if (meter == null)
            {
                Send(0x81, heard.Ident.Concat(new[] { heard.Quality }).ToArray());
            }
            else if (store.Count >= StoreSize)
            {
                Send(0x80, new byte[] { 0x01, 0x00 });
            }
            else
            {
                Telegram telegram = new Telegram { ID = ++lastTelegramID, Records = heard.Records };
                store.Add(telegram);
                // status, request, telegram ID, meter ID, control info, length, access number,
                // flags, meter status (connected), quality
                Send(0x80, new byte[] { 0x00, 0x00 }.Concat(Word(telegram.ID)).Concat(Word(meter.ID))
                    .Concat(new byte[] { 0x72, (byte)heard.Records.Length, accessNumber++, 0x00, 0x08, heard.Quality }).ToArray());
            }
        }

        static byte[] Word(UInt16 value)
        {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        static void Ack(byte code, byte confirmation)
        {
            Send(code, new byte[] { 0x00, confirmation });
        }

        static void Answer(byte code, byte[] data)
        {
            Send(code, new byte[] { 0x01 }.Concat(data).ToArray());
        }

        static void Send(byte code, byte[] payload)
        {
            byte[] frame = Utils.AddCrc(new byte[] { 0xFF, code, (byte)payload.Length }.Concat(payload).ToArray());
            output.Write(frame, 0, frame.Length);
            output.Flush();
        }
    }
}
