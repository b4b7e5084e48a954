using System;

namespace valrerel
{
    /// <summary>
    /// Carries a message, a number (e.g. the id of an item) and a value (e.g. a count or the
    /// elapsed milliseconds) to a valrerelEventHandler.
    /// </summary>
    public class valrerelEventArgs : EventArgs
    {
        public string Meldung { get; private set; }
        public int Nr { get; private set; }
        public long Wert { get; private set; }

        public valrerelEventArgs(string _Meldung, int _Nr, long _Wert)
        {
            Meldung = _Meldung;
            Nr = _Nr;
            Wert = _Wert;
        }
    }
}
