using System;
using System.Linq;
using valrerel;

namespace Bradenex
{
       /*
Convert.  Lat / Lng To UTM
       */
    public sealed class valrerelMap
    {
        public class LatLng
        {
            /// <summary>
            /// Breitengrad
            /// </summary>
            public double Lat { get; set; }
            public double Lng { get; set; }
            public LatLng() { }
        }
        public class UTM
        {
            public double Easting { get; set; }
            public double UTMEasting { get; set; }
            public double Rechts { get { return Easting + ZoneNumber * 1000000; } }
            public string RechtsAsString { get { return Rechts.ToString("F3", System.Globalization.CultureInfo.InvariantCulture); } }
            
            public double Northing { get; set; }
            public double Hoch { get { return Northing; } }
            public string HochAsString { get { return Hoch.ToString("F3", System.Globalization.CultureInfo.InvariantCulture); } }
            
            public double UTMNorthing { get; set; }
            public int ZoneNumber { get; set; }
            public string ZoneLetter { get; set; }
            public string Zona { get { return ZoneNumber + ZoneLetter; } }          
            public override string ToString()
            {
                return string.Format("Re:{0} {1} {2}   Ho:{3}", this.ZoneNumber, this.ZoneLetter, this.Easting, this.Northing);
            }
        }

        public class GK
        {
            public double Rechts { get; set; }
            public double Hoch { get; set; }
        }

        #region private members

        double a=0;   // radius of ellipsoid
        double fAb=0; // flattening of ellipsoid
        double eccSquared=0; // eccentricity squared 

        bool keineEllipsoidDaten = false;

        valrerelErrList err;
        
        string getUtmLetterDesignator(double latitude)
        {
            //This is a artificial designator used for locational purposes only. 
            //It has no formal meaning. Intervals of 8° are used between 80°S to 72°N. 
            //The last interval is 12° high and the last zone E is extended 
            //by an additional 3° to the west to 9° west longitude. 
            //This letter designation is not used in the polar areas. 

            //dies ist nur ein Übersichts-Raster

            if ((84 >= latitude) && (latitude >= 72)) return "X";
            else if ((72 > latitude) && (latitude >= 64)) return "W";
            else if ((64 > latitude) && (latitude >= 56)) return "V";
            else if ((56 > latitude) && (latitude >= 48)) return "U";
            else if ((48 > latitude) && (latitude >= 40)) return "T";
            else if ((40 > latitude) && (latitude >= 32)) return "S";
            else if ((32 > latitude) && (latitude >= 24)) return "R";
            else if ((24 > latitude) && (latitude >= 16)) return "Q";
            else if ((16 > latitude) && (latitude >= 8)) return "P";
            else if ((8 > latitude) && (latitude >= 0)) return "N";
            else if ((0 > latitude) && (latitude >= -8)) return "M";
            else if ((-8 > latitude) && (latitude >= -16)) return "L";
            else if ((-16 > latitude) && (latitude >= -24)) return "K";
            else if ((-24 > latitude) && (latitude >= -32)) return "J";
            else if ((-32 > latitude) && (latitude >= -40)) return "H";
            else if ((-40 > latitude) && (latitude >= -48)) return "G";
            else if ((-48 > latitude) && (latitude >= -56)) return "F";
            else if ((-56 > latitude) && (latitude >= -64)) return "E";
            else if ((-64 > latitude) && (latitude >= -72)) return "D";
            else if ((-72 > latitude) && (latitude >= -80)) return "C";
            else return "Z"; // if the Latitude is outside the UTM limits
        }

