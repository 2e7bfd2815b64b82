/*
 * Mirrors and quarter-turns bitmaps pixel by pixel. Each method copies the source's flat row-major
 * Pixels array into a 2-D array indexed [x, y] and remaps every coordinate into a second array. It
 * then writes that array back, row by row, into a newly allocated bitmap, so the input bitmap is
 * left as it was. Turns of 90 or 270 degrees swap the output's width and height, while 180 degrees
 * and mirroring keep them.
 */
using System.Windows.Media.Imaging;

namespace PhotoRotator.HelperClass
{
    public class Rotator
    {
        /// <summary>
        /// Flips the image horizontally: column x moves to width-1-x and rows stay where they are.
        /// </summary>
        public static WriteableBitmap WBMirror(WriteableBitmap wb)
        {
            WriteableBitmap TempBitmap = new WriteableBitmap(wb.PixelWidth, wb.PixelHeight);
            // SourcePixels holds the source as [x, y]; Pixels receives the transformed result before
            // it is written back row by row.
            int[,] Pixels = new int[wb.PixelWidth, wb.PixelHeight];
            int[,] SourcePixels = new int[wb.PixelWidth, wb.PixelHeight];

            for (int y = 0; y < wb.PixelHeight; y++)
            {
                for (int x = 0; x < wb.PixelWidth; x++)
                {
                    // Row-major index: with width 4, the pixel at (1, 2) is at 4*2+1 = 9.
                    SourcePixels[x, y] = wb.Pixels[wb.PixelWidth * y + x];
                }
            }

            for (int row = 0; row < SourcePixels.GetLength(1); row++)
            {
                for (int col = 0; col < SourcePixels.GetLength(0); col++)
                {
                    // With width 4, column 0 lands in column 3 and column 3 in column 0; the rows
                    // are unchanged.
                    Pixels[SourcePixels.GetLength(0) - col - 1, row] = SourcePixels[col, row];
                }
            }

            for (int row = 0; row < Pixels.GetLength(1); row++)
            {
                for (int col = 0; col < Pixels.GetLength(0); col++)
                {
                    // The same width*row+col formula turns the 2-D result back into the flat
                    // Pixels layout.
                    TempBitmap.Pixels[TempBitmap.PixelWidth * row + col] = Pixels[col, row];
                }
            }

            return TempBitmap;
        }

