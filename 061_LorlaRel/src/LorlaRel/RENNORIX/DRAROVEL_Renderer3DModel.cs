using System.Drawing.Imaging;
using System.IO.Compression;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
   ///<summary>
   ///   Only as structure.
   ///</summary>
   internal struct T_3DNode
   {
      ///<summary>
      ///   Node ID relative to a ring start.
      ///</summary>
      public int Id;

      /// <summary>
      ///   Fan position relative to a face start.
      /// </summary>
      public int Pos;

      /// <summary>
      ///   Internal number of an owner part
      /// </summary>
      public int Part;

      ///<summary>
      ///   X position.
      ///</summary>
      public double X;

      ///<summary>
      ///   Y position.
      ///</summary>
      public double Y;

      ///<summary>
      ///   Z position.
      ///</summary>
      public double Z;

      /// <summary>
      ///   M position.
      /// </summary>
      public double M;

      ///<summary>
      ///   Normal vector X.
      ///</summary>
      public float Nx;

      ///<summary>
      ///   Normal vector Y.
      ///</summary>
      public float Ny;

      ///<summary>
      ///   Normal vector Z.
      ///</summary>
      public float Nz;

      /// <summary>
      ///   Texture U coordinate
      /// </summary>
      public float Tu;

      /// <summary>
      ///   Texture V coordinate
      /// </summary>
      public float Tv;

      /// <summary>
      ///   Link to a previous node.
      /// </summary>
      public int Prev;

      /// <summary>
      ///   Link to a next node.
      /// </summary>
      public int Next;

      /// <summary>
      ///   1 if selected
      /// </summary>
      public int Sel;
   }

   /// <summary>
   ///   Only as structure.
   /// </summary>
   internal struct T_Triangle
   {
      /// <summary>
      ///   X1 position.
      /// </summary>
      public double X1;

      /// <summary>
      ///   Y1 position.
      /// </summary>
      public double Y1;

      /// <summary>
      ///   Z1 position.
      /// </summary>
      public double Z1;

      /// <summary>
      ///   X position.
      /// </summary>
      public double X2;

      /// <summary>
      ///   Y position.
      /// </summary>
      public double Y2;

      /// <summary>
      ///   Z position.
      /// </summary>
      public double Z2;

      /// <summary>
      ///   X position.
      /// </summary>
      public double X3;

      /// <summary>
      ///   Y position.
      /// </summary>
      public double Y3;

      /// <summary>
      ///   Z position.
      /// </summary>
      public double Z3;
   }

   /// <summary>
   ///   Only as structure.
   /// </summary>
   internal struct T_Pnt
   {
      /// <summary>
      ///   Node ID.
      /// </summary>
      public int Id;

      /// <summary>
      ///   X position.
      /// </summary>
      public double X;

      /// <summary>
      ///   Y position.
      /// </summary>
      public double Y;
   }

   /// <summary>
   ///   Only as structure.
   /// </summary>
   internal struct T_Ids
   {
      /// <summary>
      ///   ID1 position.
      /// </summary>
      public int Id1;

      /// <summary>
      ///   Id2 position.
      /// </summary>
      public int Id2;

      /// <summary>
      ///   Id3 position.
      /// </summary>
      public int Id3;
   }

   /// <summary>
   ///   Only as structure.
   /// </summary>
   internal struct T_Part
   {
      /// <summary>
      ///   Global part number.
      /// </summary>
      public int Nr;

      /// <summary>
      ///   First Node Id.
      /// </summary>
      public int Fst;

      /// <summary>
      ///   Last node Id.
      /// </summary>
      public int Lst;

      /// <summary>
      ///   Node count.
      /// </summary>
      public int Spt;

      /// <summary>
      ///   Texture presence.
      /// </summary>
      public bool Tp;
   }
}
