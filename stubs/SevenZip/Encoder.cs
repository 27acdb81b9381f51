// Replacement for the LZMA SDK encoder members the program calls; the coding is SharpCompress's LZMA encoder.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    public enum CoderPropID
    {
        DictionarySize,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        Algorithm,
        NumFastBytes,
        MatchFinder,
        EndMarker
    }
}

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        // SharpCompress always codes with pb 2, lc 3, lp 0, algorithm 2 and match finder bt4 (indexed by CoderPropID).
        static readonly object[] SharpCompressFixed = { null, 2, 3, 0, 2, null, "bt4", null };
        int dictionarySize = 1 << 20;
        int numFastBytes = 32;
        bool endMarker = false;

        public void SetCoderProperties(CoderPropID[] propIDs, object[] properties)
        {
            for (int i = 0; i < propIDs.Length; i++)
            {
                object value = properties[i];
                switch (propIDs[i])
                {
                    case CoderPropID.DictionarySize: dictionarySize = (int)value; break;
                    case CoderPropID.NumFastBytes: numFastBytes = (int)value; break;
                    case CoderPropID.EndMarker: endMarker = (bool)value; break;
                    default:
                        if (!SharpCompressFixed[(int)propIDs[i]].Equals(value))
                            throw new NotSupportedException(propIDs[i] + " = " + value);
                        break;
                }
            }
        }

        LzmaStream Open(Stream outStream)
        {
            return new LzmaStream(new LzmaEncoderProperties(endMarker, dictionarySize, numFastBytes), false, outStream);
        }

        /// <summary>Writes the 5 coder-property bytes: lc/lp/pb byte, then the dictionary size.</summary>
        public void WriteCoderProperties(Stream outStream)
        {
            byte[] props = Open(Stream.Null).Properties;
            outStream.Write(props, 0, props.Length);
        }

        /// <summary>Codes the rest of inStream into outStream; the sizes (-1: unknown) and progress are not used.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            using (LzmaStream lzma = Open(outStream))
            {
                inStream.CopyTo(lzma);
            }
        }
    }
}
