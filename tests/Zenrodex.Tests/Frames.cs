using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alrilix.Mod5;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenrodex.Tests
{
    /// <summary>
    /// Lays out test frames: a byte is one byte, short, ushort, int, uint and float take their
    /// width in the given order, a string its ASCII bytes, a byte array itself.
    /// </summary>
    internal static class Frames
    {
        public const Endianness LE = Endianness.LittleEndian;
        public const Endianness BE = Endianness.BigEndian;

        public static byte[] Pack(Endianness order, params object[] parts)
        {
            List<byte> frame = new List<byte>();
            foreach (object part in parts)
            {
                byte[] bytes;
                if (part is byte b) bytes = new[] { b };
                else if (part is string s) bytes = Encoding.ASCII.GetBytes(s);
                else if (part is byte[] raw) bytes = raw;
                else
                {
                    bytes = (byte[])typeof(BitConverter).GetMethod("GetBytes", new[] { part.GetType() }).Invoke(null, new[] { part });
                    if (order == BE) Array.Reverse(bytes);
                }
                frame.AddRange(bytes);
            }
            return frame.ToArray();
        }

        public static byte[] Pad(byte[] frame, int size)
        {
            Array.Resize(ref frame, size);
            return frame;
        }

        public static float F(byte[] frame, int at, Endianness order = LE)
        {
            return ConvertFromBin.ToFloat(frame, at, order);
        }

        /// <summary>
        /// Sets every public float field of a command to a value of its own (1.5, 2.5, …), in
        /// declaration order.
        /// </summary>
        public static T Filled<T>(T command)
        {
            float value = 1.5f;
            foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(float)))
                field.SetValue(command, value++);
            return command;
        }

        /// <summary>
        /// Every public field of the command is found with the same value in the decoded reply.
        /// </summary>
        public static void SameFields(object command, object reply)
        {
            foreach (var field in command.GetType().GetFields())
                Assert.Equal(field.GetValue(command), reply.GetType().GetField(field.Name).GetValue(reply));
        }
    }
}
