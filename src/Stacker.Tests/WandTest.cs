/*
 * Calls the Welrodex.Magick.Q8 bindings one by one against the installed library, each test
 * starting from a wand that holds the built-in rose: image (70x46) and destroying it afterwards.
 * The tests cover handles and error reporting, wrapper value types, blob and file input and
 * output, pixels in each storage type, properties, artifacts, options and profiles, library
 * queries, image operations, drawing wands and pixel view iterators. Several checks show Q16
 * values reaching the Q8 side scaled, counts returned through ref arguments, and null arguments
 * failing with a recorded error.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using NUnit.Framework;
using Welrodex.Magick.Q8;

namespace Stacker.Tests
{
    /// <summary>
    /// Welrodex.Magick.Q8 を Debian の MagickWand (Q16) に対して呼び出すテスト
    /// </summary>
    [TestFixture]
    public class WandTest
    {
        /// <summary>
        /// Shared by most tests: SetUp reads rose: into it and TearDown destroys it.
        /// </summary>
        private MagickWandHandle wand;

        [SetUp]
        public void SetUp()
        {
            wand = Wand.NewMagickWand();
            Assert.IsTrue(Wand.MagickReadImage(wand, "rose:"));
        }

        [TearDown]
        public void TearDown()
        {
            wand.Destroy();
        }

        [Test]
        public void HandlesAndErrors()
        {
            // Null is the zero handle; a fresh wand with no error reports UndefinedException.
            Assert.IsTrue(MagickWandHandle.Null.IsNull());
            Assert.IsFalse(wand.IsNull());
            Assert.AreEqual(ExceptionType.UndefinedException, wand.Exception.ExceptionType);

            MagickWandHandle other = Wand.NewMagickWand();
            Assert.IsFalse(Wand.MagickReadImage(other, "/nonexistent/missing.png"));
            MagickException error = other.Exception;
            // Reading a missing path fails with BlobError, and the message holds both the file
            // name and the severity text.
            Assert.AreEqual(ExceptionType.BlobError, error.ExceptionType);
            StringAssert.Contains("missing.png", error.Message);
            StringAssert.Contains("ExceptionType: BlobError", error.Message);
            ExceptionType severity = ExceptionType.UndefinedException;
            // MagickGetException returns the raw text and writes the severity through the ref
            // argument.
            StringAssert.Contains("missing.png", Wand.MagickGetException(other, ref severity));
            Assert.AreEqual(ExceptionType.BlobError, severity);
            other.Destroy();
            // After Destroy the handle is null, yet Exception still works and gives an empty first
            // line.
            Assert.IsTrue(other.IsNull());
            Assert.AreEqual("", other.Exception.Message.Split('\n')[0].Trim());

            // A BinaryFormatter round trip must keep both the severity and the message.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, error);
            stream.Position = 0;
            MagickException copy = (MagickException)formatter.Deserialize(stream);
            Assert.AreEqual(ExceptionType.BlobError, copy.ExceptionType);
            Assert.AreEqual(error.Message, copy.Message);

            // Drawing wands and pixel views have the same Exception property; with no error it is
            // UndefinedException and the raw text is empty.
            DrawingWandHandle draw = Wand.NewDrawingWand();
            Assert.AreEqual(ExceptionType.UndefinedException, draw.Exception.ExceptionType);
            Assert.IsEmpty(Wand.DrawGetException(draw, ref severity));
            draw.Destroy();
            PixelViewHandle view = Wand.NewPixelView(wand);
            Assert.AreEqual(ExceptionType.UndefinedException, view.Exception.ExceptionType);
            view.Destroy();
            Assert.IsTrue(view.IsNull());
        }

        [Test]
        public void ValueTypes()
        {
            // Quantum is 8 bits wide, so 263 wraps to 263 - 256 = 7.
            Quantum q = 256 + 7;
            Assert.AreEqual(7, (int)q);
            Assert.IsTrue(q == new Quantum(7));
            Assert.AreEqual("7", q.ToString());
            // IndexPacket wraps the same way: 300 - 256 = 44.
            IndexPacket index = 300;
            Assert.AreEqual(44, (int)index);
            MagickRealType real = 0.5;
            Assert.AreEqual(0.5, (double)real);
            Assert.IsTrue(real == new MagickRealType(0.5));
            // The size and offset wrappers carry full 64-bit values, including UInt64.MaxValue and
            // -1.
            MagickSizeType size = UInt64.MaxValue;
            Assert.AreEqual(UInt64.MaxValue.ToString(), size.ToString());
            Assert.IsTrue(size != new MagickSizeType(0));
            MagickOffsetType offset = -1L;
            Assert.AreEqual(-1L, (Int64)offset);
            Assert.IsTrue(offset.Equals(new MagickOffsetType(-1)));
        }

        [Test]
        public void ImageInputAndOutput()
        {
            Assert.AreEqual("PNM", Wand.MagickGetImageFormat(wand));
            Assert.IsTrue(Wand.MagickSetImageFormat(wand, "PNG"));
            UInt64 length = 0;
            // The blob length comes back through the ref argument and must match the array; 0x89
            // is the first byte of the PNG signature.
            byte[] png = Wand.MagickGetImageBlob(wand, ref length);
            Assert.AreEqual((UInt64)png.Length, length);
            Assert.AreEqual(0x89, png[0]);
            Assert.IsNotNull(Wand.MagickGetImagesBlob(wand, ref length));

            MagickWandHandle blob = Wand.NewMagickWand();
            Assert.IsTrue(Wand.MagickSetFormat(blob, "PNG"));
            Assert.AreEqual("PNG", Wand.MagickGetFormat(blob));
            // The extract geometry crops while reading, so the 70x46 rose arrives as 10x10.
            Assert.IsTrue(Wand.MagickSetExtract(blob, "10x10+5+5"));
            Assert.IsTrue(Wand.MagickReadImageBlob(blob, png, (ulong)png.Length));
            StringAssert.Contains("Geometry: 10x10", Wand.MagickIdentifyImage(blob));
            // Resetting the page sets the virtual canvas, which describe reports as page geometry.
            Assert.IsTrue(Wand.MagickResetImagePage(blob, "20x30+3+4"));
            StringAssert.Contains("Page geometry: 20x30+3+4", Wand.MagickDescribeImage(blob));
            Assert.IsTrue(Wand.MagickPingImageBlob(blob, png, (ulong)png.Length));
            blob.Destroy();

            // A name with a space and Japanese characters checks that non-ASCII paths pass through
            // unchanged.
            string file = Path.Combine(Path.GetTempPath(), "wandtest 画像.png");
            Assert.IsTrue(Wand.MagickSetImageFilename(wand, file));
            Assert.AreEqual(file, Wand.MagickGetImageFilename(wand));
            Assert.IsTrue(Wand.MagickLabelImage(wand, "label"));
            Assert.IsTrue(Wand.MagickCommentImage(wand, "comment"));
            File.WriteAllBytes(file, png);
            MagickWandHandle ping = Wand.NewMagickWand();
            Assert.IsTrue(Wand.MagickSetFilename(ping, file));
            Assert.AreEqual(file, Wand.MagickGetFilename(ping));
            // Ping reads only the header, yet identify still reports 70x46.
            Assert.IsTrue(Wand.MagickPingImage(ping, file));
            StringAssert.Contains("70x46", Wand.MagickIdentifyImage(ping));
            ping.Destroy();
            File.Delete(file);

            Assert.AreEqual("label", Wand.MagickGetImageProperty(wand, "label"));
            Assert.AreEqual("comment", Wand.MagickGetImageProperty(wand, "comment"));
            // The signature is a 64-character digest; other tests compare it to see whether pixels
            // changed.
            Assert.AreEqual(64, Wand.MagickGetImageSignature(wand).Length);
        }

        [Test]
        public void Pixels()
        {
            MagickWandHandle w = Wand.NewMagickWand();
            // Two pixels, pure red and pure blue, at the 16-bit full scale of 65535.
            ushort[] shorts = { 65535, 0, 0, 0, 0, 65535 };
            Assert.IsTrue(Wand.MagickConstituteImage(w, 2, 1, "RGB", StorageType.ShortPixel, shorts));
            byte[] bytes = new byte[6];
            // Each storage type has its own full scale: 255 for CharPixel, uint.MaxValue for
            // IntegerPixel and 1.0 for FloatPixel.
            Assert.IsTrue(Wand.MagickExportImagePixels(w, 0, 0, 2, 1, "RGB", StorageType.CharPixel, bytes));
            CollectionAssert.AreEqual(new byte[] { 255, 0, 0, 0, 0, 255 }, bytes);
            uint[] ints = new uint[6];
            Assert.IsTrue(Wand.MagickGetImagePixels(w, 0, 0, 2, 1, "RGB", StorageType.IntegerPixel, ints));
            Assert.AreEqual(uint.MaxValue, ints[0]);
            ulong[] longs = new ulong[6];
            Assert.IsTrue(Wand.MagickExportImagePixels(w, 0, 0, 2, 1, "RGB", StorageType.LongPixel, longs));
            // LongPixel uses the 32-bit range: 65535 * 65537 is 4294967295.
            CollectionAssert.AreEqual(new ulong[] { 65535UL * 65537, 0, 0, 0, 0, 65535UL * 65537 }, longs);
            float[] floats = new float[6];
            Assert.IsTrue(Wand.MagickExportImagePixels(w, 0, 0, 2, 1, "RGB", StorageType.FloatPixel, floats));
            Assert.AreEqual(1f, floats[0]);

            // Values scaled the same way import back as the 16-bit numbers 2570 and 5140.
            Assert.IsTrue(Wand.MagickImportImagePixels(w, 0, 0, 1, 1, "RGB", StorageType.LongPixel, new ulong[] { 2570UL * 65537, 5140UL * 65537, 0 }));
            Assert.IsTrue(Wand.MagickExportImagePixels(w, 0, 0, 1, 1, "RGB", StorageType.ShortPixel, shorts));
            CollectionAssert.AreEqual(new ushort[] { 2570, 5140, 0 }, new[] { shorts[0], shorts[1], shorts[2] });
            // The first pixel becomes mid grey; the second, blue (0,0,65535), gets green 255 and
            // then red 1.0, ending as white (1,1,1).
            double[] grey = { 0.5, 0.5, 0.5 };
            Assert.IsTrue(Wand.MagickImportImagePixels(w, 0, 0, 1, 1, "RGB", StorageType.DoublePixel, grey));
            Assert.IsTrue(Wand.MagickSetImagePixels(w, 1, 0, 1, 1, "G", StorageType.CharPixel, new byte[] { 255 }));
            Assert.IsTrue(Wand.MagickQueueAuthenticPixels(w, 1, 0, 1, 1, "R", StorageType.FloatPixel, new float[] { 1f }));
            double[] back = new double[6];
            Assert.IsTrue(Wand.MagickExportImagePixels(w, 0, 0, 2, 1, "RGB", StorageType.DoublePixel, back));
            Assert.AreEqual(0.5, back[0], 0.001);
            CollectionAssert.AreEqual(new double[] { 1, 1, 1 }, new[] { back[3], back[4], back[5] });
            w.Destroy();
        }

        [Test]
        public void Metadata()
        {
            // Two properties under one prefix are listed by a glob pattern, with the count written
            // through ref.
            Assert.IsTrue(Wand.MagickSetImageProperty(wand, "stacker:a", "1"));
            Assert.IsTrue(Wand.MagickSetImageProperty(wand, "stacker:b", "2"));
            uint count = 0;
            CollectionAssert.AreEqual(new[] { "stacker:a", "stacker:b" }, Wand.MagickGetImageProperties(wand, "stacker:*", ref count));
            Assert.AreEqual(2, count);
            Assert.IsTrue(Wand.MagickDeleteImageProperty(wand, "stacker:a"));
            // A deleted property reads back as null.
            Assert.IsNull(Wand.MagickGetImageProperty(wand, "stacker:a"));

            Assert.IsTrue(Wand.MagickSetImageArtifact(wand, "stacker:art", "x"));
            Assert.AreEqual("x", Wand.MagickGetImageArtifact(wand, "stacker:art"));
            string[] artifacts = Wand.MagickGetImageArtifacts(wand, "*", ref count);
            Assert.AreEqual(count, artifacts.Length);
            Assert.IsTrue(Wand.MagickDeleteImageArtifact(wand, "stacker:art"));
            Assert.IsNull(Wand.MagickGetImageArtifact(wand, "stacker:art"));

            Assert.IsTrue(Wand.MagickSetOption(wand, "stacker:opt", "y"));
            Assert.AreEqual("y", Wand.MagickGetOption(wand, "stacker:opt"));
            CollectionAssert.AreEqual(new[] { "stacker:opt" }, Wand.MagickGetOptions(wand, "stacker:*", ref count));
            Assert.IsTrue(Wand.MagickDeleteOption(wand, "stacker:opt"));
            // A deleted option reads back as an empty string, unlike properties and artifacts,
            // which give null.
            Assert.IsEmpty(Wand.MagickGetOption(wand, "stacker:opt"));
            Assert.IsTrue(Wand.MagickSetImageOption(wand, "png", "stacker", "z"));
            // The format and key are joined as png:stacker.
            Assert.AreEqual("z", Wand.MagickGetOption(wand, "png:stacker"));

            Assert.IsTrue(Wand.MagickSetImageAttribute(wand, "stacker:attr", "v"));
            Assert.AreEqual("v", Wand.MagickGetImageAttribute(wand, "stacker:attr"));

            byte[] profile = { 1, 2, 3, 4 };
            Assert.IsTrue(Wand.MagickSetImageProfile(wand, "stacker", profile, (ulong)profile.Length));
            CollectionAssert.AreEqual(new[] { "stacker" }, Wand.MagickGetImageProfiles(wand, "*", ref count));
            UInt64 length = 0;
            CollectionAssert.AreEqual(profile, Wand.MagickGetImageProfile(wand, "stacker", ref length));
            ulong removed = 0;
            // Removing a profile returns its bytes; reading it afterwards gives null.
            CollectionAssert.AreEqual(profile, Wand.MagickRemoveImageProfile(wand, "stacker", ref removed));
            Assert.IsNull(Wand.MagickGetImageProfile(wand, "stacker", ref length));
        }

        [Test]
        public void LibraryQueries()
        {
            StringAssert.Contains("ImageMagick", Wand.MagickGetCopyright());
            StringAssert.EndsWith("index.html", Wand.MagickGetHomeURL());
            Assert.AreEqual("ImageMagick", Wand.MagickGetPackageName());
            Assert.IsNotEmpty(Wand.MagickGetReleaseDate());
            uint version = 0;
            // The packed version keeps the major number above the low 8 bits, so shifting by 8
            // gives 6.
            StringAssert.StartsWith("ImageMagick 6.", Wand.MagickGetVersion(ref version));
            Assert.AreEqual(6, version >> 8);
            uint depth = 0;
            // The installed library is Q16 with range 65535, while Quantum in the bindings wraps
            // at 256.
            Assert.AreEqual("Q16", Wand.MagickGetQuantumDepth(ref depth));
            Assert.AreEqual(16, depth);
            uint range = 0;
            Assert.AreEqual("65535", Wand.MagickGetQuantumRange(ref range));
            Assert.AreEqual(65535, range);
            uint count = 0;
            CollectionAssert.Contains(Wand.MagickQueryConfigureOptions("*", ref count), "LIB_VERSION_NUMBER");
            StringAssert.StartsWith("6,", Wand.MagickQueryConfigureOption("LIB_VERSION_NUMBER"));
            // PSD must be among the formats starting with P, as FormProgress writes PSD files.
            CollectionAssert.Contains(Wand.MagickQueryFormats("P*", ref count), "PSD");
            string[] fonts = Wand.MagickQueryFonts("*", ref count);
            Assert.AreEqual(count, fonts.Length);
            Assert.Greater(fonts.Length, 0);

            DrawingWandHandle draw = Wand.NewDrawingWand();
            double[] metrics = Wand.MagickQueryFontMetrics(wand, draw, "Stacker");
            Assert.Greater(metrics[4], 0);
            // Index 5 for two lines of text must exceed the value for one line.
            double[] lines = Wand.MagickQueryMultilineFontMetrics(wand, draw, "a\nb");
            Assert.Greater(lines[5], metrics[5]);
            draw.Destroy();
        }

        [Test]
        public void ImageOperations()
        {
            string signature = Wand.MagickGetImageSignature(wand);
            // A 1x1 kernel of 1 and a recolor matrix of 1 change nothing, so the signature stays
            // the same.
            Assert.IsTrue(Wand.MagickConvolveImage(wand, 1, new double[] { 1 }));
            Assert.IsTrue(Wand.MagickConvolveImageChannel(wand, ChannelType.RedChannel, 1, new double[] { 1 }));
            Assert.IsTrue(Wand.MagickRecolorImage(wand, 1, new double[] { 1 }));
            Assert.AreEqual(signature, Wand.MagickGetImageSignature(wand));
            // Enciphering and deciphering with the same passphrase must restore the original
            // pixels.
            Assert.IsTrue(Wand.MagickEncipherImage(wand, "secret"));
            Assert.AreNotEqual(signature, Wand.MagickGetImageSignature(wand));
            Assert.IsTrue(Wand.MagickDecipherImage(wand, "secret"));
            Assert.AreEqual(signature, Wand.MagickGetImageSignature(wand));

            // Comparing the image with itself gives zero in the composite slot; the array is
            // indexed by ChannelType values.
            double[] distortions = Wand.MagickGetImageChannelDistortions(wand, wand, MetricType.AbsoluteErrorMetric);
            Assert.AreEqual(48, distortions.Length);
            Assert.AreEqual(0, distortions[(int)ChannelType.CompositeChannels]);
            ChannelStatistics[] statistics = Wand.MagickGetImageChannelStatistics(wand);
            // Statistics report depth 8 but maxima on the library's 65535 scale.
            Assert.AreEqual(8UL, statistics[(int)ChannelType.RedChannel].depth);
            Assert.AreEqual(65535, statistics[(int)ChannelType.RedChannel].maxima, 1);

            int calls = 0;
            Wand.MagickSetImageProgressMonitor(wand, (text, offset, span, client) => { calls++; return true; }, IntPtr.Zero);
            // A full collection runs between registering the callback and the calls that use it,
            // so calls only grows if the delegate handed to native code is still alive.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.IsTrue(Wand.MagickFunctionImageChannel(wand, ChannelType.BlueChannel, MagickFunction.PolynomialFunction, 1, new double[] { 0 }));
            // A polynomial with one coefficient sets every channel to that constant, so blue ends
            // near 0.5.
            Assert.IsTrue(Wand.MagickFunctionImage(wand, MagickFunction.PolynomialFunction, 1, new double[] { 0.5 }));
            Assert.Greater(calls, 0);
            // Passing null returns the monitor that was active before.
            Assert.IsNotNull(Wand.MagickSetImageProgressMonitor(wand, null, IntPtr.Zero));
            float[] pixel = new float[3];
            Assert.IsTrue(Wand.MagickExportImagePixels(wand, 0, 0, 1, 1, "RGB", StorageType.FloatPixel, pixel));
            Assert.AreEqual(0.5f, pixel[2], 0.01f);

            // Each Fx call returns a new wand; "1" makes every channel full, read back as 1.0.
            MagickWandHandle fx = Wand.MagickFxImage(wand, "1");
            MagickWandHandle fxBlue = Wand.MagickFxImageChannel(wand, ChannelType.BlueChannel, "0");
            Assert.IsTrue(Wand.MagickExportImagePixels(fx, 0, 0, 1, 1, "RGB", StorageType.FloatPixel, pixel));
            CollectionAssert.AreEqual(new float[] { 1, 1, 1 }, pixel);
            Assert.IsFalse(fxBlue.IsNull());
            fx.Destroy();
            fxBlue.Destroy();

            // Slope 1, offset 0 and power 1 leave colours unchanged.
            Assert.IsTrue(Wand.MagickColorDecisionListImage(wand, "<ColorCorrectionCollection><ColorCorrection><SOPNode><Slope> 1 1 1 </Slope><Offset> 0 0 0 </Offset><Power> 1 1 1 </Power></SOPNode></ColorCorrection></ColorCorrectionCollection>"));
            Assert.IsTrue(Wand.MagickOrderedPosterizeImage(wand, "o2x2,2"));
            Assert.IsTrue(Wand.MagickOrderedPosterizeImageChannel(wand, ChannelType.RedChannel, "checks"));
            // Rotating the 70x46 rose by 90 degrees with best fit gives 48x72.
            Assert.IsTrue(Wand.MagickDistortImage(wand, DistortImageMethod.ScaleRotateTranslateDistortion, 1, new double[] { 90 }, true));
            StringAssert.Contains("Geometry: 48x72", Wand.MagickIdentifyImage(wand));

            DrawingWandHandle draw = Wand.NewDrawingWand();
            // The 20x20 tile with 1 pixel of spacing on each side gives 22x22.
            MagickWandHandle montage = Wand.MagickMontageImage(wand, draw, "2x1", "20x20+1+1", MontageMode.ConcatenateMode, null);
            StringAssert.Contains("22x22", Wand.MagickIdentifyImage(montage));
            montage.Destroy();
            draw.Destroy();

            // The rose has no clipping path named #1, so both calls fail.
            Assert.IsFalse(Wand.MagickClipImagePath(wand, "#1", true));
            Assert.IsFalse(Wand.MagickClipPathImage(wand, "#1", true));
            byte[] icc = { 0, 1, 2 };
            Assert.IsTrue(Wand.MagickProfileImage(wand, "stacker", icc, (ulong)icc.Length));
            uint count = 0;
            CollectionAssert.Contains(Wand.MagickGetImageProfiles(wand, "*", ref count), "stacker");
            // The rose has no sampling factors: null and a count of 0.
            Assert.IsNull(Wand.MagickGetSamplingFactors(wand, ref count));
            Assert.AreEqual(0, count);
        }

        [Test]
        public void Drawing()
        {
            DrawingWandHandle draw = Wand.NewDrawingWand();
            Assert.IsTrue(Wand.DrawSetFontFamily(draw, "DejaVu Sans"));
            Assert.AreEqual("DejaVu Sans", Wand.DrawGetFontFamily(draw));
            Assert.IsTrue(Wand.DrawSetFont(draw, "DejaVu-Sans"));
            Assert.AreEqual("DejaVu-Sans", Wand.DrawGetFont(draw));
            Wand.DrawSetTextEncoding(draw, "UTF-8");
            Assert.AreEqual("UTF-8", Wand.DrawGetTextEncoding(draw));
            // Two dash lengths are set and read back, with their count through ref.
            Assert.IsTrue(Wand.DrawSetStrokeDashArray(draw, 2, new double[] { 3, 4 }));
            uint number = 0;
            CollectionAssert.AreEqual(new double[] { 3, 4 }, Wand.DrawGetStrokeDashArray(draw, ref number));
            Assert.AreEqual(2, number);

            PointInfo[] points = { new PointInfo { x = 1, y = 2 }, new PointInfo { x = 30, y = 4 }, new PointInfo { x = 5, y = 40 } };
            Wand.DrawComment(draw, "stacker");
            Assert.IsTrue(Wand.DrawSetClipPath(draw, "clip"));
            Assert.AreEqual("clip", Wand.DrawGetClipPath(draw));
            Wand.DrawPolygon(draw, 3, points);
            Wand.DrawPolyline(draw, 3, points);
            Wand.DrawBezier(draw, 3, points);
            Wand.DrawAnnotation(draw, 10, 20, "Stacker");
            // The wand collects MVG text; each drawn command appears with its point list.
            string mvg = Wand.DrawGetVectorGraphics(draw);
            StringAssert.Contains("<clip-path>clip</clip-path>", mvg);
            StringAssert.Contains("polygon 1 2 30 4 5 40", mvg);
            StringAssert.Contains("bezier 1 2 30 4 5 40", mvg);
            StringAssert.Contains("text 10 20 'Stacker'", mvg);
            Assert.IsTrue(Wand.DrawSetVectorGraphics(draw, mvg));
            Wand.DrawPushClipPath(draw, "clip");
            Assert.IsTrue(Wand.DrawPushPattern(draw, "pat", 0, 0, 4, 4));
            // With pattern pat pushed but not popped, both setters fail and record the message
            // checked below.
            Assert.IsFalse(Wand.DrawSetFillPatternURL(draw, "#pat"));
            Assert.IsFalse(Wand.DrawSetStrokePatternURL(draw, "#pat"));
            StringAssert.Contains("URL not found `#pat'", draw.Exception.Message);
            StringAssert.Contains("push clip-path &quot;clip&quot;\n push pattern pat 0 0 4 4", Wand.DrawGetVectorGraphics(draw));
            draw.Destroy();

            DrawingWandHandle text = Wand.NewDrawingWand();
            string before = Wand.MagickGetImageSignature(wand);
            // Annotating with a default drawing wand changes pixels, so the signature changes.
            Assert.IsTrue(Wand.MagickAnnotateImage(wand, text, 5, 20, 0, "Stacker"));
            Assert.AreNotEqual(before, Wand.MagickGetImageSignature(wand));
            text.Destroy();
        }

        [Test]
        public void PixelViews()
        {
            PixelViewHandle source = Wand.NewPixelView(wand);
            int rows = 0;
            // Called once per row, 46 times for the rose.
            GetPixelViewMethod get = (view, context) => { rows++; return true; };
            Assert.IsTrue(Wand.GetPixelViewIterator(source, get, IntPtr.Zero));
            Assert.AreEqual(46, rows);

            // Fx "0" gives a black image of the same size to act as destination.
            MagickWandHandle target = Wand.MagickFxImage(wand, "0");
            PixelViewHandle duplex = Wand.NewPixelView(wand);
            PixelViewHandle destination = Wand.NewPixelView(target);
            int transfers = 0;
            // The callback returns false, so the iterator stops with false and leaves an exception
            // readable from the source view.
            DuplexTransferPixelViewMethod transfer = (s, d, t, context) => { transfers++; return false; };
            Assert.IsFalse(Wand.DuplexTransferPixelViewIterator(source, duplex, destination, transfer, IntPtr.Zero));
            Assert.Greater(transfers, 0);
            ExceptionType severity = ExceptionType.UndefinedException;
            Assert.IsNotNull(Wand.GetPixelViewException(source, ref severity));
            source.Destroy();
            duplex.Destroy();
            destination.Destroy();
            target.Destroy();
        }

        [Test]
        public void SizeCountDoesNotOverrunNeighbour()
        {
            Assert.IsTrue(Wand.MagickSetImageProperty(wand, "stacker:one", "1"));
            // The count is written through pair[0]: 99 becomes the single match, and pair[1]
            // keeping 12345 shows the write stays within one uint.
            uint[] pair = { 99, 12345 };
            Wand.MagickGetImageProperties(wand, "stacker:*", ref pair[0]);
            CollectionAssert.AreEqual(new uint[] { 1, 12345 }, pair);
        }

        [Test]
        public void NullArgumentsTakeZeroPointer()
        {
            MagickWandHandle empty = Wand.NewMagickWand();
            // A null file name fails with MissingDelegateError and a null blob with BlobError,
            // each recorded on the wand.
            Assert.IsFalse(Wand.MagickReadImage(empty, null));
            Assert.AreEqual(ExceptionType.MissingDelegateError, empty.Exception.ExceptionType);
            Assert.IsFalse(Wand.MagickReadImageBlob(empty, null, 0));
            Assert.AreEqual(ExceptionType.BlobError, empty.Exception.ExceptionType);
            empty.Destroy();
            // Null kernel and argument arrays make both calls fail; the last one records
            // OptionError.
            Assert.IsFalse(Wand.MagickConvolveImage(wand, 1, null));
            Assert.IsFalse(Wand.MagickDistortImage(wand, DistortImageMethod.AffineDistortion, 0, null, false));
            Assert.AreEqual(ExceptionType.OptionError, wand.Exception.ExceptionType);
        }
    }
}
