/*
 * Recolors the bitmap shown in a WPF Image by passing its pixel bytes to a native routine and
 * building a new WriteableBitmap from the bytes it writes back. ApplyColorTransformations converts
 * the source to 24-bit RGB and copies every byte into its own one-byte unmanaged block. It joins
 * the word list into a NUL-terminated ASCII buffer, takes a preset ColorCorrectionMatrix from
 * getColorCorrectionMatrix, fills a SliderValues from its float arguments, and then calls
 * process_mimic_data. The output blocks are read back in the same byte order, and all unmanaged
 * memory is released before the method returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using ObbeNo;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows;
using System.Linq;

namespace Obrefen.Printers.Extensions.Common.Model
{
    /// <summary>
    /// Each instance builds its own preset matrices, and callers only ever get copies of them
    /// because ColorCorrectionMatrix is a struct returned by value.
    /// </summary>
    public class ImageTransformUtility
    {
        /// <summary>
        /// transform for imageprewiew ans scan uploader
        /// </summary>
        [Serializable]
        public struct SliderValues
        {
            /// <summary>
            /// The struct crosses to native code by reference with the default sequential layout,
            /// so the native side sees these six floats in this declaration order; reordering them
            /// changes what it reads.
            /// </summary>
            public float lightness;
            public float contrast;
            public float saturation;
            /// <summary>
            /// ApplyColorTransformations fills cast_cyan from fCyanRed, cast_magenta from
            /// fMagentaGreen and cast_yellow from fYellowBlue.
            /// </summary>
            public float cast_cyan;
            public float cast_magenta;
            public float cast_yellow;
        }

        /// <summary>
        /// Holds 19 floats in a fixed order: lightness, the r, g and b triples, then the c, m and y
        /// triples. It is marshalled by reference in that order.
        /// </summary>
        [Serializable]
        public struct ColorCorrectionMatrix
        {
            public float lightness;

            //red weights
            public float r0; //red pixel value
            public float r1; //green pixel value
            public float r2; //blue pixel value

            //green weights
            public float g0;
            public float g1;
            public float g2;

            //blue weights
            public float b0;
            public float b1;
            public float b2;

            public float c0; //cyan pixel value
            public float c1; //magenta pixel value
            public float c2; //yellow pixel value
            public float m0;
            public float m1;
            public float m2;
            public float y0;
            public float y1;
            public float y2;

            /// <summary>
            /// Arguments map to fields strictly by position, so the preset initializers below are
            /// read by counting arguments, not by how their lines are broken.
            /// </summary>
            public ColorCorrectionMatrix(float _lightness,
                float _r0, float _r1, float _r2,
                float _g0, float _g1, float _g2,
                float _b0, float _b1, float _b2,
                float _c0, float _c1, float _c2,
                float _m0, float _m1, float _m2,
                float _y0, float _y1, float _y2)
            {
                lightness = _lightness;
                r0 = _r0;
                r1 = _r1;
                r2 = _r2;
                g0 = _g0;
                g1 = _g1;
                g2 = _g2;
                b0 = _b0;
                b1 = _b1;
                b2 = _b2;
                c0 = _c0;
                c1 = _c1;
                c2 = _c2;
                m0 = _m0;
                m1 = _m1;
                m2 = _m2;
                y0 = _y0;
                y1 = _y1;
                y2 = _y2;
            }
        }

        #region DLLImports

        [DllImport("belvinor-ColorByWords.dll", EntryPoint = "#1", CallingConvention = CallingConvention.Cdecl, CharSet=CharSet.Ansi)]
        private static extern void process_mimic_data(IntPtr[] src_mimic_data, IntPtr[] dst_mimic_data,
            int mimic_ptr_incr, int pixels_in_mimic, int pixels_per_scanline, int pad_scanline,
            ref ColorCorrectionMatrix _correction, ref SliderValues _slidr, ref IntPtr txt);

        #endregion

        /// <summary>
        /// The line breaks do not follow the field groups. Counted by position, this gives
        /// lightness 0, r = (1,0,0), g = (0,1,0), b = (0,0,1), c = (0,1,1), m = (1,0,1) and y =
        /// (1,1,0).
        /// </summary>
        private ColorCorrectionMatrix m_cc_default = new ColorCorrectionMatrix(
            0, 1, 0, 0,
            0, 1, 0, 0,
            0, 1, 0, 1, 1, 1,
            0, 1, 1, 1, 0);

        /// <summary>
        /// Here the groups do line up, and each CMY value is 1 minus the RGB value at the same
        /// position: 1 - 0.3 = 0.7, 1 - 0.59 = 0.41, 1 - 0.11 = 0.89.
        /// </summary>
        private ColorCorrectionMatrix m_cc_monochrome = new ColorCorrectionMatrix(
            0,   //Lightness
            0.3f, 0.3f, 0.3f,
            0.59f, 0.59f, 0.59f,
            0.11f, 0.11f, 0.11f,
            0.7f, 0.7f, 0.7f,    //Cyan
            0.41f, 0.41f, 0.41f, //Magenta
            0.89f, 0.89f, 0.89f);//Yellow

        /// <summary>
        /// Counted by position, m_cc_vivid, m_cc_display_LCD and m_cc_sRGB_Scientific hold the same
        /// 18 weights as m_cc_default and differ only in lightness: -0.2, 0.2 and -0.2.
        /// </summary>
        private ColorCorrectionMatrix m_cc_vivid = new ColorCorrectionMatrix(
            -0.2f,      //Lightness
            1, 0, 0,
            0, 1, 0,
            0, 0, 1, 0,
            1, 1, 1,
            0,
            1, 1, 1,
            0);
        private ColorCorrectionMatrix m_cc_display_LCD = new ColorCorrectionMatrix(0.2f,      //Lightness
            1, 0, 0,
            0, 1, 0,
            0, 0, 1, 0,
            1, 1, 1,
            0, 1, 1, 1, 0);
        private ColorCorrectionMatrix m_cc_sRGB_Scientific = new ColorCorrectionMatrix(-0.2f,    //Lightness
            1, 0, 0,
            0, 1, 0,
            0, 0, 1, 0,
            1, 1, 1,
            0, 1, 1, 1, 0);
        private ColorCorrectionMatrix m_cc_commercial = new ColorCorrectionMatrix(0,
            0.9f, 0.02f, 0,
            0, 0.8f, 0.2f,
            0, 0, 0.8f, 0,
            0.93f, 0.98f, 0.98f,
            0, 0.8f, 1,
            1, 0);
        private ColorCorrectionMatrix m_cc_euroscale = new ColorCorrectionMatrix(0,
            0.9f, 0, 0,
            0, 0.8f, 0.25f,
            0, 0.22f, 0.7f, 0,
            0.8f, 0.98f, 0.98f,
            0, 0.75f, 1,
            1, 0);
        private ColorCorrectionMatrix m_cc_swop = new ColorCorrectionMatrix(0,
            0.92f, 0, 0.02f,
            0, 0.8f, 0.3f,
            0, 0.23f, 0.71f, 0,
            0.81f, 0.98f, 0.98f,
            0, 0.74f, 1,
            1, 0);
        /// <summary>
        /// m_cc_iso_coated and m_cc_iso_uncoated share every weight and differ only in lightness:
        /// -0.05 versus 0.2.
        /// </summary>
        private ColorCorrectionMatrix m_cc_iso_coated = new ColorCorrectionMatrix(-0.05f,
            0.93f, 0, 0,
            0, 0.9f, 0.1f,
            0, 0.11f, 0.9f, 0,
            0.87f, 0.99f, 0.96f,
            0, 0.77f, 1,
            1, 0);
        private ColorCorrectionMatrix m_cc_iso_uncoated = new ColorCorrectionMatrix(0.2f,
            0.93f, 0, 0,
            0, 0.9f, 0.1f,
            0, 0.11f, 0.9f, 0,
            0.87f, 0.99f, 0.96f,
            0, 0.77f, 1,
            1, 0);
        /// <summary>
        /// By position this gives b = (0.2, 0.1, 0.65), c = (0.1, 0.6, 0.8), m = (0.8, 0.1, 0.6)
        /// and y = (0.9, 0.9, 0).
        /// </summary>
        private ColorCorrectionMatrix m_cc_snap = new ColorCorrectionMatrix(0,
            0.8f, 0.1f, 0.05f,
            0.1f, 0.7f, 0.3f,
            0.2f, 0.1f, 0.65f, 0.1f,
            0.6f, 0.8f, 0.8f,
            0.1f, 0.6f, 0.9f,
            0.9f, 0);
        #region Public methods

        /// <summary>
        /// Returns the recolored bitmap, or null when the native call throws. In both cases the
        /// unmanaged blocks are freed before returning. The six floats go unchanged into
        /// SliderValues, and colorCorrection only selects the preset matrix.
        /// </summary>
        public WriteableBitmap ApplyColorTransformations(Image _modifiedImgSrc,
            DataModelIdsClr.ValueEnum colorCorrection, float fLightness,
            float fContrast, float fSaturation, float fCyanRed, float fMagentaGreen,
            float fYellowBlue, List<string> colorByWordsValues)
        {
            // Converting to Rgb24 fixes the layout at 3 bytes per pixel, so stride = w * ((24 + 7)
            // / 8) = 3w with no row padding. For example, 100 x 50 pixels gives a stride of 300
            // and 15000 bytes.
            PixelFormat newFormat = PixelFormats.Rgb24;
            FormatConvertedBitmap originalImage = new FormatConvertedBitmap(
               (BitmapSource)_modifiedImgSrc.Source, newFormat, null, 0);
            int h = originalImage.PixelHeight;
            int w = originalImage.PixelWidth;

            int stride = (w * ((originalImage.Format.BitsPerPixel + 7) / 8));
            byte[] pixels = new byte[h * stride];
            originalImage.CopyPixels(pixels, stride, 0);

            byte[] newPixels = new byte[h * stride];
            // The native routine takes an array of pointers, one per byte, so each pixel byte gets
            // its own one-byte unmanaged block. A 100 x 50 image needs 15000 input blocks and
            // 15000 output blocks.
            IntPtr[] _mimic_in = new IntPtr[h * stride];
            for (int i = 0; i < _mimic_in.Length; i++)
            {
                _mimic_in[i] = Marshal.AllocHGlobal(1);
                byte[] intBytes = new byte[1];
                intBytes[0] = pixels[i];
                Marshal.Copy(intBytes, 0, _mimic_in[i], 1);
            }

            IntPtr[] _mimic_out = new IntPtr[h * stride];
            for (int i = 0; i < _mimic_out.Length; i++)
            {
                _mimic_out[i] = Marshal.AllocHGlobal(1);
            }

            // Each word is followed by one space, so ["warm", "bright"] becomes "warm bright ". An
            // empty list yields no characters, and the buffer then holds only the terminator.
            List<char> escape = new List<char>();
            foreach (string chars in colorByWordsValues)
            {
                escape.AddRange(chars.ToCharArray().ToList());
                escape.Add(' ');
            }

            char[] buf = escape.ToArray();

            // The 30000-byte buffer holds at most 29999 text bytes plus the terminating zero
            // written right after them. Encoding.ASCII turns any non-ASCII character into '?'.
            IntPtr _cbw = Marshal.AllocHGlobal(30000);
            byte[] _bytes = System.Text.Encoding.ASCII.GetBytes(buf);
            if (_bytes.Length > 29999)
            {
                throw new Exception("Input too large for fixed size buffer");
            }
            Marshal.Copy(_bytes, 0, _cbw, _bytes.Length);
            // The zero byte ends the text for the native side, because the buffer is passed only
            // as a pointer with no length.
            Marshal.WriteByte(_cbw + _bytes.Length, 0);

            bool bRetValue = true;
            if (pixels != null)
            {
                try
                {
                    ColorCorrectionMatrix _correction = getColorCorrectionMatrix(colorCorrection);
                    SliderValues _slidr = new SliderValues();
                    _slidr.lightness = fLightness;
                    _slidr.saturation = fSaturation;
                    _slidr.contrast = fContrast;
                    _slidr.cast_yellow = fYellowBlue;
                    _slidr.cast_magenta = fMagentaGreen;
                    _slidr.cast_cyan = fCyanRed;

                    // 3 matches the Rgb24 bytes per pixel, w * h is the pixel count, w is pixels
                    // per row and 0 padding matches the unpadded stride computed above.
                    process_mimic_data(_mimic_in, _mimic_out, 3, (w * h), w, 0,
                        ref _correction, ref _slidr, ref _cbw);
                }

                catch (Exception ex)
                {
                    // Catching here, instead of letting the exception escape, lets the code below
                    // still free every unmanaged block; the failure is only signalled by the null
                    // return.
                    bRetValue = false;
                    ObrefenDebug.Assert(false, "Could not apply changes using ColorByWordsDLL: " + ex.Message, "false", 381, "ApplyColorTransformations", "D:\\git_workspaces\\V4\\Free_DA\\src\\VoyagerCommonSource\\Model\\ImageTransformUtility.cs");
                }
            }
            // The output is read back one byte at a time into newPixels, in the same byte order as
            // the input.
            for (int i = 0; i < _mimic_out.Length; i++)
            {
                var resp = new byte[1];
                Marshal.Copy(_mimic_out[i], resp, 0, 1);
                newPixels[i] = resp[0];
            }

            var src = ((BitmapSource)_modifiedImgSrc.Source);
            // The new bitmap keeps the source's size, DPI and palette but uses Rgb24, so the
            // 3-bytes-per-pixel data in newPixels fits it directly.
            WriteableBitmap bitmap = new WriteableBitmap(src.PixelWidth, src.PixelHeight, src.DpiX, src.DpiY, newFormat, src.Palette);
            int height = ((BitmapSource)_modifiedImgSrc.Source).PixelHeight;
            int width = ((BitmapSource)_modifiedImgSrc.Source).PixelWidth;

            int byteStride = 3 * width;

            // The converted image's stride is reused because its width equals the source width, so
            // each row is 3 * width bytes.
            bitmap.WritePixels(new Int32Rect(0, 0, width, height), newPixels, stride, 0);

            // The input, output and text allocations are freed here.
            for (int i = 0; i < _mimic_in.Length; i++)
            {
                Marshal.FreeHGlobal(_mimic_in[i]);
            }
            for (int i = 0; i < _mimic_out.Length; i++)
            {
                Marshal.FreeHGlobal(_mimic_out[i]);
            }
            // The text buffer is released right after the native call returns, so its pointer is
            // valid only during that call.
            Marshal.FreeHGlobal(_cbw);

            // On failure the bitmap built above is discarded and the caller receives null, so
            // callers must check for it.
            if (bRetValue)
            {
                return bitmap;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Several enum values share one preset. The cases listed for m_cc_default return the same
        /// result as the default branch, which also catches every value not listed.
        /// </summary>
        private ColorCorrectionMatrix getColorCorrectionMatrix(DataModelIdsClr.ValueEnum eColorCorrection)
        {
            switch (eColorCorrection)
            {
                case DataModelIdsClr.ValueEnum.DOC_CAM_UEX:
                case DataModelIdsClr.ValueEnum.DOC_CAM_XRX:
                case DataModelIdsClr.ValueEnum.DOC_CAM_XRX_HP:
                case DataModelIdsClr.ValueEnum.AUTO:
                case DataModelIdsClr.ValueEnum.XRX:
                case DataModelIdsClr.ValueEnum.ICC_COLORMTCHG_AUTO:
                    {
                        return m_cc_default;
                    }

                case DataModelIdsClr.ValueEnum.MONOCHROME_UEX:
                case DataModelIdsClr.ValueEnum.DOC_CAM_BK_W:
                    {
                        return m_cc_monochrome;
                    }
                case DataModelIdsClr.ValueEnum.VIVID_UEX:
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_VIVID:
                    {
                        return m_cc_vivid;
                    }
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_SRGB:
                    {
                        return m_cc_sRGB_Scientific;
                    }
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_DISPLAY_SDTN:
                case DataModelIdsClr.ValueEnum.DISPLAY_LCD_UEX:
                    {
                        return m_cc_display_LCD;
                    }
                case DataModelIdsClr.ValueEnum.SNAPSHOT_UEX:
                    {
                        return m_cc_snap;
                    }
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_SWOP:
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_SWOP2007:
                    {
                        return m_cc_swop;
                    }
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_COMMERCIAL:
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_COMMERCIAL1:
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_COMMERCIAL2:
                    {
                        return m_cc_commercial;
                    }
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_EUROSCALE:
                    {
                        return m_cc_euroscale;
                    }
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_COATED:
                    {
                        return m_cc_iso_coated;
                    }
                case DataModelIdsClr.ValueEnum.ICC_MATCHING_UNCOATED:
                    {
                        return m_cc_iso_uncoated;
                    }
                default:
                    {
                        return m_cc_default;
                    }
            }
        }
        #endregion
    }
}
