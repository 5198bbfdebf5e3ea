/*
 * Checks an image file against Requirements and tries to re-encode it to fit. The constructor
 * loads the image with Magick.NET and builds the list of allowed formats. Validate runs four
 * checks, each storing a pass flag and appending a warning line. TryToFix reads those flags, so it
 * relies on Validate having run first: if it has not, every flag stays true and only the size
 * limit is enforced. It returns the fixed image as base64, or null on failure.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using ImageMagick;

namespace NORROTO.ToJavascript.Scan
{
    using FileInfo = System.IO.FileInfo;

    internal class CheckerFixer : ICheckerFixer, IDisposable
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(CheckerFixer));

        /// <summary>
        /// Used when Requirements.Formats is null or empty.
        /// </summary>
        private static IList<MagickFormat> DefaultFormats = new List<MagickFormat>()
        {
            MagickFormat.Jpeg,
            MagickFormat.Jpg,
            MagickFormat.Pdf,
            MagickFormat.Tif,
            MagickFormat.Tiff
        };

        private FileInfo fileInfo;
        private Requirements requirements;
        private MagickImage image;
        private IList<MagickFormat> ImageFormats;

        /// <summary>
        /// Start true, are set by the Validate_ methods and read by TryToFix to choose which fixes
        /// to apply.
        /// </summary>
        private Boolean ValidFormat = true;
        private Boolean ValidResolution = true;
        private Boolean ValidSize = true;
        private bool ValidColors = true;

        public CheckerFixer(FileInfo fileInfo, Requirements requirements)
        {
            this.fileInfo = fileInfo;
            image = new MagickImage(fileInfo);
            this.requirements = requirements;

            // Formats is a pipe-separated list of format names such as "jpeg|pdf", parsed without
            // regard to case; unknown names are logged and skipped, and if none parse the list is
            // empty, which turns the format check off.
            if (String.IsNullOrEmpty(requirements.Formats))
                ImageFormats = DefaultFormats;
            else
            {
                ImageFormats = new List<MagickFormat>();
                string[] items = requirements.Formats.Split('|');
                foreach(string item in items)
                {
                    try
                    {
                        MagickFormat mf = (MagickFormat)Enum.Parse(typeof(MagickFormat), item, ignoreCase: true);
                        ImageFormats.Add(mf);
                    }
                    catch (Exception ex)
                    {
                        log.Error(String.Format("can not parse image format \"{0}\"", item), ex);
                    }
                }
            }
        }
        /// <summary>
        /// Frees the native image; Validate or TryToFix after this would use a null image.
        /// </summary>
        public void Dispose()
        {
            if (null != image)
            {
                image.Dispose();
                image = null;
            }
        }

        private void Warnings_AppendFormat(StringBuilder warnings, string tpl, params object[] args)
        {
            // The header naming the file is written once, before the first warning only.
            if (warnings.Length <= 0)
            {
                warnings.Append("Файл \"");
                warnings.Append(fileInfo.FullName);
                warnings.AppendLine("\" не соответствует требуемым параметрам:");
            }
            warnings.AppendFormat(tpl, args);
            warnings.AppendLine();
        }


        public bool Validate(ref System.Text.StringBuilder txt_warnings)
        {
            Boolean result = true;
            // Non-short-circuit & makes all four checks run, so each one sets its flag and adds
            // its warning even after an earlier check fails.
            return
                result &
                this.Validate_FileFormat(txt_warnings) &
                this.Validate_FileMaxSize(txt_warnings) &
                this.Validate_ImageResolution(txt_warnings) &
                this.Validate_ImageColors(txt_warnings);
        }

        private Boolean Validate_FileFormat(StringBuilder txt_warnings)
        {
            if (null != ImageFormats && ImageFormats.Count > 0)
            {
                ValidFormat = ImageFormats.Contains(this.image.Format);
                if (!this.ValidFormat)
                {
                    Warnings_AppendFormat(txt_warnings, "    формат файла должен быть {0}", string.Join("|", ImageFormats).ToUpper());
                }
            }
            return ValidFormat;
        }

        private bool Validate_FileMaxSize(StringBuilder txt_warnings)
        {
            // Zero or a negative limit turns the size check off.
            if (0 < requirements.MaxSizeBytes)
            {
                ValidSize = fileInfo.Length <= requirements.MaxSizeBytes;
                if (!this.ValidSize)
                {
                    // Decimal units with integer division: 1500 shows as 1Кб and 2500000 as 2Мб.
                    var max_size_text =
                        requirements.MaxSizeBytes < 1000 ? requirements.MaxSizeBytes + "б" :
                            requirements.MaxSizeBytes < 1000000 ? (requirements.MaxSizeBytes / 1000) + "Кб" :
                                (requirements.MaxSizeBytes / 1000000) + "Мб";
                    Warnings_AppendFormat(
                        txt_warnings, 
                        "    объем файла должен быть не более {0}", max_size_text);
                }
            }
            return ValidSize;
        }

        private bool Validate_ImageResolution(StringBuilder txt_warnings)
        {
            Resolution resolution = requirements.ResolutionDPI;
            if (null != resolution)
            {
                // Both axes must lie in the inclusive range: with min 200 and max 300, 300x300
                // passes and 72x72 fails.
                ValidResolution = resolution.min <= this.image.Density.X && this.image.Density.X <= resolution.max &&
                resolution.min <= this.image.Density.Y && this.image.Density.Y <= resolution.max;
                if (!this.ValidResolution)
                {
                    Warnings_AppendFormat(
                        txt_warnings, 
                        "    разрешение {0}-{1} dpi", 
                        resolution.min, 
                        resolution.max);
                }
            }
            return this.ValidResolution;
        }

        private bool Validate_ImageColors(StringBuilder txt_warnings)
        {
            string requiredColor = requirements.Colors;
            if (null != requiredColor)
            {
                // Compares the ColorSpace enum name with Colors without regard to case, so "gray"
                // matches ColorSpace.Gray.
                this.ValidColors = this.image.ColorSpace.ToString().ToLower().Equals(requiredColor.ToLower());
                if (!this.ValidColors)
                {
                    Warnings_AppendFormat(txt_warnings, "    цветность {0}", requiredColor);
                }
            }
            return this.ValidColors;
        }

        public string TryToFix(out string fixed_filename, out long fixed_size)
        {
            fixed_filename = fileInfo.Name;
            fixed_size = 0;
            try
            {
                // Enum.Parse throws if Colors is not a ColorSpace name; the catch below turns that
                // into a null result.
                if (!this.ValidColors)
                    this.image.ColorSpace = (ColorSpace)Enum.Parse(typeof(ColorSpace), requirements.Colors, ignoreCase: true);
                if (!this.ValidResolution)
                    this.image.Density = new Density(requirements.ResolutionDPI.min);
                if (!ValidFormat)
                {
                    // Reached only when the format list is non-empty, so index 0 exists.
                    this.image.Format = this.ImageFormats[0];
                    // fixed_filename starts as the bare name, so the directory part is empty:
                    // "scan.tif" becomes "scan.jpeg".
                    fixed_filename = String.Format("{0}{1}.{2}",
                        Path.GetDirectoryName(fixed_filename),
                        Path.GetFileNameWithoutExtension(fixed_filename),
                        this.image.Format.ToString().ToLower());
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    this.image.Write(stream);
                    fixed_size = stream.Length;
                    // Lowers Quality by one per pass and rewrites the stream until it fits; if
                    // Quality reaches 0, null is returned, so starting from 92 there are at most
                    // 91 more writes.
                    while (0 < requirements.MaxSizeBytes && fixed_size > requirements.MaxSizeBytes)
                    {
                        stream.SetLength(0);
                        this.image.Quality--;
                        if (0 == this.image.Quality)
                            return null;
                        this.image.Write(stream);
                        fixed_size = stream.Length;
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            catch (Exception ex)
            {
                var tpl = "Не удалось привести файл \"{0}\" в соответствие требуемым параметрам";
                var error_text = String.Format(tpl, fileInfo.FullName);
                log.Error(error_text, ex);
                // The failure is shown to the user, then the method returns null.
                MessageBox.Show(error_text);
            }
            return null;
        }
    }
}
