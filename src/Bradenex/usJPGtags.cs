/*
 * Reads GPS position values from a JPEG's property items and exposes them as numbers and formatted
 * text, and can also list every raw property item or every WPF metadata query path of the image.
 * The constructor loads the file into a GDI+ bitmap held in a field, then fills the GPS fields
 * through findASCII and findDouble, which look up an item by ID and convert its bytes. The
 * property dump reuses that same bitmap, while the metadata walk opens the file again on its own.
 * double.MinValue marks a number that was not found, and each formatting member tests for it.
 * Dispose releases the bitmap.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using System.Text;
using valrerel;

namespace Bradenex
{
    public class usJPGtags : IDisposable
    {
        /// <summary>
        /// GDI+ bitmap loaded by the constructor; it stays null when the file does not exist, and
        /// every property lookup reads through it.
        /// </summary>
        private Image bild;
        private string _DateiName;

        public string DateiName
        {
            get { return _DateiName; }
            set { _DateiName = value; }
        }

        /// <summary>
        /// double.MinValue means not found; HasGpsLatLng, ToString and the AsString getters test
        /// for it with a greater-than or equality check.
        /// </summary>
        private double _GpsLatitude = double.MinValue;
        public double GpsLatitude
        {
            get { return _GpsLatitude; }
            set { _GpsLatitude = value; }
        }

        /// <summary>
        /// Empty text while latitude still holds the sentinel, otherwise the value as formatted by
        /// valrerelMap.formatDegreeLong.
        /// </summary>
        public string GpsLatitudeAsString
        {
            get
            {
                if (_GpsLatitude > double.MinValue)
                {
                    return valrerelMap.formatDegreeLong(_GpsLatitude);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Starts as "N", but once the constructor reaches the lookups it is replaced by
        /// findASCII(1), which gives an empty string when the image has no such item. So "N" stays
        /// only when the file is missing or loading fails before that call.
        /// </summary>
        private string _GpsLatitudeRef = "N";
        public string GpsLatitudeRef
        {
            get { return _GpsLatitudeRef; }
            set { _GpsLatitudeRef = value; }
        }

        private double _GpsLongitude = double.MinValue;
        public double GpsLongitude
        {
            get { return _GpsLongitude; }
            set { _GpsLongitude = value; }
        }

        public string GpsLongitudeAsString
        {
            get
            {
                if (_GpsLongitude > double.MinValue)
                {
                    return valrerelMap.formatDegreeLong(_GpsLongitude);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Same rule as GpsLatitudeRef: "E" survives only when the findASCII(3) lookup never ran.
        /// </summary>
        private string _GpsLongitudeRef = "E";
        public string GpsLongitudeRef
        {
            get { return _GpsLongitudeRef; }
            set { _GpsLongitudeRef = value; }
        }

        private double _GpsWinkel = double.MinValue;
        public double GpsWinkel
        {
            get { return _GpsWinkel; }
            set { _GpsWinkel = value; }
        }

        private double _GpsAlt = double.MinValue;
        public double GpsAlt
        {
            get { return _GpsAlt; }
            set { _GpsAlt = value; }
        }

        /// <summary>
        /// True only when both coordinates were found; altitude and GpsWinkel are not checked.
        /// </summary>
        public bool HasGpsLatLng
        {
            get
            {
                return ((GpsLatitude > double.MinValue) && (GpsLongitude > double.MinValue));
            }
        }

        /// <summary>
        /// Unlike ToString, always prints all four parts, leaving empty strings where a coordinate
        /// was not found.
        /// </summary>
        public string Zeile
        {
            get
            {
                return string.Format("{0}, {1} {2}, {3} {4}", DateiName, GpsLatitudeAsString, GpsLatitudeRef, GpsLongitudeAsString, GpsLongitudeRef);
            }
        }
        #region Events

        public event valrerelEventHandler ChangedState;
        protected void OnChangedState(valrerelEventArgs e)
        {
            // Copying the delegate into a local before the null check means the call uses the same
            // delegate instance that was tested, even if the event field changes in between.
            valrerelEventHandler handler = ChangedState;
            if (handler != null)
                handler(this, e);
        }

        public event valrerelEventHandler ErrorState;
        protected void OnErrorState(valrerelEventArgs e)
        {
            valrerelEventHandler handler = ErrorState;
            if (handler != null)
                handler(this, e);
        }

        #endregion


        /// <summary>
        /// A missing file is not an error: the object keeps its defaults and no event fires. Any
        /// exception while loading or reading is reported through ErrorState and swallowed, so
        /// fields assigned before the failure keep their new values and the rest keep their
        /// defaults.
        /// </summary>
        public usJPGtags(string ADateiname)
        {
            init();
            this.DateiName = ADateiname;
            if (File.Exists(DateiName))
            {
                OnChangedState(new valrerelEventArgs(string.Format("Bild {0} initialisieren.", DateiName), 1000, 0));
                try
                {
                    bild = new Bitmap(DateiName);

                    // Each ID is searched in the bitmap's property items; an absent ID yields an
                    // empty string for the reference fields and double.MinValue for the numbers.
                    GpsLatitudeRef = findASCII(1);
                    GpsLatitude = findDouble(2);
                    GpsLongitudeRef = findASCII(3);
                    GpsLongitude = findDouble(4);
                    GpsWinkel = findDouble(17);
                    GpsAlt = findDouble(6);

                    OnChangedState(new valrerelEventArgs(string.Format("Bild {0} initialisiert.", DateiName), 1000, 0));

                }
                catch (Exception ex)
                {
                    OnErrorState(new valrerelEventArgs(string.Format("Fehler {0} beim initialisieren von Bild {1}.", ex.Message, DateiName), 1000, 0));
                }

            }
        }

        #region from template CreateInstanceMethods.xml
        /// <summary>
        /// Has no body; the constructor calls it before DateiName is set.
        /// </summary>
        public void init()
        {
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only the bitmap is released, and only on the explicit Dispose path where disposing is
        /// true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (bild != null)
                {
                    bild.Dispose();
                }
            }
        }
        #endregion IDisposable

        /// <summary>
        /// Chooses between four outputs: both coordinates, longitude only, latitude only, or just
        /// the file name and a colon. Example: latitude found but longitude still double.MinValue
        /// gives "name: &lt;latitude text&gt; &lt;latitude ref&gt;".
        /// </summary>
        public override string ToString()
        {
            if ((GpsLatitude > double.MinValue) && (GpsLongitude > double.MinValue))
                return string.Format("{0}: {1} {2}, {3} {4}", DateiName, GpsLatitudeAsString, GpsLatitudeRef, GpsLongitudeAsString, GpsLongitudeRef);
            else
                if ((GpsLatitude == double.MinValue) && (GpsLongitude > double.MinValue))
                    return string.Format("{0}: {1} {2}", DateiName, GpsLongitudeAsString, GpsLongitudeRef);
                else
                    if ((GpsLatitude > double.MinValue) && (GpsLongitude == double.MinValue))
                        return string.Format("{0}: {1} {2}", DateiName, GpsLatitudeAsString, GpsLatitudeRef);
                    else
                        return string.Format("{0}:", DateiName);
        }

        /// <summary>
        /// Walks a WPF metadata block depth first, adding one entry per query name with its full
        /// path built by prefixing pNam. A query that throws is stored with a null value instead of
        /// ending the walk. When a value is itself a BitmapMetadata block, its children are added
        /// right after it with that block's path as prefix, so a child x under path p is recorded
        /// as p + x.
        /// </summary>
        public void addMetadataRaws(usIMGMetaRaws raws, BitmapMetadata bm, string pNam)
        {
            foreach (string x in bm)
            {
                string s = pNam + x;

                object y;
                try
                {
                    y = bm.GetQuery(x);
                }
                catch
                {
                    y = null;
                }

                raws.Add(new usIMGMetaRaw(s, y));
                BitmapMetadata subBMD = y as BitmapMetadata;
                if (subBMD != null)
                {
                    addMetadataRaws(raws, subBMD, s);
                }
            }
        }


        /// <summary>
        /// Opens the file again through WPF, apart from the GDI+ bitmap, so it does not depend on
        /// construction having succeeded, but the file must still exist. Only the first frame's
        /// metadata is read.
        /// </summary>
        public string[] getMetadataFromImage()
        {
            usIMGMetaRaws rtn = new usIMGMetaRaws();

            using (Stream source = File.Open(DateiName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                JpegBitmapDecoder decoder = new JpegBitmapDecoder(source, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                BitmapFrame frame = decoder.Frames[0];
                BitmapMetadata bmd = frame.Metadata as BitmapMetadata;
                // BitmapCacheOption.OnLoad makes the decoder read everything while it is
                // constructed, which is why the stream can be closed before the metadata is
                // walked.
                source.Close();

                addMetadataRaws(rtn, bmd, "");

                return rtn.ToArray();
            }
        }



        /// <summary>
        /// Lists one line per property item of the loaded bitmap, giving its ID, type and length
        /// and, for types 2 to 5, a decoded value. A failure decoding one item turns only that line
        /// into "FEHLER"; a failure reaching the items at all, as when bild is null, yields an
        /// empty array.
        /// </summary>
        public string[] getPropertiesFromImage()
        {
            List<string> rtn = new List<string>();

            try
            {
                if ((bild.PropertyItems != null) && (bild.PropertyItems.Count() != 0))
                {
                    foreach (PropertyItem p in bild.PropertyItems)
                    {
                        string s;
                        try
                        {
                            if (p.Type == 2)
                            {
                                s = string.Format("ID:{0}  Type:{1}  Länge:{2}   Value:{3}", p.Id, p.Type, p.Len, getStringFromProperty(p));
                            }
                            else
                                if (p.Type == 3)
                                {
                                    s = string.Format("ID:{0}  Type:{1}  Länge:{2}   Value:{3}", p.Id, p.Type, p.Len, getInt16FromProperty(p));
                                }
                                else
                                    if (p.Type == 4)
                                    {
                                        s = string.Format("ID:{0}  Type:{1}  Länge:{2}   Value:{3}", p.Id, p.Type, p.Len, getInt32FromProperty(p));
                                    }
                                    else
                                        if (p.Type == 5)
                                        {
                                            // getDoubleFromProperty returns double.MinValue for
                                            // lengths other than 8 or 24 bytes, and that case is
                                            // shown as "-".
                                            double d = getDoubleFromProperty(p);
                                            if (d != double.MinValue)
                                            {
                                                s = string.Format("ID:{0}  Type:{1}  Länge:{2}   Value:{3}", p.Id, p.Type, p.Len, d);
                                            }
                                            else
                                            {
                                                s = string.Format("ID:{0}  Type:{1}  Länge:{2}   Value:{3}", p.Id, p.Type, p.Len, "-");
                                            }
                                        }
                                        else
                                        {
                                            // Every other type is listed without a value.
                                            s = string.Format("ID:{0}  Type:{1}  Länge:{2}", p.Id, p.Type, p.Len);
                                        }
                        }
                        catch
                        {
                            s = "FEHLER";
                        }
                        rtn.Add(s);
                    }
                }
            }
            catch
            { }

            return rtn.ToArray();
        }

        /// <summary>
        /// Reads a 32-bit integer at byte offset i, returning 0 instead of throwing when b is null
        /// or fewer than four bytes remain after i.
        /// </summary>
        private int fromByteList(byte[] b, int i)
        {
            try
            {
                return System.BitConverter.ToInt32(b, i);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Linear search returning the first item whose Id matches; null when there is no bitmap or
        /// no match.
        /// </summary>
        private PropertyItem getPropertyItemByID(int _ID)
        {
            if (bild == null)
                return null;

            foreach (PropertyItem pi in bild.PropertyItems)
            {
                if (pi.Id == _ID)
                    return pi;
            }
            return null;
        }

        /// <summary>
        /// Only type-2 items are decoded as ASCII; every NUL character is removed, not just a
        /// trailing one, and any other type or a null item gives an empty string.
        /// </summary>
        private string getStringFromProperty(PropertyItem p)
        {
            if (p == null)
                return "";

            if (p.Type == 2)
            {
                ASCIIEncoding pAE = new ASCIIEncoding();
                string ss = pAE.GetString(p.Value);
                ss = ss.Replace("\0", "");
                return ss;
            }
            return "";
        }

        private string findASCII(int _ID)
        {
            PropertyItem p = getPropertyItemByID(_ID);
            return getStringFromProperty(p);
        }

        /// <summary>
        /// Interprets the value as pairs of 32-bit numerator and denominator, read with
        /// BitConverter in the machine's byte order. An 8-byte item is one fraction: 300/100 gives
        /// 3, and a zero denominator returns the numerator unchanged. A 24-byte item is three
        /// fractions combined as described below. Any other length, a null item or a failed read
        /// gives double.MinValue.
        /// </summary>
        private double getDoubleFromProperty(PropertyItem p)
        {
            double rtn = double.MinValue;
            if (p == null)
                return double.MinValue;

            try
            {
                if (p.Len == 8)
                {
                    double c = System.BitConverter.ToInt32(p.Value, 0);
                    double d = System.BitConverter.ToInt32(p.Value, 4);
                    if (d != 0)
                        rtn = c / d;
                    else
                        rtn = c;
                }
                else
                    if (p.Len == 24)
                    {
                        // Three rationals as degrees, minutes, seconds, each divided by its
                        // denominator unless that is zero. Example: 48/1, 3000/100, 1500/100 gives
                        // 48 + (30 + 15/60)/60 = 48.50417.
                        double c = System.BitConverter.ToInt32(p.Value, 0);
                        double cn = System.BitConverter.ToInt32(p.Value, 4);
                        double d = System.BitConverter.ToInt32(p.Value, 8);
                        double dn = System.BitConverter.ToInt32(p.Value, 12);
                        double e = System.BitConverter.ToInt32(p.Value, 16);
                        double f = System.BitConverter.ToInt32(p.Value, 20);
                        if (cn != 0)
                            c = c / cn;
                        if (dn != 0)
                            d = d / dn;
                        if (f != 0)
                            e = e / f;
                        rtn = c + (d + e / 60) / 60;
                    }
            }
            catch
            {
                rtn = double.MinValue;
            }
            return rtn;
        }

        private double findDouble(int _ID)
        {
            PropertyItem p = getPropertyItemByID(_ID);
            return getDoubleFromProperty(p);
        }

        /// <summary>
        /// Reads only the first two bytes, so for an item holding several values only the first
        /// comes back; Int16.MinValue marks a null item or one shorter than two bytes.
        /// </summary>
        private Int16 getInt16FromProperty(PropertyItem p)
        {
            if (p == null)
                return System.Int16.MinValue;
            try
            {
                return System.BitConverter.ToInt16(p.Value, 0);
            }
            catch
            {
                return System.Int16.MinValue;
            }
        }

        /// <summary>
        /// Like getInt16FromProperty but over the first four bytes, with Int32.MinValue as the
        /// marker for a null or too short item.
        /// </summary>
        private Int32 getInt32FromProperty(PropertyItem p)
        {
            if (p == null)
                return System.Int32.MinValue;
            try
            {
                return System.BitConverter.ToInt32(p.Value, 0);
            }
            catch
            {
                return System.Int32.MinValue;
            }
        }
    }
}
