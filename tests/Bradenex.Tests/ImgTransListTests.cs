using System;
using System.Collections.Generic;
using System.IO;
using Bradenex;
using valrerel;
using Xunit;

namespace Bradenex.Tests
{
    public class ImgTransListTests
    {
        internal static string Bild(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        [Fact]
        public void readLongLatFromFiles_liest_jedes_Bild_der_Parameterdatei()
        {
            string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ordner);
            string parameter = Path.Combine(ordner, "liste.txt");
            string fehlt = Path.Combine(ordner, "fehlt.jpg");
            File.WriteAllLines(parameter, new[] { "* Kommentar", Bild("gps_nord_ost.jpg"), Bild("gps_sued_west.jpg"), Bild("ohne_gps.jpg"), fehlt });

            valrerelErrList err = new valrerelErrList();
            valrerelImgTransList liste = new valrerelImgTransList(parameter, ref err);
            List<string> ergebnisse = new List<string>();
            List<int> gelesen = new List<int>();
            liste.endTrans += (o, e) => ergebnisse.Add(e.Meldung);
            liste.statusChange += (o, e) => gelesen.Add(e.Nr);
            liste.readLongLatFromFiles();
            Directory.Delete(ordner, true);

            // Expected values as the images' tags give them (see JpgTagsTests): 48 8 13.7544 N,
            // 11 34 34.0464 E, 22 57 6.8976 S, 43 12 37.7532 W.
            string[] erwartet =
            {
                Bild("gps_nord_ost.jpg") + ", 48° 08' 13.75\" N, 11° 34' 34.05\" E",
                Bild("gps_sued_west.jpg") + ", 22° 57' 6.90\" S, 43° 12' 37.75\" W",
                Bild("ohne_gps.jpg") + ",  ,  ",
                fehlt
            };
            Assert.Equal(erwartet, ergebnisse);
            Assert.Equal(erwartet, liste.ToArray());
            Assert.Equal(new[] { 1, 2, 3 }, gelesen);
            Assert.Equal(new[] { "20 " + fehlt + ": Bilddatei nicht gefunden!" }, err);
        }

        [Fact]
        public void fehlende_Parameterdatei_gibt_Fehlereintrag()
        {
            valrerelErrList err = new valrerelErrList();
            valrerelImgTransList liste = new valrerelImgTransList("gibtesnicht.txt", ref err);
            Assert.Empty(liste);
            Assert.Equal(new[] { "10 gibtesnicht.txt: Parameterdatei nicht gefunden!" }, err);
        }
    }
}
