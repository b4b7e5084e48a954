using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using valrerel;

namespace Bradenex
{
    public class valrerelImgTransList : List<valrerelImgTransItem>
    {
       
        valrerelErrList err;

        public event valrerelEventHandler startRead;
        protected virtual void OnStartRead(valrerelEventArgs e)
        {
            if (startRead != null)
                startRead(this, e);
        }

        public event valrerelEventHandler startTrans;
        protected virtual void OnStartTrans(valrerelEventArgs e)
        {
            if (startTrans != null)
                startTrans(this, e);
        }

        public event valrerelEventHandler endRead;
        protected virtual void OnEndRead(valrerelEventArgs e)
        {
            if (endRead != null)
                endRead(this, e);
        }

        public event valrerelEventHandler endTrans;
        protected virtual void OnEndTrans(valrerelEventArgs e)
        {
            if (endTrans != null)
                endTrans(this, e);
        }

        public event valrerelEventHandler statusChange;  //evt durchreichen von valrerelImgTransItem.statusChange
        protected virtual void OnStatusChange(valrerelEventArgs e)
        {
            if (statusChange != null)
                statusChange(this, e);
        }

        public void eventItemStatusChange(object o, valrerelEventArgs e)
        {
            OnStatusChange(e);
        }
        public valrerelImgTransList(string arg, ref valrerelErrList xErr) : base()
        {
            err = xErr;
            if (File.Exists(arg))
            {
                string[] arrLines = File.ReadAllLines(arg, System.Text.Encoding.Default);
                foreach (string s in arrLines)
                {
                    if (s.Length > 0 && s.Substring(0, 1) !="*")  //sprich: Zeile ist kein Kommentar
                        Add(new valrerelImgTransItem(s, ref err));   
                }
            }
            else
                err.addItem(10, arg, "Parameterdatei nicht gefunden!");
        }

        public string[] ToArray()
        {
            string[] res = new string[this.Count];
            for (int i = 0; i < this.Count; i++)
            {
                res[i] = this[i].ToString();
            }
            return res;
        }

        public void readLongLatFromFiles()    //aus allen Dateien der Liste die Koordinaten auslesen
        {
            int id = 1;
            OnStartRead(new valrerelEventArgs("einlesen starten",0,this.Count()));
            foreach (valrerelImgTransItem item in this)
            {
                item.statusChange += new valrerelEventHandler(eventItemStatusChange);
                try
                {
                    // id setzen
                    item.id = id;
                   
                    System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                    OnStartTrans(new valrerelEventArgs(String.Format("Datei {0} wird eingelesen", item.DateiName),
                                                  id, 0));
                    item.readLongLatFromFile();
                    OnEndTrans(new valrerelEventArgs(item.ToString(), id, sw.ElapsedMilliseconds));
                }
                finally
                {
                    id += 1;
                    item.statusChange -= new valrerelEventHandler(eventItemStatusChange);
                }
            }
            OnEndRead(new valrerelEventArgs("einlesen beendet",1, id));
        }
    }   
}