        string datumName = "WGS 84";
        #endregion
        #region constructor
        public valrerelMap(valrerelEllipsoidType datumNameIn, ref valrerelErrList xErr)
        {
           
            this.err = xErr;
           
            setEllipsoid(datumNameIn);
        }
        #endregion
        #region Ellipsoid
        private void setEllipsoid(valrerelEllipsoidType name)
        {
            switch (name)
            {
                case valrerelEllipsoidType.AIRY:
                    this.a = 6377563;
                    this.eccSquared = 0.00667054;
                    break;
                case valrerelEllipsoidType.AUSTRALIAN:
                    this.a = 6378160;
                    this.eccSquared = 0.006694542;
                    break;
                case valrerelEllipsoidType.BESSEL1841:
                    this.a = 6377397.155;
                    this.fAb = 0.00334277321;
                    this.eccSquared = 0.006674372;
                    break;
                case valrerelEllipsoidType.BESSEL1841NAMBIA:
                    this.a = 6377484;
                    this.eccSquared = 0.006674372;
                    break;
                case valrerelEllipsoidType.CLARKE1866:
                    this.a = 6378206;
                    this.eccSquared = 0.006768658;
                    break;
                case valrerelEllipsoidType.CLARKE1880:
                    this.a = 6378249;
                    this.eccSquared = 0.006803511;
                    break;
                case valrerelEllipsoidType.EVEREST:
                    this.a = 6377276;
                    this.eccSquared = 0.006637847;
                    break;
                case valrerelEllipsoidType.FISCHER1960:
                    this.a = 6378166;
                    this.eccSquared = 0.006693422;
                    break;
                case valrerelEllipsoidType.FISCHER1968:
                    this.a = 6378150;
                    this.eccSquared = 0.006693422;
                    break;
                case valrerelEllipsoidType.GRS67:
                    this.a = 6378160;
                    this.eccSquared = 0.006694605;
                    break;
                case valrerelEllipsoidType.GRS80:
                    this.a = 6378137;
                    this.eccSquared = 0.00669438;
                    break;
                case valrerelEllipsoidType.HELMERT1906:
                    this.a = 6378200;
                    this.eccSquared = 0.006693422;
                    break;
                case valrerelEllipsoidType.HOUGH:
                    this.a = 6378270;
                    this.eccSquared = 0.00672267;
                    break;
                case valrerelEllipsoidType.INTERNATIONAL:
                    this.a = 6378388;
                    this.eccSquared = 0.00672267;
                    break;
                case valrerelEllipsoidType.KRASSOWSKY:
                    this.a = 6378245;
                    this.eccSquared = 0.006693422;
                    break;
                case valrerelEllipsoidType.AIRYmod:
                    this.a = 6377340;
                    this.eccSquared = 0.00667054;
                    break;
                case valrerelEllipsoidType.EVERESTmod:
                    this.a = 6377304;
                    this.eccSquared = 0.006637847;
                    break;
                case valrerelEllipsoidType.FISCHER1960mod:
                    this.a = 6378155;
                    this.eccSquared = 0.006693422;
                    break;
                case valrerelEllipsoidType.SOUTHAMERICAN1969:
                    this.a = 6378160;
                    this.eccSquared = 0.006694542;
                    break;
                case valrerelEllipsoidType.WGS60:
                    this.a = 6378165;
                    this.eccSquared = 0.006693422;
                    break;
                case valrerelEllipsoidType.WGS66:
                    this.a = 6378145;
                    this.eccSquared = 0.006694542;
                    break;
                case valrerelEllipsoidType.WGS72:
                    this.a =6378135;
                    this.eccSquared = 0.006694318;
                    break;
                case valrerelEllipsoidType.ED50:
                    this.a = 6378388;
                    this.eccSquared = 0.00672267;
                    break;
                case valrerelEllipsoidType.WGS84:
                case valrerelEllipsoidType.EUREF89:
                case valrerelEllipsoidType.ETRS89:
                    a =  6378137;
                    fAb = 1.0/298.257223563;
                 eccSquared = 0.00669438;
                    break;
                default:
                    keineEllipsoidDaten = true;
                    break;
            }
        }
        #endregion
        private static double Deg2Rad(double grad)
        {
            return grad * Math.PI / 180.0;

        }
        private static double Rad2Deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }
        public static double DegMinSek2Deg(int grad, int min, double sek)
        {
            // Typische Verwendung:   dLat = valrerelMap.DegMinSek2Deg(49,24,13.07);
            return (sek / 60 + min) / 60 + grad;
        }
        public static void Deg2DegMinSek(double dezimalGrad, out int grad, out int min, out double sek)
        {
            // Typische Verwendung:   int Grad, min: double sek;
            // Deg2DegMinSek(49.23695, out Grad, out min, out sek);
            grad = (int)dezimalGrad;  //zum abschneiden
            min = (int)((dezimalGrad - grad) * 60);
            sek = (((dezimalGrad - grad) * 60.0 - min) * 60.0);
        }
        #region public methoden
        public UTM convertLatLngToUtm(double latitude, double longitude)
        {
            if (this.keineEllipsoidDaten)
                throw new Exception("Keine Ellipsoiden Daten zu dem geodätischen Datum bekannt!");
            int ZoneNumber;

            double k0 = 0.9996;
            double epPos = eccSquared / (1 - eccSquared);  // second eccentricity squared 
           double latitudeRad= Deg2Rad(latitude);
            // In math class, we're always taught that there are 180 degrees in 
            // in Pi radians.  This is equivalent to saying that there are Pi 
            // radians in 180 degrees.  If you put this in your calculator: 
            // 180 / 180 * PI, you will get PI!  Therefore if you want to 
            // convert 180 degrees to its radians equivalent, you put it in your 
            // calculator as 180 * PI / 180 and get PI.  For our lattitude, 
            // longitude conversion, we needed to express lattitude and longitude 
            // in radians. 
            double longitudeRad = Deg2Rad(longitude);

            if (longitude >= 8 && longitude <= 13 && latitude > 54.5 && latitude < 58)
            {
                ZoneNumber = 32;
            }
            else if (latitude >= 56.0 && latitude < 64.0 && longitude >= 3.0 && longitude < 12.0)
            {
                ZoneNumber = 32;
            }
            else
            {
                ZoneNumber = (int)((longitude + 180) / 6) + 1;

                if (latitude >= 72.0 && latitude < 84.0)
                {
                    // Special zone for Svalbard
                    if (longitude >= 0.0 && longitude < 9.0) ZoneNumber = 31;
                    else if (longitude >= 9.0 && longitude < 21.0) ZoneNumber = 33;
                    else if (longitude >= 21.0 && longitude < 33.0) ZoneNumber = 35;
                    else if (longitude >= 33.0 && longitude < 42.0) ZoneNumber = 37;
                }
            }



            //+3 bedeutet Zone bezieht sich auf den Mittelmeridian
            int LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3;  // +3 puts origin in middle of zone 
          
            double longOriginRad=Deg2Rad(LongOrigin);
            
            // compute the UTM Zone from the latitude and longitude  
            string UTMZone = getUtmLetterDesignator(latitude);

            double N = a / Math.Sqrt(1 - eccSquared * Math.Sin(latitudeRad) * Math.Sin(latitudeRad));
            //Nenner am Erdradius

            double T = Math.Tan(latitudeRad) * Math.Tan(latitudeRad);
            double C = epPos * Math.Cos(latitudeRad) * Math.Cos(latitudeRad);
            double A = Math.Cos(latitudeRad) * (longitudeRad - longOriginRad);
            double M = a * ((1 - eccSquared / 4    - 3 * eccSquared * eccSquared / 64     - 5 * eccSquared * eccSquared * eccSquared / 256) * latitudeRad
                     - (3 * eccSquared / 8 + 3 * eccSquared * eccSquared / 32   + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(2 * latitudeRad)
                     + (15 * eccSquared * eccSquared / 256 + 45 * eccSquared * eccSquared * eccSquared / 1024) * Math.Sin(4 * latitudeRad) 
                     - (35 * eccSquared * eccSquared * eccSquared / 3072) * Math.Sin(6 * latitudeRad));

            double UTMEasting = (k0 * N * (A + (1 - T + C) * A * A * A / 6 + (5 - 18 * T + T * T + 72 * C - 58 * epPos) * A * A * A * A * A / 120) + 500000.0);

            double UTMNorthing = (k0 * (M + N * Math.Tan(latitudeRad) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * A * A * A * A / 24   + (61 - 58 * T + T * T + 600 * C - 330 * epPos) * A * A * A * A * A * A / 720)));

            if (latitude < 0)
                UTMNorthing += 10000000;
            UTM res = new UTM();
            res.Easting = UTMEasting;
            res.Northing = UTMNorthing;
            res.ZoneNumber = ZoneNumber;
            res.ZoneLetter = UTMZone;
            
            return res;
        }

