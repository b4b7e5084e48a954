using System;
using System.Collections.Generic;

namespace valrerel
{
    /// <summary>
    /// Collects the errors of a run, one line each: number, place and text.
    /// </summary>
    public class valrerelErrList : List<string>
    {
        public void addItem(int nr, string ort, string text)
        {
            Add(String.Format("{0} {1}: {2}", nr, ort, text));
        }
    }
}
