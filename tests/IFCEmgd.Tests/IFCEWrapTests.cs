/*
 * Builds a mesh with a material, colours, vertices, triangles and properties, adds it to a wrapper
 * along with a shared units dictionary, and checks that Dispose clears each reference it reaches.
 */
using System.Collections.Generic;
using IFCEReader;
using Xunit;

// IFCEWrap.DicUnits and the module's open model are statics: these tests run one at a time.
[Collection("Module1 statics")]
public class IFCEWrapTests
{
    [Fact]
    public void DisposeReleasesTheMeshesAndTheirParts()
    {
        WrapIFCMaterial material = new WrapIFCMaterial();
        material.name = "Concrete";
        material.NotationFacet = new string[] { "facet" };
        material.ClassificationSystems = new string[] { "Uniclass" };
        material.Location = new string[] { "http://example.org" };
        material.ItemReference = new string[] { "Ss_20" };
        WrapIFCMesh mesh = new WrapIFCMesh();
        mesh.name = "Wall";
        mesh.Material = material;
        mesh.color_ambient = new WrapColor(1, 0.1, 0.2, 0.3);
        mesh.color_diffuse = new WrapColor(1, 0.4, 0.5, 0.6);
        mesh.color_specular = new WrapColor(1, 0.7, 0.8, 0.9);
        mesh.color_emissive = new WrapColor(1, 0, 0, 0);
        WrapIFCVertex[] vertices = { new WrapIFCVertex(0, 0, 0, 0), new WrapIFCVertex(1, 0, 0, 1), new WrapIFCVertex(0, 1, 0, 2) };
        mesh.arrVerties = vertices;
        mesh.arrTriangles = new WrapIFCTriangle[] { new WrapIFCTriangle(0, 1, 2) };
        List<string> names = new List<string> { "Height" };
        mesh.propertiesNames = names;
        mesh.propertiesValues = new List<string> { "3.0" };
        mesh.propertiesUnit = new List<string> { "m" };
        IFCEWrap wrap = new IFCEWrap();
        wrap.arrMesh.Add(mesh);
        wrap.arrPropertiesName.Add("Height");
        IFCEWrap.DicUnits = new Dictionary<string, string> { { "LENGTHUNIT", "m" } };

        // A single Dispose call has to reach through the wrapper's lists into each mesh and its
        // material.
        wrap.Dispose();

        Assert.Null(wrap.arrMesh);
        Assert.Null(wrap.arrPropertiesName);
        // DicUnits is static, which is why the collection keeps these tests from running at the
        // same time.
        Assert.Null(IFCEWrap.DicUnits);
        Assert.Null(mesh.arrVerties);
        // The local array is what the mesh held, so a null here shows the vertex elements
        // themselves were cleared, not just the mesh's reference to the array.
        Assert.Null(vertices[0]);
        Assert.Null(mesh.arrTriangles);
        Assert.Null(mesh.propertiesNames);
        // The list held by the local variable shows its elements were cleared, not only the
        // reference that the mesh held.
        Assert.Null(names[0]);
        Assert.Null(mesh.propertiesValues);
        Assert.Null(mesh.propertiesUnit);
        Assert.Null(mesh.name);
        Assert.Null(mesh.Material);
        Assert.Null(material.NotationFacet);
        Assert.Null(material.ClassificationSystems);
        Assert.Null(material.Location);
        Assert.Null(material.ItemReference);
        Assert.Null(mesh.color_ambient);
        Assert.Null(mesh.color_diffuse);
        Assert.Null(mesh.color_specular);
        Assert.Null(mesh.color_emissive);
    }
}