        public LatLng convertUtmToLatLng(double UTMEasting, double UTMNorthing, int UTMZoneNumber, string UTMZoneLetter)
        {
            //  This function converts UTM coordinates to Latitude/Longitude 
            double k0 = 0.9996;
            double e1 = (1 - Math.Sqrt(1 - eccSquared)) / (1 + Math.Sqrt(1 - eccSquared));
            double x = UTMEasting - 500000;
            double y = UTMNorthing;

            // remove 500,000 meter offset for longitude 

            if (string.Compare(UTMZoneLetter, "N", StringComparison.Ordinal) < 0)
                // remove 10,000,000 meter offset used for southern hemisphere 
                y -= 10000000;

            // +3 puts origin in middle of zone
            int longOrigin = (UTMZoneNumber - 1) * 6 - 180 + 3;  //  Longitude in Deg


            double eccPrimeSquared = (eccSquared) / (1 - eccSquared);

            double Mo = y / k0;
            double routC2 = 1 - eccSquared / 4 - 3 * eccSquared * eccSquared / 64 - 5 * eccSquared * eccSquared * eccSquared / 256;
            double mu = Mo / (a * routC2);

            double PHIo = mu
                             + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * Math.Sin(2 * mu)
                             + (21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * Math.Sin(4 * mu)
                             + (151 * e1 * e1 * e1 / 96) * Math.Sin(6 * mu);


            double N1 = a / Math.Sqrt(1 - eccSquared * Math.Sin(PHIo) * Math.Sin(PHIo));
            double T1 = Math.Tan(PHIo) * Math.Tan(PHIo);
            double C1 = eccPrimeSquared * Math.Cos(PHIo) * Math.Cos(PHIo);
            double R1 = a * (1 - eccSquared) / Math.Pow(1 - eccSquared * Math.Sin(PHIo) * Math.Sin(PHIo), 1.5);
            double D = x / (N1 * k0);

            //umrechnung der Einheiten Rad  -> Grad
            double lat = PHIo - (N1 * Math.Tan(PHIo) / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * eccPrimeSquared) * D * D * D * D / 24
                    + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * eccPrimeSquared - 3 * C1 * C1) * D * D * D * D * D * D / 720);
            lat = Rad2Deg(lat);
     
