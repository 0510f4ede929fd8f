/*
 * Converts managed strings into native UTF-16 buffers and frees them when the owning
 * marshal_context is disposed. It also defines the managed classes that hold IFC geometry,
 * materials, colours and units for callers. IFCReader.LoadFile calls Module1.CloseIfcFile, then
 * passes the file name and an empty schema name through a marshal_context to
 * Module1.sdaiOpenModelBNUnicode, and stores the result in the shared Module1.globalIfcModel.
 * IFCEWrap owns a list of WrapIFCMesh objects along with translation, rotation and scale values.
 * Its explicit Dispose calls Module1.CloseIfcFile, tears down every mesh and clears the static
 * DicUnits for all instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
  /// <summary>
  /// Common base for the string nodes that a marshal_context keeps in its clean-up list.
  /// </summary>
  internal class context_node_base
  {
      public context_node_base() { }
      public static Boolean _Needs_Context = true;
  }

  internal class marshal_context : IDisposable
  {
      /// <summary>
      /// Callers append nodes here, and each node owns one native buffer. Disposal walks the list
      /// in insertion order and disposes every IDisposable entry, skipping any other object. The
      /// list itself is not emptied.
      /// </summary>
      internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

      public marshal_context() { }

      private void CleanUpNodes()
      {
          foreach (object node in _clean_up_list)
          {
              IDisposable disposable = node as IDisposable;
              if (disposable != null)
              {
                  disposable.Dispose();
              }
          }
      }

      /// <summary>
      /// Only the explicit path frees nodes. This class has no finalizer, so a node that is never
      /// disposed here depends on its own finalizer.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
      {
          if (disposing)
          {
              CleanUpNodes();
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }
  }

  internal class AnsiStringNode : context_node_base, IDisposable
  {
      private unsafe sbyte* _ptr;

      ~AnsiStringNode()
      {
          Dispose(false);
      }

      private void DisposeManaged()
      {
          FreeNative();
      }

      private unsafe void FreeNative()
      {
          Module1.free((void*)_ptr);
      }

      /// <summary>
      /// Both branches end in FreeNative, so the buffer is released whether Dispose is called
      /// directly or from the finalizer.
      /// </summary>
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
      {
          if (disposing)
          {
              DisposeManaged();
          }
          else
          {
              FreeNative();
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }
  }

  internal class WideStringNode : context_node_base, IDisposable
  {
      private IntPtr _ip;

      /// <summary>
      /// Copies the string into a UTF-16 HGlobal buffer and writes its address into the caller's
      /// pointer variable. That pointer stays valid only until this node is disposed. A null string
      /// gives a zero pointer, and FreeNative then does nothing.
      /// </summary>
      public unsafe WideStringNode(char** _to_object, String _from_object)
      {
          IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
          _ip = ip;
          *_to_object = (char*)_ip.ToPointer();
      }

      ~WideStringNode()
      {
          Dispose(false);
      }

      private void DisposeManaged()
      {
          FreeNative();
      }

      private void FreeNative()
      {
          // Setting the handle to zero after freeing it makes a second call do nothing.
          if (_ip != IntPtr.Zero)
          {
              Marshal.FreeHGlobal(_ip);
              _ip = IntPtr.Zero;
          }
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
      {
          if (disposing)
          {
              DisposeManaged();
          }
          else
          {
              FreeNative();
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }
  }
}
namespace IFCEReader
{
  /// <summary>
  /// Holds alpha, red, green and blue as doubles, with no range check. Disposing releases nothing.
  /// </summary>
  public class WrapColor : IDisposable
  {
      public WrapColor(Double a, Double r, Double g, Double b)
      {
          A = a;
          R = r;
          G = g;
          B = b;
      }
      public WrapColor() { }
      public Double A;
      public Double R;
      public Double G;
      public Double B;

      private void DisposeManaged()
      {
      }

      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
      {
          if (disposing)
          {
              DisposeManaged();
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }
  }

  /// <summary>
  /// Holds a material name and four string arrays. DisposeManaged uses Array.Clear, which sets the
  /// array elements themselves to null, so any other object sharing one of these arrays sees it
  /// emptied.
  /// </summary>
  public class WrapIFCMaterial : IDisposable
  {
      private void DisposeManaged()
      {
		    if (name != null)
		    {
			    name = null;
		    }

		    if (NotationFacet != null)
		    {
			    Array.Clear(NotationFacet, 0, NotationFacet.Length);
			    NotationFacet = null;
		    }

		    if (ClassificationSystems != null)
		    {
			    Array.Clear(ClassificationSystems, 0, ClassificationSystems.Length);
			    ClassificationSystems = null;
		    }

		    if (Location != null)
		    {
			    Array.Clear(Location, 0, Location.Length);
			    Location = null;
		    }

		    if (ItemReference != null)
		    {
			    Array.Clear(ItemReference, 0, ItemReference.Length);
			    ItemReference = null;
		    }
      }
      public WrapIFCMaterial()
      {
		    name = null;
		    NotationFacet = null;
		    ClassificationSystems = null;
		    Location = null;
		    ItemReference = null;
      }
      public String[] NotationFacet;
      public String[] ClassificationSystems;
      public String[] Location;
      public String[] ItemReference;
      public String name;

      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
      {
          if (disposing)
          {
              DisposeManaged();
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }
  }

  /// <summary>
  /// Holds one unit name per quantity type; all of them start as null.
  /// </summary>
  public class WrapUnit
  {
      public WrapUnit() { }
      public String m_LengthUnit;
      public String m_AreaUnit;
      public String m_VolumeUnit;
      public String m_MassUnit;
      public String m_TimeUnit;
      public String m_PlaneAngleUnit;
      public String m_SolidAngleUnit;
      public String m_ThermodynamicTemperatureUnit;
      public String m_LuminousIntensityUnit;
  }

  /// <summary>
  /// Holds a position, a normal and an index in a single record.
  /// </summary>
  public class WrapIFCVertex
  {
      public WrapIFCVertex(Double _x, Double _y, Double _z, Double _nx, Double _ny, Double _nz, Int32 _i)
	      {
		      x = _x;
		      y = _y;
		      z = _z;
		      nx = _nx;
		      ny = _ny;
		      nz = _nz;
		      index = _i;
	      }
        /// <summary>
        /// This overload has no normal argument, so the normal defaults to +Z (0, 0, 1).
        /// </summary>
        public WrapIFCVertex(Double _x, Double _y, Double _z, Int32 _i)
	      {
		      index = _i;
		      x = _x;
		      y = _y;
		      z = _z;
		      ny = 0.0;
		      nx = 0.0;
		      nz = 1.0;
	      }
      public WrapIFCVertex()
      {
		    // An index of -1 marks a vertex whose index has not been set; the normal again
		    // defaults to +Z.
		    index = -1;
		    z = 0;
		    y = 0;
		    x = 0;
		    ny = 0;
		    nx = 0;
		    nz = 1;
      }
      public int index;
      public Double x;
      public Double y;
      public Double z;
      public Double nx;
      public Double ny;
      public Double nz;
  }

  /// <summary>
  /// Holds three integer indices, which the parameterless constructor sets to -1.
  /// </summary>
  public class WrapIFCTriangle
  {
      public WrapIFCTriangle(Int32 v1_, Int32 v2_, Int32 v3_)
      {
		    v1 = v1_;
		    v2 = v2_;
		    v3 = v3_;
      }
      public WrapIFCTriangle()
      {
		    v1 = v2 = v3 = -1;
      }
      public int v1, v2, v3;
  }

  public class WrapIFCMesh : IDisposable
  {
      /// <summary>
      /// Only the name and value lists are set to null explicitly. The arrays, propertiesUnit,
      /// Material and the colours also start as null, so readers must check every one of them.
      /// </summary>
      public WrapIFCMesh()
      {
		    propertiesNames = null;
		    propertiesValues = null;
      }

      public WrapIFCTriangle[] arrTriangles;
      public WrapIFCVertex[] arrVerties;
      public String name;
      public String Group;
      public String ID;
      public String ObjectType;
      public List<String> propertiesNames;
      public List<String> propertiesValues;
      public List<String> propertiesUnit;
      public WrapIFCMaterial Material;
      public WrapColor color_ambient;
      public WrapColor color_diffuse;
      public WrapColor color_specular;
      public WrapColor color_emissive;

      /// <summary>
      /// Each array slot is set to null before the array reference is dropped. WrapIFCTriangle,
      /// WrapIFCVertex and List&lt;String&gt; do not implement IDisposable, so the "as IDisposable"
      /// checks give null and the work done is clearing references.
      /// </summary>
      private void DisposeManaged()
      {
		    if (arrTriangles != null)
		    {
			    for (int i = 0; i < arrTriangles.Length; i++)
			    {
				    IDisposable triangle = arrTriangles[i] as IDisposable;
				    if (triangle != null)
					    triangle.Dispose();
				    arrTriangles[i] = null;
			    }
			    arrTriangles = null;
		    }

		    if (arrVerties != null)
		    {
			    for (int i = 0; i < arrVerties.Length; i++)
			    {
				    IDisposable vertex = arrVerties[i] as IDisposable;
				    if (vertex != null)
					    vertex.Dispose();
				    arrVerties[i] = null;
			    }
			    arrVerties = null;
		    }

		    if (name != null)
			    name = null;
		    if (Group != null)
			    Group = null;
		    if (ID != null)
			    ID = null;
		    if (ObjectType != null)
			    ObjectType = null;

		    if (propertiesNames != null)
		    {
			    for (int i = 0; i < propertiesNames.Count; i++)
				    propertiesNames[i] = null;
			    IDisposable list = propertiesNames as IDisposable;
			    if (list != null)
				    list.Dispose();
			    propertiesNames = null;
		    }

		    if (propertiesValues != null)
		    {
			    for (int i = 0; i < propertiesValues.Count; i++)
				    propertiesValues[i] = null;
			    IDisposable list = propertiesValues as IDisposable;
			    if (list != null)
				    list.Dispose();
			    propertiesValues = null;
		    }

		    if (propertiesUnit != null)
		    {
			    for (int i = 0; i < propertiesUnit.Count; i++)
				    propertiesUnit[i] = null;
			    IDisposable list = propertiesUnit as IDisposable;
			    if (list != null)
				    list.Dispose();
			    propertiesUnit = null;
		    }

		    if (Material != null)
		    {
			    Material.Dispose();
			    Material = null;
		    }

		    if (color_ambient != null)
		    {
			    color_ambient.Dispose();
			    color_ambient = null;
		    }

		    if (color_diffuse != null)
		    {
			    color_diffuse.Dispose();
			    color_diffuse = null;
		    }

		    if (color_specular != null)
		    {
			    color_specular.Dispose();
			    color_specular = null;
		    }

		    if (color_emissive != null)
		    {
			    color_emissive.Dispose();
			    color_emissive = null;
		    }
      }

      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
      {
          if (disposing)
          {
              DisposeManaged();
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }
  }

  /// <summary>
  /// The scale factors start at 1.0 and the translation and rotation values at 0, which gives an
  /// identity transform until a caller changes them.
  /// </summary>
  public class IFCEWrap : IDisposable
  {
      public IFCEWrap()
      {
		    arrMesh = new List<WrapIFCMesh>();
		    arrPropertiesName = new List<String>();
		    bShowAllProperties = false;
		    sx = sy = sz = 1.0;
      }

      ~IFCEWrap()
      {
          Dispose(false);
      }

      /// <summary>
      /// This field is static, so all instances share it. Disposing any one IFCEWrap clears it and
      /// sets it to null for every instance.
      /// </summary>
      public static Dictionary<String, String> DicUnits;
      public List<WrapIFCMesh> arrMesh;
      public List<String> arrPropertiesName;
      public WrapIFCVertex meshInsertionPosition;
      public WrapIFCVertex meshInsertionRotation;
      public WrapIFCVertex meshInsertionScale;
      public Int32 model;
      public Boolean bShowAllProperties;
      public Double tx;
      public Double ty;
      public Double tz;
      public Double rx;
      public Double ry;
      public Double rz;
      public Double sx;
      public Double sy;
      public Double sz;

      private void DisposeManaged()
      {
		    // The first step calls Module1.CloseIfcFile, which acts on module-wide state rather
		    // than on anything this instance owns.
		    Module1.CloseIfcFile();

		    if (arrMesh != null)
		    {
			    for (int i = 0; i < arrMesh.Count; i++)
			    {
				    IDisposable mesh = arrMesh[i];
				    if (mesh != null)
					    mesh.Dispose();
				    arrMesh[i] = null;
			    }
			    arrMesh.Clear();
			    IDisposable list = arrMesh as IDisposable;
			    if (list != null)
				    list.Dispose();
			    arrMesh = null;
		    }

		    if (arrPropertiesName != null)
		    {
			    for (int i = 0; i < arrPropertiesName.Count; i++)
				    arrPropertiesName[i] = null;
			    arrPropertiesName.Clear();
			    IDisposable list = arrPropertiesName as IDisposable;
			    if (list != null)
				    list.Dispose();
			    arrPropertiesName = null;
		    }

		    if (meshInsertionPosition != null)
		    {
			    IDisposable vertex = meshInsertionPosition as IDisposable;
			    if (vertex != null)
				    vertex.Dispose();
			    meshInsertionPosition = null;
		    }

		    if (meshInsertionRotation != null)
		    {
			    IDisposable vertex = meshInsertionRotation as IDisposable;
			    if (vertex != null)
				    vertex.Dispose();
			    meshInsertionRotation = null;
		    }

		    if (meshInsertionScale != null)
		    {
			    IDisposable vertex = meshInsertionScale as IDisposable;
			    if (vertex != null)
				    vertex.Dispose();
			    meshInsertionScale = null;
		    }

		    if (DicUnits != null)
		    {
			    DicUnits.Clear();
			    DicUnits = null;
		    }

		    // Forces a full garbage collection after all references have been dropped.
		    GC.Collect();
      }

      /// <summary>
      /// This method is empty, so the finalizer path does nothing. Module1.CloseIfcFile runs only
      /// when Dispose is called explicitly.
      /// </summary>
      private void FreeNative()
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
      {
          if (disposing)
          {
              DisposeManaged();
          }
          else
          {
              FreeNative();
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }
  }
}

public class IFCReader : IDisposable
{
    public IFCReader() { }

    private void DisposeManaged()
    {
    }

    /// <summary>
    /// Calls CloseIfcFile, then converts the path and an empty schema name into native strings. The
    /// model handle returned by the native call replaces Module1.globalIfcModel.
    /// </summary>
    public void LoadFile(string filename)
    {
        Module1.CloseIfcFile();
        using (msclr.interop.marshal_context context = new msclr.interop.marshal_context())
        {
            unsafe
            {
                char* fileName;
                char* schemaName;
                // Adding the nodes to the context ties the buffers' lifetime to the using block.
                // They are freed as soon as the block ends, right after the open call returns, so
                // the pointers are valid only during that call.
                context._clean_up_list.AddLast(new msclr.interop.WideStringNode(&fileName, filename));
                context._clean_up_list.AddLast(new msclr.interop.WideStringNode(&schemaName, ""));
                Module1.globalIfcModel = Module1.sdaiOpenModelBNUnicode(0L, fileName, schemaName);
            }
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
        if (disposing)
        {
            DisposeManaged();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
