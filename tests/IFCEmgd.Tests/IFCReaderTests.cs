/*
 * Tests that IFCReader.LoadFile keeps an open model in the shared static Module1.globalIfcModel,
 * and that only IFCEWrap.Dispose resets it to zero.
 */
using System;
using System.IO;
using IFCEReader;
using Xunit;

/// <summary>
/// The xUnit collection runs these tests one at a time, because they all read and write the same
/// static model field.
/// </summary>
[Collection("Module1 statics")]
public class IFCReaderTests
{
    private static string Data(string name)
    {
        return Path.Combine(AppContext.BaseDirectory, "data", name);
    }

    [Fact]
    public void LoadFileOpensTheModelUntilIFCEWrapDisposeClosesIt()
    {
        IFCEWrap wrap = new IFCEWrap();
        IFCReader reader = new IFCReader();

        reader.LoadFile(Data("house.ifc"));
        Assert.NotEqual(0L, Module1.globalIfcModel);
        reader.LoadFile(Data("house.ifc"));
        Assert.NotEqual(0L, Module1.globalIfcModel);
        // Disposing the reader leaves the model open.
        reader.Dispose();
        Assert.NotEqual(0L, Module1.globalIfcModel);

        wrap.Dispose();
        Assert.Equal(0L, Module1.globalIfcModel);
    }

    [Fact]
    public void LoadFileOfAMissingOrNonExchangeFileLeavesNoModelOpen()
    {
        IFCReader reader = new IFCReader();
        foreach (string name in new string[] { "missing.ifc", "no-exchange.ifc" })
        {
            // Loading a good file first means the check below shows the failed load also closed
            // the model that was already open.
            reader.LoadFile(Data("house.ifc"));
            reader.LoadFile(Data(name));
            Assert.Equal(0L, Module1.globalIfcModel);
        }
    }

    [Fact]
    public unsafe void TheFileNamesMarshalContextCanBeDisposedTwice()
    {
        msclr.interop.marshal_context context = new msclr.interop.marshal_context();
        char* fileName;
        context._clean_up_list.AddLast(new msclr.interop.WideStringNode(&fileName, Data("house.ifc")));

        context.Dispose();
        // The test passes only if this second Dispose does not throw.
        context.Dispose();
    }
}
