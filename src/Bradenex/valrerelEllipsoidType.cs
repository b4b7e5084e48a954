namespace Bradenex
{
    /// <summary>
    /// Values are explicit, so each member keeps its number when members are added or reordered.
    /// NONE is 0, so an unassigned field of this type reads as no ellipsoid.
    /// </summary>
    public enum valrerelEllipsoidType
    {
        NONE = 0,
        // Airy
        AIRY = 1,
        AIRYmod = 2,
        // Australisch
        AUSTRALIAN = 3,
        // Geodetic Reference System 1967
        GRS67 = 4,
        // Geodetic Reference System 1980
        GRS80 = 5,
        // World Geodetic System 1960
        WGS60 = 6,
        // World Geodetic System 1966
        WGS66 = 7,
        // World Geodetic System 1972
        WGS72 = 8,
        // World Geodetic System 1984
        WGS84 = 9,
        // Bessel-Ellipse (1841)
        BESSEL1841 = 10,
        // Bessel-Ellipse (1841) Namibia
        BESSEL1841NAMBIA = 11,
        // Clarke (1866)
        CLARKE1866 = 12,
        // Clarke (1880)
        CLARKE1880 = 13,
        // Everest
        EVEREST = 14,
        // European Datum 1950
        ED50 = 15,
        // European Reference Frame 1989
        EUREF89 = 16,
        // European Terrestrial Reference System 1989
        ETRS89 = 17,
        // South American 1969
        SOUTHAMERICAN1969 = 18,
        // Everest (modified)
        EVERESTmod = 19,
        // Fischer (1960)
        FISCHER1960 = 20,
        // Fischer (1960) modified
        FISCHER1960mod = 21,
        // Fischer (1968)
        FISCHER1968 = 22,
        // Krassowsky (1960)
        KRASSOWSKY = 23,
        // Hayford
        HAYFORD = 24,
        // Helmert (1906)
        HELMERT1906 = 25,
        // Hough
        HOUGH = 26,
        // International
        INTERNATIONAL = 27

    }

}
