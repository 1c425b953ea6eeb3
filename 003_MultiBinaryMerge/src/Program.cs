/*
 * Builds one binary image of a fixed size by filling a buffer with a chosen byte, copying several
 * input files into it at given offsets, and writing it out. The arguments are a header of four
 * values followed by one triple per input file: name, hexadecimal offset, and size limit in
 * kilobytes. Each file is read whole and checked against its limit before it is copied. The first
 * file over its limit ends the run before any output is written. Files are copied in argument
 * order, so where regions overlap, the later file's bytes remain.
 */
using System;
using System.IO;

namespace MultiBinaryMerge
{
    /// <summary>
    /// Holds one input file: its path, its start offset in the output, its allowed size in bytes,
    /// and its contents.
    /// </summary>
    public struct BinFile
    {
        public string FileName;
        public uint FileOffsets;
        public uint FileSize;
        public byte[] FileBuffer;
    }

    class Program
    {
        static void Main(string[] args)
        {
            string AppVersion = "01.00.00.00";             

            Console.WriteLine("**********************************************************************");
            Console.WriteLine("*       Multi-Binary Merge Tool                                      *");
            Console.WriteLine("*       Version : {0}                                        *", AppVersion);
            Console.WriteLine("*       Maintainer : maintainer@vendor.example                       *");
            Console.WriteLine("*       Copyright (C) 2017-201? Example Devices Inc.                 *");
            Console.WriteLine("*       All Right Reserved.                                          *");
            Console.WriteLine("**********************************************************************");
            
            // With fewer than ten arguments, the header plus two full file triples is not present,
            // so only the usage text is printed.
            if (args.Length == 0 || args.Length < 10)
            {
                Console.WriteLine("Usage: Binary Number <Decimal>");
                Console.WriteLine("Usage: Target Binary Size <KB>");
                Console.WriteLine("Usage: Fill Data <Hexadecimal>");
                Console.WriteLine("Usage: Output File Name <bin>");
                Console.WriteLine("Usage: Binary 1 File Name <bin>");
                Console.WriteLine("Usage: Binary 1 Offsets <Hexadecimal>");
                Console.WriteLine("Usage: Binary 1 Size <KB>");
                Console.WriteLine("Usage: Binary 2 File Name <bin>");
                Console.WriteLine("Usage: Binary 2 Offsets <Hexadecimal>");
                Console.WriteLine("Usage: Binary 2 Size <KB>");
                Console.WriteLine("...");

                return;
            }

            UInt32 FileSum = Convert.ToUInt32(args[0], 10);
            // The size is given in kilobytes and scaled to bytes, so 64 becomes 65536.
            UInt32 FileLen = Convert.ToUInt32(args[1], 10) * 1024;
            Byte FillByte = Convert.ToByte(args[2], 16);
            string OutputFile = args[3];

            byte[] buffer = new Byte[FileLen];
            buffer.Initialize();
            // Every byte starts as the fill value, so gaps between the copied files keep it.
            for (int o = 0; o < buffer.Length; o++)
            {
                buffer[o] = FillByte;
            }

            BinFile[] mergefile = new BinFile[FileSum];
            for (int i = 0; i < FileSum; i++)
            {
                // Triple i starts at index 4 + 3i; for i = 1, the name is args[7], the offset is
                // args[8] and the size is args[9].
                mergefile[i].FileName = args[4 + i * 3];
                mergefile[i].FileOffsets = Convert.ToUInt32(args[5 + i * 3], 16);
                mergefile[i].FileSize = Convert.ToUInt32(args[6 + i * 3], 10) * 1024;
                mergefile[i].FileBuffer = File.ReadAllBytes(mergefile[i].FileName);

                // The limit is compared in bytes, so a file exactly at its limit passes.
                if (mergefile[i].FileBuffer.Length > mergefile[i].FileSize)
                {
                    Console.WriteLine("{0} File Size is larger than {1:d} KB", mergefile[i].FileName, (mergefile[i].FileSize / 1024).ToString());

                    return;
                }

                Array.Copy(mergefile[i].FileBuffer, 0, buffer, mergefile[i].FileOffsets, mergefile[i].FileBuffer.Length);
            }

            // The stream's buffer size is set to the image length, and the whole image is written
            // in one call.
            var writer = new BinaryWriter(File.Create(OutputFile, (int)FileLen, FileOptions.None));
            writer.Write(buffer);
            writer.Close();

            Console.WriteLine("Binary File {0} Generate Success!", OutputFile);
        }
    }
}
