// Stand-in for NSpeex's SpeexEncoder and SpeexDecoder: not Speex, but a codec with the same calls that keeps the high
// byte of the mean of each four 16-bit samples (one byte for four samples, about Speex narrowband's rate, which the
// game's own AudioClipConverter.getTime counts on), so that recorded voice comes back out of the decoder.
namespace NSpeex
{
    public enum BandMode
    {
        Narrow,
    }

    public class SpeexEncoder
    {
        public SpeexEncoder(BandMode mode)
        {
        }

        // Returns the number of bytes written.
        public int Encode(short[] inData, int inOffset, int inCount, byte[] outData, int outOffset, int outCount)
        {
            int n = System.Math.Min((inCount + 3) / 4, outCount);
            for (int i = 0; i < n; i++)
            {
                int sum = 0, count = 0;
                for (int j = i * 4; j < i * 4 + 4 && j < inCount; j++, count++) sum += inData[inOffset + j];
                outData[outOffset + i] = (byte)((sum / count) >> 8);
            }
            return n;
        }
    }

    public class SpeexDecoder
    {
        public SpeexDecoder(BandMode mode, bool enhanced)
        {
        }

        // Returns the number of samples written; a lost frame gives silence.
        public int Decode(byte[] inData, int inOffset, int inCount, short[] outData, int outOffset, bool lostFrame)
        {
            int n = System.Math.Min(inCount * 4, outData.Length - outOffset);
            for (int i = 0; i < n; i++)
            {
                outData[outOffset + i] = lostFrame ? (short)0 : (short)((sbyte)inData[inOffset + i / 4] << 8);
            }
            return n;
        }
    }
}
