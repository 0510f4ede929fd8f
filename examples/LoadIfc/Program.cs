using System;
using IFCEReader;

// Loads an IFC file in the engine as a caller of the library does, then releases it.
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: LoadIfc path/to/file.ifc");
            return 2;
        }
        IFCEWrap wrap = new IFCEWrap();
        IFCReader reader = new IFCReader();
        reader.LoadFile(args[0]);
        reader.Dispose();
        wrap.Dispose();
        return 0;
    }
}
