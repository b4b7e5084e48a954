using System;
using System.Collections.Generic;

namespace Bradenex
{
    public sealed class usIMGMetaRaw 
    {
        public string pfad { get; set; }
        public object item { get; set; }
       
        public usIMGMetaRaw(string _pfad,object _item)
        {
            pfad = _pfad;
            item = _item;
        }

        public override string ToString()
        {
           
            string res;
            try
            {
                string buffer = "";
                if (item is string[])
                {
                    foreach (string s in (string[]) item)
                       buffer+= " " + s;

                }else if (item is ulong)
                {   ulong x = (ulong)item;
                     buffer = String.Format("{0}", x);
                }else if (item is ulong[])
                {
                    ulong[] x = (ulong[])item;
                    foreach (ulong l in x)
                        buffer += l.ToString() + " ";
                    buffer = buffer.Trim();

               }else
                   buffer = item.ToString();
                
                  res = String.Format("{0}: {1}",pfad, buffer);
            
    
               
            }
            catch
            {
                res = String.Format("{0}: {1}", pfad, "fehler?");
            }
            return res;

        }
    }
    public sealed class usIMGMetaRaws : List<usIMGMetaRaw>
    {
        public string[] ToArray()
        {
            string[] res = new string[this.Count];
            for (int i = 0; i < this.Count; i++)
            {
                res[i] = this[i].ToString();
            }
            return res;
        }
    }
}
