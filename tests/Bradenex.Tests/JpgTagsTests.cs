using System.Drawing;
using System.Globalization;
using System.Threading;
using Bradenex;
using Xunit;

namespace Bradenex.Tests
{
    public class JpgTagsTests
    {
        static string Bild(string name)
        {
            return ImgTransListTests.Bild(name);
        }

        // Expected values as written with exiftool: 48 8 13.7544 N, 11 34 34.0464 E, altitude 519.5,
        // image direction 123.4; 22 57 6.8976 S, 43 12 37.7532 W, the last two then stored as
        // 2200/100 5700/100 4311/625 and 4300/100 1262922/100000 0/0.
        [Fact]
        public void liest_GPS_Werte_beider_Halbkugeln()
        {
            using (usJPGtags tags = new usJPGtags(Bild("gps_nord_ost.jpg")))
            {
                Assert.Equal(48 + 8 / 60.0 + 13.7544 / 3600, tags.GpsLatitude, 9);
                Assert.Equal(11 + 34 / 60.0 + 34.0464 / 3600, tags.GpsLongitude, 9);
                Assert.Equal("N", tags.GpsLatitudeRef);
                Assert.Equal("E", tags.GpsLongitudeRef);
                Assert.Equal(519.5, tags.GpsAlt, 9);
                Assert.Equal(123.4, tags.GpsWinkel, 9);
                Assert.True(tags.HasGpsLatLng);
                Assert.Equal(Bild("gps_nord_ost.jpg") + ": 48° 08' 13.75\" N, 11° 34' 34.05\" E", tags.ToString());
            }
            using (usJPGtags tags = new usJPGtags(Bild("gps_sued_west.jpg")))
            {
                Assert.Equal(22 + 57 / 60.0 + 6.8976 / 3600, tags.GpsLatitude, 9);
                Assert.Equal(43 + 12 / 60.0 + 37.7532 / 3600, tags.GpsLongitude, 9);
                Assert.Equal("S", tags.GpsLatitudeRef);
                Assert.Equal("W", tags.GpsLongitudeRef);
                Assert.Equal(double.MinValue, tags.GpsAlt);
                Assert.Equal(double.MinValue, tags.GpsWinkel);
            }
        }

        [Fact]
        public void ohne_GPS_und_fehlende_Datei_geben_Nicht_gefunden_Werte()
        {
            using (usJPGtags tags = new usJPGtags(Bild("ohne_gps.jpg")))
            {
                Assert.Equal("", tags.GpsLatitudeRef);
                Assert.Equal("", tags.GpsLongitudeRef);
                Assert.False(tags.HasGpsLatLng);
                Assert.Equal(Bild("ohne_gps.jpg") + ":", tags.ToString());
            }
            using (usJPGtags tags = new usJPGtags(Bild("fehlt.jpg")))
            {
                Assert.Equal(double.MinValue, tags.GpsLatitude);
                Assert.Equal(double.MinValue, tags.GpsLongitude);
                Assert.Equal("N", tags.GpsLatitudeRef);
                Assert.Equal("E", tags.GpsLongitudeRef);
                Assert.False(tags.HasGpsLatLng);
                Assert.Empty(tags.getPropertiesFromImage());
            }
        }

        [Fact]
        public void getPropertiesFromImage_gibt_eine_Zeile_je_EXIF_Eintrag()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            int eintraege;
            using (Image bild = Image.FromFile(Bild("gps_nord_ost.jpg")))
                eintraege = bild.PropertyItems.Length;
            using (usJPGtags tags = new usJPGtags(Bild("gps_nord_ost.jpg")))
            {
                string[] zeilen = tags.getPropertiesFromImage();
                Assert.Equal(eintraege, zeilen.Length);
                Assert.Contains("ID:1  Type:2  Länge:2   Value:N", zeilen);
                Assert.Contains("ID:6  Type:5  Länge:8   Value:519.5", zeilen);
                Assert.Contains("ID:0  Type:1  Länge:4", zeilen);
            }
        }

        [Fact]
        public void usIMGMetaRaw_ToString_je_Werttyp()
        {
            usIMGMetaRaws liste = new usIMGMetaRaws
            {
                new usIMGMetaRaw("/a", new[] { "x", "y" }),
                new usIMGMetaRaw("/b", 42UL),
                new usIMGMetaRaw("/c", new ulong[] { 1, 2 }),
                new usIMGMetaRaw("/d", 7),
                new usIMGMetaRaw("/e", null)
            };
            Assert.Equal(new[] { "/a:  x y", "/b: 42", "/c: 1 2", "/d: 7", "/e: fehler?" }, liste.ToArray());
        }
    }
}
