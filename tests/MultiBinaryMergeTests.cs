/*
 * Runs the built merge program through dotnet, with its working directory set to a temporary
 * folder that belongs to one test instance. Tests write input files filled with one repeated byte,
 * then check standard output and the files left in the folder. Arguments are a file count, an
 * image size in KB and a hex fill byte, then the output name, then a file name, hex offset and
 * size limit in KB for each file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace FirmwareTools.Tests
{
    /// <summary>
    /// Runs the built MultiBinaryMerge program as a user does, in a temporary folder of its own.
    /// </summary>
    public class MultiBinaryMergeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and
        /// Dispose deletes it recursively.
        /// </summary>
        readonly DirectoryInfo dir = Directory.CreateTempSubdirectory();

        public void Dispose() => dir.Delete(true);

        string Run(params string[] args)
        {
            // The working directory lets bare names such as a.bin resolve inside the folder, and
            // stdout is redirected so the test can read it.
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = dir.FullName, RedirectStandardOutput = true };
            // The assembly that holds BinFile is the program itself, so dotnet runs that dll.
            start.ArgumentList.Add(typeof(MultiBinaryMerge.BinFile).Assembly.Location);
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            using var process = Process.Start(start)!;
            // Output is read to the end before WaitForExit so a full pipe cannot leave the child
            // blocked.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        byte[] Write(string name, byte value, int length)
        {
            byte[] data = Enumerable.Repeat(value, length).ToArray();
            File.WriteAllBytes(Path.Combine(dir.FullName, name), data);
            return data;
        }

        [Fact]
        public void Merges_binaries_at_hex_offsets_into_a_filled_image()
        {
            byte[] a = Write("a.bin", 0x11, 1000);
            byte[] b = Write("b.bin", 0x22, 600);
            byte[] c = Write("c.bin", 0x33, 512);

            // Offsets 0x300 and 0xC00 are 768 and 3072; c ends at 3584, so bytes 1368 to 3071 and
            // 3584 to 4095 keep the 0xA5 fill.
            string output = Run("3", "4", "A5", "out.bin", "a.bin", "0", "1", "b.bin", "300", "1", "c.bin", "C00", "1");

            // b.bin starts at 0x300, inside a.bin, and overwrites its last 232 bytes.
            byte[] expected = Enumerable.Repeat((byte)0xA5, 4 * 1024).ToArray();
            a.CopyTo(expected, 0);
            // b is copied after a so the overlap holds b's bytes.
            b.CopyTo(expected, 0x300);
            c.CopyTo(expected, 0xC00);
            Assert.Contains("Generate Success!", output);
            Assert.Equal(expected, File.ReadAllBytes(Path.Combine(dir.FullName, "out.bin")));
        }

        [Fact]
        public void Fewer_than_ten_arguments_prints_usage_and_writes_nothing()
        {
            Write("a.bin", 0x11, 16);

            // Seven arguments are below the ten that one binary needs.
            string output = Run("1", "4", "FF", "out.bin", "a.bin", "0", "1");

            Assert.Contains("Usage: Binary Number <Decimal>", output);
            Assert.Equal(new[] { "a.bin" }, dir.GetFiles().Select(f => f.Name));
        }

        [Fact]
        public void Binary_larger_than_its_size_stops_before_any_output()
        {
            Write("a.bin", 0x11, 16);
            Write("b.bin", 0x22, 1025);

            // b.bin is 1025 bytes, one byte over its 1 KB limit, while a.bin fits.
            string output = Run("2", "4", "FF", "out.bin", "a.bin", "0", "1", "b.bin", "800", "1");

            Assert.Contains("b.bin File Size is larger than 1 KB", output);
            // No out.bin shows that the size check runs before any output is written.
            Assert.False(File.Exists(Path.Combine(dir.FullName, "out.bin")));
        }
    }
}
