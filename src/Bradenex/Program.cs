using System;

using valrerel;

namespace Bradenex
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Aufruf: Bradenex <Parameterdatei>");
                return 1;
            }
            valrerelErrList err = new valrerelErrList();
            valrerelImgTransList liste = new valrerelImgTransList(args[0], ref err);
            valrerelEventHandler ausgeben = (sender, e) => Console.WriteLine(e.Meldung);
            liste.startRead += ausgeben;
            liste.startTrans += ausgeben;
            liste.statusChange += ausgeben;
            liste.endTrans += ausgeben;
            liste.endRead += ausgeben;

            liste.readLongLatFromFiles();

            foreach (string s in err)
                Console.WriteLine(s);
            return err.Count == 0 ? 0 : 1;
        }
    }
}
