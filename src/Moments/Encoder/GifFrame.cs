/*
 * Holds one frame as a width, a height and 32-bit colour pixels.
 */
using UnityEngine;

namespace Moments.Encoder
{
    public class GifFrame
    {
        public int Width;
        public int Height;
        public Color32[] Data;
    }
}
