using System;
using Bradenex;
using valrerel;
using Xunit;

namespace Bradenex.Tests
{
    // Reference values from proj's cs2cs (utm and tmerc on the same ellipsoid, no datum shift).
    public class MapTests
    {
        static valrerelMap Karte(valrerelEllipsoidType typ, valrerelErrList err)
        {
            return new valrerelMap(typ, ref err);
        }

        [Fact]
        public void convertLatLngToUtm_WGS84_nord_und_sued()
        {
            valrerelMap karte = Karte(valrerelEllipsoidType.WGS84, new valrerelErrList());

            valrerelMap.UTM muenchen = karte.convertLatLngToUtm(48.137154, 11.576124);
            Assert.Equal(691650.3668, muenchen.Easting, 2);
            Assert.Equal(5334754.2466, muenchen.Northing, 2);
            Assert.Equal("32U", muenchen.Zona);

            valrerelMap.UTM rio = karte.convertLatLngToUtm(-22.951916, -43.210487);
            Assert.Equal(683477.8207, rio.Easting, 2);
            Assert.Equal(7460685.5202, rio.Northing, 2);
            Assert.Equal("23K", rio.Zona);
        }

        [Fact]
        public void convertLatLngToUtm_Zonen_Norwegen_und_Spitzbergen()
        {
            valrerelMap karte = Karte(valrerelEllipsoidType.WGS84, new valrerelErrList());

            valrerelMap.UTM bergen = karte.convertLatLngToUtm(60, 5);
            Assert.Equal("32V", bergen.Zona);
            Assert.Equal(276979.9264, bergen.Easting, 2);
            Assert.Equal("33X", karte.convertLatLngToUtm(78, 15).Zona);
            Assert.Equal(31, karte.convertLatLngToUtm(78, 8.9).ZoneNumber);
            Assert.Equal(35, karte.convertLatLngToUtm(78, 21).ZoneNumber);
            Assert.Equal(37, karte.convertLatLngToUtm(78, 33).ZoneNumber);
        }

        [Fact]
        public void ohne_Ellipsoid_wirft_Ausnahme()
        {
            valrerelMap karte = Karte(valrerelEllipsoidType.NONE, new valrerelErrList());
            Assert.Throws<Exception>(() => karte.convertLatLngToUtm(48, 11));
            Assert.Throws<Exception>(() => karte.convertLatLngToGK(48, 11));
        }

        [Fact]
        public void convertUtmToLatLng_sued()
        {
            valrerelMap.LatLng rio = Karte(valrerelEllipsoidType.WGS84, new valrerelErrList())
                .convertUtmToLatLng(683477.8207, 7460685.5202, 23, "K");
            Assert.Equal(-22.951916, rio.Lat, 7);
            Assert.Equal(-43.210487, rio.Lng, 7);
        }

        [Fact]
        public void convertLatLngToGK_Bessel_und_ausserhalb_Deutschlands()
        {
            valrerelErrList err = new valrerelErrList();
            valrerelMap karte = Karte(valrerelEllipsoidType.BESSEL1841, err);

            valrerelMap.GK muenchen = karte.convertLatLngToGK(48.137154, 11.576124);
            Assert.Equal(4468455.9038, muenchen.Rechts, 2);
            Assert.Equal(5333220.7958, muenchen.Hoch, 2);
            Assert.Empty(err);

            karte.convertLatLngToGK(60, 20);
            Assert.Single(err);
            Assert.StartsWith("-2 convertLatLngToGK: Werte außerhalb", err[0]);
        }

        [Fact]
        public void Grad_Hilfsfunktionen()
        {
            Assert.Equal("48.137154°", valrerelMap.formatDegree(48.137154));
            Assert.Equal("48° 08' 13.75\"", valrerelMap.formatDegreeLong(48.137154));
            Assert.Equal(49 + 24 / 60.0 + 13.07 / 3600, valrerelMap.DegMinSek2Deg(49, 24, 13.07), 12);

            int grad, min;
            double sek;
            valrerelMap.Deg2DegMinSek(valrerelMap.DegMinSek2Deg(49, 24, 13.07), out grad, out min, out sek);
            Assert.Equal(49, grad);
            Assert.Equal(24, min);
            Assert.Equal(13.07, sek, 6);
        }
    }
}
