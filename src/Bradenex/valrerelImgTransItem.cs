using System;
using System.IO;

using valrerel;

namespace Bradenex
{
    /// <summary>
    /// One line of the parameter file: the path of an image whose coordinates are read.
    /// </summary>
    public class valrerelImgTransItem
    {
        valrerelErrList err;
        string Zeile;

        public int id { get; set; }
        public string DateiName { get; set; }

        public event valrerelEventHandler statusChange;
        protected virtual void OnStatusChange(valrerelEventArgs e)
        {
            if (statusChange != null)
                statusChange(this, e);
        }

        public valrerelImgTransItem(string line, ref valrerelErrList xErr)
        {
            err = xErr;
            DateiName = line;
        }

        public void readLongLatFromFile()
        {
            if (!File.Exists(DateiName))
            {
                err.addItem(20, DateiName, "Bilddatei nicht gefunden!");
                return;
            }
            using (usJPGtags tags = new usJPGtags(DateiName))
                Zeile = tags.Zeile;
            OnStatusChange(new valrerelEventArgs(String.Format("Datei {0} eingelesen", DateiName), id, 0));
        }

        public override string ToString()
        {
            return Zeile ?? DateiName;
        }
    }
}