            double lng = (D - (1 + 2 * T1 + C1) * D * D * D / 6 + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * eccPrimeSquared + 24 * T1 * T1)
                            * D * D * D * D * D / 120) / Math.Cos(PHIo);

            lng = longOrigin + Rad2Deg(lng);
            LatLng res = new LatLng();
            res.Lat = lat;
            res.Lng = lng;
            return res;
        }

        //Gauss-Krüger Coordinates
        public GK convertLatLngToGK(double latitude, double longitude)
        {
           
            if (this.keineEllipsoidDaten)
                throw new Exception("Keine Ellipsoiden Daten zu dem geodätischen Datum bekannt!");
            if (latitude < 46 || latitude > 56 || longitude < 5 || longitude > 16)
            {
                err.addItem(-2, "convertLatLngToGK", "Werte außerhalb des für Deutschland definierten Gauss-Krüger-Systems " +
                            "5° E < Länge < 16° E, 46° N < Breite < 55° N");
            }
            try
            {
                double r_pol, npol;
                double am, bm, cm, dm;
                double lbg;
                int nzone;
                double lbm;
                double l;
                double q;
                double qsin;
                double xlat;
                double beta;
                double ra, cna, cna2, cna3, cna5, ta, ta2, ta4, sark, eta2;

                r_pol = a / (1.0 - fAb);
                npol = (2.0 * fAb - fAb * fAb) / Math.Pow(1.0 - fAb, 2);

                am = r_pol * Math.PI / 180.0 * (1.0 - (3.0 * npol / 4.0) + (45.0 * npol * npol / 64.0) - (175.0 * Math.Pow(npol, 3) / 256.0) + (11025.0 * Math.Pow(npol, 4) / 16384.0));
                bm = r_pol * ((-3.0 * npol / 8.0) + (15.0 * npol * npol / 32.0) - (525.0 * Math.Pow(npol, 3) / 1024.0) + (2205.0 * Math.Pow(npol, 4) / 4096.0));
                cm = r_pol * ((15.0 * npol * npol / 256.0) - (105.0 * Math.Pow(npol, 3) / 1024.0) + (2205.0 * Math.Pow(npol, 4) / 16384.0));
                dm = r_pol * ((-35.0 * Math.Pow(npol, 3) / 3072.0) + (315.0 * Math.Pow(npol, 4) / 12288.0));
                lbg = latitude * Math.PI / 180.0;
                ta = Math.Tan(lbg); ta2 = ta * ta; ta4 = ta2 * ta2;
                sark = Math.Cos(lbg);
                beta = (2.0 * fAb - fAb * fAb) / ((1 - fAb) * (1.0 - fAb));
                cna = sark * sark; cna2 = cna * cna; cna3 = cna * sark; cna5 = cna2 * sark;
                eta2 = beta * cna; ra = r_pol / Math.Sqrt(1.0 + eta2);

                xlat = am * latitude + bm * Math.Sin(2.0 * lbg) + cm * Math.Sin(4.0 * lbg) + dm * Math.Sin(6.0 * lbg);
                nzone = (int)((longitude + 1.5) / 3);   //Meridianstreifen von Longitude bestimmen
                lbm = nzone * 3;
                l = ((longitude - lbm)) * Math.PI / 180;
                q = l * l;
                qsin = q * q;
                GK res = new GK();
                res.Hoch = xlat + ra * cna * ta * q / 2.0 + ra * cna2 * ta * (5.0 - ta2 + (9.0 * eta2)) * qsin
                          / (24);
                res.Rechts = ra * sark * l
                            + ra * cna3 * (1 - ta2 + eta2) * q * l / 6.0
                           + ra * cna5 * (5.0 - (18.0 * ta2) + ta4) * qsin * l / 120.0;
                res.Rechts += nzone * 1000000;
                res.Rechts += 500000;
                return res;

            }
            catch(Exception ex)
            {
                err.addItem(-1, "convertLatLngToGK", "Schwerer Fehler!");
                err.addItem(9999, "convertLatLngToGK", ex.Message);
                return null;
            }
          
            
        }
#endregion

        #region Hilfsfunktionen
        //    Kleine Hilfsfunktionen
        public static string formatDegree(double grad)
        {
            return (grad.ToString("F6", System.Globalization.CultureInfo.InvariantCulture) + "°");
        }
        public static string formatDegreeLong(double grad)
        {
           int gr;
           int m;
           double s;
          
           Deg2DegMinSek(grad, out gr, out m, out s);
           return string.Format("{0:D2}° {1:D2}' {2}\"", gr, m, s.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            //Einheit für Latitude Longitude: Grad; Minuten; Sekunden
            
        }


        #endregion
    }
}