        /// <summary>
        /// The angle must be one of the listed multiples of 90 between -360 and 360. Any other
        /// value, such as 45 or 450, reaches the default case and returns null.
        /// </summary>
        public static WriteableBitmap WBRotate(WriteableBitmap wb, int CounterclockwiseAngle)
        {
            // New size of image will be - 
            // 1) Rotate by _0_ degree, WriteableBitmap does not have to be changed-
            // 2) Rotate by _90_ degree, width has changed with height.
            // 3) Rotate by _180_ degree, width and height stay the same.
            // 4) Rotate by _270_ degree, width has changed with height.

            int x, y;
            int[,] SourcePixels = new int[wb.PixelWidth, wb.PixelHeight];
            for (y = 0; y < wb.PixelHeight; y++)
            {
                for (x = 0; x < wb.PixelWidth; x++)
                {
                    SourcePixels[x, y] = wb.Pixels[wb.PixelWidth * y + x];
                }
            }

            // Each pair of cases is the same turn: 90 equals -270, and 270 equals -90.
            switch (CounterclockwiseAngle)
            {
                /****************************** 360 Degree ********************************/

                case 0:
                case 360:
                case -360:
                    {
                        WriteableBitmap TempBitmap = new WriteableBitmap(wb.PixelWidth, wb.PixelHeight);
                        // SourcePixels is copied straight back because 0 and 360 degrees change
                        // nothing.
                        for (int row = 0; row < SourcePixels.GetLength(1); row++)
                        {
                            for (int col = 0; col < SourcePixels.GetLength(0); col++)
                            {
                                TempBitmap.Pixels[TempBitmap.PixelWidth * row + col] = SourcePixels[col, row];
                            }
                        }
                        return TempBitmap;
                    }

                /****************************** 90 ********************************/

                case 90:
                case -270:
                    {
                        // A quarter turn swaps the dimensions, so the new width is the old height.
                        WriteableBitmap TempBitmap = new WriteableBitmap(wb.PixelHeight, wb.PixelWidth);
                        int[,] Pixels = new int[wb.PixelHeight, wb.PixelWidth];
                        for (int col = 0; col < SourcePixels.GetLength(0); col++)
                        {
                            for (int row = 0; row < SourcePixels.GetLength(1); row++)
                            {
                                // Source pixel (x, y) moves to (y, W-1-x), a counterclockwise
                                // turn. With W=4 and H=3, the top-right pixel (3, 0) becomes the
                                // new top-left (0, 0), and (0, 0) goes to (0, 3), the bottom-left.
                                Pixels[row, SourcePixels.GetLength(0) - col - 1] = SourcePixels[col, row];
                            }
                        }
                        for (int row = 0; row < Pixels.GetLength(1); row++)
                        {
                            for (int col = 0; col < Pixels.GetLength(0); col++)
                            {
                                // Pixels is sized [H, W], so GetLength(0) equals the new width
                                // used in the index.
                                TempBitmap.Pixels[TempBitmap.PixelWidth * row + col] = Pixels[col, row];
                            }
                        }
                        return TempBitmap;
                    }

                /****************************** 180 ********************************/

                case 180:
                case -180:
                    {
                        WriteableBitmap TempBitmap = new WriteableBitmap(wb.PixelWidth, wb.PixelHeight);
                        int[,] Pixels = new int[wb.PixelWidth, wb.PixelHeight];
                        for (int col = 0; col < SourcePixels.GetLength(0); col++)
                        {
                            for (int row = 0; row < SourcePixels.GetLength(1); row++)
                            {
                                // (x, y) moves to (W-1-x, H-1-y); with W=4 and H=3, (0, 0) ends up
                                // at (3, 2).
                                Pixels[SourcePixels.GetLength(0) - col - 1, SourcePixels.GetLength(1) - row - 1] = SourcePixels[col, row];
                            }
                        }
                        for (int row = 0; row < Pixels.GetLength(1); row++)
                        {
                            for (int col = 0; col < Pixels.GetLength(0); col++)
                            {
                                TempBitmap.Pixels[TempBitmap.PixelWidth * row + col] = Pixels[col, row];
                            }
                        }
                        return TempBitmap;
                    }

                /****************************** 270 ********************************/

                case 270:
                case -90:
                    {
                        WriteableBitmap TempBitmap = new WriteableBitmap(wb.PixelHeight, wb.PixelWidth);
                        int[,] Pixels = new int[wb.PixelHeight, wb.PixelWidth];
                        for (int col = 0; col < SourcePixels.GetLength(0); col++)
                        {
                            for (int row = 0; row < SourcePixels.GetLength(1); row++)
                            {
                                // (x, y) moves to (H-1-y, x), a clockwise quarter turn. With W=4
                                // and H=3, the top-left (0, 0) becomes the new top-right (2, 0).
                                Pixels[SourcePixels.GetLength(1) - row - 1, col] = SourcePixels[col, row];
                            }
                        }
                        for (int row = 0; row < Pixels.GetLength(1); row++)
                        {
                            for (int col = 0; col < Pixels.GetLength(0); col++)
                            {
                                TempBitmap.Pixels[TempBitmap.PixelWidth * row + col] = Pixels[col, row];
                            }
                        }
                        return TempBitmap;
                    }

                /****************************** None ********************************/

                default:
                    // Callers pass this result on directly, so only the listed angles are
                    // expected.
                    return null;
            }
        }
    }
}
